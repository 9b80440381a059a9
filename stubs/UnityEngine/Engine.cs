// A stand-in for the Unity engine, not the engine: input, time, the application and scene
// loading, resources and the debug log, as the game's scripts call them.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha1 = 49, Alpha3 = 51,
		A = 97, B = 98, D = 100, G = 103, R = 114, S = 115, W = 119, X = 120,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetKey(string name) { return GetKey(Code(name)); }
		public static bool GetKeyDown(string name) { return GetKeyDown(Code(name)); }
		public static bool GetKeyUp(string name) { return GetKeyUp(Code(name)); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
		public static bool anyKeyDown { get { return down.Count > 0; } }

		static KeyCode Code(string name)
		{
			foreach (KeyCode k in System.Enum.GetValues(typeof(KeyCode)))
				if (k.ToString().ToLowerInvariant() == name) return k;
			// Reached when the name matches no KeyCode, so the string overloads return false,
			// unlike Unity, which throws an ArgumentException for an unknown key name.
			return KeyCode.None;
		}

		// Presses and releases since the last frame show as down and up for this one frame.
		internal static void NextFrame()
		{
			down.Clear(); up.Clear();
			down.UnionWith(pressed); up.UnionWith(released);
			pressed.Clear(); released.Clear();
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
		internal static float time, unscaledTime;
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1024 by 576 in this stub, unlike Unity, which reports the size of the current
		/// game window.
		/// </summary>
		public static int width { get { return 1024; } }
		public static int height { get { return 576; } }
		public static bool showCursor = true;
	}

	public static class Application
	{
		internal static object levelToLoad;
		internal static bool quit;

		public static int loadedLevel { get; internal set; }
		public static string persistentDataPath { get; internal set; }

		public static void LoadLevel(string name) { levelToLoad = name; }
		public static void LoadLevel(int index) { levelToLoad = index; }
		public static void Quit() { quit = true; }
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			Object asset;
			return assets.TryGetValue(path, out asset) ? asset : null;
		}
	}

	public static class Debug
	{
		internal static readonly List<string> lines = new List<string>();
		internal static int breaks;

		public static void Log(object message) { Print("", message); }
		public static void LogWarning(object message) { Print("Warning: ", message); }
		public static void LogError(object message) { Print("Error: ", message); }
		public static void Break() { breaks++; }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }

		static void Print(string kind, object message)
		{
			string line = kind + message;
			lines.Add(line);
			if (StandIn.Echo != null) StandIn.Echo(line);
		}
	}
}
