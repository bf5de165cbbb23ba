// Stand-in for UnityEngine.Component and UnityEngine.Behaviour.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;
		internal bool m_Awoken;
		internal bool m_EnableCalled;

		public GameObject gameObject
		{
			get { return m_GameObject; }
		}

		public Transform transform
		{
			get { return m_GameObject == null ? null : m_GameObject.m_Transform; }
		}

		public override string name
		{
			get { return m_GameObject == null ? base.name : m_GameObject.name; }
			set
			{
				if (m_GameObject == null)
					base.name = value;
				else
					m_GameObject.name = value;
			}
		}

		internal virtual bool IsEnabledForMessages
		{
			get { return true; }
		}

		#region Shortcuts
		public Renderer renderer
		{
			get { return m_GameObject.GetComponent<Renderer>(); }
		}

		public Collider collider
		{
			get { return m_GameObject.GetComponent<Collider>(); }
		}

		public Animation animation
		{
			get { return m_GameObject.GetComponent<Animation>(); }
		}
		#endregion

		#region Components
		public Component GetComponent(Type type)
		{
			return m_GameObject.GetComponent(type);
		}

		public T GetComponent<T>() where T : Component
		{
			return m_GameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return m_GameObject.GetComponentInChildren<T>();
		}
		#endregion

		#region Messages
		public void SendMessage(string methodName)
		{
			m_GameObject.SendMessage(methodName);
		}
		#endregion
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
					return;
				m_Enabled = value;
				if (m_GameObject != null && !m_Destroyed)
					EngineHost.RefreshComponent(this);
			}
		}

		public bool isActiveAndEnabled
		{
			get { return m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy; }
		}

		internal override bool IsEnabledForMessages
		{
			get { return m_Enabled; }
		}
	}
}
