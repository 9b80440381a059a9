// A stand-in for the Unity engine, not the engine: objects, components and the behaviour
// messages that Unity's player loop sends them, as the game's scripts expect of Unity 4.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static Object Instantiate(Object original)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			return PlayerLoop.Copy(original, null);
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			return PlayerLoop.Copy(original, t => { t.position = position; t.rotation = rotation; });
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			// Each call is queued and the first to come due destroys the object, so a bullet that
			// calls Destroy(gameObject, 0.5f) every frame lives half a second.
			float due;
			if (obj && !(PlayerLoop.dueDestroys.TryGetValue(obj, out due) && due <= Time.time + t))
				PlayerLoop.dueDestroys[obj] = Time.time + t;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go) go.transform.root.gameObject.persistent = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in PlayerLoop.objects)
				if (go && go.activeInHierarchy)
					foreach (Component c in go.components)
						if (type.IsInstanceOfType(c)) return c;
			return null;
		}
	}

	public class ScriptableObject : Object { }

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool prefab, persistent;
		bool active = true;

		/// <summary>
		/// Any string is accepted as a tag in this stub, unlike Unity, which throws when a tag that
		/// is not defined in the project is assigned.
		/// </summary>
		public string tag = "Untagged";
		public int layer;
		public readonly Transform transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			PlayerLoop.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { active = value; }

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null) return;
			// Unity's serialiser never leaves a script's array or list empty-handed: they start empty.
			for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && f.GetValue(b) == null
						&& (f.FieldType.IsArray || f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)))
						f.SetValue(b, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
			if (!prefab) PlayerLoop.Added(b);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			if (!activeInHierarchy) return null;
			T c = GetComponent<T>();
			if (c) return c;
			foreach (Transform child in transform.children)
			{
				c = child.gameObject.GetComponentInChildren<T>();
				if (c) return c;
			}
			return null;
		}

		/// <summary>
		/// Inactive objects and their children are searched too, unlike Unity's
		/// GetComponentsInChildren&lt;T&gt;(), which by default leaves out components on inactive
		/// objects.
		/// </summary>
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
				if (c is T && !c.destroyed) found.Add((T)c);
			foreach (Transform child in transform.children)
				found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			return found.ToArray();
		}

		public T GetComponentInParent<T>() where T : Component
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c) return c;
			}
			return null;
		}

		public void SendMessage(string methodName)
		{
			if (!PlayerLoop.Send(this, methodName, null))
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public static GameObject Find(string name)
		{
			// A leading slash is trimmed, so the path is matched as the tail of a hierarchy at any
			// depth, unlike Unity, where a leading slash anchors the path at a root object.
			string[] path = name.Trim('/').Split('/');
			foreach (GameObject go in PlayerLoop.objects)
			{
				if (!go.activeInHierarchy) continue;
				Transform t = go.transform;
				int i = path.Length - 1;
				while (i >= 0 && t != null && t.name == path[i]) { t = t.parent; i--; }
				if (i < 0) return go;
			}
			return null;
		}

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in PlayerLoop.objects)
				if (go.activeInHierarchy && go.tag == tag) return go;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return PlayerLoop.objects.FindAll(go => go.activeInHierarchy && go.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
		public T GetComponentInParent<T>() where T : Component { return gameObject.GetComponentInParent<T>(); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }

		public Rigidbody2D rigidbody2D { get { return gameObject.rigidbody2D; } }
		public Collider2D collider2D { get { return gameObject.collider2D; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Camera camera { get { return gameObject.camera; } }
		public ParticleSystem particleSystem { get { return gameObject.particleSystem; } }
		public Animation animation { get { return gameObject.animation; } }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine
	{
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal string methodName;
		internal float resumeAt;
		internal int frame;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal readonly List<KeyValuePair<string, float>> invokes = new List<KeyValuePair<string, float>>();

		public Coroutine StartCoroutine(IEnumerator routine) { return Start(routine, null); }
		// A method by name that is no coroutine is simply called, as Unity does.
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = PlayerLoop.Method(GetType(), methodName);
			if (m == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			IEnumerator routine = m.Invoke(this, null) as IEnumerator;
			return routine == null ? null : Start(routine, methodName);
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in coroutines)
				if (c.methodName == methodName) c.done = true;
		}

		public void Invoke(string methodName, float time)
		{
			invokes.Add(new KeyValuePair<string, float>(methodName, Time.time + time));
		}

		Coroutine Start(IEnumerator routine, string methodName)
		{
			Coroutine c = new Coroutine { methodName = methodName };
			c.stack.Push(routine);
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		// Runs the coroutine up to its next yield, as Unity does at StartCoroutine and once a
		// frame after Update.
		internal void Advance(Coroutine c)
		{
			c.frame = PlayerLoop.frameCount;
			while (!c.done && c.stack.Count > 0)
			{
				IEnumerator top = c.stack.Peek();
				try
				{
					if (!top.MoveNext()) { c.stack.Pop(); continue; }
				}
				catch (Exception e)
				{
					Debug.LogError("Exception: " + e);
					break;
				}
				object y = top.Current;
				if (y is WaitForSeconds) c.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
				else if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
				else if (y is Coroutine) c.stack.Push(Until((Coroutine)y));
				return;
			}
			c.done = true;
		}

		static IEnumerator Until(Coroutine other) { while (!other.done) yield return null; }
	}
}
