/*
 * Runs a thrown sword through three coroutine states, where NextState starts the private method
 * named after the current state. Spawn plays a sound and waits 0.2 s, and Target aims at where the
 * player stands at that moment, then holds for releaseTime. Fly then pushes the sword once along
 * that direction. Touching the player deals damage with a sound and a particle ring.
 */
using UnityEngine;
using System.Collections;

public class SwordBullet : MonoBehaviour 
{
	/// <summary>
	/// Each value needs a private method named value plus "State"; FlyState never changes state
	/// itself, so Fly is where the sequence stays.
	/// </summary>
	public 	enum 		State {Spawn, Target, Fly};
	public  State 		state;
	private bool 		DEBUG_MODE		= false;
	private GameObject 	player;
	private PlayerBehaviour playerScript;
	private float 		damage 			= 8f;
	private float		timer			= 0;
	private float		swordSpeed		= 1500f;
	private float		releaseTime		= 4f;
	private Vector3 	playerPos;
	private Vector3		dir;
	public 	GameObject	trail;
	private float		angle;
	public 	AudioClip      spawnSnd;
	public 	AudioClip      flySnd1;
	public 	AudioClip      flySnd2;
	public 	AudioClip      flySnd3;
	public 	AudioClip      flySnd4;
	public 	AudioClip      flySnd5;
	private AudioClip	   flySnd;
	public 	GameObject	   hitSnd;
	private int				randSnd;
	public	GameObject		ringHitPS;
	/// <summary>
	/// This is the amount the trigger applies on hitting the player.
	/// </summary>
	private float		   swordDamage = 6f;

	// Use this for initialization
	void Start () 
	{
		if(player == null)
		{
			player = GameObject.FindGameObjectWithTag("Player");
		}

		if(playerScript == null && player)
		{
			playerScript = player.GetComponent<PlayerBehaviour>();
		}

		state = State.Spawn;
		NextState();

		// flySnd is chosen after the Spawn coroutine has started, and only FlyState, over 4 s
		// later, plays it. Range(0,5) gives 0 to 4, one case each.
		randSnd		= Random.Range(0,5);
		switch(randSnd)
		{
		case 0:
			flySnd = flySnd1;
			break;
		case 1:
			flySnd = flySnd2;
			break;
		case 2:
			flySnd = flySnd3;
			break;
		case 3:
			flySnd = flySnd4;
			break;
		case 4:
			flySnd = flySnd5;
			break;
		}
	}

	void NextState()
	{
		string methodName 	= state.ToString() + "State";
		var info 			= GetType().GetMethod(methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
		StartCoroutine((IEnumerator)info.Invoke(this, null));
	}

	IEnumerator SpawnState()
	{
		if(DEBUG_MODE)
		{
			Debug.Log ("Spawn: Enter");
		}
		timer		= 0;
		MusicPlayer.PlayClip(audio, spawnSnd);

		while (state == State.Spawn)
		{
			timer += Time.deltaTime;

			if(timer >= .2f)
			{
				state = State.Target;
			}

			yield return 0;			
		}

		if(DEBUG_MODE)
		{
			Debug.Log ("Spawn: Exit");
		}
		NextState();
	}

	IEnumerator TargetState()
	{
		if(DEBUG_MODE)
		{
			Debug.Log ("Target: Enter");
		}

		// Without a player, playerPos keeps its previous value, which is zero on first use.
		if(player)
		{
			playerPos 		= player.transform.position;
		}
		dir				= playerPos - transform.position;
		// Atan2(x, y) measures the angle from world up, positive toward +x. A player straight to
		// the right gives 90°, so the sword turns -90° about z over 1 s.
		angle  = Mathf.Atan2(dir.x, dir.y) * Mathf.Rad2Deg;
		iTween.RotateAdd(gameObject, iTween.Hash("z", -angle, "time", 1.0f, "easeType", "easeOutBack"));

		timer			= 0;


		while(state == State.Target)
		{
			timer += Time.deltaTime;
			// The aim is fixed on entry, so the player moving during these 4 s does not change
			// dir.
			if(timer >= releaseTime)
			{
				state = State.Fly;
			}

			yield return 0;
		}

		if(DEBUG_MODE)
		{
			Debug.Log ("Target: Exit");
		}
		NextState();
	}

	IEnumerator FlyState()
	{
		if(DEBUG_MODE)
		{
			Debug.Log("Fly: Enter");
		}

		AttachTrail();
		// A single force of 1500 along the normalized aim; the body's motion after that is left to
		// physics.
		rigidbody2D.AddForce(new Vector2(dir.x, dir.y).normalized * swordSpeed);
		MusicPlayer.PlayClip(audio, flySnd);

		while(state == State.Fly)
		{
			yield return 0;
		}

		if(DEBUG_MODE)
		{
			Debug.Log ("Fly: Exit");
		}
		NextState();
	}

	void AttachTrail()
	{
		Transform parentTransform 	= this.transform;
		// The trail is parented to the sword so it follows the flight.
		GameObject currentTrail		= Instantiate(trail, this.transform.position, Quaternion.identity) as GameObject;
		currentTrail.transform.parent = parentTransform;
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.gameObject.tag == "Player")
		{
			col.GetComponent<PlayerBehaviour>().DamagePlayer2(swordDamage);
			Instantiate(hitSnd, col.transform.position, Quaternion.identity);
			// The ring is tilted 45° on x with a random spin about y.
			Instantiate(ringHitPS, col.transform.position, Quaternion.Euler(45, Random.Range(0, 360), 0));
		}
		
	}

}
