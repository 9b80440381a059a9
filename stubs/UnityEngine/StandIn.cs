// A stand-in for the Unity engine, not the engine. StandIn is its host side, the part of Unity's
// editor and player that the game never calls: it registers the scenes in build order and the
// assets that Resources.Load returns, makes prefabs, steps frames, presses keys and moves the
// mouse, and reports what Debug printed and whether Application.Quit was called. Only the
// example and the tests use it.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class StandIn
	{
		public const float FrameSeconds = 1f / 60f;

		// A key frame of an animation clip: from time on, the sprite by name and the alpha (NaN
		// leaves the alpha as it is).
		public struct Key
		{
			public float time;
			public string sprite;
			public float alpha;

			public Key(float time, string sprite, float alpha) { this.time = time; this.sprite = sprite; this.alpha = alpha; }
		}

		/// <summary>Prints each line that Debug prints, as it is printed.</summary>
		public static Action<string> Echo;

		public static IList<string> Log { get { return Debug.lines; } }
		/// <summary>The scene's objects, as the editor's hierarchy shows them.</summary>
		public static IEnumerable<GameObject> Objects { get { return PlayerLoop.objects.ToArray(); } }
		public static int Breaks { get { return Debug.breaks; } }
		public static bool QuitCalled { get { return Application.quit; } }
		public static int FrameCount { get { return PlayerLoop.frameCount; } }
		public static string DataPath { get { return Application.persistentDataPath; } set { Application.persistentDataPath = value; } }

		/// <summary>
		/// A new play session: no scenes, assets, objects or keys, and, as Unity's domain reload
		/// does, the static fields of the game's types start over.
		/// </summary>
		public static void Reset(params Assembly[] game)
		{
			PlayerLoop.Reset();
			Resources.assets.Clear();
			Input.held.Clear(); Input.pressed.Clear(); Input.released.Clear(); Input.NextFrame();
			Input.mousePosition = Vector3.zero;
			Time.timeScale = 1; Time.time = 0; Time.unscaledTime = 0; Time.deltaTime = 0;
			Application.levelToLoad = null; Application.quit = false; Application.loadedLevel = 0;
			Debug.lines.Clear(); Debug.breaks = 0;
			Screen.showCursor = true;
			Physics2D.Reset();
			Random.Reset();
			foreach (Assembly assembly in game)
				foreach (Type type in assembly.GetTypes())
				{
					if (type.IsGenericTypeDefinition) continue;
					System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(type.TypeHandle);
					foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (f.IsLiteral || f.IsInitOnly) continue;
						if (!initialStatics.ContainsKey(f)) initialStatics[f] = f.GetValue(null);
						f.SetValue(null, initialStatics[f]);
					}
				}
		}

		// The game's static fields as the first session found them, before any of its code ran.
		static readonly Dictionary<FieldInfo, object> initialStatics = new Dictionary<FieldInfo, object>();

		/// <summary>Registers a scene in build order; the builder gets the scene's index.</summary>
		public static void Scene(string name, Action<int> build)
		{
			PlayerLoop.names.Add(name);
			PlayerLoop.builders.Add(build);
		}

		/// <summary>Loads a scene now, as Unity does when the player starts.</summary>
		public static void Load(string name) { PlayerLoop.Load(PlayerLoop.names.IndexOf(name)); }

		public static void Asset(string path, Object asset) { Resources.assets[path] = asset; }

		/// <summary>Builds a prefab: an object outside the scene that only its copies bring in.</summary>
		public static GameObject Prefab(Func<GameObject> build)
		{
			GameObject go = null;
			PlayerLoop.Defer(() => { go = build(); PlayerLoop.MarkPrefab(go.transform); });
			return go;
		}

		public static Sprite Sprite(string name) { return new Sprite { name = name }; }
		public static AudioClip Clip(string name, float length) { return new AudioClip { name = name, length = length }; }

		/// <summary>Gives an animator the clip that a trigger or bool of that name plays.</summary>
		public static void Clip(Animator animator, string parameter, params Key[] keys) { animator.clips[parameter] = keys; }

		/// <summary>Gives an animator the clip that it plays from entry, with no parameter.</summary>
		public static void Clip(Animator animator, params Key[] keys) { animator.clips[Animator.Entry] = keys; }

		/// <summary>Gives a legacy animation the length of the clip it plays from now.</summary>
		public static void Clip(Animation animation, float length) { animation.length = length; animation.startedAt = Time.time; }

		public static void Step() { Step(FrameSeconds); }
		public static void Step(float seconds) { PlayerLoop.Frame(seconds); }

		/// <summary>Steps frames of FrameSeconds for about this many seconds.</summary>
		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / FrameSeconds); i++) Step();
		}

		public static void Press(KeyCode key) { Input.held.Add(key); Input.pressed.Add(key); }
		public static void Release(KeyCode key) { Input.held.Remove(key); Input.released.Add(key); }
		public static void MoveMouse(Vector3 screenPosition) { Input.mousePosition = screenPosition; }
	}
}
