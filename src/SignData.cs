/*
 * Daily sign-in state: passDay holds the last day a gift was taken and signId counts the gifts
 * taken. CheckPassDay opens the sign panel once a new day has started, isGetDaily reports whether
 * today's gift was taken, and GetGift records one gift, showing the first-time flying-gift hint
 * only once.
 */
using System;
using Qarth;

namespace SydaTia.Game
{
	public class SignData : DataDirtyHandler
	{
		public int signId;
		public string firstStartTime = string.Empty;

		public int passDay = -1;
		public SignData()
		{
			firstStartTime = DateTime.Now.ToLongDateString();
		}

		public void CheckPassDay()
		{
			int curPassday = DataClassHandler<GameData>.data.GetPassDay();
			if (curPassday > this.passDay)
			{
				//发送每天登录签到玩家
				TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.SignPanel);
			}
		}

		public bool isGetDaily()
		{
			return DataClassHandler<GameData>.data.GetPassDay() == passDay;
		}

		public void GetGift(int rate = 1)
		{
			if (!DataClassHandler<GameData>.data.showFlyGift)
			{
				DataClassHandler<GameData>.data.showFlyGift = true;
				//第一次飞礼物提示
				TSingleton<FlyGiftMgr>.S.CheckFirstFly();
			}

			int passDay = DataClassHandler<GameData>.data.GetPassDay();
			signId++;
			this.passDay = passDay;
			SetDataDirty();

			TSingleton<EventSystem>.S.Send(EventID.GetGift);
		}
	}
}
