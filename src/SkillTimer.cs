/*
 * Runs a SkillData's cooldown. The seconds left are the table cooldown, scaled by the buff rate
 * and rounded up, minus the time since the skill's timestamp. A repeating one-second timer counts
 * down and reports each value through timeUpdate. amountUpdate fires after each count change,
 * which also restarts the check.
 */
using System;
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
	public class SkillTimer
	{
		public Action amountUpdate;
		public Action<long> timeUpdate;

		SkillData m_Data;

		long m_LeftTime;

		int m_IntTimer = -1;

		public SkillTimer(SkillData data)
		{
			m_Data = data;
			CheckTime();
		}

		public SkillData Data
		{
			get
			{
				return m_Data;
			}
		}

		public void AddCount(int amount)
		{
			m_Data.AddCount(amount);

			if (amountUpdate != null)
				amountUpdate();

			CheckTime();
		}
		
		void CheckTime()
		{
			TMonoSingleton<Timer>.S.Cancel(m_IntTimer);
			// E.g. cdTime 10 with rate 0.75 gives ceil(7.5) = 8; 3 seconds after the stamp, 5
			// remain.
			m_LeftTime = Mathf.CeilToInt(TDSkillTable.GetData(m_Data.type).cdTime * DataClassHandler<GameData>.data.BuffCDTimeRate()) - GameExtensions.GetSecFromTimestamps(m_Data.timeStamp);
			if (m_LeftTime > 0)
			{
				m_IntTimer = TMonoSingleton<Timer>.S.Post2Scale((obj) =>
				{
					StartTimerCut(0);
				}, 1f, -1);
				StartTimerCut(0);
			}
		}

		void StartTimerCut(int count)
		{
			m_LeftTime--;
			if (timeUpdate != null)
			{
				timeUpdate(m_LeftTime);
			}

			// The timer stops only after the value drops below zero, so timeUpdate also receives 0
			// and -1.
			if (m_LeftTime < 0)
			{
				TMonoSingleton<Timer>.S.Cancel(m_IntTimer);
			}
		}
	}

}
