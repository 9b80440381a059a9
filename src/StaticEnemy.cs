/*
 * Drives a stationary enemy whose head either sweeps back and forth or turns toward a detected
 * player. Start finds the Head Model/Head/VisionCone transforms, and NextState launches the
 * coroutine named after the current state, whose loop calls SightTracking each unpaused frame.
 * Update runs TestSwitch, a countdown that flips the sweep direction through turn and re-arms the
 * sound through playSound.
 */
using UnityEngine;
using System.Collections;


public class StaticEnemy : MonoBehaviour {
	
	public bool 		turn = true;
	public bool 		canSearch = true;	
	public State 		state;
	public float 		rotateSpeed = 35.0f;
	public float 		searchTime = 5.0f;

	private Transform 	theHead;
	private Transform	visionCone;
	private GameObject 	player;
	private bool		canTurn;
	private GameController gameCtrl;
	private bool		isRotating;
	private bool 		audioAllowed;
	private GameObject 	loadScreen;
		
	public AudioClip 	headRotateSFX;
	private bool 		playSound = true;
	

	void Start () {

		gameCtrl = GameObject.Find("_GameController").GetComponent<GameController>();
		player = GameObject.Find("Player");

		theHead = transform.Find("Head Model");
		visionCone = theHead.transform.Find("Head").transform.Find("VisionCone");
		NextState();

		loadScreen = GameObject.Find("Loading Background");

		Invoke("AllowSFX", 1.5f);

		isRotating = false;
	}

	private void AllowSFX()
	{
		audioAllowed = true;
	}

	void Update()
	{
		TestSwitch();

		if (gameObject.GetComponent<EnemyHealth>().curHealth <= 0)
		{
			canSearch = false;
		}

	}

	/// <summary>
	/// Loops once per frame while state is Scan, then hands off to the coroutine for the new state.
	/// </summary>
	IEnumerator ScanState()
	{
		while (state == State.Scan) 
		{
			if (!gameCtrl.isGameOver && !gameCtrl.isOnGameOver && !gameCtrl.isPaused && !gameCtrl.isGameOver) 
			{
				SightTracking();	
			}
			yield return 0;
		}
		
		NextState();
	}
	
	private void NextState()
	{
		// Scan maps to ScanState, so every State value needs a private instance method of that
		// name that returns IEnumerator.
		string methodName = state.ToString() + "State";
		System.Reflection.MethodInfo info =
			GetType().GetMethod(methodName,
			                    System.Reflection.BindingFlags.NonPublic |
			                    System.Reflection.BindingFlags.Instance);
		StartCoroutine((IEnumerator)info.Invoke(this, null));
	}

	
	private void SightTracking()
	{		
		if (player != null && player.GetComponent<PlayerBehaviour>().state != PlayerBehaviour.State.Dying)
		{
			if (visionCone.gameObject.GetComponent<EnemySight>().detected && GetComponent<EnemyHealth>().curHealth > 0)
			{
				// This is the angle from +x of the vector from the player to the head; Acos only
				// spans 0 to pi, so a negative y is mirrored below to cover the full circle.
				Vector2 dirVector = theHead.transform.position - visionCone.gameObject.GetComponent<EnemySight>().thePlayer.transform.position;
				float rotationAngle = Mathf.Acos(Vector2.Dot(dirVector.normalized, new Vector2(1.0f, 0.0f)));
				float angularDistance = rotationAngle - transform.rotation.eulerAngles.z;
				
				if (dirVector.y < 0)
				{
					rotationAngle = 2.0f * Mathf.PI - rotationAngle;
				}
			
				rotationAngle *= Mathf.Rad2Deg;
			
				// Example: dirVector (0,-1) gives 90°, which is mirrored to 270°; with the head at
				// z 10, angularDistance is -260, and it is taken before rotationAngle wraps to
				// -90.
				angularDistance = theHead.transform.eulerAngles.z - rotationAngle;

				if (rotationAngle > 180)
				{
					rotationAngle -= 360;
				}
				if (rotationAngle < -180)
				{
					rotationAngle += 360;
				}

				
				// Within half a turn, the head steps rotateSpeed degrees per call toward the
				// target and snaps to it once within one step; otherwise it steps the other way,
				// along the shorter arc.
				if (Mathf.Abs(angularDistance) < 180)
				{
					if (angularDistance < -rotateSpeed)
					{
						theHead.transform.rotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, theHead.transform.eulerAngles.z + rotateSpeed));
					}
					else if (angularDistance > rotateSpeed)
					{
						theHead.transform.rotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, theHead.transform.eulerAngles.z - rotateSpeed));
					}
					else
					{
						theHead.transform.rotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, rotationAngle));
					}
				}
				else
				{
					if (angularDistance < 0)
					{
						theHead.transform.rotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, theHead.transform.eulerAngles.z - rotateSpeed));
					}
					else
					{
						theHead.transform.rotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, theHead.transform.eulerAngles.z + rotateSpeed));
					}
				}
			} 
			else if (canSearch)
			{
				// The sweep speed is rotateSpeed degrees per second; turn true rotates toward
				// negative z.
				if(turn)
				{
					theHead.transform.Rotate(Vector3.forward * -rotateSpeed * Time.deltaTime, Space.World); 
					if (renderer.isVisible) {
						PlaySound();	
					}
				}
				else
				{
					theHead.transform.Rotate(Vector3.forward* rotateSpeed * Time.deltaTime, Space.World); 
					if (renderer.isVisible) {
						PlaySound();	
					}
				}
				
			} 
			else if (!isRotating)
			{
				isRotating = true;
			}

		}
	}

	
	private void PlaySound()
	{
		// playSound is cleared after one play until TestSwitch reverses the sweep, so the clip
		// plays at most once per direction.
		if (playSound && !loadScreen.GetComponent<LoadingScreen>().isLoading && !loadScreen.GetComponent<LoadingScreen>().isWaiting && audioAllowed) {
			MusicPlayer.PlayClip(audio, headRotateSFX);
			playSound = false;
		}		
	}


	IEnumerator Switch()
	{
		yield return new WaitForSeconds(searchTime);
		StartCoroutine("Switch");
	}

	
	public void TestSwitch()
	{
		// Counts down to 0, then reverses the sweep and resets to 5; a value above 5 is clamped to
		// 5 without counting.
		if (searchTime > 0 && searchTime <= 5.0f)
		{
			searchTime -= Time.deltaTime;
		}
		else if (searchTime <= 0)
		{
			turn = !turn;
			searchTime = 5;
			playSound = true;
		}
		else {
			searchTime = 5;
		}
	}
	
	public enum State
	{
		Scan,
		Die
	}
}
