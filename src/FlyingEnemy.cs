/*
 * Moves an airborne enemy back and forth along its local x axis and fires a bullet prefab once a
 * second. Start launches three coroutines. ChangeDir and ShootAtPlayer each restart themselves
 * after waiting. NextState runs the coroutine for the current state, and that coroutine calls
 * MoveState on every frame unless the game controller reports a pause or game over.
 */
using UnityEngine;
using System.Collections;

public class FlyingEnemy : MonoBehaviour
{
    public enum State { Fly, Die};
    public State state;

    public float patrolTime;
    public float searchTime;
    public bool noCone;

    private GameObject head;
    public GameObject Enemybullet;

    private bool moveLeft;
    private GameController gameCtrl;

    public float patrolSpeed = 2.5f;

    public AudioClip flyingSFX;

    private GameObject player;


    private void Awake()
    {
        moveLeft = true;
    }

    private void Start()
    {
        player = GameObject.Find("Player");
        gameCtrl = GameObject.Find("_GameController").GetComponent<GameController>();

        // Zero gravity keeps the body from falling while it patrols.
        if (rigidbody2D != null)
        {
            rigidbody2D.gravityScale = 0;
        }
        StartCoroutine("ChangeDir");
        NextState();
        head = transform.Find("Head Model/Head").gameObject;
        StartCoroutine("ShootAtPlayer");

        if (noCone)
        {
            Destroy(head);
        }

    }

    IEnumerator FlyState()
    {
        while(state == State.Fly)
        {
            if (!gameCtrl.isPaused && !gameCtrl.isGameOver)
            {
                MoveState();
            }
            yield return 0;
        }
        NextState();
    }

    void Update()
    {

    }

    void NextState()
    {
        // Builds the coroutine name from the state, so Fly resolves to FlyState. Each state needs
        // a matching non-public instance method that returns IEnumerator.
        string methodName = state.ToString() + "State";
        System.Reflection.MethodInfo info = GetType().GetMethod(methodName,
            System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        StartCoroutine((IEnumerator)info.Invoke(this, null));
    }

    void MoveState()
    {
        if (moveLeft)
        {
            // Speed is in units per second: with patrolSpeed 2.5 and a 0.02 s frame, it moves 0.05
            // units.
            transform.Translate(new Vector3(-patrolSpeed, 0, 0) * Time.deltaTime);
        }
        else if (!moveLeft)
        {
            transform.Translate(new Vector3(patrolSpeed, 0, 0) * Time.deltaTime);

        }
    }

    IEnumerator ChangeDir()
    {
        yield return new WaitForSeconds(patrolTime);
        moveLeft = !moveLeft;
        // Starting a fresh copy makes the flip repeat every patrolTime seconds.
        StartCoroutine("ChangeDir");
        MusicPlayer.PlayClip(audio, flyingSFX);

    }


    IEnumerator ShootAtPlayer()
    {
        yield return new WaitForSeconds(1.0f);


        // Once the player is Dying, no new coroutine is started, so firing stops for good.
        if (player.GetComponent<PlayerBehaviour>().state != PlayerBehaviour.State.Dying)
        {
            Instantiate(Enemybullet, gameObject.transform.position, transform.rotation);
            StartCoroutine("ShootAtPlayer");
        }
    }
}
