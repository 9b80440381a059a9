/*
 * Runs the scorpion boss fight as a state machine whose states are coroutines looked up by name,
 * alongside independent combo and movement coroutines. Start loads the normal tuning, enters
 * Begin, and caches the impale, health and shield components. Begin waits for activated, plays the
 * intro, and then starts the bullet combo and random movement. While activated, Update cycles the
 * shield and, every cooldownSA seconds, forces Charge, which picks sword rush or impale, shows a
 * rune and fires the attack through Attack. One Enrage at 35 health swaps in faster tuning, and
 * Death stops everything and removes the boss after five seconds.
 */
using UnityEngine;
using System.Collections;

public class BossScorpionBehaviour : MonoBehaviour 
{
    #region reference
    /// <summary>
    /// Each member needs a matching private instance method named after it plus State, such as
    /// BeginState, because NextState finds the coroutine by that name.
    /// </summary>
    public enum State {Begin, Idle, Enrage, Charge, Attack, Death};
    /// <summary>
    /// Attack ids. Charge draws only SWORD_RUSH or IMPALE, and 0 in attackToUse means no attack is
    /// pending.
    /// </summary>
    private const int BULLET_335 = 1;
    private const int SWORD_RUSH = 2;
    private const int IMPALE = 3;
    public State state;
    #endregion

    #region expose variables

    public int bossHP = 3;

    // Bullet 3_3_5
    public GameObject normalBullet;
    private float normalBulletSpeed;
    /// <summary>
    /// Pauses inside one Combo_One round; NormalState and EnragedState set them.
    /// </summary>
    private float firstDelay, secondDelay, thirdDelay;
    private float timer, totalComboTime;
    private bool DEBUG_MODE;

    // Sword Rush
    public GameObject swordHolder;
    public GameObject swordBullet;
    private float swordBulletSpeed = 350f;

    // Movement
    private float moveY, moveTime, moveDelay, nextMoveDelay, offsetY = 5f;
    /// <summary>
    /// Two vertical bands in world units. RandomMovement moves up into -3..1 from anywhere inside
    /// -7..-4, and down into -7..-4 from anywhere else.
    /// </summary>
    private float lowMinY = -7f, lowMaxY = -4f, hiMinY = -3f, hiMaxY = 1f;
    private bool moveDone;

    // Impale
    private Impale impaleScript;

    // SPECIAL ATTACKS;
    private int attackToUse;
    /// <summary>
    /// timerSA counts seconds toward the next special attack. The tuning methods set cooldownSA to
    /// 12 in normal mode and 9.5 when enraged.
    /// </summary>
    private float timerSA, cooldownSA = 12f;

    // Rune
    public GameObject runeSword;
    public GameObject runeImpale;
    private float runeOffsetX = -4.2f;
    private float runeOffsetY;

    // Extra
    private int spreadCounter, shotsToSpread;
    private ScorpionHealth healthScript;
    public bool activated;
    private float cinematicTimer;
    /// <summary>
    /// Seconds Begin waits after activation before the fight starts.
    /// </summary>
    private float timeForCinematic = 1.8f;
    /// <summary>
    /// Set when Begin ends, so the death check in Update cannot fire before the fight starts.
    /// </summary>
    private bool checkDeath;

    // Level 1 
    private GameObject destroyWall;
    #endregion

    #region SFX
    //Sound
    public AudioClip healthBarSFX;
    public GameObject enrageSFX;
    public AudioClip activateSFX;
    public GameObject hitReceivedSFX;
    public AudioClip deathSFX;

    public AudioClip moveUp;
    public AudioClip moveDown;
    public GameObject energyBoltSFX;

    /// <summary>
    /// Guards so that each one-shot sound or transition plays once.
    /// </summary>
    private bool isHealthBar;
    private bool isActivate;
    private bool isEnrage;
    private bool isDeath;
    #endregion

    #region Particle Effects

