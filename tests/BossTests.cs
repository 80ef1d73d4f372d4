/*
 * Drives the boss, daily sign-in, token recovery, save-on-quit and rate-panel flows through
 * Harness sessions, then checks the managers' singletons and the loaded GameData. Reboot applies a
 * change to the live data, saves it and boots again without wiping the save folder, so a scenario
 * can start from a prepared state. It must follow a fresh Harness.Boot so that the save it
 * overwrites belongs to this test. Tests that switch the culture or the TZ variable restore them
 * in finally blocks, because the game state is shared and the assembly turns off parallel test
 * runs.
 */
using System;
using System.Globalization;
using System.IO;
using Qarth;
using SydaTia.Game;
using UnityEngine;
using Xunit;
using static SydaTia.Tests.Harness;

namespace SydaTia.Tests
{
	public class BossTests
	{
		/// <summary>
		/// The game's timestamp string parsed to a long. The recovery test subtracts
		/// Define.RECOVER_TIME * 1000 from it, so it is used as milliseconds.
		/// </summary>
		static long Now { get { return long.Parse(GameExtensions.GetTimeStamp()); } }

		/// <summary>
		/// The order matters: the change runs on the live data, Save writes it, and Boot(false)
		/// reloads from that file. A change therefore only counts if it survives a save and load
		/// round trip.
		/// </summary>
		static SydaTia.Player.Session Reboot(Action change)
		{
			change();
			DataClassHandler<GameData>.Save();
			return Harness.Boot(false);
		}

		/// <summary>
		/// Each round fires a coin with the shoot button and collides it with target. The closing
		/// four-second wait lets timed reactions to the last hit run before the caller asserts.
		/// </summary>
		static void Kill(SydaTia.Player.Session s, string target, int hits)
		{
			for (int i = 0; i < hits; i++)
			{
				s.Do("click GamingPanel/m_BtnShoot");
				s.Do("collide Coin " + target);
			}
			s.Do("wait 4");
		}

		[Fact]
		public void SignPanelAtLevelSixStartsTheBossAndTheKillSignsTheDay()
		{
			// The fresh boot deletes the save folder, so Reboot saves over a new save and not over
			// a previous test's.
			Harness.Boot();
			var s = Reboot(() => Data.levelId = 6);
			Assert.True(Host.Find("UIRoot/SignPanel").activeInHierarchy);
			Assert.Equal(1, PlayerPrefs.GetInt("SignGuide"));
			Assert.True(Host.Find("GamingPanel/m_BtnSign").activeInHierarchy);
			// Challenging closes the sign panel and starts boss mode; the one-second wait lets the
			// panel close before the null check.
			s.Do("click SignPanel/m_BtnChallenge");
			s.Do("wait 1");
			Assert.Null(Host.Find("UIRoot/SignPanel"));
			Assert.True(MachineMgr.S.IsBossMode);
			// Boss 0 has 100 hp; a coin does 10.
			Kill(s, "p_Boss_0", 10);
			// A boss pass keeps the level at 6 but signs the day: signId goes from 0 to 1, passDay
			// becomes today's, and boss mode ends.
			Assert.Equal(6, Data.levelId);
			// 10 hits at damage reward 2, times 3 times 3 for a boss pass.
			Assert.Equal(10 * 2 * 3 * 3, LevelMgr.S.LevelReward);
			Assert.Equal(1, Data.signData.signId);
			Assert.Equal(Data.GetPassDay(), Data.signData.passDay);
			Assert.False(MachineMgr.S.IsBossMode);
		}

		[Fact]
		public void SignPanelOpensOnANewDayOnlyAndTheNextBossFollowsTheSignId()
		{
			Harness.Boot();
			// Once today's sign gift is claimed, a reboot opens no sign panel. Moving the first
			// start date back one day then makes the next boot open it again.
			Reboot(() => Data.signData.GetGift());
			Assert.Null(Host.Find("UIRoot/SignPanel"));
			var s = Reboot(() => Data.fistStartTimeString = DateTime.Now.AddDays(-1).ToLongDateString());
			s.Do("click SignPanel/m_BtnClose");
			s.Do("wait 1");
			Assert.Null(Host.Find("UIRoot/SignPanel"));
			Assert.False(MachineMgr.S.IsBossMode);
			// Reopening from the button and challenging shows p_Boss_1, the boss that matches the
			// sign id after the gift claim.
			s.Do("click GamingPanel/m_BtnSign");
			s.Do("click SignPanel/m_BtnChallenge");
			Assert.True(Host.Find("p_Boss_1").activeInHierarchy);
		}

