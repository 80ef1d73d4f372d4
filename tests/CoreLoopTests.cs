/*
 * Covers the core loop: shooting coins, killing the level's teddy, collecting rewards, failing,
 * waiting for tokens, and keeping coins across starts. A Session is driven with click, hold,
 * collide, move and wait commands, and the managers' singletons and GameData are then read through
 * Harness. ShootOut spends a level's 30 coins with a chosen number of hits and is how tests fail a
 * level. Some tests save a changed levelId and reboot with Boot(false) so the level loads from the
 * save.
 */
using System.Globalization;
using Qarth;
using SydaTia.Game;
using SydaTia.Player;
using UnityEngine;
using Xunit;
using static SydaTia.Tests.Harness;

namespace SydaTia.Tests
{
	public class CoreLoopTests
	{
		/// <summary>
		/// Fires the level's 30 coins; the first hits strike the teddy, the last lands on a wall.
		/// </summary>
		static void ShootOut(Session s, int hits)
		{
			s.Do("wait 1");
			for (int i = 0; i < 30; i++)
			{
				s.Do("click GamingPanel/m_BtnShoot");
				// The first hits collide with Player and the last coin with #Wall. The coins
				// between only pass a zero wait.
				s.Do(i < hits ? "collide Coin Player" : i == 29 ? "collide Coin #Wall" : "wait 0");
			}
			s.Do("wait 1");
		}

		[Fact]
		public void ShootTakesAmmoAndFiresACoinUntilEmpty()
		{
			Session s = Harness.Boot();
			// One click fires one coin, so ammo goes from 30 to 29. Holding m_BtnLong for half a
			// second fires two more, leaving 27 ammo and 3 coins in LstCoinData.
			s.Do("click GamingPanel/m_BtnShoot");
			Assert.Equal("x29", Harness.Text("GamingPanel/m_TxtLevelCount"));
			Assert.True(Host.Find("Coin").activeInHierarchy);
			s.Do("hold GamingPanel/m_BtnLong 0.5");
			s.Do("wait 0.5");
			Assert.Equal(27, LevelMgr.S.BullectAmount);
			Assert.Equal(3, Data.LstCoinData.Count);
			// With 27 ammo left, 28 clicks fire 27 coins and one is refused. The hold then fires
			// none, so the count ends at x0 and the coin list at 30.
			for (int i = 0; i < 28; i++)
			{
				s.Do("click GamingPanel/m_BtnShoot");
			}
			s.Do("hold GamingPanel/m_BtnLong 1");
			Assert.Equal("x0", Harness.Text("GamingPanel/m_TxtLevelCount"));
			Assert.Equal(30, Data.LstCoinData.Count);
		}

		[Fact]
		public void KillPassesAndCollectPaysDoubleAndLoadsTheNextLevel()
		{
			Session s = Harness.Boot();
			s.Do("wait 1");
			// Shooting until LevelPassFlag is set, so the test does not depend on the teddy's hp.
			while (!LevelMgr.S.LevelPassFlag)
			{
				s.Do("click GamingPanel/m_BtnShoot");
				s.Do("collide Coin Player");
			}
			s.Do("wait 4");
			long reward = LevelMgr.S.LevelReward;
			// A normal pass pays HitCount * 2 * 3, and the collect panel shows the same number.
			Assert.Equal(LevelMgr.S.HitCount * 2 * 3, reward);
			Assert.Equal(reward.ToString(), Harness.Text("UIRoot/CollectPanel/m_TxtReward"));
			Assert.Equal(1, Data.levelId);
			// cost is the coins fired. With double crystals started, Collect pays twice the
			// reward. Reloading refills ammo to 30, and tokens end at 170 - cost.
			int cost = 30 - LevelMgr.S.BullectAmount;
			FlyGiftMgr.S.StartDoubleCystal();
			s.Do("click UIRoot/CollectPanel/m_BtnCollect");
			s.Do("wait 2");
			Assert.Null(UIMgr.S.FindPanel(UIID.CollectPanel));
			Assert.Equal(reward * 2, PlayerInfoMgr.playerCrystal);
			Assert.Equal(LevelState.Loaded, LevelMgr.S.LevelState);
			Assert.True(Host.Find("Player").activeInHierarchy);
			Assert.Equal("x30", Harness.Text("GamingPanel/m_TxtLevelCount"));
			Assert.Equal(170 - cost, PlayerInfoMgr.playerTokens);

			// Boot(false) without a Quit still shows level 2 and the doubled crystals, so the
			// collect step already saved them.
			Harness.Boot(false);
			Assert.Equal("2", Harness.Text("GamingPanel/m_TxtGameLevel"));
			Assert.Equal(reward * 2, PlayerInfoMgr.playerCrystal);
		}

