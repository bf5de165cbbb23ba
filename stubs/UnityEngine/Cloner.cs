// Stand-in for Unity's Instantiate: a deep copy of a GameObject hierarchy with its components' fields,
// references into the copied hierarchy pointing at the copies.
#pragma warning disable SYSLIB0050 // Unity-style serialization flags ([Serializable], [NonSerialized]) decide what Instantiate copies
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

		internal static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (Object.IsNull(original))
				throw new ArgumentException("The thing you want to instantiate is null.");
			GameObject source = original as GameObject;
			if (source == null && original is Component)
				source = ((Component)original).m_GameObject;
			if (source == null)
			{
				Object copy = original.ShallowClone();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> sources = new List<Component>();
			GameObject root = CloneTree(source, map, sources);
			foreach (Component c in sources)
				CopyFields(c, (Component)map[c], map);
			root.name = source.name + "(Clone)";
			Transform rt = root.m_Transform;
			if (place)
			{
				rt.m_LocalPosition = position;
				rt.m_LocalRotation = rotation;
			}
			else
			{
				rt.m_LocalPosition = source.m_Transform.position;
				rt.m_LocalRotation = source.m_Transform.rotation;
			}
			EngineHost.RefreshActivation(root);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<Component> sources)
		{
			GameObject dst = new GameObject(src.name, false);
			dst.tag = src.tag;
			dst.layer = src.layer;
			dst.m_ActiveSelf = src.m_ActiveSelf;
			map[src] = dst;
			map[src.m_Transform] = dst.m_Transform;
			dst.m_Transform.m_LocalPosition = src.m_Transform.m_LocalPosition;
			dst.m_Transform.m_LocalRotation = src.m_Transform.m_LocalRotation;
			dst.m_Transform.m_LocalScale = src.m_Transform.m_LocalScale;
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed)
					continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				dst.AttachComponent(copy);
				map[c] = copy;
				sources.Add(c);
			}
			foreach (Transform child in src.m_Transform.m_Children)
			{
				if (child.m_Destroyed)
					continue;
				GameObject cc = CloneTree(child.m_GameObject, map, sources);
				cc.m_Transform.SetParentRaw(dst.m_Transform);
			}
			return dst;
		}

		static FieldInfo[] Fields(Type type)
		{
			FieldInfo[] fields;
			if (s_Fields.TryGetValue(type, out fields))
				return fields;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Private fields are copied too unless marked NonSerialized, whereas Unity's
					// Instantiate copies only public or SerializeField fields and leaves the rest
					// as the new component's constructor set them.
					if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType))
						continue;
					list.Add(f);
				}
			}
			fields = list.ToArray();
			s_Fields[type] = fields;
			return fields;
		}

		internal static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			Behaviour b = src as Behaviour;
			if (b != null)
				((Behaviour)dst).m_Enabled = b.m_Enabled;
			foreach (FieldInfo f in Fields(src.GetType()))
				f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null)
				return null;
			Object o = v as Object;
			if (!ReferenceEquals(o, null))
			{
				Object r;
				return map.TryGetValue(o, out r) ? r : o;
			}
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || t.IsValueType || v is string)
				return v;
			if (depth > 8)
				return v;
			if (t.IsArray)
			{
				Array a = (Array)v;
				if (a.Rank != 1)
					return a.Clone();
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
					copy.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList src = (IList)v;
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object item in src)
					copy.Add(CopyValue(item, map, depth + 1));
				return copy;
			}
			// Hashtable and ArrayList, which Unity does not serialize, are copied shallowly here
			// instead of being left at their initial value.
			if (v is Hashtable)
				return new Hashtable((Hashtable)v);
			if (v is ArrayList)
				return new ArrayList((ArrayList)v);
			if ((t.Attributes & TypeAttributes.Serializable) != 0 && !(v is Delegate) && t.GetConstructor(Type.EmptyTypes) != null && !typeof(ICollection).IsAssignableFrom(t))
			{
				object copy = Activator.CreateInstance(t);
				for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
					foreach (FieldInfo f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsInitOnly)
							f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1));
				return copy;
			}
			// Any other reference, such as a Dictionary or an instance of a class without
			// Serializable, is shared with the original; Unity copies neither, so its clone keeps
			// what its own constructor set.
			return v;
		}
	}
}
