// Stand-in for UnityEngine's Camera: no rendering, only the plain perspective/orthographic maths between
// screen points and the world (ScreenPointToRay, WorldToScreenPoint, ScreenToWorldPoint) and
// Camera.main, the active camera tagged "MainCamera".
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		static readonly List<Camera> all = new List<Camera>();

		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float depth;
		public int cullingMask = -1;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		public Camera()
		{
			all.Add(this);
		}

		public static Camera main
		{
			get
			{
				foreach (Camera c in Active())
					if (c.gameObject.tag == "MainCamera")
						return c;
				return null;
			}
		}

		public static Camera mainCamera { get { return main; } }

		// The enabled cameras on active objects of the scene.
		internal static List<Camera> Active()
		{
			all.RemoveAll(c => c.destroyed);
			return all.FindAll(c => c.enabled && c.gameObject != null && c.gameObject.inScene && c.gameObject.active);
		}

		Rect pixelRect
		{
			get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
		}

		float aspect
		{
			get
			{
				Rect r = pixelRect;
				return r.height > 0f ? r.width / r.height : 1f;
			}
		}

		// Half the view's height at distance 1 (perspective) or in world units (orthographic).
		float HalfHeight
		{
			get { return orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }
		}

		// A screen point (pixels, origin bottom left) in the camera's space, at distance z.
		Vector3 Local(Vector3 p, float z)
		{
			Rect r = pixelRect;
			float vx = (p.x - r.x) / r.width * 2f - 1f, vy = (p.y - r.y) / r.height * 2f - 1f;
			float h = HalfHeight * (orthographic ? 1f : z);
			return new Vector3(vx * h * aspect, vy * h, z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Transform t = transform;
			Vector3 near = t.position + t.rotation * Local(position, nearClipPlane);
			Vector3 dir = orthographic ? t.forward : near - t.position;
			return new Ray(near, dir);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return transform.position + transform.rotation * Local(position, position.z);
		}

		// Whether the point of the world is in the camera's view: within its rect (and in front of a perspective camera);
		// an empty view shows nothing.
		internal bool Shows(Vector3 position)
		{
			Vector3 p = WorldToScreenPoint(position);
			Rect r = pixelRect;
			return HalfHeight > 0f && r.width > 0f && r.height > 0f && p.x >= r.x && p.x <= r.x + r.width && p.y >= r.y && p.y <= r.y + r.height && (orthographic || (p.z >= nearClipPlane && p.z <= farClipPlane));
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = HalfHeight * (orthographic ? 1f : l.z);
			Rect r = pixelRect;
			if (h == 0f)
				return new Vector3(r.x + r.width * 0.5f, r.y + r.height * 0.5f, l.z);
			float vx = l.x / (h * aspect), vy = l.y / h;
			return new Vector3(r.x + (vx + 1f) * 0.5f * r.width, r.y + (vy + 1f) * 0.5f * r.height, l.z);
		}
	}
}
