// A stand-in for the Unity engine, not the engine: a few rules of 2D physics (gravity, velocity,
// axis-aligned boxes pushed apart, trigger and collision messages, ray casts), z ignored.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		internal bool sleeping;

		public Vector2 velocity;
		/// <summary>
		/// Stored but never applied: Step never turns a body by it, unlike Unity, which rotates a
		/// body that has angular velocity.
		/// </summary>
		public float angularVelocity;
		public float gravityScale = 1;
		public bool isKinematic;
		public bool fixedAngle;
		public float mass = 1;

		public void AddForce(Vector2 force) { velocity += force * Time.deltaTime / mass; }
		public void Sleep() { sleeping = true; velocity = Vector2.zero; angularVelocity = 0; }
		public void WakeUp() { sleeping = false; }
		public bool IsSleeping() { return sleeping; }
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;

		/// <summary>
		/// Every collider other than a box gets zero-size bounds at its position here, so it
		/// overlaps nothing and a ray hits it only by crossing that point, unlike Unity, where a
		/// circle or polygon has its real extent.
		/// </summary>
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		internal Rigidbody2D attachedBody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody2D body = t.gameObject.GetComponent<Rigidbody2D>();
					if (body) return body;
				}
				return null;
			}
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		public Vector2 offset;

		public override Bounds bounds
		{
			get
			{
				// Rotation is not taken into account, so the box stays axis-aligned, unlike Unity,
				// whose bounds of a rotated box enclose its turned corners.
				Vector3 s = transform.lossyScale;
				Vector3 center = transform.position + new Vector3(offset.x * s.x, offset.y * s.y, 0);
				return new Bounds(center, new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0));
			}
		}
	}

	public class Collision2D
	{
		public Collider2D collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
		public Vector2 normal;
		public float distance;

		public static implicit operator bool(RaycastHit2D hit) { return hit.collider; }
	}

	public struct LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Ground", "Laser" };

		public int value;

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

		/// <summary>
		/// Names come from this fixed table, not from the project's layer settings as in Unity.
		/// </summary>
		public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
	}

	public static class Physics2D
	{
		internal const int DefaultRaycastLayers = ~(1 << 2);
		static readonly bool[,] ignored = new bool[32, 32];
		static Dictionary<Tuple<Collider2D, Collider2D>, bool> contacts = new Dictionary<Tuple<Collider2D, Collider2D>, bool>();

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
			ignored[layer1, layer2] = ignore;
			ignored[layer2, layer1] = ignore;
		}

		internal static void Reset()
		{
			Array.Clear(ignored, 0, ignored.Length);
			contacts.Clear();
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) { return Raycast(origin, direction, Mathf.Infinity, DefaultRaycastLayers); }
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) { return Raycast(origin, direction, distance, DefaultRaycastLayers); }
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			RaycastHit2D best = new RaycastHit2D { distance = float.PositiveInfinity };
			Vector2 d = direction.normalized;
			foreach (Collider2D c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Bounds b = c.bounds;
				float near = 0, far = distance;
				Vector2 normal = Vector2.zero;
				if (!Slab(origin.x, d.x, b.min.x, b.max.x, ref near, ref far, ref normal, new Vector2(1, 0))
					|| !Slab(origin.y, d.y, b.min.y, b.max.y, ref near, ref far, ref normal, new Vector2(0, 1))
					|| near >= best.distance)
					continue;
				best = new RaycastHit2D { collider = c, distance = near, point = origin + d * near, normal = normal };
			}
			if (!best.collider) best.distance = 0;
			return best;
		}

		static bool Slab(float o, float d, float min, float max, ref float near, ref float far, ref Vector2 normal, Vector2 axis)
		{
			if (Math.Abs(d) < 1e-7f) return o >= min && o <= max;
			float t1 = (min - o) / d, t2 = (max - o) / d;
			Vector2 n = d > 0 ? -axis : axis;
			if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
			if (t1 > near) { near = t1; normal = n; }
			if (t2 < far) far = t2;
			return near <= far;
		}

		internal static List<Collider2D> Colliders()
		{
			List<Collider2D> list = new List<Collider2D>();
			foreach (GameObject go in PlayerLoop.objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Collider2D && ((Collider2D)c).enabled && !c.destroyed) list.Add((Collider2D)c);
			return list;
		}

		// One physics step: bodies fall and move, overlapping boxes are pushed apart, then the
		// trigger and collision messages of the step are sent.
		internal static void Step(float dt)
		{
			foreach (GameObject go in PlayerLoop.objects)
			{
				Rigidbody2D body = go.activeInHierarchy ? go.GetComponent<Rigidbody2D>() : null;
				if (!body || body.sleeping) continue;
				// Gravity is fixed at 9.81 downward here, unlike Unity, where Physics2D.gravity
				// holds that default and can be changed.
				if (!body.isKinematic) body.velocity += new Vector2(0, -9.81f * body.gravityScale * dt);
				go.transform.position += (Vector3)(body.velocity * dt);
			}

			List<Collider2D> all = Colliders();
			var now = new Dictionary<Tuple<Collider2D, Collider2D>, bool>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider2D a = all[i], b = all[j];
					Rigidbody2D ba = a.attachedBody, bb = b.attachedBody;
					if ((!ba && !bb) || ba == bb || ignored[a.gameObject.layer, b.gameObject.layer]) continue;
					Bounds x = a.bounds, y = b.bounds;
					float ox = Math.Min(x.max.x, y.max.x) - Math.Max(x.min.x, y.min.x);
					float oy = Math.Min(x.max.y, y.max.y) - Math.Max(x.min.y, y.min.y);
					if (ox <= 0 || oy <= 0) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					now[Tuple.Create(a, b)] = trigger;
					if (!trigger) PushApart(ba, bb, x, y, ox, oy);
				}

			var previous = contacts;
			contacts = now;
			foreach (var pair in previous)
			{
				bool kind;
				if (now.TryGetValue(pair.Key, out kind) && kind == pair.Value) continue;
				if (pair.Key.Item1.gameObject && pair.Key.Item2.gameObject)
					Message(pair.Key.Item1, pair.Key.Item2, pair.Value ? "OnTriggerExit2D" : "OnCollisionExit2D", pair.Value);
			}
			foreach (var pair in now)
			{
				bool kind;
				bool stays = previous.TryGetValue(pair.Key, out kind) && kind == pair.Value;
				string message = (pair.Value ? "OnTrigger" : "OnCollision") + (stays ? "Stay2D" : "Enter2D");
				Message(pair.Key.Item1, pair.Key.Item2, message, pair.Value);
			}
		}

		static void PushApart(Rigidbody2D ba, Rigidbody2D bb, Bounds x, Bounds y, float ox, float oy)
		{
			bool movesA = ba && !ba.isKinematic, movesB = bb && !bb.isKinematic;
			if (!movesA && !movesB) return;
			float share = movesA && movesB ? 0.5f : 1f;
			bool alongX = ox < oy;
			float sign = alongX ? Math.Sign(x.center.x - y.center.x) : Math.Sign(x.center.y - y.center.y);
			if (sign == 0) sign = 1;
			Vector3 push = alongX ? new Vector3(sign * ox * share, 0, 0) : new Vector3(0, sign * oy * share, 0);
			// Against a still surface the velocity into it stops; two moving bodies go on
			// together, as in an inelastic collision.
			Vector2 shared = movesA && movesB ? (ba.velocity + bb.velocity) / 2 : Vector2.zero;
			if (movesA) Push(ba, push, alongX, shared);
			if (movesB) Push(bb, -push, alongX, shared);
		}

		// A body resting on a surface also slows along it, as Unity's default friction of 0.4 does.
		static void Push(Rigidbody2D body, Vector3 push, bool alongX, Vector2 shared)
		{
			body.transform.position += push;
			if (alongX) { body.velocity.x = shared.x; return; }
			body.velocity.y = shared.y;
			float slow = 0.4f * 9.81f * Math.Abs(body.gravityScale) * Time.deltaTime;
			body.velocity.x = Math.Sign(body.velocity.x) * Math.Max(0, Math.Abs(body.velocity.x) - slow);
		}

		static void Message(Collider2D a, Collider2D b, string message, bool trigger)
		{
			Deliver(a, b, message, trigger);
			Deliver(b, a, message, trigger);
		}

		static void Deliver(Collider2D to, Collider2D other, string message, bool trigger)
		{
			object argument = trigger ? (object)other : new Collision2D { collider = other };
			PlayerLoop.Send(to.gameObject, message, argument);
			Rigidbody2D body = to.attachedBody;
			if (body && body.gameObject != to.gameObject) PlayerLoop.Send(body.gameObject, message, argument);
		}
	}
}
