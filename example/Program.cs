// The start: runs the game from its main menu on the engine stand-in, pressing keys from a script
// given as arguments, and prints what happens.
//
//   dotnet run --project example -- [--data DIR] STEP...
//   STEP: a key name (KeyCode, Mouse0 for the mouse button) tapped for one frame; KEY*N held for
//   N frames; a number N waits N frames; mouse:X,Y moves the mouse over the world point X,Y.
//   Frames are 1/60 s.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string data = "save";
		int first = 0;
		if (args.Length > 1 && args[0] == "--data") { data = args[1]; first = 2; }
		Directory.CreateDirectory(data);
		Scenes.Register(Path.GetFullPath(data));
		StandIn.Echo = line => Console.WriteLine("  [log] " + line);
		Watch watch = new Watch();
		StandIn.Load(Scenes.MainMenu);
		watch.Report();
		for (int a = first; a < args.Length; a++)
		{
			string step = args[a];
			int frames;
			if (int.TryParse(step, out frames)) { watch.Frames(frames); continue; }
			if (step.StartsWith("mouse:"))
			{
				string[] xy = step.Substring(6).Split(',');
				Console.WriteLine("mouse over " + xy[0] + ", " + xy[1]);
				StandIn.MoveMouse(Scenes.ScreenPoint(new Vector3(float.Parse(xy[0]), float.Parse(xy[1]), 0)));
				continue;
			}
			string[] parts = step.Split('*');
			KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), parts[0], true);
			frames = parts.Length > 1 ? int.Parse(parts[1]) : 1;
			Console.WriteLine("press " + key + (frames > 1 ? " for " + frames + " frames" : ""));
			StandIn.Press(key);
			watch.Frames(frames);
			StandIn.Release(key);
		}
		watch.Frames(1);
		Console.WriteLine("end after " + StandIn.FrameCount + " frames");
		return 0;
	}

	/// <summary>
	/// Prints scene and level loads, the saved level, a quit, the player every second and at the top
	/// of a rise, and changes of what the guards see, the dialog buttons (while shown), the dialog
	/// box, the quit confirmation and the cinematic's words and sound effects.
	/// </summary>
	class Watch
	{
		int scene = -1, level, saved = -1;
		bool quit, paused;
		string sound = "";
		float rising;
		readonly System.Collections.Generic.Dictionary<string, string> shown = new System.Collections.Generic.Dictionary<string, string>();

		void Show(string what, string state)
		{
			string last;
			if (shown.TryGetValue(what, out last) && last == state) return;
			shown[what] = state;
			Console.WriteLine(what + ": " + state);
		}

		public void Frames(int n)
		{
			for (int i = 0; i < n; i++)
			{
				StandIn.Step();
				Report();
				if (quit) return;
			}
		}

		public void Report()
		{
			if (Application.loadedLevel != scene)
			{
				scene = Application.loadedLevel;
				level = 0;
				Console.WriteLine("scene " + scene + " loaded");
			}
			GameObject selection = GameObject.Find("_LevelSelectionController");
			if (selection && selection.GetComponent<LevelSelection>().iCurrentLevel != level)
			{
				level = selection.GetComponent<LevelSelection>().iCurrentLevel;
				Console.WriteLine("level " + level + " loaded");
			}
			if (DataControl.dataControl && DataControl.dataControl.level != saved)
			{
				saved = DataControl.dataControl.level;
				Console.WriteLine("saved level: " + saved);
			}
			string now = "music " + (Util_AudioManager.jukebox && Util_AudioManager.jukebox.mute ? "muted" : "on") + ", sound effects " + (MusicPlayer.isSFXOn ? "on" : "off");
			foreach (string icon in new[] { "BGM Icon", "SFX Icon" })
				if (GameObject.Find(icon)) now += ", " + icon + " " + GameObject.Find(icon).GetComponent<SpriteRenderer>().sprite.name;
			if (now != sound) Console.WriteLine(sound = now);
			GameObject game = GameObject.Find("_GameController");
			if (game && game.GetComponent<GameController>().isPaused != paused)
				Console.WriteLine((paused = !paused) ? "paused" : "unpaused");
			if (game && game.GetComponent<GameController>().isOnGameOver && StandIn.FrameCount % 60 == 0) Console.WriteLine("game over: Return retries");
			if (game) Show("quit confirmation", game.GetComponent<GameController>().isGameOverQuit ? "shown" : "hidden");
			foreach (GameObject go in StandIn.Objects)
			{
				if (go.GetComponent<ButtonHandler>() && go.activeInHierarchy) Show(go.name, go.GetComponent<SpriteRenderer>().sprite.name);
				EnemySight sight = go.GetComponent<EnemySight>();
				if (sight) Show(sight.transform.parent.parent.parent.name, sight.detected ? "sees the player" : "does not see the player");
				if (go.GetComponent<EndSceneWord>()) Show("cinematic words", GameObject.Find("Words(Clone)") ? "shown" : "not yet");
				if (go.GetComponent<DialougeBox>()) Show("dialog box", go.GetComponent<DialougeBox>().diagBox.GetComponent<SpriteRenderer>().sprite.name);
				if (go.GetComponent<Util_SFXPlayer>()) Show("sound effect", go.audio.isPlaying ? "playing" : "done");
			}
			GameObject player = GameObject.Find("Player");
			if (player && rising > 0 && player.rigidbody2D.velocity.y <= 0)
				Console.WriteLine(string.Format("player at the top of a rise: {0}", player.transform.position));
			rising = player ? player.rigidbody2D.velocity.y : 0;
			if (player && StandIn.FrameCount % 60 == 0)
				Console.WriteLine(string.Format("t={0,5:F1}s player at {1} health {2} state {3}", StandIn.FrameCount / 60f,
					player.transform.position, player.GetComponent<PlayerStatus>().currentHealth, player.GetComponent<PlayerBehaviour>().state));
			if (StandIn.QuitCalled && !quit)
			{
				quit = true;
				Console.WriteLine("the game quit");
			}
		}
	}
}
