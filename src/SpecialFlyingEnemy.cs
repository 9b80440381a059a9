using UnityEngine;

/// <summary>
/// Runs once per object: Idle until detected is true, then Descending, Movement, and finally Dead.
/// Nothing in this script sets detected.
/// </summary>
public class SpecialFlyingEnemy : MonoBehaviour 
{
	public enum State
	{
		Idle,
		Descending,
		Movement,
		Dead
	}
	
	public State state;
	public bool detected;				
	private Vector3 startingPoint;		// Start point of the flying sequence
	public bool flyLeft;				// Will it fly to the left?
	public float speed = 10f;			// Flying speed
	public AudioClip descend, movement;	
	
	public GameObject explosion;
	
	
	private bool isDescend;
	private bool isMoving;
	
	private Animator thisAnim;
	private SpriteRenderer spriteRend;
		
	public GameObject hitPS;
	
	// Use this for initialization
	void Start () 
	{
		state = State.Idle;
		startingPoint = transform.position;		// Start moving from starting point
		thisAnim = gameObject.GetComponent<Animator>();
		
		spriteRend = gameObject.GetComponent<SpriteRenderer>();
		
		isDescend = false;	// To check descending sound
		isMoving = false;	// To check moving sound
	}
	
	// Update is called once per frame
	void Update () 
	{
		switch(state)
		{
			case State.Idle:
				if(detected)
					state = State.Descending;
				break;
			
			case State.Descending:
				DescendOFTHEDRAGON();
				break;
			
			case State.Movement:
				DragonFLYINGINTHESKY();
				break;
			
			case State.Dead:
				rigidbody2D.velocity = Vector3.zero;
				rigidbody2D.angularVelocity = 0;
				collider2D.enabled = false;
				// Destroy waits until the sprite's alpha reaches 0. This script never changes the
				// sprite color itself.
				if(spriteRend.color.a <= 0)
					Destroy(gameObject);
				break;
		}
	}
	
	//Start to move from Start pos and descent
	void DescendOFTHEDRAGON()
	{
		// isDescend and isMoving are never reset, so each sound plays at most once per enemy.
		if(isDescend == false)	//play sound once
		{
			MusicPlayer.PlayClip(audio, descend);
			isDescend = true;
		}
		
		// Drops 2 units below the start at half speed. With speed 10 that is 5 units per second,
		// so about 0.4 seconds.
		if (transform.position.y > startingPoint.y - 2)	//hard-coded pos
			transform.position -= new Vector3(0, 1, 0) * Time.deltaTime * speed * 0.5f;
		else
			state = State.Movement;								
	}
	
	// move horizontally across the screen
	void DragonFLYINGINTHESKY()	
	{
		if(isMoving == false)
		{
			MusicPlayer.PlayClip(audio, movement);	//play movement sound
			isMoving = true;
		}
		
		// Crosses at half speed (5 units per second at speed 10), and dies once x passes +50 or
		// -50.
		int directionMod = 1;					
		if(flyLeft == true)
			directionMod = -1;
			
		// If flyLeft is true, it will move to the left. If false, to the right.	
		transform.position += new Vector3(1, 0, 0) * Time.deltaTime * speed/2 * directionMod;	
		
		// Fly outta sight -> die
		if(transform.position.x > 50)
			state = State.Dead;
		else if(transform.position.x < -50)
			state = State.Dead;
	}
	
	void OnCollisionEnter2D(Collision2D collider)
	{
		// The hit effect spawns on every collision, not only player or wall hits.
		Instantiate(hitPS, transform.position, Quaternion.identity);
		
		// Collide w/ Player -> Play explosion animation 
		if (collider.gameObject.tag == "Player")
		{
			collider.gameObject.GetComponent<KnockBackEffect>().KnockBack(gameObject);
			collider.gameObject.GetComponent<PlayerBehaviour>().DamagePlayer();
			Instantiate(explosion, collider.transform.position, Quaternion.identity);
			thisAnim.SetTrigger("isDead");
			state = State.Dead;
		}
		else if (collider.gameObject.name == "Wall" || collider.gameObject.tag == "Wall")
		{
			// Destroy takes effect at the end of the frame, so the trigger and state change below
			// still run.
			Destroy(gameObject);
			thisAnim.SetTrigger("isDead");
			state = State.Dead;
		}
	}
}