    //P.S.
    public GameObject hitPS;
    private GameObject hitParticle;

    public GameObject deadPS;
    private GameObject explodePS;
	
	// Shield
	public GameObject shield_Manager;
	private Shield shieldScript; 
	private float shieldTimer = 0;
	/// <summary>
	/// One shield cycle in seconds: off for the first 7, on from 7 to 12, then the timer restarts.
	/// </summary>
	private float shieldDuration = 12f, shieldDowntime = 7f;

    private bool enrageAlready;
    public GameObject ps_enrage;
    private GameObject ps;

    #endregion

    // Use this for initialization
    private void Start ()
    {
        // Tuning is loaded before the first state runs, because the combo delays and speeds read
        // these fields.
        NormalState();
        state = State.Begin;
        // The first pass of BeginState runs inside this call, before the component references
        // below are cached, so it relies on activated being false at this point.
        NextState();
        isHealthBar = false;
        isActivate = false;
        isEnrage = false;
        isDeath = false;

        // Impale Reference
        if(impaleScript == null)
        {
            impaleScript = GameObject.FindGameObjectWithTag("Impale").GetComponent<Impale>();
        }

        // Health Reference
        if(healthScript == null)
        {
            healthScript = gameObject.GetComponent<ScorpionHealth>();
        }

		// Shield Script Reference
		if(shieldScript == null)
		{
			shieldScript = shield_Manager.GetComponent<Shield>();
		}
    }
	
	// Update is called once per frame
	private void Update ()
    {
        if (activated)
        {
            // The special-attack clock runs from activation regardless of the current state, so it
            // can cut into Idle or Enrage.
            timerSA += Time.deltaTime;
			
			shieldTimer += Time.deltaTime;
			// For example, at shieldTimer 10 the shield is on; once the timer passes 12 it resets
			// to 0, and the next frame turns the shield off.
			if(shieldTimer <= shieldDowntime)
			{
				shieldScript.activateShield = false;
			}
			else if(shieldTimer > shieldDowntime && shieldTimer <= shieldDuration)
			{
				shieldScript.activateShield = true;
			}
			else if(shieldTimer > shieldDuration)
			{
				shieldTimer = 0f;
			}
			
            if (timerSA >= cooldownSA)
            {
                timerSA = 0f;
                state = State.Charge;
            }

            // checkDeath holds this back during Begin. The Death coroutine starts only when the
            // current state's loop notices the change and calls NextState.
            if (healthScript.currentHP <= 0f && checkDeath)
            {
                state = State.Death;
            }
        }
    }

    #region Collision
    private void OnCollisionEnter2D(Collision2D col)
    {
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        // A player bullet does 2 damage while the shield is up and 5 otherwise, and is destroyed
        // on contact.
        if (col.gameObject.tag == "PlayerBullet")
        {
            hitParticle = (GameObject) Instantiate(hitPS, col.transform.position, Quaternion.identity);
            hitParticle.renderer.sortingLayerName = "ForeGround";
            Instantiate(hitReceivedSFX, Vector3.zero, Quaternion.identity);
            if(shieldScript.activateShield)
            {
                healthScript.TakeDamage(2f);
            }
            else
            {
                healthScript.TakeDamage(5f);
            }
            Destroy(col.gameObject);
        }
    }
    #endregion

    #region states
    /// <summary>
    /// Builds the method name from the enum, so State.Charge gives ChargeState, and starts it as a
    /// coroutine. A state without such a private instance method leaves info null, and Invoke then
    /// throws.
    /// </summary>
    private void NextState()
    {
        string methodName = state.ToString() + "State";
        System.Reflection.MethodInfo info = GetType().GetMethod(methodName, 
                                                                System.Reflection.BindingFlags.NonPublic | 
                                                                System.Reflection.BindingFlags.Instance);
        StartCoroutine((IEnumerator)info.Invoke(this, null));
    }