		[Fact]
		public void FailReplaysTheLevelAndWaitsForTokens()
		{
			Session s = Harness.Boot();
			// Tokens are set to 29, one short of a 30-coin load, so the failed level waits instead
			// of reloading.
			PlayerInfoMgr.AddTokens(29 - PlayerInfoMgr.playerTokens);
			ShootOut(s, 2);
			// Two hits pay 2 * 2 = 4, without the pass factor of 3.
			Assert.Equal("4", Harness.Text("UIRoot/CollectPanel/m_TxtReward"));
			s.Do("click UIRoot/CollectPanel/m_BtnCollect");
			Assert.Equal(4, PlayerInfoMgr.playerCrystal);
			Assert.Equal(0, Data.levelId);
			Assert.Equal(LevelState.Waiting, LevelMgr.S.LevelState);
			Assert.Equal(29, PlayerInfoMgr.playerTokens);

			// A coin through #AddCoin that drops below y -11 adds one token. That brings the total
			// to 30, so the level loads and takes all 30, leaving 0.
			s.Do("collide Coin #AddCoin");
			s.Do("move Coin 0 -11 0");
			s.Do("wait 0.5");
			Assert.Equal(LevelState.Loaded, LevelMgr.S.LevelState);
			Assert.Equal(0, PlayerInfoMgr.playerTokens);
			Assert.Equal("x30", Harness.Text("GamingPanel/m_TxtLevelCount"));
			Assert.True(Host.Find("Player").activeInHierarchy);
		}

		[Fact]
		public void AFailedLevelReloadsWithOneObstacle()
		{
			Harness.Boot();
			// The level is set through the save so that the reload builds level 2, and its failed
			// replay then has one obstacle.
			Data.levelId = 2;
			DataClassHandler<GameData>.Save();
			Session s = Harness.Boot(false);
			ShootOut(s, 2);
			s.Do("click UIRoot/CollectPanel/m_BtnCollect");
			s.Do("wait 1");
			Assert.Equal(LevelState.Loaded, LevelMgr.S.LevelState);
			Assert.Equal(1, Host.Find("GlassRoot").transform.childCount);
		}

		[Fact]
		public void CoinsPastThePayLinePayTokensOrCapsuleCoins()
		{
			Session s = Harness.Boot();
			int tokens = PlayerInfoMgr.playerTokens;
			s.Do("click GamingPanel/m_BtnShoot");
			// A coin past the line without touching #AddCoin pays nothing and leaves LstCoinData.
			s.Do("move Coin 0 -11 0");
			Assert.Equal(tokens, PlayerInfoMgr.playerTokens);
			Assert.Empty(Data.LstCoinData);
			for (int i = 1; i <= 2; i++)
			{
				// Silver coins through #AddCoin raise the capsule-coin label to 1, then 2, with
				// the coin_03 sprite, and leave tokens unchanged.
				MachineMgr.S.SpawnCoin(1, CoinType.SilverCoin);
				s.Do("collide Coin #AddCoin");
				s.Do("move Coin 0 -11 0");
				Assert.Equal(i.ToString(), Harness.Text("GamingPanel/m_TxtGaCount"));
				Assert.Equal("coin_03", Host.Find("GamingPanel/m_ImgAddDuckCoins").GetComponent<UnityEngine.UI.Image>().sprite.name);
			}
			Assert.Equal(tokens, PlayerInfoMgr.playerTokens);
		}

