/*
 * Drives the 2D orthographic camera, choosing each frame between following the player, free
 * panning, a god mode that drags the player along, and scripted boss-intro sequences. Start snaps
 * the camera to the player and turns the map image size into world-space clamp bounds. Update then
 * runs ScanEffect, which can switch panning on or off, and dispatches to at most one movement
 * routine based on the panningMode, godMode and eventMode flags. The boss routines advance in
 * phases kept in private bool flags and timers, and RestartPlayerCamera rewinds the phase flags.
 * Other scripts steer the camera through the static expandCameraRange and isToPlayer flags and the
 * public ReturnToNormal methods.
 */
using UnityEngine;

public class PlayerCamera : MonoBehaviour
{
	//Public Variables
	public GameObject player;
	public GameObject UIgo;
	/// <summary>
	/// Target UI scale during a boss zoom; EventMovementBoss2 overwrites its x and y with 1.7,
	/// which also affects the scorpion zoom because the field is shared.
	/// </summary>
	public Vector3 UIgoScale;

	//Background
	public GameObject loadingBg;

	/// <summary>
	/// Map image size in world units; BoundingCalculations turns it into the minX..maxY clamp range
	/// during Start, so it has to be set beforehand.
	/// </summary>
	public float magicNumberImageWidth;
	public float magicNumberImageHeight;

	//BoundingBox Camera
	public float maxX;
	/// <summary>
	/// These bounds are public, but BoundingCalculations overwrites all four in Start, so values
	/// set before then have no effect.
	/// </summary>
	public float minX;
	public float maxY;
	public float minY;

	/// <summary>
	/// Camera y held while the player is mid-jump; CameraMovement and Boss2CameraMovement refresh
	/// it only when they track the player's y directly.
	/// </summary>
	private float cameraTempYAxis;

	/// <summary>
	/// Mode flags read by Update; each routine runs only when its flag is the sole one set, so with
	/// any two set at once no movement routine runs.
	/// </summary>
	public bool panningMode;
	public bool godMode;
	public bool eventMode;
	
	public GameObject eventTarget;
	public GameObject cameraCheckpoint1;
	public GameObject cameraCheckpoint2;
	public GameObject cameraMidpoint;


	public GameObject cameraCheckpoint1_Boss2;
	
	/// <summary>
	/// Phase flags for the scorpion intro (first two) and the UFO intro (firstCheckpoint2); each
	/// flips to true once and stays that way until RestartPlayerCamera.
	/// </summary>
	private bool firstCheckpoint, secondCheckpoint, firstCheckpoint2;

	/// <summary>
	/// One-shot guards so the pan-in and pan-out sounds spawn once per key press rather than every
	/// frame.
	/// </summary>
	private bool isPanIn = false, isPanOut = false;
	public GameObject panInSnd, panOutSnd;
	
	//Timer
	private float bosstimer = 5.0f, boss2timer = 5.0f, boss2timerCountdown = 3.3f;
	/// <summary>
	/// Gate the boss zooms in EventMovementBoss and EventMovementBoss2; ActivateScor and
	/// ActivateUFO set them to true.
	/// </summary>
	private bool scorBoss = false;
	private bool UFOBoss =false;

	//GameObject References
	private GameController gameCtrl;

	public GameObject panFeedback;
	private GameObject panningFB;

	/// <summary>
	/// True while a pan feedback instance exists, so holding X spawns only one.
	/// </summary>
	private bool onStage = false;

	private GameObject bossScorpion;
	private BossScorpionBehaviour scorpionScript;
	private LevelSelection lvlSelect;

	public GameObject blackBar1, blackBar2;

	private GameObject warningGO;
	private BossWarning warningScript;

	/// <summary>
	/// Static so SpecialCameraCondition can switch CameraMovement between the plain bounds and the
	/// per-level ones.
	/// </summary>
	public static bool expandCameraRange;
	private bool panToMini;

	// Use this for initialization
	void Start ()
	{
		//Reference to Player
		player = GameObject.Find("Player");
		// Keeps the camera's own z; only x and y snap to the player.
		this.transform.position = new Vector3(player.transform.position.x,player.transform.position.y,this.transform.position.z);
		loadingBg = GameObject.Find("Loading Screen");
		// The loading screen is centred on the camera while keeping its own depth.
		loadingBg.transform.position = new Vector3(this.transform.position.x,this.transform.position.y,loadingBg.transform.position.z);
		//Calculate Camera Bound
		BoundingCalculations();

		gameCtrl = GameObject.Find("_GameController").GetComponent<GameController>();
		onStage = false;
	}

