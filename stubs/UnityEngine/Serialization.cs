// Stands in for the editor's wiring of serialized fields: blank placeholders on AddComponent, and Instantiate's copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>Serialized fields: placeholders for null references, and the copy Instantiate makes.</summary>
	internal static class Serialization
	{
		/// <summary>List lengths (field=N) of the prefab being loaded, else null.</summary>
		internal static Dictionary<string, int> m_Lengths;

		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		/// <summary>Fields Unity would serialize (public or [SerializeField]); every field for types of this assembly
		/// (engine values kept in private fields) when copying.</summary>
		static IEnumerable<FieldInfo> Fields(Type type, bool copy)
		{
			for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
				&& t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(Declared))
				{
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)
						|| copy && t.Assembly == typeof(Object).Assembly) && (copy || !f.IsDefined(typeof(HideInInspector), false)))
					{
						yield return f;
					}
				}
			}
		}

		/// <summary>Gives each null serialized field of target a blank value: a child object named after the field
		/// for object and component references, lists of the prefab's length, new [Serializable] objects.</summary>
		internal static void Fill(object target, Type type, Component owner, List<Type> chain)
		{
			foreach (FieldInfo f in Fields(type, false))
			{
				// A list the field's initializer made empty still gets the prefab's length, as Unity's data overwrites it.
				if (f.GetValue(target) == null || f.GetValue(target) is IList { Count: 0 } && m_Lengths != null && m_Lengths.ContainsKey(f.Name))
				{
					object v = Make(f.FieldType, f.Name, owner, chain);
					if (v != null)
					{
						f.SetValue(target, v);
					}
				}
			}
		}

		static object Make(Type t, string name, Component owner, List<Type> chain)
		{
			if (t == typeof(string))
			{
				return "";
			}
			if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !chain.Contains(t))
			{
				GameObject g = new GameObject(name);
				g.transform.SetParent(owner.transform, false);
				return t == typeof(GameObject) ? g : typeof(Transform).IsAssignableFrom(t) ? g.transform : g.AddComponent(t, chain);
			}
			Type e = Element(t);
			if (e != null)
			{
				int n = 0;
				m_Lengths?.TryGetValue(name, out n);
				IList list = t.IsArray ? Array.CreateInstance(e, n) : (IList)Activator.CreateInstance(t);
				for (int i = 0; i < n; i++)
				{
					object v = typeof(Object).IsAssignableFrom(e) && !typeof(Component).IsAssignableFrom(e) && e != typeof(GameObject) && !e.IsAbstract
						? Activator.CreateInstance(e) : Make(e, name + "[" + i + "]", owner, chain);
					if (v is Object asset && !(v is Component) && !(v is GameObject))
					{
						asset.name = name + "[" + i + "]";
					}
					v = v ?? (e.IsValueType ? Activator.CreateInstance(e) : null);
					if (t.IsArray)
					{
						list[i] = v;
					}
					else
					{
						list.Add(v);
					}
				}
				return list;
			}
			if (Plain(t) && !chain.Contains(t))
			{
				object o = Activator.CreateInstance(t, true);
				chain.Add(t);
				Fill(o, t, owner, chain);
				chain.Remove(t);
				return o;
			}
			return null;
		}

		/// <summary>The element type of an array or List.</summary>
		static Type Element(Type t) => t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;

		/// <summary>A [Serializable] plain class (not an engine object, not a delegate).</summary>
		static bool Plain(Type t)
		{
			return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t)
				&& !typeof(Delegate).IsAssignableFrom(t) && Element(t) == null && t != typeof(string);
		}

		/// <summary>Whether a value of that type is copied (else the copy keeps its own).</summary>
		static bool Copied(Type t)
		{
			Type e = Element(t);
			return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || Plain(t) || e != null && Copied(e);
		}

		/// <summary>A new object of the same shape: the hierarchy, the same components with their serialized values,
		/// references into the copied hierarchy pointing at the copies; then Awake/OnEnable on the copy.</summary>
		internal static T Clone<T>(T original, Transform parent, bool worldStays) where T : Object
		{
			if (original is null)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				return (T)original.Copy();
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = Shape(source, map);
			root.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component c && !(c is Transform))
				{
					foreach (FieldInfo f in Fields(c.GetType(), true))
					{
						if (Copied(f.FieldType))
						{
							f.SetValue(pair.Value, Copy(f.GetValue(c), map, 0));
						}
					}
				}
			}
			if (worldStays)
			{
				root.transform.position = source.transform.position;
				root.transform.rotation = source.transform.rotation;
			}
			root.m_Active = false;
			root.transform.SetParent(parent, worldStays);
			root.SetActive(source.m_Active);
			return (T)map[original];
		}

		static GameObject Shape(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(source.name);
			g.m_Active = source.m_Active;
			g.tag = source.tag;
			g.layer = source.layer;
			g.transform.CopyFrom(source.transform);
			map[source] = g;
			map[source.transform] = g.transform;
			foreach (Component c in source.m_Components)
			{
				if (!(c is Transform) && !c.m_Destroyed)
				{
					Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
					if (c is Behaviour b)
					{
						((Behaviour)copy).m_Enabled = b.m_Enabled;
					}
					g.Attach(copy);
					map[c] = copy;
				}
			}
			foreach (Transform child in source.transform.m_Children)
			{
				Shape(child.gameObject, map).transform.SetParent(g.transform, false);
			}
			return g;
		}

		static object Copy(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v is Object o)
			{
				return map.TryGetValue(o, out Object m) ? m : o;
			}
			if (v == null || v is string || v.GetType().IsValueType || depth > 10)
			{
				return v;
			}
			Type t = v.GetType();
			if (v is IList list)
			{
				IList copy = t.IsArray ? Array.CreateInstance(t.GetElementType(), list.Count) : (IList)Activator.CreateInstance(t);
				for (int i = 0; i < list.Count; i++)
				{
					if (t.IsArray)
					{
						copy[i] = Copy(list[i], map, depth + 1);
					}
					else
					{
						copy.Add(Copy(list[i], map, depth + 1));
					}
				}
				return copy;
			}
			object fresh = Activator.CreateInstance(t, true);
			foreach (FieldInfo f in Fields(t, true))
			{
				if (Copied(f.FieldType))
				{
					f.SetValue(fresh, Copy(f.GetValue(v), map, depth + 1));
				}
			}
			return fresh;
		}
	}
}
