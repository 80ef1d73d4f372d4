/*
 * Returns the pooled game object to the pool a set delay after it is enabled, using a scaled timer
 * from the shared Timer singleton. Enabling it or changing the delay restarts the timer, and
 * disabling it cancels the timer, so a disabled object is not recycled later.
 */
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
	public class AutoRecycleGameObject : MonoBehaviour
	{
		[SerializeField]
		private float m_DelayTime = 1f;
		public float delayTime
		{
			get
			{
				return m_DelayTime;
			}
			set
			{
				m_DelayTime = value;
				//修改延迟时间
				StartTimer();
			}
		}

		private int m_Timer = -1;

		private void OnEnable()
		{
			StartTimer();
		}

		private void StartTimer()
		{
			if (m_Timer > 0)
			{
				CancelTimer();
			}
			m_Timer = TMonoSingleton<Timer>.S.Post2Scale(OnTimerTick, m_DelayTime);
		}

		private void OnTimerTick(int tick)
		{
			CancelTimer();
			TMonoSingleton<GameObjectPoolMgr>.S.Recycle(this.gameObject);
		}

		private void OnDisable()
		{
			CancelTimer();
		}

		private void CancelTimer()
		{
			// Once the application is quitting, nothing is cancelled and m_Timer keeps its id.
			if (MonoSingleton.isApplicationQuit)
				return;

			if (m_Timer > 0)
			{
				TMonoSingleton<Timer>.S.Cancel(m_Timer);
				m_Timer = -1;
			}
		}
	}

}
