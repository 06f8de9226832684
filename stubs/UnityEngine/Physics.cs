// Stand-in for UnityEngine's colliders and Physics: no simulation, only rays against the colliders of
// active objects (a box's bounds in world space through its Transform, a sphere), with layer masks.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		internal static readonly List<Collider> all = new List<Collider>();

		public bool enabled = true;

		public Collider()
		{
			all.Add(this);
		}

		// The distance along the ray to where it enters the collider.
		internal virtual bool Raycast(Ray ray, out float distance)
		{
			distance = 0f;
			return false;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override bool Raycast(Ray ray, out float distance)
		{
			// In the box's own space the ray's parameter is still the world distance.
			Transform t = transform;
			Vector3 o = t.InverseTransformPoint(ray.origin);
			Vector3 d = t.InverseTransformPoint(ray.origin + ray.direction) - o;
			Vector3 half = new Vector3(Math.Abs(size.x), Math.Abs(size.y), Math.Abs(size.z)) * 0.5f;
			return Slab(o, d, center - half, center + half, out distance);
		}

		// Ray o + t*d against the box lo..hi: the entry parameter t (0 if o is inside), or false.
		internal static bool Slab(Vector3 o, Vector3 d, Vector3 lo, Vector3 hi, out float distance)
		{
			float tMin = 0f, tMax = float.PositiveInfinity;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, los = { lo.x, lo.y, lo.z }, his = { hi.x, hi.y, hi.z };
			distance = 0f;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(ds[i]) < 1e-12f)
				{
					if (os[i] < los[i] || os[i] > his[i])
						return false;
					continue;
				}
				float t1 = (los[i] - os[i]) / ds[i], t2 = (his[i] - os[i]) / ds[i];
				tMin = Math.Max(tMin, Math.Min(t1, t2));
				tMax = Math.Min(tMax, Math.Max(t1, t2));
			}
			distance = tMin;
			return tMax >= tMin;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal override bool Raycast(Ray ray, out float distance)
		{
			Vector3 s = transform.lossyScale;
			float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			Vector3 oc = ray.origin - transform.TransformPoint(center);
			float b = Vector3.Dot(oc, ray.direction), c = oc.sqrMagnitude - r * r, disc = b * b - c;
			distance = 0f;
			if (disc < 0f)
				return false;
			float sq = (float)Math.Sqrt(disc);
			distance = -b - sq >= 0f ? -b - sq : -b + sq;
			return distance >= 0f;
		}
	}

	public struct RaycastHit
	{
		Vector3 mPoint;
		Collider mCollider;
		float mDistance;

		internal RaycastHit(Vector3 point, float distance, Collider collider)
		{
			mPoint = point;
			mDistance = distance;
			mCollider = collider;
		}

		public Vector3 point
		{
			get { return mPoint; }
			set { mPoint = value; }
		}

		public float distance { get { return mDistance; } }
		public Collider collider { get { return mCollider; } }
		public Transform transform { get { return mCollider == null ? null : mCollider.transform; } }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			return Raycast(ray, out hitInfo, float.PositiveInfinity, -1);
		}

		// The nearest enabled collider of an active object on a layer in layerMask within distance.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Collider.all.RemoveAll(c => c.destroyed);
			bool found = false;
			foreach (Collider c in Collider.all)
			{
				GameObject go = c.gameObject;
				float d;
				if (!c.enabled || !go.inScene || !go.active || (layerMask & (1 << go.layer)) == 0)
					continue;
				if (c.Raycast(ray, out d) && d <= distance && (!found || d < hitInfo.distance))
				{
					hitInfo = new RaycastHit(ray.GetPoint(d), d, c);
					found = true;
				}
			}
			return found;
		}
	}
}
