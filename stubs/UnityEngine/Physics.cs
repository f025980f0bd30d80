// Stand-in for Unity 3.5's physics (Rigidbody, the colliders, Collision, ContactPoint, RaycastHit, Physics, ForceMode,
// LayerMask): axis-aligned boxes from each collider's center, size, radius and height and its transform's position and
// scale (rotation ignored). Bodies move by their velocity, are pushed out of solid colliders along the shortest axis,
// and get the trigger and collision messages (a sphere or capsule meets a trigger within its radius of its box); rays
// hit triggers too; no real physics engine runs.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1 }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
		public bool isKinematic;
		public bool freezeRotation;
		public float sleepVelocity = 0.14f;
		public float mass = 1f;

		/// <summary>Force changes the velocity by force / mass over one fixed step, Impulse by force / mass at once.</summary>
		public void AddForce(Vector3 force, ForceMode mode)
		{
			float m = mass > 0f ? mass : 1f;
			velocity = velocity + (mode == ForceMode.Impulse ? force / m : force / m * Time.fixedDeltaTime);
		}
	}

	/// <summary>A Component, not a Behaviour, in Unity 3.5: enabled is a plain flag.</summary>
	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		/// <summary>The world box: the transform's position plus the scaled center, the scaled size around it.</summary>
		public Bounds bounds
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				Vector3 abs = new Vector3(Mathf.Abs(scale.x), Mathf.Abs(scale.y), Mathf.Abs(scale.z));
				return new Bounds(transform.position + Vector3.Scale(LocalCenter, scale), WorldSize(abs));
			}
		}

		internal abstract Vector3 LocalCenter { get; }
		internal abstract Vector3 WorldSize(Vector3 absScale);

		/// <summary>The Rigidbody on this object or the nearest one above it.</summary>
		internal Rigidbody Body()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
				if (rb != null)
					return rb;
			}
			return null;
		}

		/// <summary>Takes part in physics: not destroyed, enabled, on an active object.</summary>
		internal bool Live { get { return Alive(this) && enabled && gameObject.active; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 WorldSize(Vector3 s) { return Vector3.Scale(size, s); }
	}

	/// <summary>A cube of side 2 radius, scaled by the largest scale axis as Unity does.</summary>
	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;

		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 WorldSize(Vector3 s)
		{
			float d = 2f * radius * Mathf.Max(s.x, Mathf.Max(s.y, s.z));
			return new Vector3(d, d, d);
		}
	}

	/// <summary>Along y: 2 radius wide and deep, height tall (never less than 2 radius, as Unity's capsule).</summary>
	public class CapsuleCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		public float height = 2f;

		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 WorldSize(Vector3 s)
		{
			float r = radius * Mathf.Max(s.x, s.z);
			return new Vector3(2f * r, Mathf.Max(height * s.y, 2f * r), 2f * r);
		}
	}

	public struct ContactPoint
	{
		Vector3 m_point, m_normal;

		internal ContactPoint(Vector3 point, Vector3 normal) { m_point = point; m_normal = normal; }

		/// <summary>On the touching face, at the middle of the touching area.</summary>
		public Vector3 point { get { return m_point; } }
		/// <summary>Points from the other collider towards the one receiving the message.</summary>
		public Vector3 normal { get { return m_normal; } }
	}

	/// <summary>What a collision message receives: the other side and the contact.</summary>
	public class Collision
	{
		readonly Collider m_other;
		readonly Rigidbody m_otherBody;
		readonly ContactPoint[] m_contacts;

		internal Collision(Collider other, Rigidbody otherBody, ContactPoint[] contacts)
		{
			m_other = other;
			m_otherBody = otherBody;
			m_contacts = contacts;
		}

		public GameObject gameObject { get { return m_other.gameObject; } }
		/// <summary>As Unity: the other body's transform, or the other collider's when it has no body.</summary>
		public Transform transform { get { return m_otherBody != null ? m_otherBody.transform : m_other.transform; } }
		public ContactPoint[] contacts { get { return m_contacts; } }
	}

	public struct RaycastHit
	{
		Transform m_transform;

		public Vector3 point { get; set; }
		public float distance { get; set; }
		/// <summary>As Unity: the hit collider's body's transform, or the collider's when it has no body.</summary>
		public Transform transform { get { return m_transform; } }

		internal RaycastHit(Vector3 point, float distance, Transform transform)
		{
			this.point = point;
			this.distance = distance;
			m_transform = transform;
		}
	}

	public struct LayerMask
	{
		int m_Mask;

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int value) { LayerMask m; m.m_Mask = value; return m; }

		static readonly Dictionary<string, int> layers = new Dictionary<string, int>();

		/// <summary>"Default" is 0; every other name gets the next user layer from 8 up (31 the last), kept for the run.</summary>
		public static int NameToLayer(string layerName)
		{
			if (layerName == "Default")
				return 0;
			int layer;
			if (layers.TryGetValue(layerName, out layer))
				return layer;
			layer = 8 + layers.Count;
			if (layer > 31)
				return -1;
			layers[layerName] = layer;
			return layer;
		}

		internal static void ResetLayers() { layers.Clear(); }
	}

	public static class Physics
	{
		internal static readonly Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		/// <summary>Slack within which two boxes still touch, so a body resting on two boxes touches both.</summary>
		const float Touch = 0.001f;

		sealed class Pair
		{
			public Collider a, b;
			public bool trigger;
			public Vector3 normal, point;
		}

		/// <summary>A pair of colliders in either order, by reference (destroyed objects compare equal to each other).</summary>
		sealed class PairComparer : IEqualityComparer<(Collider, Collider)>
		{
			public bool Equals((Collider, Collider) p, (Collider, Collider) q)
			{
				return (ReferenceEquals(p.Item1, q.Item1) && ReferenceEquals(p.Item2, q.Item2))
					|| (ReferenceEquals(p.Item1, q.Item2) && ReferenceEquals(p.Item2, q.Item1));
			}
			public int GetHashCode((Collider, Collider) p)
			{
				return RuntimeHelpers.GetHashCode(p.Item1) ^ RuntimeHelpers.GetHashCode(p.Item2);
			}
		}

		static readonly Dictionary<(Collider, Collider), Pair> pairs = new Dictionary<(Collider, Collider), Pair>(new PairComparer());

		/// <summary>Forgets the user layers and every contact: a new run.</summary>
		internal static void ResetState()
		{
			LayerMask.ResetLayers();
			pairs.Clear();
		}

		// ---- the fixed step ----

		static bool Dynamic(Rigidbody rb) { return rb != null && !rb.isKinematic; }

		/// <summary>
		/// One fixed step, after the FixedUpdate messages: moves the bodies, pushes them out of solid colliders and
		/// sends OnTrigger/OnCollision Enter, Stay and Exit.
		/// </summary>
		internal static void Simulate()
		{
			float dt = Time.fixedDeltaTime;
			List<Rigidbody> bodies = new List<Rigidbody>();
			foreach (Rigidbody rb in Object.FindObjectsOfType(typeof(Rigidbody)))
			{
				bodies.Add(rb);
				if (rb.isKinematic)
					continue;
				if (rb.useGravity)
					rb.velocity = rb.velocity + gravity * dt;
				rb.transform.position = rb.transform.position + rb.velocity * dt;
			}

			List<Collider> colliders = new List<Collider>();
			Dictionary<Collider, Rigidbody> bodyOf = new Dictionary<Collider, Rigidbody>();
			foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)))
			{
				if (!c.enabled)
					continue;
				Rigidbody rb = c.Body();
				colliders.Add(c);
				bodyOf[c] = rb != null && rb.gameObject.active ? rb : null;
			}

			foreach (Rigidbody body in bodies)
				if (Object.Alive(body) && body.gameObject.active && !body.isKinematic)
					PushOut(body, colliders, bodyOf);

			// The pairs in contact now: each body's colliders against every other one, a solid pair only with a
			// moving body in it.
			HashSet<(Collider, Collider)> seen = new HashSet<(Collider, Collider)>(new PairComparer());
			List<Pair> touching = new List<Pair>();
			foreach (Rigidbody body in bodies)
			{
				if (!Object.Alive(body) || !body.gameObject.active)
					continue;
				foreach (Collider a in colliders)
				{
					if (bodyOf[a] != body)
						continue;
					foreach (Collider b in colliders)
					{
						if (bodyOf[b] == body || seen.Contains((a, b)))
							continue;
						bool trigger = a.isTrigger || b.isTrigger;
						if (!trigger && !Dynamic(body) && !Dynamic(bodyOf[b]))
							continue;
						Vector3 normal, point;
						float depth;
						if (!Touching(a, b, out normal, out depth, out point))
							continue;
						seen.Add((a, b));
						touching.Add(new Pair { a = a, b = b, trigger = trigger, normal = normal, point = point });
					}
				}
			}

			// Exits first, so a body stepping from one collider onto the next ends touching the new one.
			foreach (KeyValuePair<(Collider, Collider), Pair> entry in new List<KeyValuePair<(Collider, Collider), Pair>>(pairs))
			{
				if (seen.Contains(entry.Key))
					continue;
				pairs.Remove(entry.Key);
				Pair p = entry.Value;
				// A collider disabled, deactivated or destroyed leaves without an Exit, as in Unity.
				if (p.a.Live && p.b.Live)
					Exit(p);
			}

			foreach (Pair p in touching)
				if (p.a.Live && p.b.Live)
					Contact(p, bodyOf[p.a], bodyOf[p.b]);
		}

		/// <summary>Pushes a body out of the solid colliders it overlaps, the largest overlap first, each along its shortest axis.</summary>
		static void PushOut(Rigidbody body, List<Collider> colliders, Dictionary<Collider, Rigidbody> bodyOf)
		{
			List<KeyValuePair<float, (Collider, Collider)>> overlaps = new List<KeyValuePair<float, (Collider, Collider)>>();
			foreach (Collider a in colliders)
			{
				if (a.isTrigger || bodyOf[a] != body)
					continue;
				foreach (Collider b in colliders)
				{
					if (b.isTrigger || bodyOf[b] == body)
						continue;
					float volume = Overlap(a.bounds, b.bounds);
					if (volume > 0f)
						overlaps.Add(new KeyValuePair<float, (Collider, Collider)>(volume, (a, b)));
				}
			}
			overlaps.Sort((p, q) => q.Key.CompareTo(p.Key));
			foreach (KeyValuePair<float, (Collider, Collider)> o in overlaps)
			{
				Collider a = o.Value.Item1, b = o.Value.Item2;
				if (!a.Live || !b.Live || a.isTrigger || b.isTrigger)
					continue;
				Vector3 normal, point;
				float depth;
				if (!Touching(a, b, out normal, out depth, out point) || depth <= 0f)
					continue;
				// Two moving bodies share the way out by their masses.
				Rigidbody other = bodyOf[b];
				float share = Dynamic(other) ? other.mass / (body.mass + other.mass) : 1f;
				body.transform.position = body.transform.position + normal * (depth * share);
				if (share < 1f)
					other.transform.position = other.transform.position - normal * (depth * (1f - share));
			}
		}

		/// <summary>The volume two boxes share, 0 when they do not overlap.</summary>
		static float Overlap(Bounds a, Bounds b)
		{
			Vector3 lo = Max(a.min, b.min), hi = Min(a.max, b.max);
			if (hi.x <= lo.x || hi.y <= lo.y || hi.z <= lo.z)
				return 0f;
			return (hi.x - lo.x) * (hi.y - lo.y) * (hi.z - lo.z);
		}

		/// <summary>
		/// Whether a's box overlaps or touches b's; normal is the shortest way out for a (pointing from b towards a,
		/// y first on a tie, then x, then z), depth how far a is in along it (0 or less when it only touches), point the
		/// contact on b's face. A capsule or sphere is round: against a solid it touches across an axis only while its
		/// center lies within the other box along its round axes (a capsule's x and z, a sphere's all three), so a round
		/// body stands on a box only while its center is over it, and its contact lies straight under its center; in a
		/// trigger pair it touches while its center (a capsule's axis) is within its radius of the other box.
		/// </summary>
		static bool Touching(Collider a, Collider b, out Vector3 normal, out float depth, out Vector3 point)
		{
			Bounds ba = a.bounds, bb = b.bounds;
			Vector3 amin = ba.min, amax = ba.max, bmin = bb.min, bmax = bb.max;
			normal = Vector3.up;
			depth = float.MaxValue;
			point = Vector3.zero;
			if ((a.isTrigger || b.isTrigger) && (Round(a) || Round(b)))
				return Round(a) ? Within(ba, bb) : Within(bb, ba);
			int axis = 1;
			int[] order = { 1, 0, 2 };
			foreach (int k in order)
			{
				float below = Get(amax, k) - Get(bmin, k);   // a on b's low side, in by this much
				float above = Get(bmax, k) - Get(amin, k);   // a on b's high side, in by this much
				if (below < -Touch || above < -Touch)
					return false;
				float d = Mathf.Min(below, above);
				if (d < depth)
				{
					depth = d;
					axis = k;
					normal = Axis(k, below < above ? -1f : 1f);
				}
			}
			if (!Over(a, ba, bb, axis) || !Over(b, bb, ba, axis))
				return false;
			Vector3 lo = Max(amin, bmin), hi = Min(amax, bmax);
			bool aRound = Round(a), anyRound = aRound || Round(b);
			Vector3 round = aRound ? ba.center : bb.center;
			for (int k = 0; k < 3; k++)
			{
				float v = k == axis ? Get(Get(normal, k) > 0f ? bmax : bmin, k)
					: anyRound ? Mathf.Clamp(Get(round, k), Get(lo, k), Get(hi, k)) : (Get(lo, k) + Get(hi, k)) * 0.5f;
				point = Set(point, k, v);
			}
			return true;
		}

		/// <summary>For a round collider c (box cb), whether its center lies within the other box along its round axes other than the contact's.</summary>
		static bool Over(Collider c, Bounds cb, Bounds other, int axis)
		{
			if (!Round(c))
				return true;
			Vector3 center = cb.center, omin = other.min, omax = other.max;
			for (int k = 0; k < 3; k++)
			{
				if (k == axis || (k == 1 && c is CapsuleCollider))
					continue;
				if (Get(center, k) < Get(omin, k) - Touch || Get(center, k) > Get(omax, k) + Touch)
					return false;
			}
			return true;
		}

		/// <summary>Whether a round collider's center, a capsule's the segment of its axis, lies within its radius of the box.</summary>
		static bool Within(Bounds round, Bounds box)
		{
			float r = round.extents.x, half = round.extents.y - r;
			Vector3 c = round.center;
			float dx = Gap(c.x, c.x, box.min.x, box.max.x), dy = Gap(c.y - half, c.y + half, box.min.y, box.max.y), dz = Gap(c.z, c.z, box.min.z, box.max.z);
			return dx * dx + dy * dy + dz * dz <= (r + Touch) * (r + Touch);
		}

		/// <summary>How far the span lo..hi stands from the span min..max, 0 where they meet.</summary>
		static float Gap(float lo, float hi, float min, float max) { return Mathf.Max(0f, Mathf.Max(min - hi, lo - max)); }

		static bool Round(Collider c) { return c is CapsuleCollider || c is SphereCollider; }

		static Vector3 Set(Vector3 v, int k, float value)
		{
			if (k == 0) v.x = value;
			else if (k == 1) v.y = value;
			else v.z = value;
			return v;
		}

		static float Get(Vector3 v, int k) { return k == 0 ? v.x : k == 1 ? v.y : v.z; }
		static Vector3 Axis(int k, float sign) { return k == 0 ? new Vector3(sign, 0, 0) : k == 1 ? new Vector3(0, sign, 0) : new Vector3(0, 0, sign); }
		static Vector3 Min(Vector3 a, Vector3 b) { return new Vector3(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y), Mathf.Min(a.z, b.z)); }
		static Vector3 Max(Vector3 a, Vector3 b) { return new Vector3(Mathf.Max(a.x, b.x), Mathf.Max(a.y, b.y), Mathf.Max(a.z, b.z)); }

		/// <summary>A pair in contact this step: zeroes the bodies' velocity into each other and sends Enter or Stay.</summary>
		static void Contact(Pair now, Rigidbody ra, Rigidbody rb)
		{
			Collider a = now.a, b = now.b;
			bool trigger = now.trigger;
			(Collider, Collider) key = (a, b);
			Pair p;
			bool known = pairs.TryGetValue(key, out p);
			if (known && p.trigger != trigger)
			{
				Exit(p);
				known = false;
			}
			if (!known)
				pairs[key] = now;
			if (!a.Live || !b.Live)
				return;
			if (trigger)
			{
				string message = known ? "OnTriggerStay" : "OnTriggerEnter";
				Send(a, ra, message, b);
				if (b.Live && a.Live)
					Send(b, rb, message, a);
				return;
			}

			Vector3 normal = now.normal, point = now.point;
			if (Dynamic(ra))
				StopInto(ra, normal);
			if (Dynamic(rb))
				StopInto(rb, -normal);

			string name = known ? "OnCollisionStay" : "OnCollisionEnter";
			Send(a, ra, name, new Collision(b, rb, new[] { new ContactPoint(point, normal) }));
			if (b.Live && a.Live)
				Send(b, rb, name, new Collision(a, ra, new[] { new ContactPoint(point, -normal) }));
		}

		static void StopInto(Rigidbody body, Vector3 normal)
		{
			float into = Vector3.Dot(body.velocity, normal);
			if (into < 0f)
				body.velocity = body.velocity - normal * into;
		}

		static void Exit(Pair p)
		{
			Rigidbody ra = p.a.Body(), rb = p.b.Body();
			if (p.trigger)
			{
				Send(p.a, ra, "OnTriggerExit", p.b);
				Send(p.b, rb, "OnTriggerExit", p.a);
			}
			else
			{
				Send(p.a, ra, "OnCollisionExit", new Collision(p.b, rb, new ContactPoint[0]));
				Send(p.b, rb, "OnCollisionExit", new Collision(p.a, ra, new ContactPoint[0]));
			}
		}

		/// <summary>To the collider's object and, when it differs, its body's object (disabled scripts too, as Unity's physics messages).</summary>
		static void Send(Collider c, Rigidbody body, string message, object arg)
		{
			GameObject go = c.gameObject;
			go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			if (body != null && Object.Alive(body) && body.gameObject != go)
				body.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}

		// ---- queries ----

		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			RaycastHit hit;
			return Raycast(origin, direction, out hit, distance, layerMask);
		}

		/// <summary>
		/// The nearest enabled collider on an active object whose layer is in the mask, within distance along the ray,
		/// triggers too (Unity 3.5's "Raycasts Hit Triggers"). A collider that holds the origin is not hit, as in Unity.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = default(RaycastHit);
			Vector3 dir = direction.normalized;
			if (dir == Vector3.zero)
				return false;
			float best = float.MaxValue;
			Collider nearest = null;
			foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)))
			{
				if (!c.Live || (layerMask & (1 << (c.gameObject.layer & 31))) == 0)
					continue;
				float t;
				if (Enter(c.bounds, origin, dir, out t) && t <= distance && t < best)
				{
					best = t;
					nearest = c;
				}
			}
			if (nearest == null)
				return false;
			Rigidbody body = nearest.Body();
			hitInfo = new RaycastHit(origin + dir * best, best, body != null ? body.transform : nearest.transform);
			return true;
		}

		/// <summary>Where a ray from outside the box enters it (slab test); false when it misses or starts inside.</summary>
		static bool Enter(Bounds box, Vector3 origin, Vector3 dir, out float t)
		{
			float near = float.MinValue, far = float.MaxValue;
			for (int k = 0; k < 3; k++)
			{
				float o = Get(origin, k), d = Get(dir, k), lo = Get(box.min, k), hi = Get(box.max, k);
				if (Mathf.Abs(d) < 1e-8f)
				{
					if (o < lo || o > hi)
					{
						t = 0f;
						return false;
					}
					continue;
				}
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				if (t1 > t2)
				{
					float s = t1;
					t1 = t2;
					t2 = s;
				}
				near = Mathf.Max(near, t1);
				far = Mathf.Min(far, t2);
			}
			t = near;
			return near <= far && near >= 0f;
		}
	}
}
