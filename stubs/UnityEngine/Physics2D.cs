// Stand-in for the Unity engine (not Unity's code): 2D colliders and bodies, and the queries Linecast and
// OverlapPointAll. There is no simulation: a body moves by its velocity each fixed step, no gravity, no contacts.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode2D { Force, Impulse }

	public static class LayerMask
	{
		static readonly List<string> names = new List<string> {
			"Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
			"Bomb", "Ground", "GroundItem", "Player", "Enemy" };
		/// <summary>Each layer name has a fixed number; layer 8 is the explosives' layer.</summary>
		public static int NameToLayer(string name)
		{
			int i = names.IndexOf(name);
			// A non-empty name that is not in the list is added and gets the next number in this
			// stub, whereas Unity's LayerMask.NameToLayer returns -1 for a name it does not know.
			if (i < 0 && name != "") { names.Add(name); i = names.Count - 1; }
			return i;
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		internal virtual bool Contains(Vector2 local) { return false; }
		/// <summary>Whether the world segment a-b touches the shape; t is where along it (0..1).</summary>
		internal bool Cut(Vector2 a, Vector2 b, out float t)
		{
			Vector2 la = transform.InverseTransformPoint(a), lb = transform.InverseTransformPoint(b);
			return CutLocal(la, lb, out t);
		}
		internal virtual bool CutLocal(Vector2 a, Vector2 b, out float t) { t = 0; return false; }
		public bool OverlapPoint(Vector2 p) { return Contains(transform.InverseTransformPoint(p)); }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		public Vector2 center;
		public Vector2 offset { get { return center; } set { center = value; } }
		internal override bool Contains(Vector2 p)
		{
			return Mathf.Abs(p.x - center.x) <= size.x / 2 && Mathf.Abs(p.y - center.y) <= size.y / 2;
		}
		internal override bool CutLocal(Vector2 a, Vector2 b, out float t)
		{
			// Slab test against the box
			float t0 = 0, t1 = 1;
			t = 0;
			for (int i = 0; i < 2; i++)
			{
				float start = i == 0 ? a.x : a.y, d = (i == 0 ? b.x : b.y) - start;
				float min = (i == 0 ? center.x - size.x / 2 : center.y - size.y / 2), max = min + (i == 0 ? size.x : size.y);
				if (Mathf.Abs(d) < 1e-7f) { if (start < min || start > max) return false; continue; }
				float u0 = (min - start) / d, u1 = (max - start) / d;
				if (u0 > u1) { float s = u0; u0 = u1; u1 = s; }
				t0 = Mathf.Max(t0, u0); t1 = Mathf.Min(t1, u1);
				if (t0 > t1) return false;
			}
			t = t0;
			return true;
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		public Vector2 center;
		public Vector2 offset { get { return center; } set { center = value; } }
		internal override bool Contains(Vector2 p) { return Vector2.Distance(p, center) <= radius; }
		internal override bool CutLocal(Vector2 a, Vector2 b, out float t)
		{
			t = 0;
			if (Contains(a)) return true;
			Vector2 d = b - a, f = a - center;
			float qa = d.x * d.x + d.y * d.y, qb = 2 * (f.x * d.x + f.y * d.y), qc = f.x * f.x + f.y * f.y - radius * radius;
			float disc = qb * qb - 4 * qa * qc;
			if (qa < 1e-9f || disc < 0) return false;
			t = (-qb - Mathf.Sqrt(disc)) / (2 * qa);
			return t >= 0 && t <= 1;
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	/// <summary>What OnCollisionEnter2D/Stay2D receive; the host sends it.</summary>
	public class Collision2D
	{
		public Collider2D collider;
		public Collision2D(Collider2D collider) { this.collider = collider; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics2D
	{
		static IEnumerable<Collider2D> Colliders(int layerMask)
		{
			return Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0);
		}

		public static RaycastHit2D Linecast(Vector2 start, Vector2 end) { return Linecast(start, end, ~(1 << 2)); }
		/// <summary>The first enabled collider of an active object on the mask that the segment touches.</summary>
		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
		{
			RaycastHit2D best = new RaycastHit2D();
			float bestT = float.MaxValue, t;
			foreach (Collider2D c in Colliders(layerMask))
				if (c.Cut(start, end, out t) && t < bestT)
				{
					bestT = t;
					best = new RaycastHit2D { collider = c, point = start + (end - start) * t };
				}
			return best;
		}

		public static Collider2D[] OverlapPointAll(Vector2 point) { return OverlapPointAll(point, -1); }
		public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask)
		{
			return Colliders(layerMask).Where(c => c.OverlapPoint(point)).ToArray();
		}
		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = -1)
		{
			// A collider counts when it contains the centre or when its transform's position lies
			// within the radius. Unity instead tests whether the circle overlaps the collider's
			// shape, so a shape whose edge reaches into the circle counts there but not here if
			// both tests fail.
			return Colliders(layerMask).Where(c => c.OverlapPoint(point) || Vector2.Distance(c.transform.position, point) <= radius).ToArray();
		}
	}

	/// <summary>A body that keeps its velocity; AddForce and AddTorque change it as one physics step would.</summary>
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		public float mass = 1f;
		public bool isKinematic;
		public bool fixedAngle;

		public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }
		public void AddForce(Vector2 force, ForceMode2D mode)
		{
			velocity += force / mass * (mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1f);
		}
		public void AddTorque(float torque) { AddTorque(torque, ForceMode2D.Force); }
		public void AddTorque(float torque, ForceMode2D mode)
		{
			// Torque is divided by mass in this stub, whereas Unity divides it by the body's
			// rotational inertia.
			if (!fixedAngle) angularVelocity += torque / mass * Mathf.Rad2Deg * (mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1f);
		}

		internal void Step(float dt)
		{
			if (isKinematic) return;
			transform.position += (Vector3)(velocity * dt);
			if (!fixedAngle && angularVelocity != 0) transform.Rotate(0, 0, angularVelocity * dt);
		}
	}
}
