// The replacement for the iTween plug-in, which no registry serves: written from the game's calls,
// not from the plug-in. Each call adds an iTween component that eases the object from its values
// at the call to the target over "time" seconds, then sends "onComplete" and removes itself.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	private Hashtable args;
	private float elapsed, duration;
	private Vector3 fromPosition, toPosition, fromAngles, toAngles;
	private float[] fromAlpha;
	private SpriteRenderer[] sprites;
	private float toAlpha;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Vector3 p = target.transform.position;
		iTween tween = Launch(target, args);
		tween.toPosition = new Vector3(Number(args, "x", p.x), Number(args, "y", p.y), p.z);
		tween.Begin();
	}

	public static void MoveBy(GameObject target, Hashtable args)
	{
		Vector3 p = target.transform.position;
		iTween tween = Launch(target, args);
		tween.toPosition = new Vector3(p.x + Number(args, "x", 0), p.y + Number(args, "y", 0), p.z);
		tween.Begin();
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Vector3 e = target.transform.eulerAngles;
		iTween tween = Launch(target, args);
		tween.toAngles = new Vector3(e.x, e.y, Number(args, "z", e.z));
		tween.Begin();
	}

	public static void RotateAdd(GameObject target, Hashtable args)
	{
		Vector3 e = target.transform.eulerAngles;
		iTween tween = Launch(target, args);
		tween.toAngles = new Vector3(e.x, e.y, e.z + Number(args, "z", 0));
		tween.Begin();
	}

	public static void FadeTo(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, args);
		tween.toAlpha = Number(args, "alpha", 0);
		tween.sprites = target.GetComponentsInChildren<SpriteRenderer>();
		tween.fromAlpha = new float[tween.sprites.Length];
		for (int i = 0; i < tween.sprites.Length; i++)
		{
			tween.fromAlpha[i] = tween.sprites[i].color.a;
		}
		tween.Begin();
	}

	private static iTween Launch(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.duration = Number(args, "time", 1);
		tween.fromPosition = tween.toPosition = target.transform.position;
		tween.fromAngles = tween.toAngles = target.transform.eulerAngles;
		return tween;
	}

	// A zero time applies the target at once.
	private void Begin()
	{
		if (duration <= 0)
		{
			Update();
		}
	}

	private static float Number(Hashtable args, string key, float fallback)
	{
		return args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : fallback;
	}

	private float Ease(float t)
	{
		string ease = args.ContainsKey("easeType") ? (string)args["easeType"] : "";
		switch (ease)
		{
		case "easeOutSine":
			return Mathf.Sin(t * Mathf.PI / 2);
		case "easeInSine":
			return 1 - Mathf.Cos(t * Mathf.PI / 2);
		case "easeOutBack":
			return 1 + 2.70158f * (t - 1) * (t - 1) * (t - 1) + 1.70158f * (t - 1) * (t - 1);
		case "easeInOutBounce":
			return t < 0.5f ? (1 - Bounce(1 - 2 * t)) / 2 : (1 + Bounce(2 * t - 1)) / 2;
		default:
			return t;
		}
	}

	private static float Bounce(float t)
	{
		if (t < 1 / 2.75f) return 7.5625f * t * t;
		if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = duration <= 0 ? 1 : Mathf.Clamp01(elapsed / duration);
		float e = Ease(t);
		if (toPosition != fromPosition)
		{
			transform.position = fromPosition + (toPosition - fromPosition) * e;
		}
		if (toAngles != fromAngles)
		{
			transform.eulerAngles = fromAngles + (toAngles - fromAngles) * e;
		}
		if (sprites != null)
		{
			for (int i = 0; i < sprites.Length; i++)
			{
				Color c = sprites[i].color;
				c.a = fromAlpha[i] + (toAlpha - fromAlpha[i]) * e;
				sprites[i].color = c;
			}
		}
		if (t >= 1)
		{
			if (args.ContainsKey("onComplete"))
			{
				SendMessage((string)args["onComplete"]);
			}
			Destroy(this);
			enabled = false;
		}
	}
}
