/*
 * Repeats listenAc while the pointer is held. Pressing starts a timer, Update fires the action
 * every 0.2 seconds, and release or a ForceCancleTime event stops it. The event subscription
 * follows OnEnable and OnDisable.
 */
using System;
using Qarth;
using UnityEngine;
using UnityEngine.EventSystems;

namespace SydaTia.Game
{
	public class UiButtonLong : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
	{
		private float m_Interval = 0.2f;
		private float m_LastTime;
		private bool m_IsStart;
		public Action listenAc;

		private void OnEnable()
		{
			Qarth.EventSystem.S.Register(EventID.ForceCancleTime, ForceCancleTime);
		}

		private void OnDisable()
		{
			Qarth.EventSystem.S.UnRegister(EventID.ForceCancleTime, ForceCancleTime);
		}

		private void Update()
		{
			if (m_IsStart)
			{
				// Time.time is scaled time, so a zero timescale stops the repeats.
				if (Time.time - m_LastTime >= m_Interval)
				{
					 m_LastTime = Time.time;
					 if (listenAc != null)
					 {
						 listenAc();
					 }
				}
			}
		}

		public void OnPointerDown(PointerEventData eventData)
		{
			m_IsStart = true;
			// Resetting the time here means the first call comes 0.2 seconds after the press, not
			// immediately.
			m_LastTime = Time.time;
		}

		public void OnPointerUp(PointerEventData eventData)
		{
			if (m_IsStart)
			{
				m_IsStart = false; 
			}
		}

		private void ForceCancleTime(int key, params object[] para)
		{
			m_IsStart = false; 
		}
	}
}
