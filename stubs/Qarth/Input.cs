// Stands in for Qarth's input and module pieces: IInputter, KeyboardInputter, KeyCodeTracker (keys from
// UnityEngine.Input) and AbstractModule.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Qarth
{
	/// <summary>Watches keys and calls their listeners when polled.</summary>
	public interface IInputter
	{
		void RegisterKeyCodeMonitor(KeyCode code, Action onKeyDown, Action onKeyUp);

		void LateUpdate();
	}

	/// <summary>Calls the key-down and key-up listeners of the registered keys.</summary>
	public class KeyboardInputter : IInputter
	{
		private List<KeyValuePair<KeyCode, Action[]>> m_Monitors = new List<KeyValuePair<KeyCode, Action[]>>();

		public void RegisterKeyCodeMonitor(KeyCode code, Action onKeyDown, Action onKeyUp)
		{
			m_Monitors.Add(new KeyValuePair<KeyCode, Action[]>(code, new[] { onKeyDown, onKeyUp }));
		}

		/// <summary>The host presses and releases a key within one frame, so a key down this frame is also its key up.</summary>
		public void LateUpdate()
		{
			foreach (KeyValuePair<KeyCode, Action[]> monitor in m_Monitors)
			{
				if (Input.GetKeyDown(monitor.Key))
				{
					foreach (Action listener in monitor.Value)
					{
						if (listener != null)
						{
							listener();
						}
					}
				}
			}
		}
	}

	/// <summary>Handles the back key (Escape): calls the default listener.</summary>
	public class KeyCodeTracker
	{
		private Action m_DefaultListener;

		public void SetDefaultProcessListener(Action listener)
		{
			m_DefaultListener = listener;
		}

		public void LateUpdate()
		{
			if (Input.GetKeyDown(KeyCode.Escape) && m_DefaultListener != null)
			{
				m_DefaultListener();
			}
		}
	}

	/// <summary>A game module component: OnComAwake when added, OnComLateUpdate every frame.</summary>
	public class AbstractModule : MonoBehaviour
	{
		protected void Awake()
		{
			OnComAwake();
		}

		protected void LateUpdate()
		{
			OnComLateUpdate(Time.deltaTime);
		}

		protected virtual void OnComAwake()
		{
		}

		public virtual void OnComLateUpdate(float dt)
		{
		}
	}
}
