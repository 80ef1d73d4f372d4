// Stand-in for Unity's Component and Behaviour: a part of a GameObject; a Behaviour can be switched off.
namespace UnityEngine
{
	/// <summary>A part of a GameObject; forwards the object's name, tag and component look-ups.</summary>
	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject => m_GameObject;

		public Transform transform => m_GameObject.transform;

		public override string name
		{
			get { return m_GameObject.name; }
			set { m_GameObject.name = value; }
		}

		public string tag
		{
			get { return m_GameObject.tag; }
			set { m_GameObject.tag = value; }
		}

		public bool CompareTag(string t) => m_GameObject.CompareTag(t);

		public T GetComponent<T>() => m_GameObject.GetComponent<T>();

		public T GetComponentInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentInChildren<T>(includeInactive);

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
	}

	/// <summary>A component that can be enabled and disabled (OnEnable/OnDisable for scripts).</summary>
	public class Behaviour : Component
	{
		internal bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled != value)
				{
					m_Enabled = value;
					if (this is MonoBehaviour b && m_GameObject.activeInHierarchy && b.m_Awake)
					{
						Host.Send(b, value ? "OnEnable" : "OnDisable");
					}
				}
			}
		}
	}
}
