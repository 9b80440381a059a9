/*
 * Plays a one-time boss warning: once showWarning is set, the next Update stops the background
 * music and spawns the warning prefab under the main camera, destroying it after three seconds.
 * ResetOnce re-arms it. The static instance refers to the most recently awakened component.
 */
using UnityEngine;

public class BossWarning : MonoBehaviour
{
    public GameObject warning;
    public bool showWarning;

    /// <summary>
    /// Keeps the warning from firing every frame while showWarning stays true.
    /// </summary>
    private bool once = true;

    public static BossWarning instance;

    void Awake()
    {
        instance = this;
    }

    void Update ()
    {
        if (showWarning && once)
        {
            once = false;
            Util_AudioManager.jukebox.StopBGM();
            Warning();
        }
    }

    // depending on the level select, the boss warning animation will be instantiated into the scene
    void Warning()
    {
        GameObject LSC = GameObject.Find("_LevelSelectionController");
        GameObject MC = GameObject.Find("Main Camera");

        // Only levels 6 and 11 spawn a warning, and any other level just loses its music.
        if (LSC.GetComponent<LevelSelection>().iCurrentLevel == 6)
        {
            GameObject g = Instantiate(warning, transform.position, Quaternion.identity) as GameObject;
            g.transform.parent = MC.transform;
            g.transform.position = new Vector3(transform.position.x, transform.position.y, 1f);
            Destroy(g, 3f);
        }
        else if (LSC.GetComponent<LevelSelection>().iCurrentLevel == 11)
        {
            // Level 11 places the warning 2 units below this object.
            GameObject g = Instantiate(warning, new Vector3(transform.position.x, transform.position.y - 2f, transform.position.z), Quaternion.identity) as GameObject;
            g.transform.parent = MC.transform;
            g.transform.position = new Vector3(transform.position.x, transform.position.y - 2f, 1f);
            Destroy(g, 3f);
        }
    }

    public void ResetOnce()
    {
        // Clearing showWarning too means a warning fires only when it is set again.
        once = true;
        showWarning = false;
    }
}
