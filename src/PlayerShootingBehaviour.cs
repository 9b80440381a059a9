/*
 * Fires the player's gun: while the camera follows the player, the game runs and movement is
 * unrestricted, holding D spawns a bullet, a particle effect and a shot sound at this object's
 * position, then waits timeBetweenFires seconds before the next shot; while paused it freezes the
 * player's animator.
 */
using UnityEngine;

public class PlayerShootingBehaviour : MonoBehaviour {

    public GameObject bullet;
    public float timeBetweenFires = .8f;
    float timeTillNextFire;
    GameObject player;
    Animator anim;
    public GameObject shootingPS;
    public GameObject shootAud;
    GameController gameCtrl;
	// Use this for initialization
	void Start () {
        gameCtrl = GameObject.Find("_GameController").GetComponent<GameController>();
        player = GameObject.Find("Player");
        anim = player.GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
        if (PlayerCamera.isToPlayer && !gameCtrl.isPaused && !gameCtrl.isGameOver)
        {
            if (!player.GetComponent<PlayerBehaviour>().restrictMovement)
            {
                anim.speed = 1f;
                if (Input.GetKey(KeyCode.D) && timeTillNextFire <= 0)
                {
                    float posX = transform.position.x;
                    float posY = transform.position.y;
                    Instantiate(bullet, new Vector3(posX, posY, player.transform.position.z), Quaternion.identity);
                    Instantiate(shootingPS, new Vector3(posX, posY, player.transform.position.z), Quaternion.Euler(new Vector3(90, 0, 0)));
                    timeTillNextFire = timeBetweenFires;
                    anim.SetBool("isShooting", true);
                    Instantiate(shootAud, new Vector2(posX, posY), Quaternion.identity);
                }
                else
                {
                    anim.SetBool("isShooting", false);
                }
                // Counts down by frame time and goes negative while idle, so the first press after
                // a gap fires at once; with the default 0.8, held D fires about every 0.8 seconds,
                // and the countdown stops while movement is restricted.
                timeTillNextFire -= Time.deltaTime;
            }
        }
        else if (gameCtrl.isPaused)
        {
            anim.speed = 0f;
        }
	}
}
