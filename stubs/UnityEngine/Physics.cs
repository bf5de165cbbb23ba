// Stand-in for UnityEngine.Physics, Ray, RaycastHit, Collider, BoxCollider, MeshCollider and Camera, on the game's fixed 2D camera
// (screen pixel (px, py) = world (px, py - 1920); colliders hit by their x/y rectangle, rotation ignored).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Ray
	{
		Vector3 m_Origin;
		Vector3 m_Direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			m_Origin = origin;
			m_Direction = direction.normalized;
		}

		public Vector3 origin { get { return m_Origin; } set { m_Origin = value; } }

		public override string ToString()
		{
			return "Origin: " + m_Origin + ", Dir: " + m_Direction;
		}
	}

	public struct RaycastHit
	{
		internal Collider m_Collider;

		public Collider collider { get { return m_Collider; } }
	}

	public class Collider : Component
	{
		internal bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		public virtual Bounds bounds
		{
			get { return new Bounds(transform.position, Vector3.zero); }
		}
	}

	public class BoxCollider : Collider
	{
		internal Vector3 m_Center = Vector3.zero;
		internal Vector3 m_Size = Vector3.one;

		public Vector3 center
		{
			get { return m_Center; }
			set { m_Center = value; }
		}

		public Vector3 size
		{
			get { return m_Size; }
			set { m_Size = value; }
		}

		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				Vector3 size = Vector3.Scale(m_Size, s);
				size = new Vector3(Math.Abs(size.x), Math.Abs(size.y), Math.Abs(size.z));
				return new Bounds(transform.position + Vector3.Scale(m_Center, s), size);
			}
		}
	}

	public class MeshCollider : Collider
	{
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			return Raycast(ray, out hitInfo, float.PositiveInfinity);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			RaycastHit[] hits = RaycastAll(ray, distance);
			hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}

		// Nearest first: the smallest world z of the collider centre; ties: the collider created last.
		public static RaycastHit[] RaycastAll(Ray ray, float distance)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			List<float> keys = new List<float>();
			Vector3 o = ray.origin;
			foreach (GameObject go in EngineHost.s_Objects)
			{
				if (go.m_Destroyed || !go.activeInHierarchy)
					continue;
				foreach (Component c in go.m_Components)
				{
					BoxCollider box = c as BoxCollider;
					if (box == null || box.m_Destroyed || !box.m_Enabled)
						continue;
					Bounds b = box.bounds;
					Vector3 min = b.min, max = b.max;
					if (o.x <= min.x || o.x >= max.x || o.y <= min.y || o.y >= max.y)
						continue;
					float d = min.z - o.z;
					if (d > distance)
						continue;
					RaycastHit h = new RaycastHit();
					h.m_Collider = box;
					hits.Add(h);
					keys.Add(b.center.z);
				}
			}
			int[] order = new int[hits.Count];
			for (int i = 0; i < order.Length; i++)
				order[i] = i;
			Array.Sort(order, (a, b) =>
			{
				int cmp = keys[a].CompareTo(keys[b]);
				if (cmp != 0)
					return cmp;
				return hits[b].m_Collider.m_InstanceID.CompareTo(hits[a].m_Collider.m_InstanceID);
			});
			RaycastHit[] result = new RaycastHit[order.Length];
			for (int i = 0; i < order.Length; i++)
				result[i] = hits[order[i]];
			return result;
		}
	}

	public sealed class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (GameObject go in EngineHost.s_Objects)
				{
					if (go.m_Destroyed || !go.activeInHierarchy)
						continue;
					Camera cam = go.GetComponent<Camera>();
					if (cam == null || !cam.enabled)
						continue;
					if (go.CompareTag("MainCamera"))
						return cam;
					if (first == null)
						first = cam;
				}
				return first;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return new Vector3(position.x, position.y - Screen.height, position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			return new Vector3(position.x, position.y + Screen.height, position.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(new Vector3(position.x, position.y - Screen.height, -10000f), Vector3.forward);
		}
	}
}
