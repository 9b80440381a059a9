// The scenes and assets that Unity's editor would hold for the game, built on the engine stand-in:
// the objects that the scripts find by name and tag, wired as the scripts expect. Missing art is a
// blank placeholder, filled in one place (Fill).
using System;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static partial class Scenes
{
	public const string MainMenu = "Robin's Main Menu", Options = "Options", HowToPlay = "HowToPlay", Cinematic = "Cinematic One", Gameplay = "Gameplay";
	public const int Ground = 8;

	static GameObject blank;
	static readonly System.Collections.Generic.List<GameObject> roots = new System.Collections.Generic.List<GameObject>();

	/// <summary>A new play session with the game's scenes in build order and its assets.</summary>
	public static void Register(string dataPath)
	{
		StandIn.Reset(typeof(PlayerBehaviour).Assembly);
		StandIn.DataPath = dataPath;
		blank = StandIn.Prefab(() => Make("Placeholder", null, typeof(SpriteRenderer)));
		for (int n = 1; n <= 12; n++)
		{
			int level = n;
			StandIn.Asset("R_Levels/Level " + level, StandIn.Prefab(() => Fill(BuildLevel(level))));
		}
		StandIn.Scene(MainMenu, i => Build(BuildMainMenu));
		StandIn.Scene(Options, i => Build(BuildOptions));
		StandIn.Scene(HowToPlay, i => Build(BuildHowToPlay));
		StandIn.Scene(Cinematic, i => Build(BuildCinematic));
		StandIn.Scene(Gameplay, i => Build(BuildGameplay));
	}

	/// <summary>Builds a scene's objects, then fills what they leave empty.</summary>
	public static void Build(Action build)
	{
		roots.Clear();
		build();
		foreach (GameObject root in roots.ToArray()) Fill(root);
	}

	public static GameObject Make(string name, GameObject parent, params Type[] components)
	{
		GameObject go = new GameObject(name);
		if (parent)
		{
			go.transform.parent = parent.transform;
			go.transform.localPosition = Vector3.zero;
		}
		else roots.Add(go);
		foreach (Type t in components)
			typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(t).Invoke(go, null);
		return go;
	}

	public static GameObject Box(string name, GameObject parent, Vector3 position, Vector2 size, bool trigger, params Type[] components)
	{
		GameObject go = Make(name, parent, components);
		go.transform.position = position;
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = size;
		box.isTrigger = trigger;
		return go;
	}

	/// <summary>The screen point of a world point, for the main camera.</summary>
	public static Vector3 ScreenPoint(Vector3 world)
	{
		Camera cam = Camera.main;
		Vector3 c = cam.transform.position;
		float h = cam.orthographicSize, w = h * Screen.width / Screen.height;
		return new Vector3(((world.x - c.x) / w + 1) / 2 * Screen.width, ((world.y - c.y) / h + 1) / 2 * Screen.height, 0);
	}

	/// <summary>
	/// Every GameObject, Sprite and AudioClip field that a script of this tree leaves empty gets a
	/// blank prefab, sprite or clip, and so does every sprite renderer without a sprite.
	/// </summary>
	public static GameObject Fill(GameObject root)
	{
		foreach (Component c in root.GetComponentsInChildren<Component>())
		{
			SpriteRenderer sr = c as SpriteRenderer;
			if (sr && !sr.sprite) sr.sprite = StandIn.Sprite(root.name);
			if (!(c is MonoBehaviour)) continue;
			for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					object value = f.GetValue(c);
					if (f.FieldType == typeof(GameObject) && !(Object)value) f.SetValue(c, blank);
					else if (f.FieldType == typeof(Sprite) && !(Object)value) f.SetValue(c, StandIn.Sprite(f.Name));
					else if (f.FieldType == typeof(AudioClip) && !(Object)value) f.SetValue(c, StandIn.Clip(f.Name, 0.5f));
					else if (f.FieldType == typeof(AudioClip[]) && value != null)
					{
						AudioClip[] clips = (AudioClip[])value;
						for (int i = 0; i < clips.Length; i++)
							if (!clips[i]) clips[i] = StandIn.Clip(f.Name + i, 0.5f);
					}
				}
		}
		return root;
	}
}
