// Stands in for Qarth's EventSystem and EngineEventID: listeners keyed by any enum (as int), sent in order.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Qarth
{
	/// <summary>Event handler: the key as int and the arguments of the send.</summary>
	public delegate void OnEvent(int key, params object[] param);

	/// <summary>Qarth's own event keys; they start at 100000 so the game's EventID stays below them.</summary>
	public enum EngineEventID
	{
		OnApplicationPauseChange = 100000,
		OnApplicationFocusChange,
		OnPanelUpdate,
		OnShare2Social,
	}

	/// <summary>Register, unregister and send events by key.</summary>
	public class EventSystem : TSingleton<EventSystem>
	{
		private Dictionary<int, List<OnEvent>> m_Listeners = new Dictionary<int, List<OnEvent>>();

		public override void OnSingletonInit()
		{
			new GameObject("AppStateWatcher").AddComponent<AppStateWatcher>();
		}

		public void Register<T>(T key, OnEvent fun) where T : IConvertible
		{
			List<OnEvent> list;
			if (!m_Listeners.TryGetValue(Convert.ToInt32(key), out list))
			{
				list = new List<OnEvent>();
				m_Listeners.Add(Convert.ToInt32(key), list);
			}
			if (fun != null && !list.Contains(fun))
			{
				list.Add(fun);
			}
		}

		public void UnRegister<T>(T key, OnEvent fun) where T : IConvertible
		{
			List<OnEvent> list;
			if (m_Listeners.TryGetValue(Convert.ToInt32(key), out list))
			{
				list.Remove(fun);
			}
		}

		public void Send<T>(T key, params object[] param) where T : IConvertible
		{
			int id = Convert.ToInt32(key);
			List<OnEvent> list;
			if (!m_Listeners.TryGetValue(id, out list))
			{
				return;
			}
			foreach (OnEvent fun in list.ToArray())
			{
				if (list.Contains(fun))
				{
					fun(id, param);
				}
			}
		}
	}

	/// <summary>Turns the application's focus, pause and quit messages into Qarth's engine events.</summary>
	internal class AppStateWatcher : MonoBehaviour
	{
		private void OnApplicationFocus(bool focus)
		{
			EventSystem.S.Send(EngineEventID.OnApplicationFocusChange, focus);
		}

		private void OnApplicationPause(bool pause)
		{
			EventSystem.S.Send(EngineEventID.OnApplicationPauseChange, pause);
		}

		private void OnApplicationQuit()
		{
			MonoSingleton.isApplicationQuit = true;
		}
	}
}
