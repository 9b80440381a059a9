// A stand-in for the Unity engine, not the engine: sound, sprites, cameras and animation as
// state only. Nothing is drawn or heard; clips and sprites are named placeholders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; internal set; }
	}

	public class AudioSource : Behaviour
	{
		float playingUntil = -1, oneShotUntil = -1;

		public AudioClip clip;
		public float volume = 1;
		public bool mute;
		public bool loop;

		// A one-shot plays beside the source's clip, without changing it, for the length of its own.
		public bool isPlaying { get { return (playingUntil >= 0 && (loop || Time.unscaledTime < playingUntil)) || Time.unscaledTime < oneShotUntil; } }

		public void Play() { playingUntil = clip ? Time.unscaledTime + clip.length : -1; }
		public void Stop() { playingUntil = -1; oneShotUntil = -1; }
		public void PlayOneShot(AudioClip clip) { if (clip) oneShotUntil = Math.Max(oneShotUntil, Time.unscaledTime + clip.length); }
	}

	public class Sprite : Object { }

	public class Material
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		// Whether a frame has been drawn since this renderer came in: Unity reports a renderer
		// visible only once a camera has drawn it.
		internal bool drawn;

		public bool enabled = true;
		public string sortingLayerName = "Default";
		public Material material = new Material();

		public Bounds bounds { get { Vector3 s = transform.lossyScale; return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), 0)); } }

		public bool isVisible
		{
			get
			{
				Camera cam = Camera.main;
				if (!cam || !drawn || !enabled || !gameObject.activeInHierarchy) return false;
				Vector3 c = cam.transform.position;
				float h = cam.orthographicSize, w = h * Screen.width / Screen.height;
				Bounds b = bounds;
				return b.max.x > c.x - w && b.min.x < c.x + w && b.max.y > c.y - h && b.min.y < c.y + h;
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class LineRenderer : Renderer
	{
		internal Vector3[] positions = new Vector3[2];

		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public class ParticleSystem : Component
	{
		internal float duration = 1, startedAt = Time.time;

		public bool IsAlive() { return Time.time < startedAt + duration; }
	}

	public class Animation : Behaviour
	{
		internal float length, startedAt = Time.time;

		public bool isPlaying { get { return Time.time < startedAt + length; } }
	}

	public class Animator : Behaviour
	{
		internal Dictionary<string, StandIn.Key[]> clips = new Dictionary<string, StandIn.Key[]>();
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		HashSet<string> triggers = new HashSet<string>(), wasOn = new HashSet<string>();
		// The entry clip, which the animator plays from the start with no parameter.
		internal const string Entry = "";
		string playing;
		float clipTime;

		public float speed = 1;

		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
		public void SetTrigger(string name) { triggers.Add(name); }

		// Starts the host's clip for a trigger just set or a bool just turned on, else the entry clip,
		// and plays the current clip at speed: its key frames set the sprite and alpha.
		internal void Advance(float dt)
		{
			foreach (string name in clips.Keys)
			{
				bool on = GetBool(name);
				if (triggers.Contains(name) || (on && !wasOn.Contains(name))) { playing = name; clipTime = 0; }
				if (on) wasOn.Add(name); else wasOn.Remove(name);
			}
			triggers.Clear();
			if (playing == null && clips.ContainsKey(Entry)) playing = Entry;
			SpriteRenderer sr = GetComponent<SpriteRenderer>();
			if (playing == null || !sr) return;
			StandIn.Key[] keys = clips[playing];
			// A negative speed plays backwards; the clip holds at its start and at its last key.
			clipTime = Mathf.Clamp(clipTime + dt * speed, 0, keys[keys.Length - 1].time);
			foreach (StandIn.Key k in keys)
			{
				if (k.time > clipTime) continue;
				if (k.sprite != null && (!sr.sprite || sr.sprite.name != k.sprite)) sr.sprite = new Sprite { name = k.sprite };
				if (!float.IsNaN(k.alpha)) sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, k.alpha);
			}
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public Rect rect = new Rect(0, 0, 1, 1);

		public static Camera main
		{
			get
			{
				foreach (GameObject go in PlayerLoop.objects)
					if (go.activeInHierarchy && go.tag == "MainCamera")
					{
						Camera c = go.GetComponent<Camera>();
						if (c && c.enabled) return c;
					}
				return null;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			float h = orthographicSize, w = h * Screen.width / Screen.height;
			return new Vector3(c.x + (position.x / Screen.width * 2 - 1) * w, c.y + (position.y / Screen.height * 2 - 1) * h, c.z + position.z);
		}
	}

	public class GUIStyle { }
}
