/*
 * Tests the timed free gift and the fly gifts (double damage, double crystals, gold pig). Each
 * test boots a session, pushes gifts or shot counts into the managers, and clicks through the
 * panels. Gaming fetches the live GamingPanel from UIMgr so gifts can be queued directly. Most
 * asserts compare labels with TDLanguageTable entries or formatted times, and whole-second waits
 * advance the gift and fly-gift timers.
 */
using Qarth;
using SydaTia.Game;
using UnityEngine;
using Xunit;
using static SydaTia.Tests.Harness;

namespace SydaTia.Tests
{
	public class GiftTests
	{
		/// <summary>
		/// The as cast yields null if the open panel is not a GamingPanel, so callers use it right
		/// after boot.
		/// </summary>
		static GamingPanel Gaming { get { return UIMgr.S.FindPanel(UIID.GamingPanel) as GamingPanel; } }

		[Fact]
		public void GiftPanelGivesTokensAndCountsDownToTheNextGift()
		{
			var s = Harness.Boot();
			int tokens = PlayerInfoMgr.playerTokens;
			s.Do("click GamingPanel/m_BtnGift");
			s.Do("wait 1");
			// The free gift adds 100 tokens and drops the day's count from 10 to 9. The gift
			// button is then not clickable until its wait ends.
			Assert.Equal("x 100", Harness.Text("GiftPanel/m_TxtCoinDes"));
			s.Do("click GiftPanel/m_BtnFree");
			s.Do("wait 1");
			Assert.Equal(tokens + 100, PlayerInfoMgr.playerTokens);
			Assert.Equal("9", Harness.Text("GamingPanel/m_TxtGiftCount"));
			Assert.Equal("not a button: GamingPanel/m_BtnGift", s.Execute("click GamingPanel/m_BtnGift"));
			// After 1 + 1 + 60 = 62 seconds the label reads 00:58, the rest of a two-minute wait.
			// After 60 more seconds it shows the Gift text.
			s.Do("wait 60");
			Assert.Equal("00:58", Harness.Text("GamingPanel/m_TxtGiftTime"));
			s.Do("wait 60");
			Assert.Equal(TDLanguageTable.Get("Gift"), Harness.Text("GamingPanel/m_TxtGiftTime"));
			Assert.True(Data.giftData.IsGiftAvailable());
		}

		[Fact]
		public void AGiftWaitOfAnHourOrMoreShowsAllItsMinutes()
		{
			Harness.Boot();
			GiftData gift = Data.giftData;
			gift.AddGiftCount(-1);
			// The clock was set back an hour, so the wait runs from a stamp an hour ahead.
			gift.createTimestamp = (long.Parse(gift.createTimestamp) + 3600000).ToString();
			gift.StartTimerCount();
			// Minutes are not wrapped into hours: a wait just over an hour shows 61:59.
			Assert.Equal("61:59", Harness.Text("GamingPanel/m_TxtGiftTime"));
		}

		[Fact]
		public void GiftCountRefillsOnANewDayOnlyAndNeverGoesBelowZero()
		{
			Harness.Boot();
			GiftData gift = Data.giftData;
			gift.AddGiftCount(-1);
			// On the same day the count stays at 9. Moving passDay back a day refills it to 10.
			// Subtracting 11 stops at 0 and makes the gift unavailable.
			gift.CheckRewardGift();
			Assert.Equal(9, gift.giftCount);
			gift.passDay--;
			gift.CheckRewardGift();
			Assert.Equal(10, gift.giftCount);
			Assert.True(gift.giftAvaliable);
			Assert.True(gift.IsGiftAvailable());
			gift.AddGiftCount(-11);
			Assert.Equal(0, gift.giftCount);
			Assert.False(gift.IsGiftAvailable());
		}

