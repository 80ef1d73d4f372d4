// The part of Unity's engine loop that the start program and the tests drive: frames, messages, look-ups, collisions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>Runs frames (Start, Update, coroutines, Invoke, Updating, LateUpdate, destroys) and sends Unity's messages.</summary>
	public static class Host
	{
		/// <summary>Fixed frame length in unscaled seconds.</summary>
		internal const float Frame = 1f / 30f;

		internal class Invocation
		{
			internal MonoBehaviour m_Owner;
			internal string m_Method;
			internal float m_At;
		}

		internal static readonly List<GameObject> m_Objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> m_Behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> m_Coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> m_Invokes = new List<Invocation>();
		internal static readonly List<Object> m_Doomed = new List<Object>();
		internal static int m_Stamp;
		static readonly Dictionary<string, GameObject> m_Colliders = new Dictionary<string, GameObject>();
		static readonly Dictionary<(Type, string, int), MethodInfo> m_Methods = new Dictionary<(Type, string, int), MethodInfo>();

		/// <summary>Raised each frame after Update and coroutines, before LateUpdate.</summary>
		public static event Action Updating;

		/// <summary>Raised by Reset after the scene is cleared, for stand-ins to clear their static state.</summary>
		public static event Action Resetting;

		/// <summary>One frame.</summary>
		public static void Step()
		{
			Time.Advance();
			Input.NextFrame();
			MonoBehaviour[] all = m_Behaviours.ToArray();
			foreach (MonoBehaviour b in all)
			{
				if (!b.m_Started && Live(b))
				{
					b.m_Started = true;
					if (Send(b, "Start") is IEnumerator e)
					{
						b.StartCoroutine(e);
					}
				}
			}
			Each(all, "Update");
			foreach (Coroutine c in m_Coroutines.ToArray())
			{
				c.Advance();
			}
			m_Coroutines.RemoveAll(c => c.m_Done);
			foreach (Invocation i in m_Invokes.ToArray())
			{
				if (i.m_Owner.m_Destroyed || Time.time >= i.m_At - 1e-5f)
				{
					m_Invokes.Remove(i);
					if (!i.m_Owner.m_Destroyed)
					{
						Call(i.m_Owner, i.m_Method);
					}
				}
			}
			Guard(Updating);
			Each(all, "LateUpdate");
			while (m_Doomed.Count > 0)
			{
				Object o = m_Doomed[0];
				m_Doomed.RemoveAt(0);
				Object.DestroyImmediate(o);
			}
		}

		/// <summary>Frames for that many (unscaled) seconds.</summary>
		public static void Run(float seconds)
		{
			for (int n = (int)Math.Ceiling(seconds / Frame - 1e-3); n > 0; n--)
			{
				Step();
			}
		}

		/// <summary>Destroys everything, resets clock, input, random numbers, PlayerPrefs (read again) and assets; then Resetting.</summary>
		public static void Reset()
		{
			for (int pass = 0; pass < 3 && m_Objects.Count > 0; pass++)
			{
				foreach (GameObject g in m_Objects.ToArray())
				{
					if (g.transform.parent is null)
					{
						Kill(g);
					}
				}
			}
			m_Objects.Clear();
			m_Behaviours.Clear();
			m_Coroutines.Clear();
			m_Invokes.Clear();
			m_Doomed.Clear();
			m_Colliders.Clear();
			Time.Reset();
			Input.Reset();
			Random.Reseed();
			PlayerPrefs.Drop();
			Resources.Drop();
			Guard(Resetting);
		}

		/// <summary>Calls each handler; an exception is logged and the others still run.</summary>
		static void Guard(Action handlers)
		{
			foreach (Action a in handlers?.GetInvocationList() ?? new Delegate[0])
			{
				try
				{
					a();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
		}

		static bool Live(MonoBehaviour b) => !b.m_Destroyed && b.m_Enabled && b.m_GameObject.activeInHierarchy;

		static void Each(MonoBehaviour[] all, string message)
		{
			foreach (MonoBehaviour b in all)
			{
				if (b.m_Started && Live(b))
				{
					Send(b, message);
				}
			}
		}

		/// <summary>The object at a '/'-separated path of names starting at a root or at any active object;
		/// among several matches an active one, and of those the one activated last.</summary>
		public static GameObject Find(string path)
		{
			string[] parts = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
			GameObject best = null;
			foreach (GameObject g in m_Objects)
			{
				if (parts.Length > 0 && g.name == parts[0] && !g.Root.m_Template && (g.transform.parent is null || g.activeInHierarchy))
				{
					Walk(g.transform, parts, 1, ref best);
				}
			}
			return best;
		}

		static void Walk(Transform t, string[] parts, int i, ref GameObject best)
		{
			if (i == parts.Length)
			{
				GameObject g = t.gameObject;
				if (best is null || (g.activeInHierarchy == best.activeInHierarchy ? g.m_Stamp > best.m_Stamp : g.activeInHierarchy))
				{
					best = g;
				}
				return;
			}
			foreach (Transform c in t.m_Children)
			{
				if (c.name == parts[i])
				{
					Walk(c, parts, i + 1, ref best);
				}
			}
		}

		/// <summary>The physics engine's report that a and b touched: OnTriggerEnter(Collider) to both if either
		/// collider is a trigger, else OnCollisionEnter(Collision).</summary>
		public static void Collide(GameObject a, GameObject b)
		{
			Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
			if (ca != null && ca.isTrigger || cb != null && cb.isTrigger)
			{
				SendAll(a, "OnTriggerEnter", cb);
				SendAll(b, "OnTriggerEnter", ca);
			}
			else
			{
				SendAll(a, "OnCollisionEnter", Contact(b, cb));
				SendAll(b, "OnCollisionEnter", Contact(a, ca));
			}
		}

		static Collision Contact(GameObject other, Collider c) => new Collision { gameObject = other, transform = other.transform, collider = c, rigidbody = other.GetComponent<Rigidbody>() };

		/// <summary>A scene object named and tagged tag with a Collider (made once; a trigger if asked at creation).</summary>
		public static GameObject SceneCollider(string tag, bool isTrigger = false)
		{
			if (!m_Colliders.TryGetValue(tag, out GameObject g) || g == null)
			{
				g = new GameObject(tag);
				g.tag = tag;
				g.AddComponent<Collider>().isTrigger = isTrigger;
				m_Colliders[tag] = g;
			}
			return g;
		}

		/// <summary>The key is down (pressed this frame) during the next frame.</summary>
		public static void PressKey(KeyCode key)
		{
			Input.Press(key);
		}

		/// <summary>Sends a message to every script on an active object.</summary>
		public static void SendToAll(string message, params object[] args)
		{
			foreach (MonoBehaviour b in m_Behaviours.ToArray())
			{
				if (!b.m_Destroyed && b.m_GameObject.activeInHierarchy)
				{
					Send(b, message, args);
				}
			}
		}

		internal static void SendAll(GameObject g, string message, params object[] args)
		{
			foreach (Component c in g.m_Components.ToArray())
			{
				if (c is MonoBehaviour b)
				{
					Send(b, message, args);
				}
			}
		}

		/// <summary>Calls the script's method of that name (any visibility, base classes too); an exception is logged.</summary>
		internal static object Send(MonoBehaviour b, string message, params object[] args)
		{
			MethodInfo m = Method(b.GetType(), message, args.Length) ?? Method(b.GetType(), message, 0);
			try
			{
				return m?.Invoke(b, m.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		/// <summary>Like Send, but the method must exist (Invoke, StartCoroutine by name).</summary>
		internal static object Call(MonoBehaviour b, string method)
		{
			if (Method(b.GetType(), method, 0) == null)
			{
				Debug.LogError("Trying to call " + method + " on " + b.GetType().Name + ": no such method.");
			}
			return Send(b, method);
		}

		static MethodInfo Method(Type type, string name, int argc)
		{
			if (!m_Methods.TryGetValue((type, name, argc), out MethodInfo found))
			{
				for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name == name && m.GetParameters().Length == argc && !m.IsGenericMethodDefinition)
						{
							found = m;
							break;
						}
					}
				}
				m_Methods[(type, name, argc)] = found;
			}
			return found;
		}

		/// <summary>Calls Awake once, then OnEnable if enabled.</summary>
		internal static void Wake(MonoBehaviour b)
		{
			if (!b.m_Awake)
			{
				b.m_Awake = true;
				Send(b, "Awake");
			}
			if (b.m_Enabled && b.m_GameObject.activeInHierarchy && !b.m_Destroyed)
			{
				Send(b, "OnEnable");
			}
		}

		/// <summary>The object's activeInHierarchy changed: Awake/OnEnable or OnDisable down its subtree.</summary>
		internal static void Activate(GameObject g, bool on)
		{
			if (on)
			{
				g.m_Stamp = ++m_Stamp;
			}
			foreach (Component c in g.m_Components.ToArray())
			{
				if (g.activeInHierarchy != on)
				{
					return;
				}
				if (c is MonoBehaviour b && !b.m_Destroyed)
				{
					if (on)
					{
						Wake(b);
					}
					else
					{
						b.StopAllCoroutines();
						if (b.m_Enabled && b.m_Awake)
						{
							Send(b, "OnDisable");
						}
					}
				}
			}
			foreach (Transform t in g.transform.m_Children.ToArray())
			{
				if (t.gameObject.m_Active && !t.gameObject.m_Destroyed)
				{
					Activate(t.gameObject, on);
				}
			}
		}

		/// <summary>Destroys now: OnDisable if active, then OnDestroy (if it woke), children too.</summary>
		internal static void Kill(GameObject g)
		{
			if (!g.m_Destroyed)
			{
				bool was = g.activeInHierarchy;
				g.m_Destroyed = true;
				if (was)
				{
					Activate(g, false);
				}
				Drop(g);
			}
		}

		static void Drop(GameObject g)
		{
			g.m_Destroyed = true;
			m_Objects.Remove(g);
			foreach (Transform t in g.transform.m_Children.ToArray())
			{
				Drop(t.gameObject);
			}
			foreach (Component c in g.m_Components.ToArray())
			{
				Kill(c, false);
			}
			g.transform.m_Parent?.m_Children.Remove(g.transform);
		}

		internal static void Kill(Component c, bool disable = true)
		{
			if (c.m_Destroyed || disable && c is Transform)
			{
				return;
			}
			if (c is MonoBehaviour b)
			{
				if (disable && b.m_Enabled && b.m_GameObject.activeInHierarchy && b.m_Awake)
				{
					Send(b, "OnDisable");
				}
				if (b.m_Awake)
				{
					Send(b, "OnDestroy");
				}
				b.StopAllCoroutines();
				m_Behaviours.Remove(b);
			}
			c.m_Destroyed = true;
			if (!(c is Transform))
			{
				c.m_GameObject.m_Components.Remove(c);
			}
		}
	}
}
