using Qarth;
using SydaTia.Game;
using UnityEngine;
using Xunit;

namespace SydaTia.Tests
{
	public class StartTests
	{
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
			Assert.Equal((200 - ammo).ToString(), Harness.Text("GamingPanel/m_TxtCoin"));
			Assert.Equal("x" + ammo, Harness.Text("GamingPanel/m_TxtLevelCount"));
		}
	}
}
