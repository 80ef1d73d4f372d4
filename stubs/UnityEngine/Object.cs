// Stand-in for Unity's Object: base of scene objects and assets; Instantiate, Destroy, and null-equality once destroyed.
namespace UnityEngine
{
	/// <summary>Base of scene objects and assets: name, id, and "== null" once destroyed.</summary>
	public class Object
	{
		static int m_NextId;
		internal int m_Id = ++m_NextId;
		internal bool m_Destroyed;
		string m_Name = "";

		public virtual string name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

		public override string ToString() => name + " (" + GetType().FullName + ")";

		static bool Dead(Object o) => o is null || o.m_Destroyed;

		public static implicit operator bool(Object o) => !Dead(o);

		public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);

		public static bool operator !=(Object a, Object b) => !(a == b);

		public override bool Equals(object o) => ReferenceEquals(this, o);

		public override int GetHashCode() => m_Id;

		/// <summary>A copy of an asset; scene objects are copied by Serialization.Clone.</summary>
		internal Object Copy()
		{
			Object o = (Object)MemberwiseClone();
			o.m_Id = ++m_NextId;
			return o;
		}

		public static T Instantiate<T>(T original) where T : Object => Serialization.Clone(original, null, true);

		public static T Instantiate<T>(T original, Transform parent) where T : Object => Serialization.Clone(original, parent, false);

		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => Serialization.Clone(original, parent, worldPositionStays);

		/// <summary>Destroys a scene object at the end of the frame (an asset at once).</summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject || obj is Component)
			{
				Host.m_Doomed.Add(obj);
			}
			else if (!(obj is null))
			{
				obj.m_Destroyed = true;
			}
		}

		public static void DestroyImmediate(Object obj)
		{
			if (obj is GameObject g)
			{
				Host.Kill(g);
			}
			else if (obj is Component c)
			{
				Host.Kill(c);
			}
			else if (!(obj is null))
			{
				obj.m_Destroyed = true;
			}
		}

		/// <summary>The first active scene object, or component on one, of that type.</summary>
		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject g in Host.m_Objects)
			{
				if (g.activeInHierarchy)
				{
					if (g is T t)
					{
						return t;
					}
					foreach (Component c in g.m_Components)
					{
						if (c is T tc && !c.m_Destroyed)
						{
							return tc;
						}
					}
				}
			}
			return null;
		}
	}
}