    /// <summary>
    /// Loops each frame until activated. The looping health-bar sound fills the cinematic, and then
    /// the activate sound replaces it.
    /// </summary>
    private IEnumerator BeginState()
    {
        if (DEBUG_MODE) Debug.Log("Begin: Enter");
        while (state == State.Begin)
        {
            if (activated)
            {
                if (!isHealthBar)
                {
                    MusicPlayer.PlayClip(audio, healthBarSFX);
                    audio.loop = true;
                    isHealthBar = true;
                }
                healthScript.beginFight = true;

                // Sums Time.deltaTime per yielded frame, so the intro lasts about 1.8 seconds
                // after activation.
                cinematicTimer += Time.deltaTime;
                if (cinematicTimer >= timeForCinematic)
                {
                    if (!isActivate)
                    {
                        Util_AudioManager.jukebox.PlayBGM(Util_AudioManager.jukebox.BGM_BossLevel);
                        MusicPlayer.PlayClip(audio, activateSFX);
                        audio.loop = false;
                        isActivate = true;
                    }
                    state = State.Idle;
                }
            }
            yield return 0;
        }
        if (DEBUG_MODE) Debug.Log("Begin: Exit");
        // The combo and movement start only when the fight begins. They are started by name
        // because Enrage pauses RandomMovement by name and Death stops both by name.
        checkDeath = true;
        StartCoroutine("Combo_One");
        StartCoroutine("RandomMovement");
        NextState();
    }
    private IEnumerator IdleState()
    {
        isActivate = false;
        if (DEBUG_MODE) Debug.Log("Idle: Enter");
        timer = 0f;
        while (state == State.Idle)
        {
            timer += Time.deltaTime;

            // Enrage triggers once per fight, the first time health is 35 or lower during Idle.
            if (healthScript.currentHP <= 35f && !enrageAlready)
            {
                enrageAlready = true;
                state = State.Enrage;
            }
            yield return 0;
        }
        if (DEBUG_MODE) Debug.Log("Idle: Exit");
        NextState();
    }
    private IEnumerator EnrageState()
    {
        if (DEBUG_MODE) Debug.Log("Enrage: Enter");
        // Movement pauses for the three-second enrage and restarts with the enraged timings. The
        // running Combo_One picks up the new delays at its next wait.
        StopCoroutine("RandomMovement");
        EnragedState();
        Instantiate(enrageSFX, transform.position, Quaternion.identity);
        ps = (GameObject) Instantiate(ps_enrage, transform.position, Quaternion.identity);
        // Parented so the enrage particles follow the boss; Death destroys them through ps.
        ps.transform.parent = this.transform;
        timer = 0f;
        while (state == State.Enrage)
        {
            timer += Time.deltaTime;
            if (timer >= 3f)
            {
                state = State.Idle;
            }
            yield return 0;
        }
        if (DEBUG_MODE) Debug.Log("Enrage: Exit");
        StartCoroutine("RandomMovement");
        NextState();
    }
    private IEnumerator ChargeState()
    {
        if (DEBUG_MODE) Debug.Log("Charge: Enter");
        timer = 0f;
        // Integer Random.Range excludes the upper bound, so this yields 2 or 3 and never the
        // bullet id 1.
        attackToUse = Random.Range(SWORD_RUSH, IMPALE+1);       // To choose between sword rush and impale 
        RuneFeedback();                                         // To show the icon on scorpion monster
        
        while (state == State.Charge)
        {
            timer += Time.deltaTime;
            if (timer >= 2f)
            {
                state = State.Attack;
            }
            yield return 0;
        }
        if (DEBUG_MODE) Debug.Log("Charge: Exit");
        NextState();
    }
    private IEnumerator AttackState()
    {
        isEnrage = false;
        if (DEBUG_MODE) Debug.Log("Attack: Enter");
        timer = 0f;
        switch (attackToUse)
        {
            case SWORD_RUSH:
                StartCoroutine("Combo_Two");
                break;
            case IMPALE:
                impaleScript.isTriggered = true;
                break;
            default:
                break;
        }
        // The loop body runs once, so Attack lasts a single frame. The chosen attack continues in
        // Combo_Two or the impale script while the machine is already back in Idle.
        while (state == State.Attack)
        {
            state = State.Idle;
            yield return 0;
        }
        if (DEBUG_MODE) Debug.Log("Attack: Exit");
        // Reset to 0, the value that means no pending attack.
        attackToUse = 0;
        NextState();
    }
    private IEnumerator DeathState()
    {
        if (DEBUG_MODE) Debug.Log("Death: Enter");

        // StopCoroutine with a name only affects coroutines that were started by name, as all of
        // these are.
        StopCoroutine("ScorpionAttack_SpreadShots");
        StopCoroutine("RandomMovement");
        StopCoroutine("Combo_One");
        StopCoroutine("Combo_Two");
        Util_AudioManager.jukebox.StopBGM();
        timer = 0f;
        if (ps)
        {
            Destroy(ps);
        }
        
        if (!isDeath)
        {
            MusicPlayer.PlayClip(audio, deathSFX);
            isDeath = true;
        }

        // Repeats every frame for five seconds: the camera reset, the death animation flag and a
        // new explosion particle.
        while (state == State.Death)
        {
            GameObject cam = GameObject.FindGameObjectWithTag("MainCamera");
            cam.GetComponent<PlayerCamera>().ReturnToNormal();
            GetComponent<Animator>().SetBool("isDead", true);
            // Spawn particle effect for monster
            explodePS = (GameObject)Instantiate(deadPS, transform.position, Quaternion.identity);
            explodePS.renderer.sortingLayerName = "ForeGround";
            // When the particle delays -> then the monster dissapears
            timer += Time.deltaTime;
            // After five seconds, the health bar objects, the level controller and the boss are
            // destroyed and normal music resumes; destroying the boss ends this coroutine.
            if (timer >= 5f)
            {
                if (healthScript.bossGO)
                {
                    Destroy(healthScript.bossGO);
                }
                if (healthScript.redHP)
                {
                    Destroy(healthScript.redHP);
                }
                if (healthScript.dummyHP)
                {
                    Destroy(healthScript.dummyHP);
                }

                destroyWall = GameObject.FindGameObjectWithTag("Level1BossController");
                Destroy(destroyWall.gameObject);
                Util_AudioManager.jukebox.PlayBGM(Util_AudioManager.jukebox.BGM_NormalLevel);
                Destroy (gameObject);
            }
            yield return 0;
        }
        if (DEBUG_MODE) Debug.Log("Death: Exit");
        NextState();
    }
    #endregion