		[Fact]
		public void BigCoinsEffectFliesBeforeItsCallbackRuns()
		{
			Session s = Harness.Boot();
			bool done = false;
			// The callback does not run on the call; it runs after the Eff_DiamondBigGet flight,
			// within 1.1 seconds.
			EffectControl.S.PlayGetBigCoinsEffect(GameplayMgr.S.trsRootEffect, Vector3.zero, Vector3.one, () => done = true);
			Assert.False(done);
			Assert.True(Host.Find("Eff_DiamondBigGet").activeInHierarchy);
			s.Do("wait 1.1");
			Assert.True(done);
		}

		[Fact]
		public void CoinsOnTheBoardAreKeptAcrossStarts()
		{
			CultureInfo culture = CultureInfo.CurrentCulture;
			try
			{
				// A device whose decimal separator is a comma.
				CultureInfo.CurrentCulture = new CultureInfo("de-DE");
				Session s = Harness.Boot();
				s.Do("click GamingPanel/m_BtnShoot");
				s.Do("move Coin 3.5 2 -5");
				// Quit saves the coin. Under a comma-decimal culture, 3.5 must still read back
				// exactly.
				s.Quit();
				Harness.Boot(false);
				Assert.Single(Data.LstCoinData);
				Assert.Equal(new Vector3(3.5f, 2, -5), Host.Find("Coin").transform.position);
				// Capsule data keeps position and rotation as strings, and String2Vector3 must
				// parse 1.5 and 90.5 back unchanged.
				CapsuleCoinData capsule = new CapsuleCoinData();
				capsule.UpdatePos(new Vector3(1.5f, 0, 2), new Vector3(0, 90.5f, 0));
				Assert.Equal(new Vector3(1.5f, 0, 2), Helper.String2Vector3(capsule.posVec));
				Assert.Equal(new Vector3(0, 90.5f, 0), Helper.String2Vector3(capsule.rotVec));
			}
			finally
			{
				CultureInfo.CurrentCulture = culture;
			}
		}

		[Fact]
		public void GroupingTheTeddiesAgainStillFillsEachSlot()
		{
			Harness.Boot();
			// Grouping the teddies by slot again before InitData must still give exactly one teddy
			// item per slot.
			TDTeddyTable.GetDicTdTeddyBySlotId();
			Data.teddyData.InitData();
			Assert.Equal(TDTeddyTable.GetSlotCount(), Data.teddyData.lstTeddyItem.Count);
		}

		[Fact]
		public void LevelsPastTheTableReuseItsLastRow()
		{
			Harness.Boot();
			// Level 12 is past the table, yet the last row still gives 30 ammo and a teddy. With
			// one hit, the pass reward is 2 * 3 * 6 = 36.
			Data.levelId = 12;
			DataClassHandler<GameData>.Save();
			Harness.Boot(false);
			Assert.Equal(30, LevelMgr.S.BullectAmount);
			Assert.True(Host.Find("Player").activeInHierarchy);
			LevelMgr.S.HitCount = 1;
			LevelMgr.S.CalLevelReward(12, true);
			Assert.Equal(2 * 3 * 6, LevelMgr.S.LevelReward);
		}

		[Fact]
		public void SpendingMoreThanHeldIsRefusedAndKeepsTheCounts()
		{
			Harness.Boot();
			// AddTokens and AddCrystal return false and change nothing when the result would drop
			// below zero. Spending exactly all 170 tokens is allowed.
			Assert.False(PlayerInfoMgr.AddTokens(-(PlayerInfoMgr.playerTokens + 1)));
			Assert.False(PlayerInfoMgr.AddCrystal(-1));
			Assert.Equal(170, PlayerInfoMgr.playerTokens);
			Assert.Equal(0, PlayerInfoMgr.playerCrystal);
			Assert.True(PlayerInfoMgr.AddTokens(-170));
			Assert.Equal(0, PlayerInfoMgr.playerTokens);
		}
	}
}
