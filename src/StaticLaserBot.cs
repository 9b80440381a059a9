/*
 * A fixed laser turret that cycles Idle, Charge, Attack and back to Idle. All states share one
 * timer, which each state resets when it hands over. Each state coroutine loops once per frame
 * until state changes, then calls NextState to start the next coroutine. Along the way the states
 * set the animator's isCharging bool, play the charge and fire clips, start the LaserShake and
 * switch the child LaserBehaviour2 on and off. When bossChild is set, Idle waits for bossActivate
 * instead of delayTime.
 */
using UnityEngine;
using System.Collections;

public class StaticLaserBot : MonoBehaviour {

    public enum State
    {
        Idle,
        Charge,
        Attack,
        Death
    }
    public State state;
    private float timer;

    public bool facingLeft;
    public float delayTime;
    public float fireDuration;
    public float chargeDuration;

    
    public int botHP = 3;
    private LaserBehaviour2 laserScript;
    private LaserShake shakeScript;

    private bool DEBUG_MODE = false;
    private Animator anim;
    public GameObject laserAnim;

    public AudioClip chargeSnd;
    public AudioClip laserSnd;

    public bool isCharging;
    public bool isShooting;
    public bool bossChild = false;
    public bool bossActivate;
    // Use this for initialization
    void Start () 
    {
        anim = laserAnim.GetComponent<Animator>();
        state = State.Idle;
        // The Idle coroutine starts at once, and its first pass runs during this call.
        NextState();

        isCharging = false;
        isShooting = false;

    }
	
	// Update is called once per frame
	void Update () 
    { 

        // These lookups repeat on every frame until they succeed, so the components can be
        // attached later.
        if(laserScript == null)
        {
            laserScript = gameObject.GetComponentInChildren<LaserBehaviour2>();
        }


        if (shakeScript == null)
        {
            shakeScript = GetComponent<LaserShake>();
        }

        if (anim == null)
        {
            anim = laserAnim.GetComponent<Animator>();
        }

        

    }

    void OnCollisionEnter2D(Collision2D col)
    {
    }

    void OnTriggerEnter2D(Collider2D col)
    {
    }


    /// <summary>
    /// Mirrors the turret and toggles facingLeft. The child laser's direction comes from its own
    /// facingLeft, which it reads in its Start.
    /// </summary>
    void Flip()
    {
        facingLeft = !facingLeft;

        Vector3 theScale = transform.localScale;
        theScale.x *= -1;
        transform.localScale = theScale;
    }

    void NextState()
    {
        // Idle resolves to IdleState, and so on for the other states.
        string methodName = state.ToString() + "State";
        System.Reflection.MethodInfo info = GetType().GetMethod(methodName,
            System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        StartCoroutine((IEnumerator)info.Invoke(this, null));
    }

    IEnumerator IdleState()
    {
        isShooting = false; isCharging = false;
        if (DEBUG_MODE) Debug.Log("Idle: Enter");
        while(state == State.Idle)
        {
            timer += Time.deltaTime;
            // For example, with delayTime 2 the turret starts charging about 2 seconds after
            // entering Idle, and the timer restarts at zero.
            if (timer >= delayTime && !bossChild)
            {
                timer = 0;
                state = State.Charge;
                 anim.SetBool("isCharging", true);

               
            }

            // A boss child ignores the delay. Clearing bossActivate here means one request gives
            // one full cycle.
            if (bossChild && bossActivate)
            {
                bossActivate = false;
                timer = 0;
                state = State.Charge;
                anim.SetBool("isCharging", true);
            }


            yield return 0;
        }
        if (DEBUG_MODE) Debug.Log("Idle: Exit");
        NextState();
    }

    IEnumerator ChargeState()
    {
        isShooting = false;
        // This guard plays the charge clip once per entry. Idle clears the flag before the next
        // cycle.
        if(!isCharging)
        {
            MusicPlayer.PlayClip(audio, chargeSnd);
            isCharging = true;
        
        }



        

        if (DEBUG_MODE) Debug.Log("Charge: Enter");
        while(state == State.Charge)
        {
            


            timer += Time.deltaTime;

            // When chargeDuration is reached, the animator bool is cleared and the turret moves to
            // Attack. For example, delay 2, charge 1 and fire 1.5 give a 4.5 s cycle.
            if (timer >= chargeDuration)
            {
                state = State.Attack;
                timer = 0;
                anim.SetBool("isCharging", false);
                
            }
            yield return 0;
        }
        if (DEBUG_MODE) Debug.Log("Charge: Exit");
        NextState();
    }

    IEnumerator AttackState()
    {
        isCharging = false;
        if (!isShooting)
        {
            MusicPlayer.PlayClip(audio, laserSnd);
            isShooting = true;

        }



        if (DEBUG_MODE) Debug.Log("Attack: Enter");
        // The shake lasts as long as the beam, with a strength of 0.15.
        shakeScript.shake = fireDuration;
        shakeScript.shakeAmount = 0.15f;
        while (state == State.Attack)
        {
            timer += Time.deltaTime;
            // The laser is kept on during every frame of the attack. Switching it off at
            // fireDuration makes LaserBehaviour2 destroy its beam pieces.
            laserScript.activated = true;

            if (timer >= fireDuration)
            {
                timer = 0;
                laserScript.activated = false;
                state = State.Idle; 
            }

            
            
            yield return 0;
        }
        
        if (DEBUG_MODE) Debug.Log("Attack: Exit");
        NextState();
    }

    IEnumerator DeathState()
    {
        isCharging = false; isShooting = false;
        if (DEBUG_MODE) Debug.Log("Death: Enter");
        // Death does no work on each frame. It only waits until the state changes.
        while(state == State.Death)
        {
            
            
            yield return 0;
        }
        if (DEBUG_MODE) Debug.Log("Death: Exit");
        NextState();
    }
}
