// Stand-in for UnityEngine.GameObject: components, activation, tags, Find, messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Components live in one list with the Transform added first, and lookups skip destroyed
	/// components, which stay in the list. Objects that are not assets register with EngineHost,
	/// and activation changes and added components are passed to EngineHost.RefreshActivation and
	/// RefreshComponent.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true;
		internal bool m_IsAsset;
		internal bool m_DontDestroyOnLoad;
		string m_Tag = "Untagged";

		#region Construction
		public GameObject(string name) : this(name, EngineHost.s_CreatingAsset)
		{
			EngineHost.RefreshActivation(this);
		}

		internal GameObject(string name, bool asset)
		{
			this.name = name;
			m_IsAsset = asset;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			if (!asset)
				EngineHost.Register(this);
		}
		#endregion

		#region Properties
		public Transform transform
		{
			get { return m_Transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public string tag
		{
			get { return m_Tag; }
			// Any string is accepted here, while Unity throws when the tag is not defined in the
			// project's tag list.
			set { m_Tag = value; }
		}

		public int layer { get; set; }

		public bool activeSelf
		{
			get { return m_ActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (m_IsAsset || m_Destroyed || !m_ActiveSelf)
					return false;
				Transform p = m_Transform.m_Parent;
				return p == null || p.m_GameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value)
				return;
			m_ActiveSelf = value;
			EngineHost.RefreshActivation(this);
		}

		public bool CompareTag(string tag)
		{
			return m_Tag == tag;
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public Camera camera
		{
			get { return GetComponent<Camera>(); }
		}
		#endregion

		#region Components
		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (!c.m_Destroyed && type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public T[] GetComponents<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (Component c in m_Components)
				if (!c.m_Destroyed && c is T)
					list.Add((T)c);
			return list.ToArray();
		}

		public Component GetComponentInChildren(Type type)
		{
			if (activeInHierarchy || m_IsAsset)
			{
				Component c = GetComponent(type);
				if (c != null)
					return c;
			}
			foreach (Transform child in m_Transform.m_Children)
			{
				if (!child.m_GameObject.m_ActiveSelf && !m_IsAsset)
					continue;
				Component c = child.m_GameObject.GetComponentInChildren(type);
				if (c != null)
					return c;
			}
			return null;
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return (T)GetComponentInChildren(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform))
				return m_Transform;
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				Type r = req.m_Type0;
				if (r != null && !r.IsAbstract && GetComponent(r) == null)
					AddComponent(r);
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			AttachComponent(c);
			EngineHost.RefreshComponent(c);
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		internal void AttachComponent(Component c)
		{
			c.m_GameObject = this;
			m_Components.Add(c);
			if (!m_IsAsset)
				EngineHost.RegisterComponent(c);
		}
		#endregion

		#region Messages
		public void SendMessage(string methodName)
		{
			Messages.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			Messages.Send(this, methodName, null, false, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Messages.Send(this, methodName, value, true, options);
		}

		public void SendMessageUpwards(string methodName, SendMessageOptions options)
		{
			Messages.SendUpwards(this, methodName, null, false, options);
		}
		#endregion

		#region Find
		public static GameObject Find(string name)
		{
			if (name == null)
				return null;
			if (name.IndexOf('/') < 0)
			{
				foreach (GameObject go in EngineHost.s_Objects)
					if (!go.m_Destroyed && go.name == name && go.activeInHierarchy)
						return go;
				return null;
			}
			bool rooted = name.StartsWith("/");
			string path = name.TrimStart('/');
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			string rest = slash < 0 ? null : path.Substring(slash + 1);
			foreach (GameObject go in EngineHost.s_Objects)
			{
				if (go.m_Destroyed || go.name != first || (rooted && go.m_Transform.m_Parent != null))
					continue;
				Transform t = rest == null ? go.m_Transform : go.m_Transform.FindPath(rest, false);
				if (t != null && t.m_GameObject.activeInHierarchy)
					return t.m_GameObject;
			}
			return null;
		}
		#endregion
	}
}
