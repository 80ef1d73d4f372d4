// Stand-in for Unity's Transform and RectTransform: the hierarchy and local/world position, rotation and scale.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Keeps a tree of transforms, each holding its local position, rotation and scale; world
	/// values are worked out through the parent chain on every read and write, and SetParent keeps
	/// the world pose when asked and reports activation changes to Host.
	/// </summary>
	public enum Space
	{
		World,
		Self
	}

	/// <summary>Parent, children and local placement; world values are computed through the parents.</summary>
	public class Transform : Component
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();
		Vector3 m_Position;
		Quaternion m_Rotation = Quaternion.identity;
		Vector3 m_Scale = Vector3.one;
		Vector3 m_Euler;
		Quaternion m_EulerOf = Quaternion.identity;

		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value); }
		}

		public void SetParent(Transform p)
		{
			SetParent(p, true);
		}

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, m_Parent))
			{
				return;
			}
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			bool was = gameObject.activeInHierarchy;
			m_Parent?.m_Children.Remove(this);
			m_Parent = p;
			p?.m_Children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				m_Scale = p is null ? scale : Div(scale, p.lossyScale);
			}
			if (was != gameObject.activeInHierarchy)
			{
				Host.Activate(gameObject, !was);
			}
		}

		public int childCount => m_Children.Count;

		public Transform GetChild(int index) => m_Children[index];

		/// <summary>A descendant by a '/'-separated path of child names (inactive ones too).</summary>
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.m_Children.Find(c => c.name == part);
				if (t is null)
				{
					return null;
				}
			}
			return t;
		}

		/// <summary>
		/// A transform without a parent gets 0 here, and SetSiblingIndex does nothing to it, unlike
		/// Unity, where root objects keep an order among the scene's roots that both calls read and
		/// change.
		/// </summary>
		public int GetSiblingIndex() => m_Parent is null ? 0 : m_Parent.m_Children.IndexOf(this);

		public void SetSiblingIndex(int index)
		{
			if (!(m_Parent is null))
			{
				m_Parent.m_Children.Remove(this);
				m_Parent.m_Children.Insert(Mathf.Clamp(index, 0, m_Parent.m_Children.Count), this);
			}
		}

		public void SetAsLastSibling()
		{
			SetSiblingIndex(int.MaxValue);
		}

		public Vector3 localPosition
		{
			get { return m_Position; }
			set { m_Position = value; }
		}

		public Quaternion localRotation
		{
			get { return m_Rotation; }
			set { m_Rotation = value; }
		}

		public Vector3 localScale
		{
			get { return m_Scale; }
			set { m_Scale = value; }
		}

		/// <summary>The angles last set, while the rotation is still theirs; else computed.</summary>
		public Vector3 localEulerAngles
		{
			get { return m_EulerOf.Equals(m_Rotation) ? m_Euler : m_Rotation.eulerAngles; }
			set
			{
				m_Rotation = m_EulerOf = Quaternion.Euler(value);
				m_Euler = new Vector3(Mathf.Repeat(value.x, 360f), Mathf.Repeat(value.y, 360f), Mathf.Repeat(value.z, 360f));
			}
		}

		public Vector3 position
		{
			get { return m_Parent is null ? m_Position : m_Parent.TransformPoint(m_Position); }
			set { m_Position = m_Parent is null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_Parent is null ? m_Rotation : m_Parent.rotation * m_Rotation; }
			set { m_Rotation = m_Parent is null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return m_Parent is null ? localEulerAngles : rotation.eulerAngles; }
			set
			{
				if (m_Parent is null)
				{
					localEulerAngles = value;
				}
				else
				{
					rotation = Quaternion.Euler(value);
				}
			}
		}

		public Vector3 lossyScale => m_Parent is null ? m_Scale : Vector3.Scale(m_Parent.lossyScale, m_Scale);

		public Vector3 forward => rotation * Vector3.forward;

		public Vector3 TransformPoint(Vector3 p)
		{
			p = m_Position + m_Rotation * Vector3.Scale(m_Scale, p);
			return m_Parent is null ? p : m_Parent.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (!(m_Parent is null))
			{
				p = m_Parent.InverseTransformPoint(p);
			}
			return Div(Quaternion.Inverse(m_Rotation) * (p - m_Position), m_Scale);
		}

		public void Translate(Vector3 translation, Space relativeTo = Space.Self)
		{
			position += relativeTo == Space.World ? translation : rotation * translation;
		}

		public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self)
			{
				m_Rotation = m_Rotation * q;
			}
			else
			{
				rotation = q * rotation;
			}
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);

		/// <summary>Takes over the local placement (and UI rectangle) of another transform.</summary>
		internal virtual void CopyFrom(Transform t)
		{
			m_Position = t.m_Position;
			m_Rotation = t.m_Rotation;
			m_Scale = t.m_Scale;
			m_Euler = t.m_Euler;
			m_EulerOf = t.m_EulerOf;
		}
	}

	/// <summary>A transform with a UI rectangle size (every object's transform is one here).</summary>
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

		internal override void CopyFrom(Transform t)
		{
			base.CopyFrom(t);
			sizeDelta = ((RectTransform)t).sizeDelta;
		}
	}
}
