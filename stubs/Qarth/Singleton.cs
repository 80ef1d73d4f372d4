// Stands in for Qarth's singletons (TSingleton, TMonoSingleton, MonoSingleton); all are cleared on Host.Resetting.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Qarth
{
	/// <summary>Runs the registered clean-ups once when the host resets, so static state starts fresh.</summary>
	internal static class QarthReset
	{
		private static List<Action> m_Actions = new List<Action>();

		static QarthReset()
		{
			Host.Resetting += Run;
		}

		internal static void Add(Action action)
		{
			m_Actions.Add(action);
		}

		private static void Run()
		{
			Action[] actions = m_Actions.ToArray();
			m_Actions.Clear();
			MonoSingleton.isApplicationQuit = false;
			foreach (Action action in actions)
			{
				action();
			}
		}
	}

	/// <summary>Plain singleton created on the first use of S, then OnSingletonInit.</summary>
	public class TSingleton<T> where T : TSingleton<T>, new()
	{
		private static T m_Instance;

		public static T S
		{
			get
			{
				if (m_Instance == null)
				{
					m_Instance = new T();
					QarthReset.Add(() => m_Instance = null);
					m_Instance.OnSingletonInit();
				}
				return m_Instance;
			}
		}

		public virtual void OnSingletonInit()
		{
		}
	}

	/// <summary>Base of the component singletons; isApplicationQuit turns true when the application quits.</summary>
	public class MonoSingleton : MonoBehaviour
	{
		public static bool isApplicationQuit;
	}

	/// <summary>Component singleton: the one already in the scene, else the scene's object for T (a prefab of that name in
	/// Resources/assets.txt, standing for the editor's wiring), else a new object named after T; then OnSingletonInit.</summary>
	public class TMonoSingleton<T> : MonoSingleton where T : TMonoSingleton<T>
	{
		private static T m_Instance;

		public static T S
		{
			get
			{
				if (m_Instance == null)
				{
					T found = FindObjectOfType<T>();
					GameObject scene = found != null ? null : Resources.Load<GameObject>(typeof(T).Name);
					m_Instance = found != null ? found : scene != null ? Instantiate(scene).GetComponent<T>() : new GameObject(typeof(T).Name).AddComponent<T>();
					m_Instance.name = typeof(T).Name;
					QarthReset.Add(() => m_Instance = null);
					m_Instance.OnSingletonInit();
				}
				return m_Instance;
			}
		}

		public virtual void OnSingletonInit()
		{
		}
	}
}
