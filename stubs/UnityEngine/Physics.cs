// Stand-in for Unity's physics: Rigidbody, box colliders, triggers, OverlapSphere and Raycast. Plain: a body moves by its
// velocity each fixed step, with no gravity and no collision response; colliders are axis-aligned boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public bool useGravity = true;
	}

	public class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;
		public bool enabled { get => m_Enabled; set => m_Enabled = value; }
		public bool isTrigger;

		internal virtual Vector3 Center => Vector3.zero;
		internal virtual Vector3 Size => Vector3.one;
		internal (Vector3 min, Vector3 max) Box
		{
			get
			{
				Vector3 c = transform.TransformPoint(Center), s = Vector3.Scale(Size, transform.lossyScale) / 2;
				s = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
				return (c - s, c + s);
			}
		}
		/// <summary>The Rigidbody on this object or its nearest parent: colliders of one body do not trigger each other.</summary>
		internal Rigidbody Body
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody>() is Rigidbody r) return r;
				return null;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override Vector3 Center => center;
		internal override Vector3 Size => size;
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point;
		public float distance;
	}

	public static class Physics
	{
		public const int AllLayers = -1, DefaultRaycastLayers = ~(1 << 2);
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static IEnumerable<Collider> Live(int mask) => EngineLoop.objects.ToArray()
			.Where(g => g.activeInHierarchy && (mask & (1 << g.layer)) != 0)
			.SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled);

		static float A(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;

		static bool Overlap((Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b) =>
			a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y && a.min.z <= b.max.z && b.min.z <= a.max.z;

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers) =>
			Live(layerMask).Where(c =>
			{
				var (min, max) = c.Box;
				Vector3 q = new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
				return (q - position).sqrMagnitude <= radius * radius;
			}).ToArray();

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
			Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);

		/// <summary>The nearest box the ray enters within maxDistance; boxes holding the origin are not hit.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = new RaycastHit();
			float best = maxDistance;
			foreach (Collider c in Live(layerMask))
			{
				var (min, max) = c.Box;
				float near = 0, far = best;
				bool hit = !Overlap((ray.origin, ray.origin), (min, max));
				for (int i = 0; i < 3 && hit; i++)
				{
					float o = A(ray.origin, i), d = A(ray.direction, i), lo = A(min, i), hi = A(max, i);
					if (Math.Abs(d) < 1e-8f)
					{
						hit = o >= lo && o <= hi;
						continue;
					}
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
					hit = near <= far;
				}
				if (hit && near < best)
				{
					best = near;
					hitInfo = new RaycastHit { collider = c, distance = near, point = ray.GetPoint(near) };
				}
			}
			return hitInfo.collider != null;
		}

		/// <summary>Moves the bodies, then sends OnTriggerEnter to both objects of each pair that starts to overlap.</summary>
		internal static void Step(float dt)
		{
			foreach (GameObject g in EngineLoop.objects.ToArray())
				if (g.activeInHierarchy && g.GetComponent<Rigidbody>() is Rigidbody r && !r.isKinematic)
					g.transform.position += r.velocity * dt;
			Collider[] cols = Live(AllLayers).ToArray();
			var boxes = cols.Select(c => c.Box).ToArray();
			var bodies = cols.Select(c => c.Body).ToArray();
			var now = new HashSet<(Collider, Collider)>();
			var enter = new List<(Collider a, Collider b)>();
			for (int i = 0; i < cols.Length; i++)
				for (int j = i + 1; j < cols.Length; j++)
				{
					Collider a = cols[i], b = cols[j];
					// Pairs are tested even when neither object has a Rigidbody, unlike Unity,
					// which raises trigger events only when at least one of the two has one.
					if (!(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject || (bodies[i] != null && bodies[i] == bodies[j]) || !Overlap(boxes[i], boxes[j]))
						continue;
					now.Add((a, b));
					if (!touching.Contains((a, b))) enter.Add((a, b));
				}
			touching = now;
			// Only OnTriggerEnter is raised; Unity also sends OnTriggerStay while a pair overlaps
			// and OnTriggerExit when it separates, which never happen here.
			foreach (var (a, b) in enter)
			{
				if (a.gameObject.activeInHierarchy) EngineLoop.Send(a.gameObject, "OnTriggerEnter", b);
				if (b.gameObject.activeInHierarchy) EngineLoop.Send(b.gameObject, "OnTriggerEnter", a);
			}
		}

		internal static void Clear() => touching.Clear();
	}
}
