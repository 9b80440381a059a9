/*
 * Drives a boss through a coroutine state machine. Each state runs as its own coroutine that loops
 * while the shared state field still names it, then calls NextState, which starts the coroutine
 * for whatever state is now set. Start records the spawn position, fills the cannon list by tag if
 * the inspector left it empty, and launches the first state. Update runs alongside the coroutines:
 * it spins the boss and fires from every cannon while either shooting state is active, and it
 * destroys the boss once health drops below 1.
 */
using UnityEngine;
using System.Collections;

public class BossBehavior : MonoBehaviour
{
    /// <summary>
    /// Movement is the first member, so it is the starting state unless the inspector sets another
    /// value.
    /// </summary>
    public enum State
    {
        Movement,
        Idle,
        DefaultShooting,
        EnragedShooting,
        Dead
    }
    public State state;
    private Vector3 defaultPos;
    public GameObject enemyBullet;
    public GameObject[] eBullets;
    public int bossHealth = 100;
    /// <summary>
    /// Seconds left until the next volley in Update; it is reset to 0.1 after each volley.
    /// </summary>
    private float timer = 0.1f;

    private IEnumerator IdleState()
    {
        Debug.Log("Idle: Enter");
        while (state == State.Idle)
        {
            yield return new WaitForSeconds(5);
            // Health of 31 or more picks the normal pattern; at exactly 30 the boss goes enraged.
            if (bossHealth > 30)
            {
                state = State.DefaultShooting;
            }
            else
            {
                state = State.EnragedShooting;
            }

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
            // The loop only holds the state; the firing itself happens in Update while this state
            // is set, so this wait makes the volley phase last ten seconds.
            yield return new WaitForSeconds(10);
            state = State.Idle;

            yield return 0;
        }
        Debug.Log("Shooting: Exit");
        NextState();
    }

    private IEnumerator EnragedShootingState()
    {
        Debug.Log("Enraged: Enter");
        while (state == State.EnragedShooting)
        {
            yield return new WaitForSeconds(10);
            state = State.Idle;

            yield return 0;
        }
        Debug.Log("Enraged: Exit");
        NextState();
    }

    private IEnumerator MovementState()
    {
        Debug.Log("Move: Enter");
        while (state == State.Movement)
        {
            // Descends one unit per second until it is two units below the start position, then
            // switches to Idle.
            if (transform.position.y > (defaultPos.y - 2))
            {
                transform.Translate(Vector3.down * Time.deltaTime);
            }
            else
            {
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
        yield return 0;
    }

    /// <summary>
    /// Called once from Start and at the end of each state coroutine, so each coroutine hands over
    /// to the next just before it finishes.
    /// </summary>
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
            case State.EnragedShooting:
                StartCoroutine(EnragedShootingState());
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
        // Spawns one bullet per cannon, using that cannon's position and rotation.
        foreach (GameObject gun in eBullets)
        {
            Instantiate(enemyBullet, gun.transform.position, gun.transform.rotation);
        }
    }

    // Use this for initialization
    private void Start()
    {
        if(eBullets.Length == 0)
        {
            eBullets = GameObject.FindGameObjectsWithTag("Cannon");
        }

        defaultPos = transform.position;

        NextState();
    }

    // Update is called once per frame
    private void Update()
    {
        if (bossHealth < 1)
        {
            state = State.Dead;
            Destroy(gameObject);
        }

        if (state == State.DefaultShooting || state == State.EnragedShooting)
        {
            // Turns one degree per frame, so the cannons sweep and the spin speed follows the
            // frame rate.
            transform.Rotate(new Vector3(0, 0, 1) * 1f);
            if (timer > 0)
            {
                timer -= Time.deltaTime;
            }
            else
            {
                BossDefaultShooting();
                timer = 0.1f;
            }
        }
    }
}
