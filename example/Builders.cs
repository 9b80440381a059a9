// The game's scenes and level prefabs, object by object (see Scenes.cs).
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The objects every scene holds: camera, jukebox, save data and system settings.</summary>
	public static GameObject BuildCommon()
	{
		GameObject cam = Make("Main Camera", null, typeof(Camera));
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);

		GameObject audio = Make("_AudioController", null, typeof(AudioSource));
		Util_AudioManager jukebox = audio.AddComponent<Util_AudioManager>();
		jukebox.BGM_MainMenu = StandIn.Clip("BGM_MainMenu", 120);
		jukebox.BGM_NormalLevel = StandIn.Clip("BGM_NormalLevel", 120);
		jukebox.BGM_BossLevel = StandIn.Clip("BGM_BossLevel", 120);
		jukebox.BGM_CineShort = StandIn.Clip("BGM_CineShort", 60);

		Make("DataControl", null, typeof(DataControl));
		Make("_SystemController", null, typeof(SystemController));
		return cam;
	}

	/// <summary>Camera, jukebox and the rest, plus the custom cursor, the dummy mouse and a fade.</summary>
	static void BuildMenuCommon()
	{
		BuildCommon();
		Cursor cursor = Make("Cursor", null, typeof(SpriteRenderer)).AddComponent<Cursor>();
		cursor.trail = StandIn.Prefab(() => Make("Cursor Trail", null, typeof(SpriteRenderer), typeof(FollowCursor)));
		GameObject mouse = Box("Dummy Mouse", null, Vector3.zero, new Vector2(0.2f, 0.2f), true, typeof(DummyMouse));
		mouse.tag = "DummyMouse";
		mouse.AddComponent<Rigidbody2D>().isKinematic = true;
		Make("Fade", null, typeof(SpriteRenderer), typeof(Util_GoMain)).GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
	}

	static _MainMenuController Menu(string name, GameObject parent, params string[] buttons)
	{
		GameObject menu = Make(name, parent);
		foreach (string b in buttons)
			Box(b, menu, Vector3.zero, new Vector2(2, 0.6f), true, typeof(SpriteRenderer), typeof(btnGeneric)).GetComponent<btnGeneric>().fadeToBlack = GameObject.Find("Fade");
		_MainMenuController controller = menu.AddComponent<_MainMenuController>();
		controller.buttonArray = new GameObject[buttons.Length];
		for (int i = 0; i < buttons.Length; i++)
			controller.buttonArray[i] = menu.transform.Find(buttons[i]).gameObject;
		return controller;
	}

	static btnGeneric Button(_MainMenuController menu, int index)
	{
		return menu.buttonArray[index].GetComponent<btnGeneric>();
	}

	public static void BuildMainMenu()
	{
		BuildMenuCommon();
		_MainMenuController menu = Menu("_MainMenuController", null, "Start", "Tutorial", "Options", "Quit");
		menu.mainSort = true;
		Button(menu, 0).levelToGo = Cinematic;
		Button(menu, 1).levelToGo = HowToPlay;
		Button(menu, 2).levelToGo = Options;
		Button(menu, 3).quitType = true;
	}

	public static void BuildOptions()
	{
		BuildMenuCommon();
		MainMenuController main = Make("Main Controller", null, typeof(MainMenuController)).GetComponent<MainMenuController>();
		main.isOption = true;

		_MainMenuController menu = Menu("Options Menu", null, "BGM Button", "SFX Button", "Clear Data", "Back");
		menu.optionsSort = true;
		main.optionsMenu = menu.gameObject;
		Button(menu, 0).toggleType = true;
		Button(menu, 0).objectToggle = Make("BGM Icon", null, typeof(SpriteRenderer), typeof(ToggleSound));
		Button(menu, 1).toggleType = true;
		Button(menu, 1).objectToggle = Make("SFX Icon", null, typeof(SpriteRenderer), typeof(ToggleSound));
		Button(menu, 2).clearType = true;
		Button(menu, 2).clearSign = StandIn.Prefab(() => Make("Clear Sign", null, typeof(SpriteRenderer)));
		Button(menu, 3).levelToGo = MainMenu;

		GameObject checks = Make("Clear Data Checks", null, typeof(ClearDataChecks));
		GameObject confirm = Make("Clear Data Menu", null);
		ButtonsManager manager = confirm.AddComponent<ButtonsManager>();
		manager.list_BtnsPre = new System.Collections.Generic.List<GameObject>();
		manager.list_BtnsPre.Add(DialogButton("No", "FunctionOne", checks, -1.5f));
		manager.list_BtnsPre.Add(DialogButton("Yes", "FunctionTwo", checks, 1.5f));
		confirm.SetActive(false);
		main.clearDataMenu = confirm;
	}

	/// <summary>A ButtonHandler prefab at x that sends its message to the manager object.</summary>
	public static GameObject DialogButton(string name, string message, GameObject manager, float x)
	{
		return StandIn.Prefab(() =>
		{
			ButtonHandler handler = Box(name, null, new Vector3(x, 0, 0), new Vector2(2, 0.6f), true, typeof(SpriteRenderer)).AddComponent<ButtonHandler>();
			handler.functionMessage = message;
			handler.managerGO = manager;
			return Fill(handler.gameObject);
		});
	}

	public static void BuildHowToPlay()
	{
		BuildMenuCommon();
		_MainMenuController menu = Menu("_MainMenuController", null, "Back");
		menu.chooseSort = true;
		Button(menu, 0).levelToGo = MainMenu;
	}

	public static void BuildCinematic()
	{
		BuildCommon();
		GameObject player = Make("SFX Player", null, typeof(AudioSource), typeof(Util_SFXPlayer));
		Util_CineAudio cine = Make("Cinematic", null, typeof(Util_CineAudio)).GetComponent<Util_CineAudio>();
		cine.SFXplayer = player;
		for (int i = 0; i < cine.timingArray.Length; i++) cine.timingArray[i] = 1f;

		// The top word plays its clip for 3 s; then the image and the words show, and after 4 s a
		// key fades on into the gameplay scene.
		EndSceneWord words = Make("Cinematic Words", null, typeof(EndSceneWord)).GetComponent<EndSceneWord>();
		words.topWord = Make("Top Word", null, typeof(SpriteRenderer), typeof(Animation));
		StandIn.Clip(words.topWord.animation, 3f);
		words.image = StandIn.Prefab(() => Make("Image", null, typeof(SpriteRenderer)));
		words.words = StandIn.Prefab(() => Make("Words", null, typeof(SpriteRenderer)));
		words.fadeGO = Make("Fade", null, typeof(SpriteRenderer), typeof(Util_GoMain));
		words.fadeGO.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
		words.fadeGO.GetComponent<Util_GoMain>().levelToGo = Gameplay;
	}

	public static void BuildGameplay()
	{
		GameObject cam = BuildCommon();
		cam.GetComponent<Camera>().orthographicSize = 6;
		PlayerCamera camera = cam.AddComponent<PlayerCamera>();
		camera.UIgo = Make("UI", cam);
		camera.UIgoScale = Vector3.one;
		camera.magicNumberImageWidth = 100;
		camera.magicNumberImageHeight = 40;
		Make("HUD Camera", cam).tag = "HUDCam";

		GameObject loading = Make("Loading Screen", null);
		GameObject background = Make("Loading Background", loading, typeof(SpriteRenderer), typeof(LoadingScreen));
		background.tag = "Loading";

		GameController game = Make("_GameController", null, typeof(GameController)).GetComponent<GameController>();
		game.pauseScreen = Make("Pause Screen", null, typeof(SpriteRenderer));
		game.gameOverScreen = Make("Game Over Screen", null, typeof(SpriteRenderer));
		GameObject quit = Make("Quit Confirmation", null, typeof(GOQuitGame));
		ButtonsManager manager = quit.AddComponent<ButtonsManager>();
		manager.list_BtnsPre = new System.Collections.Generic.List<GameObject>();
		manager.list_BtnsPre.Add(DialogButton("Back", "FunctionOne", quit, -1.5f));
		manager.list_BtnsPre.Add(DialogButton("Main Menu", "FunctionTwo", quit, 1.5f));
		game.quitScreen = quit;

		// The player's scripts run after the game controller's and before the level controller's,
		// so a retry refills health before the level is rebuilt.
		BuildPlayer();
		LevelController levels = Make("_LevelController", null, typeof(LevelController)).GetComponent<LevelController>();
		levels.abandonCity = StandIn.Prefab(() => Make("Abandon City", null, typeof(SpriteRenderer)));
		levels.onTheWayToCorp = StandIn.Prefab(() => Make("On The Way To Corp", null, typeof(SpriteRenderer)));
		levels.miniBoss = StandIn.Prefab(() => Make("Mini Boss", null, typeof(SpriteRenderer)));
		Make("_LevelSelectionController", null, typeof(LevelSelection));
		Make("_CheckPointController", null, typeof(CheckPointController));

		GameObject gui = Make("GUI", null, typeof(GUIController));
		gui.tag = "GUI";
		MergeBehavior merge = gui.AddComponent<MergeBehavior>();
		merge.mergeFeedback = StandIn.Prefab(() => Make("Merge Feedback", null, typeof(SpriteRenderer), typeof(DestroyMergeFeedBack)));
		merge.mergeInSnd = Sound<MergeInSFX>("Merge In");
		merge.mergeOutSnd = Sound<MergeOutSFX>("Merge Out");

		Make("Boss_Warning_HUD", null, typeof(BossWarning));
		Make("BGM Caller", null, typeof(Util_BGMCaller));
	}

	/// <summary>A one-shot sound prefab: the SFX script with its source.</summary>
	public static GameObject Sound<T>(string name) where T : MonoBehaviour, new()
	{
		return StandIn.Prefab(() => Fill(Make(name, null, typeof(AudioSource), typeof(T))));
	}

	public static GameObject BuildPlayer()
	{
		GameObject player = Box("Player", null, new Vector3(0, 1, 0), new Vector2(1, 1), false,
			typeof(SpriteRenderer), typeof(Animator), typeof(Rigidbody2D), typeof(AudioSource));
		player.tag = "Player";
		// Mass 0.4: the jump's force of 300 over a frame of 1/60 s gives 12.5 units a second, which
		// rises about 2 units against the player's gravity scale of 4, over a platform 1.5 up.
		player.rigidbody2D.mass = 0.4f;
		PlayerBehaviour behaviour = player.AddComponent<PlayerBehaviour>();
		behaviour.layerMask = 1 << Ground;
		behaviour.jumpAud = Sound<JumpSFX>("Jump");
		PlayerStatus status = player.AddComponent<PlayerStatus>();
		status.lowHP = Sound<HealthLowSFX>("Low Health");
		status.healthEmpty = Sound<HealthEmptySFX>("Health Empty");
		player.AddComponent<SwitchingPlane>();
		player.AddComponent<KnockBackEffect>().knockbackForce = 300;
		player.AddComponent<EndPointChecker>();
		PlayerShootingBehaviour shooting = player.AddComponent<PlayerShootingBehaviour>();
		shooting.bullet = StandIn.Prefab(() =>
		{
			GameObject bullet = Box("Player Bullet", null, Vector3.zero, new Vector2(0.3f, 0.2f), true, typeof(SpriteRenderer), typeof(PlayerBulletBehaviour));
			bullet.tag = "PlayerBullet";
			bullet.AddComponent<Rigidbody2D>().gravityScale = 0;
			return Fill(bullet);
		});
		shooting.shootAud = Sound<PlayerShootSFX>("Shoot");
		// The level end: two frames of the end sprites, a fade out, then back in sight.
		StandIn.Clip(player.GetComponent<Animator>(), "fireEnd",
			new StandIn.Key(0.2f, "charaSprite3_7", float.NaN), new StandIn.Key(0.4f, "charaSprite3_8", float.NaN),
			new StandIn.Key(0.6f, null, 0f), new StandIn.Key(1f, "charaSprite_idle", 1f));

		Box("CheckClimb", player, new Vector3(0, 1, 0), new Vector2(0.5f, 0.9f), true, typeof(ClimbBehaviour), typeof(AudioSource));
		Box("Head", player, new Vector3(0, 1.375f, 0), new Vector2(0.6f, 0.75f), true, typeof(PlayerHead));
		return player;
	}

	/// <summary>
	/// Level N: ground on the Ground layer, a start point and, 16 + 4N units right, an end point, or
	/// on the last level the game's end.
	/// </summary>
	public static GameObject BuildLevel(int n)
	{
		GameObject level = Make("Level " + n, null);
		Floor("Ground", level, new Vector3(20, -0.5f, 0), new Vector2(120, 1));
		Make("Start Point", level).tag = "Start Point";
		level.transform.Find("Start Point").position = new Vector3(0, 1.5f, 0);
		if (n < 12) Box("End Point", level, new Vector3(16 + 4 * n, 1.5f, 0), new Vector2(1, 3), true).tag = "End Point";
		else Box("The End", level, new Vector3(16 + 4 * n, 1.5f, 0), new Vector2(1, 3), true, typeof(SpriteRenderer), typeof(EndGame)).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
		if (n == 1) BuildLevelOneExtras(level);
		return level;
	}

	static void BuildLevelOneExtras(GameObject level)
	{
		// The ladder leads up through a floor whose top is 6 up; the Laddertop on that floor ends the
		// climb once the player is above its middle, so he lands on it.
		Box("Ladder", level, new Vector3(-6, 3, 0), new Vector2(1, 6), true, typeof(SpriteRenderer)).tag = "Ladder";
		Box("Laddertop", level, new Vector3(-6, 6.75f, 0), new Vector2(1, 0.5f), true).tag = "Laddertop";
		Floor("Ladder Floor", level, new Vector3(-7, 5.75f, 0), new Vector2(4, 0.5f));
		Floor("Platform", level, new Vector3(12, 1.4f, 0), new Vector2(3, 0.2f));
		Box("Checkpoint", level, new Vector3(8, 1, 0), new Vector2(1, 2), true, typeof(AudioSource), typeof(Checkpoint));
		// A sign whose box opens while the player stands at it and closes after he leaves.
		DialougeBox sign = Box("Sign", level, new Vector3(2, 0.5f, 0), new Vector2(1, 1), true, typeof(SpriteRenderer), typeof(DialougeBox)).GetComponent<DialougeBox>();
		sign.diagBox = Make("Dialog Box", sign.gameObject, typeof(SpriteRenderer), typeof(Animator));
		sign.diagBox.transform.localPosition = new Vector3(0, 2, 0);
		StandIn.Clip(sign.diagBox.GetComponent<Animator>(), new StandIn.Key(0, "box_closed", 0), new StandIn.Key(0.25f, "box_open", 1));
		Box("Health Chip", level, new Vector3(4, 0.5f, 0), new Vector2(0.5f, 0.5f), true, typeof(SpriteRenderer), typeof(PickUp)).tag = "Health Chip";
		Box("Timer Chip", level, new Vector3(6, 0.5f, 0), new Vector2(0.5f, 0.5f), true, typeof(SpriteRenderer), typeof(PickUp)).tag = "Timer Chip";
		PatrolEnemy(level, new Vector3(35, 0.5f, 0));
		// Turned 180 degrees about y to face the start, so its cone looks right; the head's aim
		// sets its world rotation, which then points the cone at the player.
		StaticEnemy(level, new Vector3(-20, 0.5f, 0)).transform.rotation = Quaternion.Euler(0, 180, 0);
	}

	/// <summary>A platform on the Ground layer, which the player stands on.</summary>
	public static GameObject Floor(string name, GameObject parent, Vector3 position, Vector2 size)
	{
		GameObject floor = Box(name, parent, position, size, false, typeof(SpriteRenderer));
		floor.tag = "Platform";
		floor.layer = Ground;
		return floor;
	}
}
