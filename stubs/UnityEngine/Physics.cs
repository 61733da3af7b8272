// Stand-in for UnityEngine's 2D physics (not the real engine): bodies keep what is set on them; contacts come from Engine.Touch.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class Rigidbody2D : Component
	{
		Vector2? movePending;
		bool awake = true;
		RigidbodyType2D type = RigidbodyType2D.Dynamic;

		public Vector2 velocity { get; set; }
		public float angularVelocity { get; set; }
		public float mass { get; set; } = 1;
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public float gravityScale { get; set; } = 1;
		public RigidbodyConstraints2D constraints { get; set; }
		public RigidbodySleepMode2D sleepMode { get; set; } = RigidbodySleepMode2D.StartAwake;
		public CollisionDetectionMode2D collisionDetectionMode { get; set; }
		public RigidbodyType2D bodyType { get { return type; } set { type = value; if (value == RigidbodyType2D.Static) velocity = Vector2.zero; } }
		public bool isKinematic { get { return type == RigidbodyType2D.Kinematic; } set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; } }
		public Vector2 position { get { return transform.position; } set { transform.position = value; } }

		public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }
		public void AddForce(Vector2 force, ForceMode2D mode)
		{
			if (type != RigidbodyType2D.Dynamic) return;
			awake = true;
			velocity += force * ((mode == ForceMode2D.Impulse ? 1 : Time.fixedDeltaTime) / mass);
		}
		/// <summary>
		/// The position is ignored and only linear force is added, while Unity also applies the
		/// torque that the offset from the centre of mass produces.
		/// </summary>
		public void AddForceAtPosition(Vector2 force, Vector2 position) { AddForce(force, ForceMode2D.Force); }
		public void AddTorque(float torque) { AddTorque(torque, ForceMode2D.Force); }
		/// <summary>
		/// The torque is divided by mass here, while Unity divides it by the body's rotational
		/// inertia.
		/// </summary>
		public void AddTorque(float torque, ForceMode2D mode)
		{
			if (type != RigidbodyType2D.Dynamic) return;
			angularVelocity += torque * (mode == ForceMode2D.Impulse ? 1 : Time.fixedDeltaTime) / mass;
		}
		public void MovePosition(Vector2 position) { movePending = position; }
		public void Sleep() { awake = false; }
		public void WakeUp() { awake = true; }
		public bool IsSleeping() { return !awake; }

		internal void FixedStep()
		{
			if (movePending.HasValue) { transform.position = new Vector3(movePending.Value.x, movePending.Value.y, transform.position.z); movePending = null; }
		}
	}

	public class Collider2D : Behaviour
	{
		public float density { get; set; } = 1;
		public bool isTrigger { get; set; }
		public PhysicsMaterial2D sharedMaterial { get; set; }
		public Bounds bounds { get { Rect r = WorldRect(); return new Bounds(r.center, new Vector3(r.width, r.height, 0)); } }
		internal virtual Rect LocalRect() { return new Rect(-0.5f, -0.5f, 1, 1); }
		internal Rect WorldRect()
		{
			Rect r = LocalRect();
			Vector3 a = transform.TransformPoint(new Vector3(r.x, r.y)), b = transform.TransformPoint(new Vector3(r.x + r.width, r.y + r.height));
			return Rect.MinMaxRect(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y), Mathf.Max(a.x, b.x), Mathf.Max(a.y, b.y));
		}
		internal virtual bool Contains(Vector2 p) { return WorldRect().Contains(p); }
	}

	public sealed class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = new Vector2(1, 1);
		internal override Rect LocalRect() { return new Rect(-size.x / 2, -size.y / 2, size.x, size.y); }
	}

	public sealed class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;
		internal override Rect LocalRect() { return new Rect(-radius, -radius, radius * 2, radius * 2); }
		internal override bool Contains(Vector2 p)
		{
			Vector3 s = transform.lossyScale;
			return Vector2.Distance(p, transform.position) <= radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
		}
	}

	public sealed class PolygonCollider2D : Collider2D
	{
		public Vector2[] points { get; set; } = new Vector2[0];
		internal override Rect LocalRect() { return PointsRect(points); }
		internal static Rect PointsRect(Vector2[] pts)
		{
			if (pts == null || pts.Length == 0) return new Rect(0, 0, 0, 0);
			return Rect.MinMaxRect(pts.Min(p => p.x), pts.Min(p => p.y), pts.Max(p => p.x), pts.Max(p => p.y));
		}
	}

	public sealed class EdgeCollider2D : Collider2D
	{
		public Vector2[] points { get; set; } = { new Vector2(-0.5f, 0), new Vector2(0.5f, 0) };
		internal override Rect LocalRect() { return PolygonCollider2D.PointsRect(points); }
	}

	public class PhysicsMaterial2D : Object
	{
		public float bounciness { get; set; }
		public float friction { get; set; } = 0.4f;
	}

	public struct ContactPoint2D
	{
		public Vector2 point { get; internal set; }
	}

	public class Collision2D
	{
		public GameObject gameObject { get; internal set; }
		public Collider2D collider { get; internal set; }
		public Vector2 relativeVelocity { get; internal set; }
		public ContactPoint2D[] contacts { get; internal set; }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Vector2 point { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public class Physics2D
	{
		public static bool autoSimulation { get; set; } = true;

		/// <summary>
		/// step is ignored and true is always returned, while Unity advances the simulation by
		/// step.
		/// </summary>
		public static bool Simulate(float step)
		{
			Engine.StepBodies();
			return true;
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
		{
			Vector2 end = origin + direction.normalized * distance;
			return Hits(origin, end).FirstOrDefault();
		}

		public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end) { return Hits(start, end).ToArray(); }

		/// <summary>Segment against each collider's world box (a circle against its radius), nearest first.</summary>
		static IEnumerable<RaycastHit2D> Hits(Vector2 start, Vector2 end)
		{
			var hits = new List<RaycastHit2D>();
			Vector2 d = end - start;
			foreach (Collider2D c in Engine.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled))
			{
				Rect r = c.WorldRect();
				float t0 = 0, t1 = 1;
				if (!Clip(d.x, r.xMin - start.x, r.xMax - start.x, ref t0, ref t1) || !Clip(d.y, r.yMin - start.y, r.yMax - start.y, ref t0, ref t1)) continue;
				Vector2 p = start + d * t0;
				if (c is CircleCollider2D && !c.Contains(p))
				{
					int steps = 32; bool found = false;
					for (int i = 1; i <= steps && !found; i++)
					{
						float t = t0 + (t1 - t0) * i / steps;
						if (c.Contains(start + d * t)) { p = start + d * t; t0 = t; found = true; }
					}
					if (!found) continue;
				}
				hits.Add(new RaycastHit2D { collider = c, point = p, distance = d.magnitude * t0 });
			}
			return hits.OrderBy(h => h.distance);
		}

		static bool Clip(float d, float min, float max, ref float t0, ref float t1)
		{
			if (Mathf.Abs(d) < 1e-9f) return min <= 0 && max >= 0;
			float a = min / d, b = max / d;
			if (a > b) { float s = a; a = b; b = s; }
			t0 = Mathf.Max(t0, a); t1 = Mathf.Min(t1, b);
			return t0 <= t1;
		}
	}

	public class Joint2D : Behaviour
	{
		public Rigidbody2D connectedBody { get; set; }
		public bool enableCollision { get; set; }
	}

	public class AnchoredJoint2D : Joint2D
	{
		public Vector2 anchor { get; set; }
		public Vector2 connectedAnchor { get; set; }
		public bool autoConfigureConnectedAnchor { get; set; } = true;
	}

	public sealed class FixedJoint2D : AnchoredJoint2D { }
	public sealed class HingeJoint2D : AnchoredJoint2D { }
}