		[Fact]
		public void AKilledBossStaysStillInThePoolAndAPigItRemovedIsNotRemovedAgain()
		{
			Harness.Boot();
			var s = Reboot(() => { Data.levelId = 6; Data.signData.signId = 1; });
			// Setting tokens to exactly Define.GOLD_PIG_PREFIX1 makes the fly-gift button offer
			// the gold pig. Taking it through the ad puts a pig on the board before the boss is
			// challenged.
			PlayerInfoMgr.AddTokens(Define.GOLD_PIG_PREFIX1 - PlayerInfoMgr.playerTokens);
			s.Do("click GamingPanel/m_BtnFlyGift");
			s.Do("click FlyGiftPanel/m_BtnAd");
			s.Do("wait 1");
			s.Do("click SignPanel/m_BtnChallenge");
			GameObject boss = Host.Find("p_Boss_1");
			// Boss 1 has 120 hp.
			Kill(s, "p_Boss_1", 12);
			// The killed boss must not move: its x is sampled and compared again after five more
			// seconds.
			float x = boss.transform.position.x;
			s.Do("wait 5");
			Assert.Equal(x, boss.transform.position.x);
			s.Do("click UIRoot/CollectPanel/m_BtnCollect");
			s.Do("click GamingPanel/m_BtnSign");
			s.Do("click SignPanel/m_BtnChallenge");
			// Each active child named DieBomb under the effect root is one burst. They are counted
			// after the second challenge.
			Transform effects = EffectControl.S.transform;
			int bombs = 0;
			for (int i = 0; i < effects.childCount; i++)
			{
				bombs += effects.GetChild(i).name == "DieBomb" && effects.GetChild(i).gameObject.activeSelf ? 1 : 0;
			}
			// Only the level's teddy bursts.
			Assert.Equal(1, bombs);
		}

		[Fact]
		public void TheFirstStartDateStillReadsAfterTheDeviceLanguageChanges()
		{
			// Booting under German and rebooting under Japanese checks that a first-start date
			// written in one culture still parses in another. A pass-day count of 0 means it still
			// reads as today.
			CultureInfo culture = CultureInfo.CurrentCulture;
			try
			{
				CultureInfo.CurrentCulture = new CultureInfo("de-DE");
				Harness.Boot();
				CultureInfo.CurrentCulture = new CultureInfo("ja-JP");
				Reboot(() => { });
				Assert.Equal(0, Data.GetPassDay());
			}
			finally
			{
				// Restored in finally because CurrentCulture is shared with every later test.
				CultureInfo.CurrentCulture = culture;
			}
		}

		[Fact]
		public void TokensAreToppedUpTo200WhenTheRecoverTimeIsOver()
		{
			var s = Harness.Boot();
			s.Do("wait 1");
			// The recovery countdown label is parsed as a TimeSpan; two seconds of waiting must
			// lower it by exactly two seconds.
			string shown = Harness.Text("GamingPanel/m_TxtRecoverTime");
			s.Do("wait 2");
			Assert.Equal(TimeSpan.Parse(shown) - TimeSpan.FromSeconds(2), TimeSpan.Parse(Harness.Text("GamingPanel/m_TxtRecoverTime")));
			Assert.Equal(170, PlayerInfoMgr.playerTokens);
			// Backdating recoverTime by a full RECOVER_TIME makes the next tick treat the wait as
			// over. Tokens go from 170 to 200. At 300 (after adding 100) a second expiry changes
			// nothing, so the top-up only fills to 200.
			Data.recoverTime = (Now - Define.RECOVER_TIME * 1000L).ToString();
			s.Do("wait 1");
			Assert.Equal(200, PlayerInfoMgr.playerTokens);
			PlayerInfoMgr.AddTokens(100);
			Data.recoverTime = (Now - Define.RECOVER_TIME * 1000L).ToString();
			s.Do("wait 1");
			Assert.Equal(300, PlayerInfoMgr.playerTokens);
		}

