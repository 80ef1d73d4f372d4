/*
 * Tracks the player's gift count and a per-second countdown until the next gift is available,
 * saved through the dirty flag. CheckRewardGift refills the count to the maximum once per new day,
 * AddGiftCount changes the count and restarts the countdown from now, and StartTimerCount resumes
 * the countdown from the saved timestamp after loading. Each change sends UpdateGiftCount so the
 * display can refresh.
 */
using Qarth;

namespace SydaTia.Game
{
	public class GiftData : DataDirtyHandler
	{
		public int passDay = -1;

		public int giftCount;
		public string createTimestamp;
		public bool giftAvaliable;

		private int m_LeftTime;

		private int m_IntTimer = -1;

		public void CheckRewardGift()
		{
			int passDay = DataClassHandler<GameData>.data.GetPassDay();
			// passDay only moves forward, so later calls on the same day do nothing.
			if (passDay > this.passDay)
			{
				this.passDay = passDay;
				giftCount = Define.MAX_GIFT_COUNT;
				giftAvaliable = true;
				SetDataDirty();

				TSingleton<EventSystem>.S.Send(EventID.UpdateGiftCount);

				TMonoSingleton<Timer>.S.Cancel(m_IntTimer);
				m_LeftTime = 0;
			}
		}

		public void AddGiftCount(int count)
		{
			TMonoSingleton<Timer>.S.Cancel(m_IntTimer);
			giftCount += count;
			giftCount = UnityEngine.Mathf.Clamp(giftCount, 0, int.MaxValue);
			createTimestamp = GameExtensions.GetTimeStamp();
			giftAvaliable = false;

			TSingleton<EventSystem>.S.Send(EventID.UpdateGiftCount);
			SetDataDirty();

			if (giftCount > 0)
			{
				long passSec = GameExtensions.GetSecFromTimestamps(createTimestamp);
				// The stamp was just written, so the time left is close to the full GIFTCUT_TIME.
				m_LeftTime = Define.GIFTCUT_TIME - (int)passSec;
				m_IntTimer = TMonoSingleton<Timer>.S.Post2Scale(CutDownTime, 1, -1);
				// This immediate tick updates the display without waiting a second; each tick
				// subtracts one, e.g. 60 left becomes 59 at once.
				CutDownTime(0);
			}
		}

		void CutDownTime(int count)
		{
			m_LeftTime--;
			// When the countdown reaches zero, the timer stops and the gift becomes available.
			if (m_LeftTime <= 0)
			{
				TMonoSingleton<Timer>.S.Cancel(m_IntTimer);
				m_IntTimer = -1;

				giftAvaliable = true;
				SetDataDirty();
			}

			TSingleton<EventSystem>.S.Send(EventID.UpdateGiftCount);
		}

		public void StartTimerCount()
		{
			// No countdown runs without a saved timestamp, with a full count, or with no gifts
			// left.
			if (string.IsNullOrEmpty(createTimestamp) || giftCount == Define.MAX_GIFT_COUNT || giftCount <= 0)
				return;

			long passSec = GameExtensions.GetSecFromTimestamps(createTimestamp);
			m_LeftTime = Define.GIFTCUT_TIME - (int)passSec;

			TMonoSingleton<Timer>.S.Cancel(m_IntTimer);
			// If the countdown ran out while the player was away, the gift is available at once
			// and no timer starts.
			if (m_LeftTime <= 0)
				giftAvaliable = true;
			else
			{
				m_IntTimer = TMonoSingleton<Timer>.S.Post2Scale(CutDownTime, 1, -1);
				CutDownTime(0);
			}
			SetDataDirty();

			TSingleton<EventSystem>.S.Send(EventID.UpdateGiftCount);
		}

		public int GetLeftTime()
		{
			return m_LeftTime;
		}

		public bool IsGiftAvailable() 
		{
			// A gift is available only when gifts remain and the countdown has finished.
			return giftCount > 0 && m_LeftTime <= 0;
		}
	}
}
