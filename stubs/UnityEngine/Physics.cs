// Stands in for the Unity engine: 2D box colliders, layers and the Physics2D queries over them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Bounds
	{
		public Vector3 center;
		public Vector3 size;

		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }

		public Vector3 min { get { return center - size / 2; } }
		public Vector3 max { get { return center + size / 2; } }

		// Touching edges do not count; a small tolerance keeps rounding from making them overlap.
		internal bool Overlaps(Bounds o)
		{
			const float eps = 1e-4f;
			return min.x < o.max.x - eps && o.min.x < max.x - eps && min.y < o.max.y - eps && o.min.y < max.y - eps;
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;

		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		/// <summary>Where the segment from a to b first touches the collider, as 0..1, or null.</summary>
		internal virtual float? Enter(Vector2 a, Vector2 b) { return null; }
	}

	public class BoxCollider2D : Collider2D
	{
		/// <summary>
		/// The box has no offset and ignores scale, unlike Unity's BoxCollider2D, whose box is
		/// shifted by offset and sized by the transform's scale.
		/// </summary>
		public Vector2 size = new Vector2(1, 1);

		Vector2 Local(Vector2 p)
		{
			return Quaternion.Inverse(transform.rotation) * ((Vector3)p - transform.position);
		}

		/// <summary>The world axis-aligned box around the turned box.</summary>
		public override Bounds bounds
		{
			get
			{
				Quaternion rot = transform.rotation;
				Vector3 ex = rot * new Vector3(size.x / 2, 0), ey = rot * new Vector3(0, size.y / 2);
				Vector3 half = new Vector3(Math.Abs(ex.x) + Math.Abs(ey.x), Math.Abs(ex.y) + Math.Abs(ey.y));
				return new Bounds(transform.position, half * 2);
			}
		}

		internal override float? Enter(Vector2 a, Vector2 b)
		{
			Vector2 p = Local(a), d = Local(b) - p;
			float t0 = 0, t1 = 1;
			float[] start = { p.x, p.y }, dir = { d.x, d.y }, half = { size.x / 2 + 1e-5f, size.y / 2 + 1e-5f };
			for (int i = 0; i < 2; i++)
			{
				if (Math.Abs(dir[i]) < 1e-9f)
				{
					if (Math.Abs(start[i]) > half[i])
						return null;
					continue;
				}
				float ta = (-half[i] - start[i]) / dir[i], tb = (half[i] - start[i]) / dir[i];
				t0 = Math.Max(t0, Math.Min(ta, tb));
				t1 = Math.Min(t1, Math.Max(ta, tb));
			}
			return t0 <= t1 ? t0 : (float?)null;
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Transform transform { get { return collider ? collider.transform : null; } }

		public static implicit operator bool(RaycastHit2D hit) { return hit.collider; }
	}

	public static class LayerMask
	{
		internal static readonly Dictionary<string, int> userLayers = new Dictionary<string, int>();
		static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };

		public static int NameToLayer(string layerName)
		{
			int index = Array.IndexOf(builtIn, layerName);
			if (index >= 0)
				return index;
			return userLayers.TryGetValue(layerName, out int layer) ? layer : -1;
		}
	}

	public static class Physics2D
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		static IEnumerable<Collider2D> Candidates(int layerMask)
		{
			return Host.LiveComponents<Collider2D>()
				.Where(c => c.enabled && c.gameObject.activeInHierarchy && (layerMask & (1 << c.gameObject.layer)) != 0);
		}

		static RaycastHit2D[] Segment(Vector2 a, Vector2 b, int layerMask)
		{
			return Candidates(layerMask).Select(c => (c, t: c.Enter(a, b))).Where(h => h.t.HasValue)
				.OrderBy(h => h.t.Value).ThenBy(h => h.c.serial)
				.Select(h => new RaycastHit2D { collider = h.c }).ToArray();
		}

		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = DefaultRaycastLayers)
		{
			return Segment(start, end, layerMask).FirstOrDefault();
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask = DefaultRaycastLayers)
		{
			return Segment(origin, origin + direction.normalized * distance, layerMask).FirstOrDefault();
		}

		/// <summary>Colliders lie in the plane z of their object; the ray is met where it crosses it.</summary>
		public static RaycastHit2D[] GetRayIntersectionAll(Ray ray, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			if (Math.Abs(ray.direction.z) < 1e-9f)
				return new RaycastHit2D[0];
			return Candidates(layerMask)
				.Select(c => (c, t: (c.transform.position.z - ray.origin.z) / ray.direction.z))
				.Where(h => h.t >= 0 && h.t <= distance)
				.Where(h =>
				{
					Vector2 p = ray.origin + ray.direction * h.t;
					return h.c.Enter(p, p).HasValue;
				})
				.OrderBy(h => h.t).ThenBy(h => h.c.serial)
				.Select(h => new RaycastHit2D { collider = h.c }).ToArray();
		}

		public static RaycastHit2D GetRayIntersection(Ray ray, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return GetRayIntersectionAll(ray, distance, layerMask).FirstOrDefault();
		}
	}
}
