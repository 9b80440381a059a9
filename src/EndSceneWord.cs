/*
 * Waits until the top word is fully opaque and its animation has stopped, then spawns the image
 * and the words once. After four seconds, a key press fades fadeGO in and asks iTween to invoke
 * MainMenu when the fade finishes.
 */
using UnityEngine;

public class EndSceneWord : MonoBehaviour {
	
	public GameObject words;
	public GameObject topWord;
	public GameObject image;
	private SpriteRenderer renderer;
	private bool onScreen;
	private float timer;
	public GameObject fadeGO;
	private float timeToEnd = 4f;
	private bool once = true;

	// Use this for initialization
	void Start () {
		renderer = topWord.GetComponent<SpriteRenderer>();
		onScreen = false;
	}
	
	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
		// The alpha must equal exactly 1, and onScreen keeps the spawn to a single time.
		if (renderer.color.a == 1 && topWord.animation.isPlaying == false &&  !onScreen){
		
			Instantiate(image, new Vector3(0,0, 0), Quaternion.identity);
			Instantiate(words, new Vector3(0,-3.8f, 0), Quaternion.identity);
		  onScreen = true;
		}
		if (timer >= timeToEnd && Input.anyKeyDown && once){
			Debug.Log("FADING!");
			once = false;
			iTween.FadeTo(fadeGO, iTween.Hash("alpha", 1, "time", 2,"onComplete", "MainMenu"));
		}
	}
}
