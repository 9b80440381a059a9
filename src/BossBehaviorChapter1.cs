/*
 * Runs the first chapter's boss as a coroutine state machine. It waits in Movement until a level
 * event controller reports its event, holds ten more seconds, then alternates between a
 * three-second Idle and a ten-second shooting phase. Update polls the controller flag every frame,
 * switches to Dead when health falls below 1, and during shooting bobs the boss over a four-unit
 * band while firing a bullet every half second. Dead removes the object named BossWall and then
 * the boss itself.
 */
using UnityEngine;
using System.Collections;

/* CHAPTER 1 BOSS */

public class BossBehaviorChapter1 : MonoBehaviour
{
    private bool trigger = false;

    public enum State
    {
        Movement,
        Idle,
        DefaultShooting,
        Dead
    }
    public State state;
    private Vector3 defaultPos;
    public GameObject enemyBullet;
    /// <summary>
    /// Direction of the bobbing in Update; it starts false, so the boss first moves down.
    /// </summary>
    private bool moveUp;

    public int bossHealth = 100;
    private float timer = 0.5f;

    private IEnumerator IdleState()
    {
        Debug.Log("Idle: Enter");
        while (state == State.Idle)
        {
            yield return new WaitForSeconds(3);
            state = State.DefaultShooting;

            yield return 0;
        }
        Debug.Log("Idle: Exit");
        NextState();
    }

    private IEnumerator DefaultShootingState()
    {
        Debug.Log("Shooting: Enter");
        while (state == State.DefaultShooting)
        {
            yield return new WaitForSeconds(10);
            state = State.Idle;

            yield return 0;
        }
        Debug.Log("Shooting: Exit");
        NextState();
    }

    private IEnumerator MovementState()
    {
        Debug.Log("Move: Enter");
        while (state == State.Movement)
        {
            // Update refreshes trigger from the level controller; until it turns true, this loop
            // just yields each frame.
            if (trigger)
            {
                yield return new WaitForSeconds(10);
                // The position after the ten-second wait becomes the top of the bobbing band.
                defaultPos = transform.position;
                state = State.Idle;
            }

            yield return 0;
        }
        Debug.Log("Move: Exit");
        NextState();
    }

    private IEnumerator DeadState()
    {
        Debug.Log("Die: Enter");

        // The wall is looked up by name, so an object named BossWall must exist when the boss
        // dies.
        GameObject wall = GameObject.Find("BossWall");
        Destroy(wall.gameObject);
        Destroy(gameObject);

        yield return 0;
    }

    private void NextState()
    {
        switch (state)
        {
            case State.Movement:
                StartCoroutine(MovementState());
                break;
            case State.Idle:
                StartCoroutine(IdleState());
                break;
            case State.DefaultShooting:
                StartCoroutine(DefaultShootingState());
                break;
            case State.Dead:
                StartCoroutine(DeadState());
                break;
            default:
                break;
        }
    }

    private void BossDefaultShooting()
    {
        Instantiate(enemyBullet, new Vector3(transform.position.x, transform.position.y - 0.3f, transform.position.z), transform.rotation);
    }

    // Use this for initialization
    private void Start()
    {
        defaultPos = transform.position;

        NextState();
    }

    // Update is called once per frame
    private void Update()
    {
        // Needs an object tagged Level1BossController that carries an EventController; the lookup
        // runs every frame.
        trigger = GameObject.FindGameObjectWithTag("Level1BossController").GetComponent<EventController>().eventCheck;
        if (bossHealth < 1)
        {
            state = State.Dead;
        }

        if (state == State.DefaultShooting)
        {
            if (moveUp)
            {
                if (transform.position.y < defaultPos.y)
                {
                    transform.position += Vector3.up * Time.deltaTime * 3f;
                }
                else
                {
                    moveUp = false;
                }
            }
            else
            {
                // The band spans from defaultPos.y down to four units below it, travelled at three
                // units per second. For example, starting at y 2 the boss moves down to -2, turns,
                // and climbs back to 2.
                if (transform.position.y > (defaultPos.y - 4))
                {
                    transform.position -= Vector3.up * Time.deltaTime * 3f;
                }
                else
                {
                    moveUp = true;
                }
            }

            // Half-second countdown between single shots, fired just below the boss.
            if (this.timer > 0f)
            {
                this.timer -= Time.deltaTime;
            }
            else
            {
                this.BossDefaultShooting();
                this.timer = 0.5f;
            }
        }
    }
}
