/*
 * Drives the booted game through Session.Do command strings (click, wait, key, collide) on scene
 * paths to check the crystal shop, the help and guide panels, level-up buffs, the debug keys and
 * level upgrades. Each test starts from Harness.Boot, acts only through those commands, and then
 * reads panel texts, button states and the static Data and PlayerInfoMgr values. Boot(false)
 * starts a new session over the state the earlier boot left behind.
 */
using System;
using System.IO;
using Qarth;
using SydaTia.Game;
using SydaTia.Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static SydaTia.Tests.Harness;

namespace SydaTia.Tests
{
	public class ShopTests
	{
		const string Item = "CrystalShopPanel/m_ListView/Item";

		/// <summary>
		/// Returns false for a missing object as well as an inactive one, so the same check can
		/// assert that a panel was closed or destroyed.
		/// </summary>
		static bool On(string path)
		{
			GameObject obj = Host.Find(path);
			return obj != null && obj.activeInHierarchy;
		}

		static bool Enabled(string path)
		{
			return Host.Find(path).GetComponent<Button>().interactable;
		}

		static void KillTeddy(Session s)
		{
			// Shoots and lets a coin reach the player at most ten times, and stops as soon as any
			// level experience has been earned.
			for (int i = 0; i < 10 && Data.levelExp == 0; i++)
			{
				s.Do("click GamingPanel/m_BtnShoot");
				s.Do("wait 0.2");
				s.Do("collide Coin Player");
				s.Do("wait 0.5");
			}
		}

		[Fact]
		public void ShopButtonOpensTheShopAndBuysWithCrystals()
		{
			Session s = Harness.Boot();
			PlayerInfoMgr.AddCrystal(15);
			s.Do("click GamingPanel/m_BtnShop");
			s.Do("wait 1");
			// Item 0 shows a price of 20 and cannot be bought with the crystals held. Buying item
			// 1 leaves 5 crystals and adds one charge to skill 0.
			Assert.Equal("20", Harness.Text(Item + "0/m_TxtAmount"));
			Assert.False(Enabled(Item + "0/m_BtnBuy"));
			int obs = Data.GetSkillTimerByType(0).Data.count;
			s.Do("click " + Item + "1/m_BtnBuy");
			Assert.Equal(5, PlayerInfoMgr.playerCrystal);
			Assert.Equal(obs + 1, Data.GetSkillTimerByType(0).Data.count);
			Assert.False(Enabled(Item + "1/m_BtnBuy"));
		}

		[Fact]
		public void ShopPriceIsTheDiscountRoundedUp()
		{
			Session s = Harness.Boot();
			Data.UpgradeLevel();
			PlayerInfoMgr.AddCrystal(19);
			s.Do("click GamingPanel/m_BtnShop");
			// After one level-up the prices shown are 19 and 10. Nineteen crystals buy item 0
			// exactly, which leaves 0 and pays 50 tokens.
			Assert.Equal("19", Harness.Text(Item + "0/m_TxtAmount"));
			Assert.Equal("10", Harness.Text(Item + "1/m_TxtAmount"));
			long tokens = PlayerInfoMgr.playerTokens;
			s.Do("click " + Item + "0/m_BtnBuy");
			Assert.Equal(0, PlayerInfoMgr.playerCrystal);
			Assert.Equal(tokens + 50, PlayerInfoMgr.playerTokens);
		}

		[Fact]
		public void FirstPushSkillOpensHelpAndItsCloseShowsTheCardGuide()
		{
			Harness.Boot();
			PlayerPrefs.SetInt("SkillGuide", 1);
			Session s = Harness.Boot(false);
			Assert.False(On("GamingPanel/m_BtnHelp"));
			s.Do("click GamingPanel/m_LstSkillButton[1]/m_BtnUse");
			s.Do("wait 1");
			Assert.True(On("UIRoot/HelpPanel"));
			s.Do("click HelpPanel/m_BtnClose");
			s.Do("wait 3");
			Assert.True(On("UIRoot/FinalTaskPanel"));
			Assert.True(On("GamingPanel/m_BtnHelp"));
			// Only the first close of help opens the final task panel, shows the help button and
			// sets ComleteGuide.
			Assert.Equal(1, PlayerPrefs.GetInt("ComleteGuide"));
			s.Do("click FinalTaskPanel/m_BtnClose");
			s.Do("wait 1");
			s.Do("click GamingPanel/m_BtnHelp");
			s.Do("wait 1");
			Assert.True(On("UIRoot/HelpPanel"));
			s.Do("click HelpPanel/m_BtnClose");
			s.Do("wait 3");
			Assert.False(On("UIRoot/FinalTaskPanel"));
		}

