// Stand-in for the game engine's physics: colliders are axis-aligned boxes; moves, raycasts and triggers only.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Flags]
	public enum CollisionFlags
	{
		None = 0,
		Sides = 1,
		Above = 2,
		Below = 4
	}

	public struct RaycastHit
	{
		internal Collider m_Collider;
		internal Vector3 m_Point;
		internal float m_Distance;

		public Collider collider { get { return m_Collider; } }
		public Transform transform { get { return m_Collider == null ? null : m_Collider.transform; } }
		public Vector3 point { get { return m_Point; } }
		public float distance { get { return m_Distance; } }
	}

	public abstract class Collider : Component
	{
		bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		public bool isTrigger { get; set; }

		public abstract Bounds bounds { get; }

		// An enabled collider of a live, active scene object.
		internal bool Solidish
		{
			get { return m_Enabled && !destroyed && go != null && go.inScene && !go.destroyed && go.activeSelf; }
		}

		internal override void CopyFrom(Component source, Cloner cloner)
		{
			var c = (Collider)source;
			m_Enabled = c.m_Enabled;
			isTrigger = c.isTrigger;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public Vector3 size { get; set; } = Vector3.one;

		public override Bounds bounds
		{
			get
			{
				Matrix4x4 m = transform.localToWorldMatrix;
				Vector3 e = size * 0.5f;
				var b = new Bounds(m.MultiplyPoint3x4(center - e), Vector3.zero);
				for (int i = 1; i < 8; i++)
					b.Encapsulate(m.MultiplyPoint3x4(center + new Vector3((i & 1) != 0 ? e.x : -e.x, (i & 2) != 0 ? e.y : -e.y, (i & 4) != 0 ? e.z : -e.z)));
				return b;
			}
		}

		internal override void CopyFrom(Component source, Cloner cloner)
		{
			base.CopyFrom(source, cloner);
			var c = (BoxCollider)source;
			center = c.center;
			size = c.size;
		}
	}

	public class CharacterController : Collider
	{
		const float Skin = 1e-4f;

		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		public Vector3 center { get; set; } = Vector3.zero;
		public float stepOffset { get; set; } = 0.3f;
		/// <summary>
		/// slopeLimit is stored and copied but never read by Move in this stub, whereas Unity's
		/// controller uses it to refuse slopes steeper than the limit.
		/// </summary>
		public float slopeLimit { get; set; } = 45f;
		public bool isGrounded { get; private set; }
		public Vector3 velocity { get; private set; }
		public CollisionFlags collisionFlags { get; private set; }

		public override Bounds bounds
		{
			get { return BoundsAt(transform.position); }
		}

		/// <summary>
		/// The controller is an axis-aligned box as wide as twice the radius here, not the capsule
		/// Unity uses.
		/// </summary>
		Bounds BoundsAt(Vector3 position)
		{
			return new Bounds(position + center, new Vector3(radius * 2, Math.Max(height, radius * 2), radius * 2));
		}

		public CollisionFlags Move(Vector3 motion)
		{
			Vector3 start = transform.position;
			Vector3 pos = start;
			var flags = CollisionFlags.None;
			List<Collider> solids = Physics.Solids(this);
			foreach (int axis in new[] { 1, 0, 2 })
			{
				float d = motion[axis];
				if (d == 0)
					continue;
				bool blocked;
				Collider hit;
				float moved = Sweep(solids, pos, axis, d, out blocked, out hit);
				// Only a block along x tries to step up here, whereas Unity's controller steps
				// over low ledges in any horizontal direction.
				if (blocked && axis == 0 && hit != null && StepUp(solids, ref pos, hit, axis, d))
				{
					moved = Sweep(solids, pos, axis, d, out blocked, out hit);
				}
				pos[axis] += moved;
				if (blocked)
					flags |= axis != 1 ? CollisionFlags.Sides : d < 0 ? CollisionFlags.Below : CollisionFlags.Above;
			}
			transform.position = pos;
			isGrounded = (flags & CollisionFlags.Below) != 0;
			collisionFlags = flags;
			velocity = Time.deltaTime > 0 ? (pos - start) / Time.deltaTime : Vector3.zero;
			return flags;
		}

		// How far the box at pos can go along axis (towards d) before touching a solid.
		float Sweep(List<Collider> solids, Vector3 pos, int axis, float d, out bool blocked, out Collider hit)
		{
			Bounds box = BoundsAt(pos);
			Vector3 lo = box.min, hi = box.max;
			blocked = false;
			hit = null;
			foreach (Collider c in solids)
			{
				Bounds b = c.bounds;
				Vector3 blo = b.min, bhi = b.max;
				bool overlapOthers = true;
				for (int other = 0; other < 3; other++)
				{
					if (other != axis && !(lo[other] < bhi[other] - Skin && hi[other] > blo[other] + Skin))
						overlapOthers = false;
				}
				if (!overlapOthers)
					continue;
				if (d > 0)
				{
					float gap = blo[axis] - hi[axis];
					if (gap >= -Skin * 10 && gap < d)
					{
						d = Math.Max(gap, 0);
						blocked = true;
						hit = c;
					}
				}
				else
				{
					float gap = bhi[axis] - lo[axis];
					if (gap <= Skin * 10 && gap > d)
					{
						d = Math.Min(gap, 0);
						blocked = true;
						hit = c;
					}
				}
			}
			return d;
		}

		bool StepUp(List<Collider> solids, ref Vector3 pos, Collider hit, int axis, float d)
		{
			float rise = hit.bounds.max.y - BoundsAt(pos).min.y;
			if (rise <= 0 || rise > stepOffset)
				return false;
			bool blocked;
			Collider above;
			float up = Sweep(solids, pos, 1, rise + Skin, out blocked, out above);
			if (blocked)
				return false;
			pos.y += up;
			return true;
		}

		internal override void CopyFrom(Component source, Cloner cloner)
		{
			base.CopyFrom(source, cloner);
			var c = (CharacterController)source;
			radius = c.radius;
			height = c.height;
			center = c.center;
			stepOffset = c.stepOffset;
			slopeLimit = c.slopeLimit;
		}
	}

	public static class Physics
	{
		static readonly Vector3 defaultGravity = new Vector3(0, -9.81f, 0);
		static readonly Dictionary<long, (Collider dynamic, Collider other)> touching = new Dictionary<long, (Collider, Collider)>();
		static readonly Dictionary<Collider, Bounds> lastBounds = new Dictionary<Collider, Bounds>();

		public static Vector3 gravity { get; set; } = defaultGravity;

		internal static void Clear()
		{
			touching.Clear();
			lastBounds.Clear();
			gravity = defaultGravity;
		}

		static List<Collider> AllColliders()
		{
			var list = new List<Collider>();
			foreach (GameObject go in Engine.objects)
			{
				if (!go.activeSelf || go.destroyed)
					continue;
				foreach (Component c in go.components)
				{
					if (c is Collider col && col.Solidish)
						list.Add(col);
				}
			}
			return list;
		}

		// Enabled, non-trigger colliders of active scene objects outside the controller's own hierarchy.
		internal static List<Collider> Solids(CharacterController controller)
		{
			Transform root = controller.transform.root;
			var list = new List<Collider>();
			foreach (Collider c in AllColliders())
			{
				if (!c.isTrigger && c.transform.root != root)
					list.Add(c);
			}
			return list;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction)
		{
			RaycastHit hit;
			return Raycast(origin, direction, out hit, Mathf.Infinity);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float distance)
		{
			RaycastHit hit;
			return Raycast(origin, direction, out hit, distance);
		}

		/// <summary>
		/// This stub takes no layer mask and never hits triggers, whereas Unity's raycasts hit
		/// triggers by default and skip the Ignore Raycast layer.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			if (dir == Vector3.zero)
				return false;
			float best = float.PositiveInfinity;
			foreach (Collider c in AllColliders())
			{
				if (c.isTrigger)
					continue;
				Bounds b = c.bounds;
				if (b.Contains(origin))
					continue;
				float t;
				if (Slab(origin, dir, b, out t) && t <= distance && t < best)
				{
					best = t;
					hitInfo = new RaycastHit { m_Collider = c, m_Point = origin + dir * t, m_Distance = t };
				}
			}
			return hitInfo.m_Collider != null;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, Mathf.Infinity);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, distance);
		}

		static bool Slab(Vector3 origin, Vector3 dir, Bounds b, out float tNear)
		{
			tNear = 0;
			float tFar = float.PositiveInfinity;
			Vector3 lo = b.min, hi = b.max;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(dir[i]) < 1e-8f)
				{
					if (origin[i] < lo[i] || origin[i] > hi[i])
						return false;
					continue;
				}
				float t1 = (lo[i] - origin[i]) / dir[i], t2 = (hi[i] - origin[i]) / dir[i];
				if (t1 > t2)
				{
					float s = t1;
					t1 = t2;
					t2 = s;
				}
				tNear = Math.Max(tNear, t1);
				tFar = Math.Min(tFar, t2);
				if (tNear > tFar)
					return false;
			}
			return true;
		}

		static bool IsDynamic(Collider c)
		{
			if (c is CharacterController)
				return true;
			for (Transform t = c.transform; t != null; t = t.parent)
			{
				if (t.gameObject.GetComponent<CharacterController>() != null)
					return true;
			}
			return false;
		}

		static long Key(Collider a, Collider b)
		{
			int x = Math.Min(a.id, b.id), y = Math.Max(a.id, b.id);
			return ((long)x << 32) | (uint)y;
		}

		static bool Valid(Collider c)
		{
			return c.Solidish;
		}

		// Once a frame: enter, stay and exit between moving (controller-carrying) colliders and the rest.
		internal static void TriggerPass()
		{
			List<Collider> all = AllColliders();
			var now = new Dictionary<long, (Collider dynamic, Collider other)>();
			var current = new Dictionary<Collider, Bounds>();
			foreach (Collider d in all)
			{
				// Only a collider that carries a CharacterController, itself or on an ancestor,
				// counts as moving here, whereas Unity also raises trigger events for colliders
				// moved by a Rigidbody.
				if (!IsDynamic(d))
					continue;
				Bounds swept = d.bounds;
				current[d] = swept;
				Bounds before;
				if (lastBounds.TryGetValue(d, out before))
					swept.Encapsulate(before);
				bool dTrigger = !(d is CharacterController) && d.isTrigger;
				Transform root = d.transform.root;
				foreach (Collider c in all)
				{
					if (c == d || c.transform.root == root)
						continue;
					bool cTrigger = !(c is CharacterController) && c.isTrigger;
					if (!dTrigger && !cTrigger)
						continue;
					long key = Key(d, c);
					if (now.ContainsKey(key))
						continue;
					if (swept.Intersects(c.bounds))
						now[key] = (d, c);
				}
			}
			lastBounds.Clear();
			foreach (var pair in current)
				lastBounds[pair.Key] = pair.Value;

			foreach (var pair in now)
			{
				bool stay = touching.ContainsKey(pair.Key);
				Send(pair.Value.dynamic, pair.Value.other, stay ? "OnTriggerStay" : "OnTriggerEnter");
			}
			foreach (var pair in touching)
			{
				if (!now.ContainsKey(pair.Key))
					Send(pair.Value.dynamic, pair.Value.other, "OnTriggerExit");
			}
			touching.Clear();
			foreach (var pair in now)
				touching[pair.Key] = pair.Value;
		}

		static void Send(Collider d, Collider c, string message)
		{
			if (!Valid(d) || !Valid(c))
				return;
			Engine.Notify(c.gameObject, message, d);
			if (Valid(d) && Valid(c))
				Engine.Notify(d.gameObject, message, c);
		}
	}
}