		[Fact]
		public void DoubleGiftDoublesTheDamageFor30Seconds()
		{
			var s = Harness.Boot();
			Gaming.AddFlyGift(GiftType.Double);
			s.Do("click GamingPanel/m_BtnFlyGift");
			s.Do("wait 1");
			Assert.Equal(TDLanguageTable.Get("PowerTime"), Harness.Text("FlyGiftPanel/m_TxtTitle"));
			// hit is the base damage, measured on a teddy with 1000 hp before the gift. After the
			// ad, one hit takes 2 * hit (3 * hit in total). After 30 seconds it is back to 1 * hit
			// (4 * hit in total).
			var item = new TeddyItem { hp = 1000 };
			MachineMgr.S.HitTeddyDie(item, Vector3.zero);
			double hit = 1000 - item.hp;
			s.Do("click FlyGiftPanel/m_BtnAd");
			s.Do("wait 1");
			Assert.Null(Host.Find("UIRoot/FlyGiftPanel"));
			Assert.True(Host.Find("MachineMgr/m_PowerParEffect").activeSelf);
			MachineMgr.S.HitTeddyDie(item, Vector3.zero);
			Assert.Equal(1000 - 3 * hit, item.hp);
			s.Do("wait 30");
			Assert.False(Host.Find("MachineMgr/m_PowerParEffect").activeSelf);
			MachineMgr.S.HitTeddyDie(item, Vector3.zero);
			Assert.Equal(1000 - 4 * hit, item.hp);
		}

		[Fact]
		public void EverySixtyShotsFromLevelFiveOfferDoubleCrystalsFor90Seconds()
		{
			var s = Harness.Boot();
			// Shots taken below level 5 do not count. At level 5, the 59th shot shows no button
			// and the 60th offers the crystal gift.
			for (int i = 0; i < 60; i++)
			{
				FlyGiftMgr.S.AddShootCount();
			}
			Data.levelId = 5;
			for (int i = 0; i < 59; i++)
			{
				FlyGiftMgr.S.AddShootCount();
			}
			Assert.False(Host.Find("GamingPanel/m_BtnFlyGift").activeSelf);
			FlyGiftMgr.S.AddShootCount();
			s.Do("click GamingPanel/m_BtnFlyGift");
			s.Do("wait 1");
			Assert.Equal(TDLanguageTable.Get("RichTime"), Harness.Text("FlyGiftPanel/m_TxtTitle"));
			s.Do("click FlyGiftPanel/m_BtnAd");
			s.Do("wait 1");
			Assert.True(FlyGiftMgr.S.IsDoubleCystal);
			long crystal = PlayerInfoMgr.playerCrystal;
			// The collect panel, opened directly, pays twice LevelReward while double crystals
			// run. By 91 seconds after the ad, they have ended.
			UIMgr.S.OpenTopPanel(UIID.CollectPanel, null, false);
			s.Do("wait 1");
			s.Do("click CollectPanel/m_BtnCollect");
			Assert.Equal(crystal + 2 * LevelMgr.S.LevelReward, PlayerInfoMgr.playerCrystal);
			s.Do("wait 89");
			Assert.False(FlyGiftMgr.S.IsDoubleCystal);
		}

		[Fact]
		public void MoreThan180ShotsInThe90SecondCountdownOfferTheDoubleGift()
		{
			var s = Harness.Boot();
			Data.levelId = 5;
			// 181 shots at level 5 inside the 90-second wait; the offer shown after it is
			// PowerTime.
			for (int i = 0; i < 181; i++)
			{
				FlyGiftMgr.S.AddShootCount();
			}
			s.Do("wait 90");
			s.Do("click GamingPanel/m_BtnFlyGift");
			s.Do("wait 1");
			Assert.Equal(TDLanguageTable.Get("PowerTime"), Harness.Text("FlyGiftPanel/m_TxtTitle"));
		}

		[Fact]
		public void The181stShotAfterTheCountdownOffersTheDoubleGiftBehindTheCrystalOne()
		{
			var s = Harness.Boot();
			// Here the 90 seconds pass before the 181 shots. The double gift queues behind the
			// crystal offer and is the one shown 21 seconds later.
			s.Do("click GamingPanel/m_BtnShoot");
			Data.levelId = 5;
			s.Do("wait 90");
			for (int i = 0; i < 181; i++)
			{
				FlyGiftMgr.S.AddShootCount();
			}
			s.Do("wait 21");
			s.Do("click GamingPanel/m_BtnFlyGift");
			s.Do("wait 1");
			Assert.Equal(TDLanguageTable.Get("PowerTime"), Harness.Text("FlyGiftPanel/m_TxtTitle"));
		}