    #region combos
    private IEnumerator Combo_One()
    {
        // One round lasts the sum of the three delays: 5.3 seconds with normal tuning and 3.6
        // seconds enraged.
        totalComboTime = firstDelay + secondDelay + thirdDelay;         // To catch the total combo time

        ScorpionAttack_3Shots();
        yield return new WaitForSeconds(firstDelay);
        ScorpionAttack_3Shots();
        yield return new WaitForSeconds(secondDelay);
        ScorpionAttack_5Shots();
        yield return new WaitForSeconds(thirdDelay);
        // After shotsToSpread rounds (7 normal, 4 enraged), the spread volley runs instead of a
        // restart, and it restarts Combo_One itself when done.
        spreadCounter++;
        if (spreadCounter >= shotsToSpread)
        {
            spreadCounter = 0;
            StartCoroutine("ScorpionAttack_SpreadShots");
        }
        else
        {
            StartCoroutine("Combo_One"); //restart
        }
    }
    private IEnumerator Combo_Two()
    {
        totalComboTime = 5f;                                // To catch the total combo time
        // Five swords 0.4 seconds apart, so all of them are placed within about 1.6 seconds.
        float delay = 0.4f;                                 // delay between each sword 

        for (int i = 0; i < 5; i++)
        {
            SwordSpawn(i);                                  // to know its the 1st, second or the last sword
            yield return new WaitForSeconds(delay);
        }
        StopCoroutine("Combo_Two");
    }
    #endregion