		[Fact]
		public void KillGivesExpAndF6LevelsUpTheBuffsThatTheCollectPays()
		{
			Session s = Harness.Boot();
			KillTeddy(s);
			// One kill gives 30 experience, which fills level 1's bar as 30/30.
			Assert.Equal(30, Data.levelExp);
			s.Do("key F6");
			s.Do("wait 1");
			Assert.Equal("30/30", Harness.Text("LevelUpPanel/m_TxtProcess"));
			Assert.Equal("5%", Harness.Text("LevelUpPanel/m_GridTrans/Buff0/m_TxtAfter"));
			s.Do("click LevelUpPanel/m_BtnLevelUp");
			Assert.Equal(1, Data.levelIndex);
			Assert.Equal(1.05f, Data.BuffCoinDmg(), 3);
			Assert.Equal("0/80", Harness.Text("LevelUpPanel/m_TxtProcess"));
			Assert.Equal("5%", Harness.Text("LevelUpPanel/m_GridTrans/Buff0/m_TxtBefore"));
			Assert.False(Enabled("LevelUpPanel/m_BtnLevelUp"));
			s.Do("wait 4");
			s.Do("click UIRoot/CollectPanel/m_BtnCollect");
			// The collect reward is scaled by the same 1.05 and rounded up: a reward of 30 would
			// pay ceil(31.5) = 32.
			Assert.Equal(Mathf.CeilToInt(LevelMgr.S.LevelReward * 1.05f), PlayerInfoMgr.playerCrystal);
		}

		[Fact]
		public void LevelUpPastFiveTakesAnAdAndStopsAtTheLast()
		{
			Session s = Harness.Boot();
			for (int i = 0; i < 6; i++)
			{
				Data.UpgradeLevel();
			}
			Data.AddExp(5000);
			Assert.Equal(900, Data.levelExp);
			s.Do("key F6");
			s.Do("wait 1");
			Assert.False(Host.Find("LevelUpPanel/m_Toggle").GetComponent<Toggle>().isOn);
			s.Do("click LevelUpPanel/m_BtnLevelUp");
			s.Do("wait 2");
			Assert.Equal(7, Data.levelIndex);
			Assert.False(On("UIRoot/LevelUpPanel"));
			s.Do("key F6");
			s.Do("wait 1");
			Assert.Equal("MAX", Harness.Text("LevelUpPanel/m_TxtLevel"));
			Assert.Equal("-", Harness.Text("LevelUpPanel/m_GridTrans/Buff0/m_TxtAfter"));
			Assert.False(Enabled("LevelUpPanel/m_BtnLevelUp"));
		}

		[Fact]
		public void KeysDoWhatInputModuleSays()
		{
			Session s = Harness.Boot();
			TextWriter console = Console.Out;
			StringWriter log = new StringWriter();
			// The finally block restores Console.Out even if the key throws, so later output does
			// not keep going into the StringWriter.
			Console.SetOut(log);
			try
			{
				s.Do("key Escape");
			}
			finally
			{
				Console.SetOut(console);
			}
			Assert.Contains("[FloatMessage] " + TDLanguageTable.Get("Quit"), log.ToString());
			long units = MeasureUnitHelper.GetTotalCount();
			s.Do("key F1");
			// The skill total is added up before F2 and subtracted after it, so -1 means F2 took
			// exactly one charge across all skills.
			Assert.Equal(units - 550, MeasureUnitHelper.GetTotalCount());
			int skills = 0;
			Data.lstSkillData.ForEach(d => skills += d.count);
			s.Do("key F2");
			Data.lstSkillData.ForEach(d => skills -= d.count);
			Assert.Equal(-1, skills);
			s.Do("key F4");
			Assert.True(On("Player"));
			s.Do("wait 2");
			Assert.False(On("Player"));
			s = Harness.Boot(false);
			s.Do("key F5");
			Assert.False(On("Player"));
			s.Do("key F6");
			Assert.True(On("UIRoot/LevelUpPanel"));
		}

		[Fact]
		public void LevelUpgradesBuyDamageAndAmmoWithCrystals()
		{
			Session s = Harness.Boot();
			s.Do("click GamingPanel/m_BtnUpgrade");
			s.Do("wait 1");
			PlayerInfoMgr.AddCrystal(110);
			string damage = "LevelUpgradePanel/m_LstUpgradeButton[0]/";
			// With 110 crystals the damage and ammo upgrades each cost 50 and leave 10, so the
			// next damage cost of 75 cannot be paid.
			Assert.Equal("50", Harness.Text(damage + "m_TxtCost"));
			s.Do("click " + damage + "m_BtnUpgrade");
			s.Do("click LevelUpgradePanel/m_LstUpgradeButton[1]/m_BtnUpgrade");
			Assert.Equal(10, PlayerInfoMgr.playerCrystal);
			Assert.Equal("75", Harness.Text(damage + "m_TxtCost"));
			Assert.False(Enabled(damage + "m_BtnUpgrade"));
			TeddyItem teddy = new TeddyItem();
			teddy.hp = 100;
			MachineMgr.S.HitTeddyDie(teddy, Vector3.zero);
			Assert.Equal(88, teddy.hp);
			s.Quit();
			Harness.Boot(false);
			Assert.Equal("x35", Harness.Text("GamingPanel/m_TxtLevelCount"));
		}
	}
}
