/*
 * Checks game start: a guide line step shown and ended by its word, the panels and level 0 that
 * boot opens, and loading an older save that has missing lists and an unknown upgrade entry.
 */
using Qarth;
using SydaTia.Game;
using UnityEngine;
using Xunit;

namespace SydaTia.Tests
{
	public class StartTests
	{
		/// <summary>
		/// Exposes the protected OnStart so the test can start the step without a command runner.
		/// </summary>
		class GuideLine : ShowGuideLineCommand
		{
			public void Begin()
			{
				OnStart();
			}
		}

		[Fact]
		public void AGuideLineStepShowsItsWordAndEndsOnIt()
		{
			Harness.Boot();
			var shown = new System.Collections.Generic.List<object[]>();
			EventSystem.S.Register(EventID.ShowGuideLine, (key, para) => shown.Add(para));
			GuideLine step = new GuideLine();
			step.SetParam(new object[] { "true", "Shoot" });
			step.Begin();
			EventSystem.S.Send(EventID.AddWord, "Shoot");
			// The first event carries the word to show. The second event, sent once that word is
			// added, starts with false.
			Assert.Equal("Shoot", shown[0][1]);
			Assert.Equal(false, shown[1][0]);
		}

		[Fact]
		public void BootOpensThePanelsAndLoadsLevelZero()
		{
			Harness.Boot();
			Assert.True(Host.Find("UIRoot/GamingPanel").activeInHierarchy);
			Assert.True(Host.Find("UIRoot/WorldUIPanel").activeInHierarchy);
			Assert.Equal(LevelState.Loaded, LevelMgr.S.LevelState);
			Assert.True(Host.Find("Player").activeInHierarchy);
			int ammo = DataClassHandler<GameData>.data.GetLevelHandlerByKey("LevelFlip").EffectValue;
			Assert.Equal(ammo, LevelMgr.S.BullectAmount);
			// The coin text shows 200 minus the ammo that the level's LevelFlip handler gives.
			Assert.Equal((200 - ammo).ToString(), Harness.Text("GamingPanel/m_TxtCoin"));
			Assert.Equal("x" + ammo, Harness.Text("GamingPanel/m_TxtLevelCount"));
		}

		[Fact]
		public void AnOlderSaveWithoutSkillOrTaskListsAndWithARemovedUpgradeLoads()
		{
			Harness.Boot();
			GameData data = DataClassHandler<GameData>.data;
			data.lstSkillData = null;
			data.taskData.targetTeddyIds = null;
			data.taskData.currentTeddyIds = null;
			data.levelUpgrades.Insert(0, new UpgradeInfo { m_ItemID = 999 });
			DataClassHandler<GameData>.Save();
			var s = Harness.Boot(false);
			Assert.Equal(LevelState.Loaded, LevelMgr.S.LevelState);
			Assert.Equal(2, DataClassHandler<GameData>.data.GetSkillTimerByType(0).Data.count);
			s.Do("click GamingPanel/m_BtnUpgrade");
			s.Do("wait 1");
			// The damage upgrade still costs 50, so the extra upgrade entry at the front does not
			// shift the list the panel shows.
			Assert.Equal("50", Harness.Text("LevelUpgradePanel/m_LstUpgradeButton[0]/m_TxtCost"));
		}
	}
}