		[Fact]
		public void LosingFocusSavesAndTheNextStartLoadsItWithTheAwayTime()
		{
			string file = Path.Combine(Harness.DataDir, "GameData.json");
			var s = Harness.Boot();
			string stamp = Data.lastPlayTimeString;
			s.Do("wait 60");
			// A minute of play must move lastPlayTimeString forward by at least 60000 ms and write
			// it into GameData.json.
			Assert.True(long.Parse(Data.lastPlayTimeString) >= long.Parse(stamp) + 60000);
			Assert.Contains(Data.lastPlayTimeString, File.ReadAllText(file));
			s.Do("click GamingPanel/m_BtnShoot");
			PlayerInfoMgr.AddCrystal(50);
			Data.AddPropCount(1, 2);
			Data.GetSkillTimerByType(0).AddCount(1);
			Data.passLevel();
			// The last play time is set 630000 ms (10.5 minutes) back. The boot's log line is
			// expected to read 10, the whole minutes away.
			Data.lastPlayTimeString = (DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - 630000).ToString();
			// The file is deleted before Quit, so its presence afterwards shows that quitting
			// writes the save.
			File.Delete(file);
			s.Quit();
			Assert.True(File.Exists(file));
			// Console output is captured so the boot's log line can be searched; it is restored in
			// finally.
			StringWriter log = new StringWriter();
			TextWriter output = Console.Out;
			Console.SetOut(log);
			// A fixed time zone is forced and the cached zone data cleared, so the away time is
			// computed outside the machine's own zone. Both are undone in finally.
			Environment.SetEnvironmentVariable("TZ", "Asia/Shanghai");
			TimeZoneInfo.ClearCachedData();
			try
			{
				s = Harness.Boot(false);
			}
			finally
			{
				Console.SetOut(output);
				Environment.SetEnvironmentVariable("TZ", null);
				TimeZoneInfo.ClearCachedData();
			}
			Assert.Contains("from last time played: 10" + Environment.NewLine, log.ToString());
			// 170 saved, less the 30 coins the level loads (the ammo is not saved).
			Assert.Equal(140, PlayerInfoMgr.playerTokens);
			Assert.Equal(50, PlayerInfoMgr.playerCrystal);
			// The passLevel before quitting reads back as level 1. The prop count, the skill timer
			// count and the single coin on the board are also restored from the save.
			Assert.Equal(1, Data.levelId);
			Assert.Equal(2, Data.GetPropCount(1));
			Assert.Equal(3, Data.GetSkillTimerByType(0).Data.count);
			Assert.Single(Data.LstCoinData);
		}

		[Fact]
		public void RatePanelOpensFromLevel11UntilRated()
		{
			Harness.Boot();
			// At level 10, killing the teddy with 20 hits moves to level 11, which opens the rate
			// panel.
			var s = Reboot(() => Data.levelId = 10);
			s.Do("click SignPanel/m_BtnClose");
			s.Do("wait 1");
			// The teddy of level 10 has 200 hp.
			Kill(s, "Player", 20);
			Assert.Equal(11, Data.levelId);
			s.Do("click RatePanel/m_BtnClose");
			s.Do("wait 1");
			Assert.Null(Host.Find("UIRoot/RatePanel"));
			// Closing leaves HasRate at 0, so the next pass opens the panel again. Rating sets it
			// to 1, and a later pass no longer opens it.
			Assert.Equal(0, PlayerPrefs.GetInt("HasRate"));
			Data.passLevel();
			s.Do("click RatePanel/m_BtnRate");
			s.Do("wait 1");
			Assert.Equal(1, PlayerPrefs.GetInt("HasRate"));
			Data.passLevel();
			Assert.Null(Host.Find("UIRoot/RatePanel"));
		}
	}
}
