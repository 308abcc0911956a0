// Stand-in for the Unity engine (UnityEngine): a plain working replacement so the game's scripts run.
using System;

namespace UnityEngine
{
	// A perspective camera looking along its transform's forward axis over the whole screen.
	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;

		public float aspect { get { return Screen.height == 0 ? 1f : (float)Screen.width / Screen.height; } }

		// The first enabled camera tagged MainCamera on an active object, else the first enabled camera.
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (Behaviour b in Engine.AllBehaviours())
				{
					Camera c = b as Camera;
					if (c == null || !c.enabled) continue;
					if (c.gameObject.tag == "MainCamera") return c;
					if (first == null) first = c;
				}
				return first;
			}
		}

		float Focal { get { return 1f / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f); } }

		// Screen pixels (origin bottom-left); z is the distance in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float f = Focal;
			float z = Math.Abs(v.z) < 1e-6f ? 1e-6f : v.z;
			float ndcX = v.x * f / aspect / z;
			float ndcY = v.y * f / z;
			return new Vector3((ndcX + 1f) * 0.5f * Screen.width, (ndcY + 1f) * 0.5f * Screen.height, v.z);
		}

		// A ray from the near plane through the screen point.
		public Ray ScreenPointToRay(Vector3 position)
		{
			float f = Focal;
			float ndcX = 2f * position.x / Screen.width - 1f;
			float ndcY = 2f * position.y / Screen.height - 1f;
			Vector3 d = new Vector3(ndcX * aspect / f, ndcY / f, 1f);
			Quaternion r = transform.rotation;
			return new Ray(transform.position + r * (d * nearClipPlane), r * d);
		}
	}

	public struct Ray
	{
		Vector3 _origin, _direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			_origin = origin;
			_direction = direction.normalized;
		}

		public Vector3 origin { get { return _origin; } set { _origin = value; } }
		public Vector3 direction { get { return _direction; } set { _direction = value.normalized; } }
		public override string ToString() { return "Origin: " + _origin + ", Dir: " + _direction; }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public struct LayerMask
	{
		int _mask;
		public int value { get { return _mask; } set { _mask = value; } }
		public static implicit operator int(LayerMask mask) { return mask._mask; }
		public static implicit operator LayerMask(int intVal) { LayerMask m; m._mask = intVal; return m; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;

		// Where the ray enters this collider within maxDistance (world units).
		internal virtual bool Intersect(Ray ray, float maxDistance, out float distance, out Vector3 point, out Vector3 normal)
		{
			distance = 0; point = Vector3.zero; normal = Vector3.zero;
			return false;
		}
	}

	// A box (center, size in local space) that turns and scales with its transform.
	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public Vector3 size { get; set; } = Vector3.one;

		internal override bool Intersect(Ray ray, float maxDistance, out float distance, out Vector3 point, out Vector3 normal)
		{
			distance = 0; point = Vector3.zero; normal = Vector3.zero;
			Matrix4x4 toLocal = transform.worldToLocalMatrix;
			Vector3 o = toLocal.MultiplyPoint3x4(ray.origin);
			Vector3 d = toLocal.MultiplyVector(ray.direction);
			Vector3 min = center - size * 0.5f, max = center + size * 0.5f;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			int axis = -1;
			for (int i = 0; i < 3; i++)
			{
				float oi = o[i], di = d[i];
				if (Math.Abs(di) < 1e-12f)
				{
					if (oi < min[i] || oi > max[i]) return false;
					continue;
				}
				float t1 = (min[i] - oi) / di, t2 = (max[i] - oi) / di;
				if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; }
				if (t1 > tmin) { tmin = t1; axis = i; }
				if (t2 < tmax) tmax = t2;
				if (tmin > tmax) return false;
			}
			if (tmin < 0 || axis < 0) return false;   // starts inside, or behind: no hit (as in Unity)
			point = transform.TransformPoint(o + d * tmin);
			distance = Vector3.Distance(ray.origin, point);
			if (distance > maxDistance) return false;
			Vector3 n = Vector3.zero;
			n[axis] = d[axis] > 0 ? -1f : 1f;
			normal = (transform.rotation * n).normalized;
			return true;
		}
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		// The nearest enabled box collider on an active object of a layer in the mask.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = new RaycastHit();
			bool hit = false;
			float best = float.PositiveInfinity;
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
				foreach (Component c in go.components)
				{
					Collider col = c as Collider;
					if (col == null || col.wasDestroyed || !col.enabled) continue;
					float d; Vector3 p, n;
					if (col.Intersect(ray, distance, out d, out p, out n) && d < best)
					{
						best = d;
						hit = true;
						hitInfo = new RaycastHit { point = p, normal = n, distance = d, collider = col };
					}
				}
			}
			return hit;
		}
	}
}
