// Stand-in for UnityEngine.Transform: hierarchy, local/world position and scale (rotation is kept but not applied to positions).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Transform : Component, IEnumerable
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();
		internal Vector3 m_LocalPosition = Vector3.zero;
		internal Quaternion m_LocalRotation = Quaternion.identity;
		internal Vector3 m_LocalScale = Vector3.one;

		internal Transform()
		{
		}

		#region Position and scale
		public Vector3 localPosition
		{
			get { return m_LocalPosition; }
			set { m_LocalPosition = value; }
		}

		public Vector3 position
		{
			get
			{
				if (m_Parent == null)
					return m_LocalPosition;
				return m_Parent.position + Vector3.Scale(m_Parent.lossyScale, m_LocalPosition);
			}
			set
			{
				if (m_Parent == null)
					m_LocalPosition = value;
				else
					m_LocalPosition = Divide(value - m_Parent.position, m_Parent.lossyScale);
			}
		}

		public Vector3 localScale
		{
			get { return m_LocalScale; }
			set { m_LocalScale = value; }
		}

		public Vector3 lossyScale
		{
			get
			{
				if (m_Parent == null)
					return m_LocalScale;
				return Vector3.Scale(m_Parent.lossyScale, m_LocalScale);
			}
		}

		public Quaternion rotation
		{
			get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		static Vector3 Divide(Vector3 v, Vector3 s)
		{
			return new Vector3(s.x == 0f ? 0f : v.x / s.x, s.y == 0f ? 0f : v.y / s.y, s.z == 0f ? 0f : v.z / s.z);
		}

		public void Translate(Vector3 translation)
		{
			position += translation;
		}

		public void Translate(float x, float y, float z)
		{
			position += new Vector3(x, y, z);
		}

		public void Rotate(Vector3 eulerAngles)
		{
			m_LocalRotation = m_LocalRotation * Quaternion.Euler(eulerAngles);
		}
		#endregion

		#region Hierarchy
		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			if (newParent == m_Parent)
				return;
			for (Transform t = newParent; t != null; t = t.m_Parent)
				if (t == this)
					return;
			Vector3 pos = position;
			Vector3 scale = lossyScale;
			Quaternion rot = rotation;
			SetParentRaw(newParent);
			if (worldPositionStays)
			{
				position = pos;
				m_LocalScale = newParent == null ? scale : Divide(scale, newParent.lossyScale);
				rotation = rot;
			}
			EngineHost.RefreshActivation(m_GameObject);
		}

		internal void SetParentRaw(Transform newParent)
		{
			if (m_Parent != null)
				m_Parent.m_Children.Remove(this);
			m_Parent = newParent;
			if (newParent != null)
				newParent.m_Children.Add(this);
		}

		public int childCount
		{
			get { return m_Children.Count; }
		}

		public Transform GetChild(int index)
		{
			return m_Children[index];
		}

		public Transform Find(string name)
		{
			// Find passes deepFallback, so a name that is missing among the direct children can
			// still match a deeper descendant, which Unity's Find would not return.
			return FindPath(name, true);
		}

		public Transform FindChild(string name)
		{
			return FindPath(name, true);
		}

		// Each path segment is looked up among the direct children (as Unity); when that fails and
		// deepFallback is set, the first segment is also looked up among all descendants.
		internal Transform FindPath(string path, bool deepFallback)
		{
			if (path == null)
				return null;
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				if (part.Length == 0 || part == ".")
					continue;
				if (part == "..")
				{
					t = t.m_Parent;
					if (t == null)
						return null;
					continue;
				}
				Transform found = null;
				foreach (Transform c in t.m_Children)
					if (!c.m_Destroyed && c.m_GameObject.name == part)
					{
						found = c;
						break;
					}
				if (found == null && deepFallback && t == this)
					found = FindDeep(this, part);
				if (found == null)
					return null;
				t = found;
			}
			return t;
		}

		static Transform FindDeep(Transform t, string name)
		{
			foreach (Transform c in t.m_Children)
			{
				if (!c.m_Destroyed && c.m_GameObject.name == name)
					return c;
				Transform d = FindDeep(c, name);
				if (d != null)
					return d;
			}
			return null;
		}

		public IEnumerator GetEnumerator()
		{
			return m_Children.ToArray().GetEnumerator();
		}
		#endregion
	}
}
