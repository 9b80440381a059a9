/*
 * Tracks player health: each unpaused frame it applies a pending heal, shows or removes a
 * low-health overlay on the camera's UI, caps health at 100, and at zero marks the player dead and
 * stops climbing and movement. HealthReduction and TakeDamage lower health and update the HP bar
 * through the GUI controller, and the game controller's reset flag restores full health.
 */
using UnityEngine;

public class PlayerStatus : MonoBehaviour {

    public float health, currentHealth;
    public float reduceHP;
    public bool addedHP;

    // addHP testing purposes
    public float addHP;
    /// <summary>
    /// Request for a 20-point heal; HealthIncrement applies it once and clears it.
    /// </summary>
    public bool isHC;
    public static GameObject hpBar;

    //on screen effects
    public GameObject lowHP;
    GameObject sLowHP;
    GameObject checkClimb;
    GameObject cam;
    /// <summary>
    /// Static, so every PlayerStatus instance shares whether the overlay is shown.
    /// </summary>
    public static bool onScreen;
    public GameObject healthEmpty;
    bool isPlayed;
    GameController gameCtrl;
    GUIController guiCtrl;
	// Use this for initialization
	void Start () {
        gameCtrl = GameObject.Find("_GameController").GetComponent<GameController>();
        guiCtrl = GameObject.Find("GUI").GetComponent<GUIController>();
        checkClimb = GameObject.Find("CheckClimb");
        health = 100;
        currentHealth = health;
        reduceHP = 10;
        cam = GameObject.Find("Main Camera");
	}
	
	// Update is called once per frame
	void Update () {
        if (!gameCtrl.isPaused && !gameCtrl.isGameOver)
        {
            HealthIncrement();
            AtLowHP();
            // Runs every unpaused frame while health is at or below zero; clamping to 0 makes
            // later healing count from zero.
            if (currentHealth <= 0)
            {
                checkClimb.GetComponent<ClimbBehaviour>().canClimb = false;
                tag = "DeadPlayer";
                GetComponent<PlayerBehaviour>().restrictMovement = true;
                GameObject gui = GameObject.Find("GUI");
                gui.GetComponent<MergeBehavior>().DeactivateClimb();
                GetComponent<PlayerBehaviour>().state = PlayerBehaviour.State.Dying;
                currentHealth = 0;
            }
            else if (currentHealth >= 100)
            {
                currentHealth = 100;
                gameCtrl.isGameOver = false;
            }
            // reset values for player testing
            if (Input.GetKeyDown(KeyCode.Alpha3))
            {
                currentHealth = health;
            }
        }
        // Checked outside the pause and game-over test, so a reset restores health even after game
        // over.
        if (gameCtrl.isReset)
        {
            currentHealth = health;
        }
	}
    void AtLowHP()
    {
        if (!onScreen)
        {
            // The overlay appears once health is in 1..40 (e.g. 40 after six 10-point hits from
            // 100) and is removed only when health reaches 41 or more.
            if (currentHealth <= 40 && currentHealth > 0)
            {
                Vector3 pos = cam.transform.position;
                sLowHP = Instantiate(lowHP, new Vector3(pos.x, pos.y, 0), Quaternion.identity) as GameObject;
                sLowHP.transform.parent = cam.GetComponent<PlayerCamera>().UIgo.transform;
                sLowHP.transform.localScale = cam.GetComponent<PlayerCamera>().UIgoScale;
                onScreen = true;                
            }
        }
        else if (currentHealth >= 41)
        {
            Destroy(sLowHP);
            onScreen = false;
        }
        // isPlayed is never cleared here, so the empty-health effect spawns once per component.
        if (currentHealth <= 0 && !isPlayed)
        {
            Instantiate(healthEmpty, Vector3.zero, Quaternion.identity);
            isPlayed = true;
        }
    }
    public void HealthReduction()
    {
        currentHealth -= reduceHP;
        // gui
        guiCtrl.ModifyHPscale(1);
    }
    // net damage done by bullets
    public void TakeDamage(float damage)
    {
        currentHealth -= damage;
        guiCtrl.ModifyHPscale2(damage);
    }

    void HealthIncrement()
    {
        if (isHC)
        {
            addHP = 20;
            currentHealth += addHP;
            isHC = false;
            if (!addedHP)
            {
                guiCtrl.ModifyHPscale(0);
                addedHP = true;
            }
        }

    }
}