		[Fact]
		public void AnUntappedGiftFliesOffAndTheNextShowsTenSecondsAfterTheLastOneLeft()
		{
			var s = Harness.Boot();
			// The first of three queued gifts stays up for 9 to 11 seconds, and the next shows
			// after a 10-second gap. Once a gift is taken, the next one is hidden at 10 seconds
			// and shown at 12.
			Gaming.AddFlyGift(GiftType.GoldPig);
			Gaming.AddFlyGift(GiftType.Double);
			Gaming.AddFlyGift(GiftType.Double);
			s.Do("wait 9");
			Assert.True(Host.Find("GamingPanel/m_BtnFlyGift").activeSelf);
			s.Do("wait 2");
			Assert.False(Host.Find("GamingPanel/m_BtnFlyGift").activeSelf);
			s.Do("wait 10");
			s.Do("click GamingPanel/m_BtnFlyGift");
			s.Do("wait 1");
			s.Do("click FlyGiftPanel/m_BtnAd");
			s.Do("wait 9");
			Assert.False(Host.Find("GamingPanel/m_BtnFlyGift").activeSelf);
			s.Do("wait 2");
			Assert.True(Host.Find("GamingPanel/m_BtnFlyGift").activeSelf);
		}

		[Fact]
		public void ADoubleCrystalGiftAfterThePigShowsItsOwnImages()
		{
			var s = Harness.Boot();
			// After the pig leaves, the crystal gift shows the flyGift sprite and its type
			// overlay.
			Gaming.AddFlyGift(GiftType.GoldPig);
			Gaming.AddFlyGift(GiftType.DoubleCystal);
			s.Do("wait 21");
			Assert.Equal("flyGift", Host.Find("GamingPanel/m_BtnFlyGift").GetComponent<UnityEngine.UI.Image>().sprite.name);
			Assert.True(Host.Find("GamingPanel/m_BtnFlyGift/type").activeSelf);
		}

		[Fact]
		public void LowTokensOfferTheGoldPigWhoseKillPaysItsReward()
		{
			var s = Harness.Boot();
			// Tokens at exactly GOLD_PIG_PREFIX1 offer the pig, and its cooldown equals
			// GOLD_PIG_COLD_DOWN_TIME.
			PlayerInfoMgr.AddTokens(Define.GOLD_PIG_PREFIX1 - PlayerInfoMgr.playerTokens);
			Assert.Equal(Define.GOLD_PIG_COLD_DOWN_TIME, Data.GetPigCD());
			s.Do("click GamingPanel/m_BtnFlyGift");
			s.Do("wait 1");
			Assert.Equal(TDLanguageTable.Get("PigTime"), Harness.Text("FlyGiftPanel/m_TxtTitle"));
			s.Do("click FlyGiftPanel/m_BtnAd");
			s.Do("wait 1");
			Assert.True(Host.Find("Pig_Prefab").activeInHierarchy);
			// Up to 20 shoot-and-wait rounds, stopping once the reward panel appears.
			for (int i = 0; i < 20 && Host.Find("UIRoot/PigRewardPanel") == null; i++)
			{
				s.Do("click GamingPanel/m_BtnShoot");
				s.Do("collide Coin Pig_Prefab");
				s.Do("wait 2");
			}
			// The pig's kill plays Effect_GoldPig and leaves level 0 loaded. Get pays
			// GOLD_PIG_REWARD_BASE tokens and closes the panel.
			Assert.True(Host.Find("Effect_GoldPig").activeInHierarchy);
			Assert.Equal(0, Data.levelId);
			Assert.Equal(LevelState.Loaded, LevelMgr.S.LevelState);
			Assert.Equal("x " + Define.GOLD_PIG_REWARD_BASE, Harness.Text("PigRewardPanel/m_TxtReward"));
			int tokens = PlayerInfoMgr.playerTokens;
			s.Do("click PigRewardPanel/m_BtnGet");
			s.Do("wait 1");
			Assert.Equal(tokens + Define.GOLD_PIG_REWARD_BASE, PlayerInfoMgr.playerTokens);
			Assert.Null(Host.Find("UIRoot/PigRewardPanel"));
		}
	}
}
