/*
 * A turret with a state machine: NextState starts the coroutine named after the current state, and
 * each state hands off to the next when `state` changes. It idles until isActivated is set, waits
 * cooldown seconds, then fires one bullet every shootDelay while stepping the angle 22.5 degrees
 * at a time, reversing direction after five shots. After two sweeps it clears isActivated and
 * returns to Idle.
 */
using UnityEngine;
using System.Collections;

public class UFOTurret : MonoBehaviour {
    private bool DEBUG_MODE = false;

    public enum State { Idle, Activated, Shoot, Death };
    public State state;

    public int turretHP = 3;

	// Relevant prefab
	public GameObject turretBullet;

    // Values for Bullet
	private float bulletAngle;
	private Vector2 bulletDir;

    // Bullet Count Down
	private float timer;
	private float cooldown;
	public float bulletSpeed = 400f;

    //Limits of the Angles
    private float minAngle = 135f;
    /// <summary>
    /// Sweep limits; Shoot starts from one of them depending on shootLeft.
    /// </summary>
    private float maxAngle = 225f;
    private float anglePlus = 22.5f;

    public float shootDelay = 0.4f;

    // Counter to Direction
	public bool shootLeft = false;
	private float shootCounter = 0;

    public bool isActivated = false;

    //offset
    private float offsetX = 1.5f;
    private float offsetY = 1.5f;

    private float completePattern;

	// Sounds
	public GameObject energyBoltSFX;
    
    // ============ METHODS ============ //

	// Use this for initialization
	void Start () {
		state = State.Idle;
        NextState();
        timer = 10;
	}
    
    /// <summary>
    /// Dispatches by name, so State.Shoot runs ShootState; each State value needs a matching
    /// private IEnumerator method.
    /// </summary>
    void NextState()
    {
        string methodName = state.ToString() + "State";
        System.Reflection.MethodInfo info = GetType().GetMethod(methodName, 
                                                                    System.Reflection.BindingFlags.NonPublic | 
                                                                    System.Reflection.BindingFlags.Instance);
        StartCoroutine((IEnumerator)info.Invoke(this, null));
    }

    IEnumerator IdleState()
    {
        if(DEBUG_MODE) Debug.Log("Idle: Enter");

        while(state == State.Idle)
        {
            // Idle waits for another script to set isActivated.
            if(isActivated)
            {
                state = State.Activated;
            }
            yield return 0;
        }

        if(DEBUG_MODE) Debug.Log("Idle: Exit");
        NextState();
    }

    IEnumerator ActivatedState()
    {
        if(DEBUG_MODE) Debug.Log("Activated: Enter");

        timer = 0;
        
        while(state == State.Activated)
        {
            timer += Time.deltaTime;
            // Waits cooldown seconds before the volley starts.
            if(timer >= cooldown)
            {
                timer = 0;
                state = State.Shoot;
            }

            yield return 0;
        }
        
        if(DEBUG_MODE) Debug.Log("Activated: Exit");
        NextState();
    }

    IEnumerator ShootState()
    {
        if(DEBUG_MODE) Debug.Log("Shoot: Enter");

        timer = 0;
        // With shootLeft false the start is 225, and each shot first steps 22.5 down, firing at
        // 202.5, 180, 157.5, 135 and 112.5. After the flip it steps back up through 135 to 225.
        if(shootLeft == true)
        {
            bulletAngle = minAngle;
        }
        else
        {
            bulletAngle = maxAngle;
        }
        
        while(state == State.Shoot)
        {
            timer += Time.deltaTime;
			
			// This check comes before the timer, so the direction flips on the frame after the
			// fifth shot, and each flip counts one finished sweep.
			if(shootCounter>=5)
			{
				shootLeft = !shootLeft;
				shootCounter = 0;
                completePattern++;
			}
			
			if(timer >= shootDelay)
			{
				timer = 0;
				shootCounter++;
				
				if(shootLeft==true)
				{
					bulletAngle += anglePlus;
				}
				else
				{
					bulletAngle -= anglePlus;
				}
				// Call for shooting
				ShootingPattern();
			}
			
            // Two sweeps (ten shots, 0.4 s apart) end the volley. shootLeft has flipped twice by
            // then, so the next volley starts from the same side.
            if(completePattern >= 2)
            {
                completePattern = 0;
                state = State.Idle;
            }

            yield return 0;
        }
        
        if(DEBUG_MODE) Debug.Log("Shoot: Exit");
        // isActivated is cleared so Idle waits to be activated again instead of firing at once.
        isActivated = false;
        state = State.Idle;

        NextState();
    }

    IEnumerator DeathState()
    {
        if(DEBUG_MODE) Debug.Log("Death: Enter");

        while(state == State.Death)
        {
            yield return 0;
        }

        if(DEBUG_MODE) Debug.Log("Death: Exit");
        NextState();
    }

	void ShootingPattern()
	{
		Instantiate (energyBoltSFX);

		// The bullet starts 1.5 units from the centre along its firing direction; at 180 degrees
		// it appears 1.5 units below.
		GameObject tempBullet = Instantiate (turretBullet, new Vector2 (transform.position.x+Mathf.Sin (bulletAngle/180 * Mathf.PI) * offsetX, transform.position.y+Mathf.Cos (bulletAngle / 180 * Mathf.PI) * offsetY), Quaternion.identity) as GameObject;
		// Uses degrees clockwise from straight up: x from the sine, y from the cosine.
		Vector2 bulletDir = new Vector2 (Mathf.Sin (bulletAngle / 180 * Mathf.PI), Mathf.Cos (bulletAngle / 180 * Mathf.PI));
		tempBullet.rigidbody2D.AddForce (bulletDir.normalized*bulletSpeed);

		
		Destroy (tempBullet.gameObject, 5);
	}
}