    public GameObject offsetCamera;

    //FixedUpdate
    void FixedUpdate()
    {
        // Looked up on every physics step, so a Level-tagged object appearing in or leaving the
        // scene changes the follow offset without any callback; null means no offset.
        if(GameObject.FindGameObjectWithTag("Level") != null)
        {
            offsetCamera = GameObject.FindGameObjectWithTag("Level");
        }
        else
        {
            offsetCamera = null;
            
        }
    }
	
	//Update
	public bool secondBoss;

    public static bool isToPlayer = false;
	/// <summary>
	/// Nothing moves while paused or after game over. ScanEffect runs before the mode dispatch, so
	/// pressing X switches to panning in the same frame. Because each branch tests all three flags,
	/// god mode combined with panning or an event leaves the camera with no movement routine.
	/// </summary>
	void Update () {
        if (!gameCtrl.isPaused && !gameCtrl.isGameOver)
        {
            // toggle god mode
            ScanEffect();
            if (Input.GetKeyDown(KeyCode.G))
                godMode = !godMode;

            if (!panningMode && !godMode && !eventMode)    // in normal mode
            {
                // Normal mode eases the zoom back to orthographic size 6 and the UI back to unit
                // scale, gradually undoing any boss zoom.
                camera.orthographicSize = Mathf.Lerp(camera.orthographicSize, 6.0f, Time.deltaTime * 0.75f);
                UIgo.transform.localScale = Vector3.Lerp(UIgo.transform.localScale, new Vector3(1f, 1f, 0f), Time.deltaTime * .5f);
                CameraMovement();
            }
            else if (!panningMode && godMode && !eventMode)                                  // in god mode
            {
                GodMovement();
            }
            else if (!panningMode && !godMode && eventMode)                                  // in event mode
            {
                EventMovement();
            }
            else if (panningMode && !godMode && !eventMode)                                  // in panning mode
            {
                PanMode();
            }
        }
	}
	