    #region combo functions
    /// <summary>
    /// Fires at 225, 270 and 315 degrees, which are down-left, left and up-left under BulletSpawn's
    /// angle convention.
    /// </summary>
    private void ScorpionAttack_3Shots()
    {
        // Constants
        float initAngle = 225f;
        float angleDiff = 45f;
        Instantiate(energyBoltSFX);         // Shooting sfx here
        for (int i = 0; i < 3; i++)
        {
            BulletSpawn(initAngle + angleDiff * i);
        }
    }
    /// <summary>
    /// Fires five bullets 22.5 degrees apart over the same 225 to 315 fan.
    /// </summary>
    private void ScorpionAttack_5Shots()
    {
        // Constants
        float initAngle = 225f;
        float angleDiff = 22.5f;
        Instantiate(energyBoltSFX);         // Shooting sfx here
        for (int i = 0; i < 5; i++)
        {
            BulletSpawn(initAngle + angleDiff * i);
        }
    }
    /// <summary>
    /// Fires 45 single shots 0.1 seconds apart: a sweep from 225 to 309 degrees, a sweep back from
    /// 315 to 231, then the first sweep again. It then waits thirdDelay before Combo_One resumes.
    /// </summary>
    private IEnumerator ScorpionAttack_SpreadShots()
    {
        // Constant
        float initAngle = 225f;
        float endAngle = 315f;
        float angleDiff = 6f;
        float delay = 0.1f;
        
        for (int i = 0; i < 15; i++) 
        {
            Instantiate(energyBoltSFX);         // Shooting sfx here
            BulletSpawn(initAngle + angleDiff * i);
            yield return new WaitForSeconds(delay);
        }

        for (int i = 0; i < 15; i++)
        {
            Instantiate(energyBoltSFX);         // Shooting sfx here
            BulletSpawn(endAngle - angleDiff * i);
            yield return new WaitForSeconds(delay);
        }

        for (int i = 0; i < 15; i++)
        {
            Instantiate(energyBoltSFX);         // Shooting sfx here
            BulletSpawn(initAngle + angleDiff * i);
            yield return new WaitForSeconds(delay);
        }
        yield return new WaitForSeconds(thirdDelay);
        StartCoroutine("Combo_One");            // reset back
    }

    private void BulletSpawn(float bulletAngle)
    {
        GameObject bullet = (GameObject)Instantiate(normalBullet, transform.position, Quaternion.identity);
        // Puts sine on x and cosine on y, so 0 points up, 90 right, 180 down and 270 left; for
        // example, 225 gives about (-0.71, -0.71), down-left. The force is scaled by the tuned
        // bullet speed: 500 normal, 650 enraged.
        Vector2 force = new Vector2(Mathf.Sin(bulletAngle / 180 * Mathf.PI), Mathf.Cos(bulletAngle / 180 * Mathf.PI));
        bullet.rigidbody2D.AddForce(force.normalized * normalBulletSpeed);
        // Each bullet is removed after five seconds, whether or not it hit anything.
        Destroy(bullet, 5f);
    }

    private void SwordSpawn(int i)
    {
        // Uses cosine on x, unlike BulletSpawn. Swords sit 5.5 units from the holder at 270, 225,
        // 180, 135 and 90 degrees, so i 0 is directly below, i 2 directly left and i 4 directly
        // above.
        float angle = 270 - i * 45;
        float angleRad = angle / 180 * Mathf.PI;  //convert to rad
        float angleCos = Mathf.Cos(angleRad);
        float angleSin = Mathf.Sin(angleRad);

        Vector3 swordInitPos = swordHolder.transform.position;
        GameObject sword = (GameObject)Instantiate(swordBullet, new Vector3(swordInitPos.x + angleCos * 5.5f, 
                                                   swordInitPos.y + angleSin * 5.5f, swordInitPos.z), 
                                                   Quaternion.identity);
        Transform swordParent = swordHolder.transform;
        // Parented to the holder so the swords move with it.
        sword.transform.parent = swordParent;
    }

