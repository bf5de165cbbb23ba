// Stand-in for Unity's by-name message dispatch (lifecycle messages, SendMessage, Invoke): methods found on the script type and its bases, public or not.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		static readonly Dictionary<Type, Dictionary<string, List<MethodInfo>>> s_Cache = new Dictionary<Type, Dictionary<string, List<MethodInfo>>>();

		static Dictionary<string, List<MethodInfo>> Table(Type type)
		{
			Dictionary<string, List<MethodInfo>> table;
			if (s_Cache.TryGetValue(type, out table))
				return table;
			table = new Dictionary<string, List<MethodInfo>>();
			if (typeof(MonoBehaviour).IsAssignableFrom(type))
			{
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.IsGenericMethodDefinition)
							continue;
						List<MethodInfo> list;
						if (!table.TryGetValue(m.Name, out list))
							table[m.Name] = list = new List<MethodInfo>();
						bool hidden = false;
						foreach (MethodInfo other in list)
							if (SameParameters(other, m))
							{
								hidden = true;
								break;
							}
						if (!hidden)
							list.Add(m);
					}
				}
			}
			s_Cache[type] = table;
			return table;
		}

		static bool SameParameters(MethodInfo a, MethodInfo b)
		{
			ParameterInfo[] pa = a.GetParameters(), pb = b.GetParameters();
			if (pa.Length != pb.Length)
				return false;
			for (int i = 0; i < pa.Length; i++)
				if (pa[i].ParameterType != pb[i].ParameterType)
					return false;
			return true;
		}

		internal static bool Has(Type type, string name)
		{
			List<MethodInfo> list;
			if (!Table(type).TryGetValue(name, out list))
				return false;
			foreach (MethodInfo m in list)
				if (m.GetParameters().Length == 0)
					return true;
			return false;
		}

		// The method to call for a message with (or without) an argument: with an argument, a one-parameter method
		// whose type fits it, else a method without parameters; without an argument, a method without parameters.
		internal static MethodInfo Pick(Type type, string name, object arg, bool hasArg)
		{
			List<MethodInfo> list;
			if (name == null || !Table(type).TryGetValue(name, out list))
				return null;
			if (hasArg)
			{
				foreach (MethodInfo m in list)
				{
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 1 && Fits(ps[0].ParameterType, arg))
						return m;
				}
			}
			foreach (MethodInfo m in list)
				if (m.GetParameters().Length == 0)
					return m;
			return null;
		}

		static bool Fits(Type t, object arg)
		{
			if (arg == null)
				return !t.IsValueType || Nullable.GetUnderlyingType(t) != null;
			return t.IsInstanceOfType(arg);
		}

		internal static object Invoke(Component target, MethodInfo m, object arg)
		{
			try
			{
				return m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			return null;
		}

		// Calls a parameterless message (Awake, Start, Update, ...) if the script has it.
		internal static object Call(Component c, string name)
		{
			if (!(c is MonoBehaviour))
				return null;
			MethodInfo m = Pick(c.GetType(), name, null, false);
			if (m == null)
				return null;
			return Invoke(c, m, null);
		}

		internal static bool Send(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = SendOne(go, name, value, hasValue);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
			return received;
		}

		static bool SendOne(GameObject go, string name, object value, bool hasValue)
		{
			if (Object.IsNull(go) || !go.activeInHierarchy)
				return false;
			bool received = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				if (c.m_Destroyed || !(c is MonoBehaviour))
					continue;
				MethodInfo m = Pick(c.GetType(), name, value, hasValue);
				if (m == null)
					continue;
				received = true;
				Invoke(c, m, value);
			}
			return received;
		}

		internal static void SendUpwards(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = false;
			for (Transform t = go.m_Transform; t != null; t = t.m_Parent)
				received |= SendOne(t.m_GameObject, name, value, hasValue);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}
}