	//Scan Effect
	void ScanEffect()
	{
        // Holding X sets panning and locks the player on every frame; the feedback object is
        // parented to the camera so it travels with the pan.
        if (Input.GetKey(KeyCode.X))
		{
			panningMode = true;
			isPanOut = false;
			player.GetComponent<PlayerBehaviour>().restrictMovement = true;
			if (!onStage)
			{
				panningFB = Instantiate(panFeedback, new Vector3(this.transform.position.x,this.transform.position.y,0f), Quaternion.identity) as GameObject;
				panningFB.transform.parent = transform;
				onStage = true;
			}
		}
		else if (Input.GetKeyUp(KeyCode.X))
		{
			// GetKeyUp is true only on the release frame; isPanOut, which is cleared while X is
			// held, limits the sound and cleanup to one run per press.
			if (!isPanOut)
			{
				Instantiate(panOutSnd, Vector3.zero, Quaternion.identity);
				Destroy(panningFB);
				onStage = false;
				isPanOut = true;
				player.GetComponent<PlayerBehaviour>().restrictMovement = false;
			}
			panningMode = false;
		}
    }
    // eventMode for boss
    void EventMovement()
    {
        // The sequence depends on the current level: 6 runs the scorpion intro, 11 runs the UFO
        // intro, and for any other level the camera stays still for as long as eventMode is set.
        GameObject levelSelectController = GameObject.Find("_LevelSelectionController");
        if (levelSelectController.GetComponent<LevelSelection>().iCurrentLevel == 6)
            EventMovementBoss();
        else if(levelSelectController.GetComponent<LevelSelection>().iCurrentLevel == 11)
        {
            GameObject rocksDoodad = GameObject.Find("ROCKS_DOODAD");
            if (rocksDoodad != null)
            {
                eventMode = true;
            }
            else
            {
                // The UFO's crash has cleared the rocks: the view goes back to the player.
                ReturnToNormal2();
            }
            // This runs whether or not the rocks remain, so ReturnToNormal2 and a boss sequence
            // can both act in the same frame.
            if (!secondBoss)
            {
                EventMovementBoss2();
            }
            else
            {
                EventMovementBoss3();
            }
        }
    }
    //GodMode
    void GodMovement()
    {
        // A lerp from x to x+1 with t = 5·dt moves exactly 5·dt units, so the camera travels about
        // 5 units per second (about 0.083 units a frame at 60 fps). Only one axis moves per frame,
        // in the priority right, left, up, down, and no clamping is applied.
        Vector3 godTravelSpeed = new Vector3(1f, 1f, 0f);

        if (Input.GetKey(KeyCode.RightArrow))
        {
            this.transform.position = new Vector3(Mathf.Lerp(camera.transform.position.x, camera.transform.position.x + godTravelSpeed.x, Time.deltaTime * 5f), camera.transform.position.y, this.transform.position.z);
            // camera.transform is this object's transform and has already moved on the line above,
            // so the player lands 3·dt ahead of the new camera position, at z 3.
            player.transform.position = new Vector3(Mathf.Lerp(camera.transform.position.x, camera.transform.position.x + godTravelSpeed.x, Time.deltaTime * 3f), camera.transform.position.y, 3.0f);
        }
        else if (Input.GetKey(KeyCode.LeftArrow))
        {
            this.transform.position = new Vector3(Mathf.Lerp(camera.transform.position.x, camera.transform.position.x - godTravelSpeed.x, Time.deltaTime * 5f), camera.transform.position.y, this.transform.position.z);
            player.transform.position = new Vector3(Mathf.Lerp(camera.transform.position.x, camera.transform.position.x - godTravelSpeed.x, Time.deltaTime * 3f), camera.transform.position.y, 3.0f);
        }
        else if (Input.GetKey(KeyCode.UpArrow))
        {
            this.transform.position = new Vector3(camera.transform.position.x, Mathf.Lerp(camera.transform.position.y, camera.transform.position.y + godTravelSpeed.y, Time.deltaTime * 5f), this.transform.position.z);
            player.transform.position = new Vector3(camera.transform.position.x, Mathf.Lerp(camera.transform.position.y, camera.transform.position.y + godTravelSpeed.y, Time.deltaTime * 5f), 3.0f);
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {
            this.transform.position = new Vector3(camera.transform.position.x, Mathf.Lerp(camera.transform.position.y, camera.transform.position.y - godTravelSpeed.y, Time.deltaTime * 5f), this.transform.position.z);
            player.transform.position = new Vector3(camera.transform.position.x, Mathf.Lerp(camera.transform.position.y, camera.transform.position.y - godTravelSpeed.y, Time.deltaTime * 5f), 3.0f);
        }
    }
	
	//PanMode
	void PanMode()
	{
		// Uses the same 5-units-per-second stepping as god mode, but only the camera moves and the
		// result is clamped to the map.
		Vector3 camPanSpeed = new Vector3(1f, 1f, 0f);
		
		if (Input.GetKey(KeyCode.RightArrow))
		{
			this.transform.position = new Vector3(Mathf.Lerp(camera.transform.position.x, camera.transform.position.x + camPanSpeed.x, Time.deltaTime * 5f), camera.transform.position.y, this.transform.position.z);
			if (!isPanIn)
			{
				Instantiate(panInSnd, Vector3.zero, Quaternion.identity);
				isPanIn = true;
			}
		}
		else if (Input.GetKey(KeyCode.LeftArrow))
		{
			this.transform.position = new Vector3(Mathf.Lerp(camera.transform.position.x, camera.transform.position.x - camPanSpeed.x, Time.deltaTime * 5f), camera.transform.position.y, this.transform.position.z);
			if (!isPanIn)
			{
				Instantiate(panInSnd, Vector3.zero, Quaternion.identity);
				isPanIn = true;
			}
		}
		else if (Input.GetKey(KeyCode.UpArrow))
		{
			this.transform.position = new Vector3(camera.transform.position.x, Mathf.Lerp(camera.transform.position.y, camera.transform.position.y + camPanSpeed.y, Time.deltaTime * 5f), this.transform.position.z);
			if (!isPanIn)
			{
				Instantiate(panInSnd, Vector3.zero, Quaternion.identity);
				isPanIn = true;
			}
		}
		else if (Input.GetKey(KeyCode.DownArrow))
		{
			this.transform.position = new Vector3(camera.transform.position.x, Mathf.Lerp(camera.transform.position.y, camera.transform.position.y - camPanSpeed.y, Time.deltaTime * 5f), this.transform.position.z);
			if (!isPanIn)
			{
				Instantiate(panInSnd, Vector3.zero, Quaternion.identity);
				isPanIn = true;
			}
		}
		else
		{
			// Releasing every arrow re-arms the pan-in sound for the next key press.
			isPanIn = false;
		}
		
		Clamping();
	}
	
	//Clamping
	void Clamping()
	{
		// Clamps to the plain bounds from BoundingCalculations.
		Vector3 v3 = transform.position;
		v3.x = Mathf.Clamp(v3.x, minX, maxX);
		v3.y = Mathf.Clamp(v3.y, minY, maxY);
		transform.position = v3;
	}
	
	//Calculate Bounding Box
	void BoundingCalculations()
	{
		// Half the view height in world units, read once at Start; later zoom changes do not
		// recompute the bounds.
		float vertExtent = Camera.main.camera.orthographicSize;
		// Multiplying before dividing keeps the math in floats: size 6 at 1920x1080 gives 6 × 1920
		// / 1080 ≈ 10.67, whereas 1920 / 1080 alone would be integer 1.
		float horzExtent = vertExtent * Screen.width / Screen.height ;
		
		// Calculations assume map is position at the origin
		minX = (horzExtent) - magicNumberImageWidth / 2.0f;
		maxX = magicNumberImageWidth / 2.0f - horzExtent;
		minY = (vertExtent) - magicNumberImageHeight / 2.0f;
		maxY = magicNumberImageHeight / 2.0f - vertExtent;
	}
	
    //CameraMovement (To adjust according to player needs)
    void CameraMovement()
    {
        // With no Level-tagged object the camera follows the player directly; otherwise the same
        // logic runs with the OffsetCamera shift added.
        if (offsetCamera == null)
        {
            // && binds tighter than ||, so y is tracked when vertical speed is within ±0.1 or the
            // player falls faster than 10, and is held at cameraTempYAxis during ordinary jumps.
            // Both axes ease in at t = 8·dt.
            if (player.rigidbody2D.velocity.y <= 0.1f && player.rigidbody2D.velocity.y >= -0.1f || player.rigidbody2D.velocity.y <= -10.0f)
            {
                this.transform.position = new Vector3(Mathf.Lerp(camera.transform.position.x, player.transform.position.x, Time.deltaTime * 8f), Mathf.Lerp(camera.transform.position.y, player.transform.position.y, Time.deltaTime * 8f), this.transform.position.z);
                cameraTempYAxis = player.transform.position.y;
            }
            else
            {
                this.transform.position = new Vector3(Mathf.Lerp(camera.transform.position.x, player.transform.position.x, Time.deltaTime * 8f), Mathf.Lerp(camera.transform.position.y, cameraTempYAxis, Time.deltaTime * 8f), this.transform.position.z);
            }
        }
        else
        {
            if (offsetCamera != null)
            {
                float y = 0f;
                float x = 0f;

                // A Level object without an OffsetCamera component gives a zero offset.
                if (offsetCamera.GetComponent<OffsetCamera>() != null)
                {
                    y = offsetCamera.GetComponent<OffsetCamera>().y_Axis;
                    x = offsetCamera.GetComponent<OffsetCamera>().x_Axis;
                }
                if (player.rigidbody2D.velocity.y <= 0.1f && player.rigidbody2D.velocity.y >= -0.1f || player.rigidbody2D.velocity.y <= -10.0f)
                {
                    this.transform.position = new Vector3(Mathf.Lerp(camera.transform.position.x, player.transform.position.x + x, Time.deltaTime * 8f), Mathf.Lerp(camera.transform.position.y, player.transform.position.y + y, Time.deltaTime * 8f), this.transform.position.z);
                    // The held y includes the offset, so the view keeps that offset during jumps.
                    cameraTempYAxis = player.transform.position.y + y;
                }
                else
                {
                    this.transform.position = new Vector3(Mathf.Lerp(camera.transform.position.x, player.transform.position.x + x, Time.deltaTime * 8f), Mathf.Lerp(camera.transform.position.y, cameraTempYAxis, Time.deltaTime * 8f), this.transform.position.z);
                }
            }
        }
        //old without camera special conditions added
        if (!expandCameraRange)
        {
            // Clamping runs after the follow step, so the eased position never settles outside the
            // bounds.
            Vector3 v3 = transform.position;
            v3.x = Mathf.Clamp(v3.x, minX, maxX);
            v3.y = Mathf.Clamp(v3.y, minY, maxY);
            transform.position = v3;
        }
        else
        {
            GameObject lvlSelect = GameObject.Find("_LevelSelectionController");
            // Per-level bound tweaks, in world units, added to the plain bounds; levels other than
            // 6, 7 and 11 are left unclamped while expandCameraRange is true.
            if (lvlSelect.GetComponent<LevelSelection>().iCurrentLevel == 6)
            {
                Vector3 v3 = this.transform.position;
                v3.x = Mathf.Clamp(v3.x, minX + 17, maxX + 20.0f);
                v3.y = Mathf.Clamp(v3.y, minY - 2.2f, maxY);
                this.transform.position = v3;
            }
            else if (lvlSelect.GetComponent<LevelSelection>().iCurrentLevel == 7)
            {
                Vector3 v3 = this.transform.position;
                v3.x = Mathf.Clamp(v3.x, minX, maxX - 26.0f);
                v3.y = Mathf.Clamp(v3.y, minY - 3.2f, maxY);
                this.transform.position = v3;
            }
            else if (lvlSelect.GetComponent<LevelSelection>().iCurrentLevel == 11)
            {
                // On level 11, event mode is switched back on for as long as the rock object
                // exists, which hands control to EventMovement from the next frame.
                GameObject rocksDoodad = GameObject.Find("ROCKS_DOODAD");
                if (rocksDoodad != null)
                {
                    eventMode = true;
                }
                else
                {

                }
                Vector3 v3 = this.transform.position;
                v3.x = Mathf.Clamp(v3.x, minX + 17.5f, maxX - 25.0f);
                v3.y = Mathf.Clamp(v3.y, minY - 2.2f, maxY - 30.0f);
                this.transform.position = v3;
            }
            
        }
    }
	
	//EventMode for Boss
	void EventMovementBoss()
	{
		// Objects are looked up by name every frame; the checkpoints, the midpoint and the warning
		// HUD are dereferenced without null checks, so they must exist while this runs.
		eventTarget = GameObject.FindGameObjectWithTag("Boss");
		cameraCheckpoint1 = GameObject.Find("CheckPoint 1");
		cameraCheckpoint2 = GameObject.Find("CheckPoint 2");
		cameraMidpoint = GameObject.Find("Midpoint");
		bossScorpion = GameObject.Find ("BossChapter1");
		
		if (bossScorpion)
		{
			scorpionScript = bossScorpion.GetComponent<BossScorpionBehaviour>();
		}
		
		// Phase one freezes and locks the player, shows the warning once, and scrolls right at 6
		// units per second until the camera passes CheckPoint 1's x.
		if (!firstCheckpoint)
		{
			if (warningGO == null)
			{
				warningGO = GameObject.Find("Boss_Warning_HUD");
				warningScript = warningGO.GetComponent<BossWarning>();
				warningScript.showWarning = true;
			}
			player.GetComponent<PlayerBehaviour> ().restrictMovement = true;
			player.GetComponent<PlayerBehaviour> ().ResetAnim ();
			player.rigidbody2D.Sleep();
			if (this.camera.transform.position.x <= cameraCheckpoint1.transform.position.x)
			{
				transform.position = new Vector3(transform.position.x + Time.deltaTime * 6f, transform.position.y, transform.position.z);
			}
			else
			{
				firstCheckpoint = true;
			}
		}
		else if (!secondCheckpoint)
		{
			// Phase two scrolls up at 6 units per second until the camera is above CheckPoint 2's
			// y; because of the else-if, only one phase advances per frame.
			if (this.camera.transform.position.y <= cameraCheckpoint2.transform.position.y)
			{
				transform.position = new Vector3(transform.position.x, transform.position.y + Time.deltaTime * 6f, transform.position.z);
			}
			else
			{
				secondCheckpoint = true;
			}
		}
		
		// Runs from the frame phase two ends, and on every frame after that re-activates the boss
		// and releases the player.
		if (firstCheckpoint && secondCheckpoint)
		{
			scorpionScript.activated = true;
			// The y rate of 0.001·dt leaves the height almost fixed while x settles on the
			// midpoint.
			transform.position = new Vector3(Mathf.Lerp(this.camera.transform.position.x, cameraMidpoint.transform.position.x, Time.deltaTime * 8f), Mathf.Lerp(this.camera.transform.position.y, cameraMidpoint.transform.position.y, Time.deltaTime * 0.001f), this.transform.position.z);
			
			if (scorBoss)
			{
				// The zoom out to size 8 happens only after ActivateScor has been called.
				this.camera.orthographicSize = Mathf.Lerp(this.camera.orthographicSize, 8f, Time.deltaTime * 0.5f);
				UIgo.transform.localScale = Vector3.Lerp(UIgo.transform.localScale, UIgoScale, Time.deltaTime * .5f);
			}
			player.GetComponent<PlayerBehaviour>().restrictMovement = false;
			player.rigidbody2D.WakeUp();
		}
		
		Vector3 v3 = transform.position;
		// The wide right bound (+500) lets the intro scroll past the normal map edge.
		v3.x = Mathf.Clamp(v3.x, minX, maxX + 500f);
		v3.y = Mathf.Clamp(v3.y, minY - 3.2f, maxY);
		transform.position = v3;
	}
	
	/// <summary>
	/// Does nothing until isToPlayer is set. It pans to just below the MiniUFO, shows the warning,
	/// waits boss2timerCountdown (3.3 s), pans to CheckPoint 1, then hands control back with a
	/// y-only follow.
	/// </summary>
	void EventMovementBoss2()
	{
		cameraCheckpoint1_Boss2 = GameObject.Find ("CheckPoint 1");
		GameObject uFO = GameObject.Find ("MiniUFO");
		if (isToPlayer)
		{
			player.GetComponent<PlayerBehaviour> ().restrictMovement = true;
			player.GetComponent<PlayerBehaviour> ().ResetAnim ();
			if (warningGO == null)
			{
				warningGO = GameObject.Find("Boss_Warning_HUD");
				warningScript = warningGO.GetComponent<BossWarning>();
			}
			if (!panToMini)
			{
				// The two axes move independently at 4 units per second; the pan ends only when
				// the camera is both right of the UFO and above a point 3 units below it.
				if (this.camera.transform.position.x <= uFO.transform.position.x)
				{
					transform.position = new Vector3(transform.position.x + Time.deltaTime * 4f, transform.position.y, transform.position.z);
				}
				if(this.camera.transform.position.y <= uFO.transform.position.y - 3)
				{
					transform.position = new Vector3(transform.position.x, transform.position.y + Time.deltaTime * 4f, transform.position.z);
				}
				if(this.camera.transform.position.y > uFO.transform.position.y - 3)
				{
					if(this.camera.transform.position.x > uFO.transform.position.x)
					{
						panToMini = true;
						warningScript.showWarning = true;
					}
				}
			}
			else
			{
				// The countdown starts on the frame after panToMini is set; at 60 fps, 3.3 s is
				// about 198 frames.
				boss2timerCountdown -= Time.deltaTime;
			}
			if (boss2timerCountdown <= 0)
			{
				UIgoScale.x = 1.7f;
				UIgoScale.y = 1.7f;
				//For Camera Lerp
				if(UFOBoss)
				{
					camera.orthographicSize = Mathf.Lerp(camera.orthographicSize, 10.6f, Time.deltaTime);
					UIgo.transform.localScale = Vector3.Lerp(UIgo.transform.localScale, UIgoScale, Time.deltaTime);
				}
				//For Player enter UFO Boss
				if (!firstCheckpoint2)
				{
					// Same independent-axis approach as the pan to the UFO, now toward CheckPoint
					// 1 with no vertical margin.
					if (this.camera.transform.position.x <= cameraCheckpoint1_Boss2.transform.position.x)
					{
						transform.position = new Vector3(transform.position.x + Time.deltaTime * 4f, transform.position.y, transform.position.z);
					}
					if(this.camera.transform.position.y <= cameraCheckpoint1_Boss2.transform.position.y)
					{
						transform.position = new Vector3(transform.position.x, transform.position.y + Time.deltaTime * 4f, transform.position.z);
					}
					if(this.camera.transform.position.y > cameraCheckpoint1_Boss2.transform.position.y)
					{
						if(this.camera.transform.position.x > cameraCheckpoint1_Boss2.transform.position.x)
						{
							firstCheckpoint2 = true;
						}
					}
				}
				//Shift to player Gameplay Camera
				else
				{
					// The UFO is started only if it is still present; from here on the player is
					// released every frame.
					if(uFO)
					{
						uFO.GetComponent<MiniUFO>().startMini = true;
					}
					Boss2CameraMovement(cameraCheckpoint1_Boss2);
					player.GetComponent<PlayerBehaviour>().restrictMovement = false;
				}
			}
		}
	}

	/// <summary>
	/// Has no body, so while secondBoss is set the level 11 event only eases the camera through
	/// ReturnToNormal2 once the rocks are gone.
	/// </summary>
	void EventMovementBoss3()
	{
	}
	
	/// <summary>
	/// Follows only y: above 8 the camera tracks and remembers the player's height, and below that
	/// it eases to the target's height; x stays where the intro pan stopped.
	/// </summary>
	void Boss2CameraMovement(GameObject target)
	{
        if (player.transform.position.y > 8f)
        {
            this.transform.position = new Vector3(camera.transform.position.x, Mathf.Lerp(camera.transform.position.y, player.transform.position.y, Time.deltaTime * 8f), this.transform.position.z);
            cameraTempYAxis = player.transform.position.y;
        }
        else
        {
            this.transform.position = new Vector3(camera.transform.position.x, Mathf.Lerp(camera.transform.position.y, target.transform.position.y, Time.deltaTime * 8f), this.transform.position.z);
        }
	}
	
	/// <summary>
	/// Each call counts bosstimer down from 5 s while easing toward BossChapter1 and zooming in
	/// toward size 2. Once the timer expires, the same call also eases toward the player and ends
	/// event mode.
	/// </summary>
	public void ReturnToNormal()
	{
		bosstimer -= Time.deltaTime;
		GameObject targetOther = GameObject.Find("BossChapter1");
		transform.position = new Vector3(Mathf.Lerp(transform.position.x, targetOther.transform.position.x, Time.deltaTime * 8f), Mathf.Lerp(transform.position.y, targetOther.transform.position.y, Time.deltaTime * 8f), this.transform.position.z);
		camera.orthographicSize = Mathf.Lerp(camera.orthographicSize, 2.0f, Time.deltaTime * .5f);
		if (bosstimer <= 0)
		{
			transform.position = new Vector3(Mathf.Lerp(transform.position.x, player.transform.position.x, Time.deltaTime * 8f), Mathf.Lerp(transform.position.y, player.transform.position.y, Time.deltaTime * 8f), this.transform.position.z);
			eventMode = false;
		}
	}

	/// <summary>
	/// Each call counts boss2timer down from 5 s, easing the zoom back to 6 and the viewport rect
	/// back to full screen. Once the timer expires, the camera also eases toward the player and
	/// event mode ends.
	/// </summary>
	public void ReturnToNormal2()
	{
		boss2timer -= Time.deltaTime;
		camera.orthographicSize = Mathf.Lerp(camera.orthographicSize, 6f, Time.deltaTime * .5f);
		camera.rect = new Rect (0f,Mathf.Lerp(camera.rect.y, 0f, Time.deltaTime),1f,Mathf.Lerp(camera.rect.height, 1f, Time.deltaTime));
		if (boss2timer <= 0)
		{
			transform.position = new Vector3(Mathf.Lerp(transform.position.x, player.transform.position.x, Time.deltaTime * 8f), Mathf.Lerp(transform.position.y, player.transform.position.y, Time.deltaTime * 8f), this.transform.position.z);
			eventMode = false;
		}
	}

    /// <summary>
    /// Returns to normal mode at the player: zoom 6, full viewport, unit UI scale, and both boss
    /// intros rewound to their first phase and full countdown.
    /// </summary>
    public void RestartPlayerCamera()
    {
        camera.orthographicSize = 6.0f;
		firstCheckpoint = false;
		secondCheckpoint = false;
		firstCheckpoint2 = false;
		boss2timerCountdown = 3.3f;
		panToMini = false;
		BossWarning.instance.ResetOnce();
        camera.rect = new Rect(0f, 0f, 1f, 1f);
		eventMode = false;
		UIgo.transform.localScale = new Vector3(1f,1f,0f);
        transform.position = new Vector3(player.transform.position.x, player.transform.position.y, this.transform.position.z);
    }
	
	/// <summary>
	/// Lets the UFO zoom to size 10.6 run once the countdown in EventMovementBoss2 has passed.
	/// </summary>
	void ActivateUFO()
	{
		UFOBoss = true;
	}
	
	/// <summary>
	/// Lets the scorpion intro's final phase zoom out to size 8.
	/// </summary>
	void ActivateScor()
	{
		scorBoss = true;
	}
}