    /// <summary>
    /// Makes three moves separated by moveDelay, waits nextMoveDelay, then restarts itself by name
    /// so that Enrage and Death can stop it.
    /// </summary>
    private IEnumerator RandomMovement()
    {
        moveDone = false;
        moveY = transform.position.y;

        for (int i = 0; i < 3; i++)
        {
            // moveY holds the last target, so moves alternate between the bands. A start position
            // outside -7..-4, such as y -3.5 or 0, moves down first.
            if (moveY >= lowMinY && moveY <= lowMaxY)      // if within low range - move up
            {
                MoveUp();
            }
            else                                           // else move down 
            {
                MoveDown();
            }
            if (i < 2)    // Parameter for only 3 moves 
            {
                yield return new WaitForSeconds(moveDelay);
            }
        }
        moveDone = true;
        yield return new WaitForSeconds(nextMoveDelay);     //  wait till next round of random movement
        StartCoroutine("RandomMovement");
        yield return 0;
    }

    private void MoveUp()
    {
        MusicPlayer.PlayClip(audio, moveUp);
        moveY = Random.Range(hiMinY, hiMaxY);
        // iTween moves only y, over moveTime, with an ease-out curve.
        iTween.MoveTo(this.gameObject, iTween.Hash("y", moveY, "time", moveTime, "easeType", "easeOutSine"));
    }

    private void MoveDown()
    {
        MusicPlayer.PlayClip(audio, moveDown);
        moveY = Random.Range(lowMinY, lowMaxY);
        iTween.MoveTo(this.gameObject, iTween.Hash("y", moveY, "time", moveTime, "easeType", "easeOutSine"));
    }

    /// <summary>
    /// Shows the chosen attack's rune 4.2 units left of the boss, parented to it and removed after
    /// five seconds; attackToUse 0 shows nothing.
    /// </summary>
    private void RuneFeedback()
    {
        Transform parent = transform;
        Vector3 pos = transform.position;

        switch (attackToUse)
        {
            case SWORD_RUSH:
                GameObject sword = (GameObject)
                    Instantiate(runeSword,
                    new Vector3(pos.x + runeOffsetX, pos.y + runeOffsetY, pos.z),
                    Quaternion.identity);
                sword.transform.parent = parent;
                Destroy(sword, 5f);
                break;
            case IMPALE:
                GameObject impale = (GameObject)
                    Instantiate(runeImpale,
                    new Vector3(pos.x + runeOffsetX, pos.y + runeOffsetY, pos.z),
                    Quaternion.identity);
                impale.transform.parent = parent;
                Destroy(impale, 5f);
                break;
            default:
                break;
        }
    }
    #endregion

    #region states settings

    /// <summary>
    /// Normal tuning, applied in Start; EnragedState overwrites the same fields.
    /// </summary>
    private void NormalState()
    {
        normalBulletSpeed = 500f;
        firstDelay = 1.5f;
        secondDelay = 1.8f;
        thirdDelay = 2f;
        moveTime = 1f;
        moveDelay = 3.5f;
        nextMoveDelay = 6f;
        shotsToSpread = 7;
        cooldownSA = 12f;
    }

    /// <summary>
    /// Faster bullets, shorter waits and more frequent spreads and special attacks after enraging.
    /// </summary>
    private void EnragedState()
    {
        normalBulletSpeed = 650f;
        firstDelay = 0.8f;
        secondDelay = 1.3f;
        thirdDelay = 1.5f;
        moveTime = 0.5f;
        moveDelay = 2f;
        nextMoveDelay = 4f;
        shotsToSpread = 4;
        cooldownSA = 9.5f;
    }

    #endregion
}
