// Stand-in for Unity's GameObject: a named, tagged node with a transform and components; active or not.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A scene object: transform, components, tag, layer and active state.</summary>
	public class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_Active = true;
		internal bool m_Template;
		internal int m_Stamp;
		readonly Transform m_Transform;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			m_Transform = new RectTransform();
			Attach(m_Transform);
			Host.m_Objects.Add(this);
			m_Stamp = ++Host.m_Stamp;
		}

		public Transform transform => m_Transform;

		public GameObject gameObject => this;

		public bool activeSelf => m_Active;

		/// <summary>Active itself and up the chain, and in the scene (not a prefab template, not destroyed).</summary>
		public bool activeInHierarchy => Shown && !Root.m_Template;

		internal bool Shown => m_Active && !m_Destroyed && (m_Transform.m_Parent is null || m_Transform.m_Parent.gameObject.Shown);

		internal GameObject Root => m_Transform.m_Parent is null ? this : m_Transform.m_Parent.gameObject.Root;

		public void SetActive(bool value)
		{
			if (m_Active != value)
			{
				bool was = activeInHierarchy;
				m_Active = value;
				if (was != activeInHierarchy)
				{
					Host.Activate(this, !was);
				}
			}
		}

		public bool CompareTag(string t) => tag == t;

		internal void Attach(Component c)
		{
			c.m_GameObject = this;
			m_Components.Add(c);
			if (c is MonoBehaviour b)
			{
				Host.m_Behaviours.Add(b);
			}
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type t) => AddComponent(t, new List<Type>());

		/// <summary>Adds required components first, then fills serialized references, then wakes it if active.</summary>
		internal Component AddComponent(Type t, List<Type> chain)
		{
			foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(r.m_Type) == null)
				{
					AddComponent(r.m_Type, chain);
				}
			}
			Component c = (Component)Activator.CreateInstance(t, true);
			Attach(c);
			chain.Add(t);
			Serialization.Fill(c, t, c, chain);
			chain.Remove(t);
			if (c is MonoBehaviour b && activeInHierarchy)
			{
				Host.Wake(b);
			}
			return c;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

		public Component GetComponent(Type t)
		{
			foreach (Component c in m_Components)
			{
				if (t.IsInstanceOfType(c) && !c.m_Destroyed)
				{
					return c;
				}
			}
			return null;
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		/// <summary>Depth first, this object first; inactive objects only when asked.</summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> list = new List<T>();
			Collect(list, includeInactive);
			return list.ToArray();
		}

		void Collect<T>(List<T> list, bool includeInactive)
		{
			if (!includeInactive && !Shown)
			{
				return;
			}
			foreach (Component c in m_Components)
			{
				if (c is T t && !c.m_Destroyed)
				{
					list.Add(t);
				}
			}
			foreach (Transform child in m_Transform.m_Children)
			{
				child.gameObject.Collect(list, includeInactive);
			}
		}

		/// <summary>An active object by name or path (see Host.Find).</summary>
		public static GameObject Find(string name)
		{
			GameObject g = Host.Find(name);
			return g != null && g.activeInHierarchy ? g : null;
		}
	}
}
