/*
 * Checks the three skill buttons on a profile restarted at level 4: the obstacle's slide and
 * cooldown, the push plate's single reach with its first-time help, the coin drop and its ad after
 * the last charge, and the handlers that add charges. Each test begins from AtLevel4, presses a
 * button through the session, and reads button texts, object positions and active states.
 */
using System.Linq;
using Qarth;
using SydaTia.Game;
using SydaTia.Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace SydaTia.Tests
{
	public class SkillTests
	{
		const string Btn = "GamingPanel/m_LstSkillButton[";

		/// <summary>
		/// A new profile that has reached level 4, started again: the level load shows the skill buttons.
		/// </summary>
		static Session AtLevel4()
		{
			// The first boot's quit comes before the save, so the raised level id is what the
			// second boot loads.
			Harness.Boot().Do("quit");
			DataClassHandler<GameData>.data.levelId = 4;
			DataClassHandler<GameData>.Save();
			Session session = Harness.Boot(false);
			session.Do("wait 2");
			return session;
		}

		static int Coins()
		{
			// Counts only active coins under the root entity, so a difference between two counts
			// is the number of coins a skill spawned.
			return GameplayMgr.S.trsRootEntity.GetComponentsInChildren<BullectCoin>().Count(c => c.gameObject.activeInHierarchy);
		}

		[Fact]
		public void ObstacleSlidesInTakesAChargeAndCoolsDown()
		{
			Session session = AtLevel4();
			BoxCollider obs = Host.Find("MachineMgr/m_TransObs1").GetComponent<BoxCollider>();
			session.Do("click " + Btn + "0]/m_BtnUse");
			session.Do("wait 2");
			Assert.Equal("1", Harness.Text(Btn + "0]/m_TxtCount"));
			Assert.True(obs.enabled);
			// While the skill runs, the obstacle's collider is on at x -33.7 and the button waits
			// out the countdown. Twelve seconds later the obstacle is back at -45 and the button
			// is usable again.
			Assert.Equal(-33.7f, obs.transform.position.x, 1);
			Assert.False(Host.Find(Btn + "0]/m_BtnUse").GetComponent<Button>().interactable);
			Assert.True(Host.Find(Btn + "0]/m_TxtCutDownTime").activeInHierarchy);
			session.Do("wait 12");
			Assert.False(obs.enabled);
			Assert.Equal(-45f, obs.transform.position.x, 1);
			Assert.True(Host.Find(Btn + "0]/m_BtnUse").GetComponent<Button>().interactable);
			Assert.False(Host.Find(Btn + "0]/m_TxtCutDownTime").activeInHierarchy);
		}

		[Fact]
		public void PushReachesSixOnceAndOpensHelpTheFirstTime()
		{
			Session session = AtLevel4();
			Transform drive = Host.Find("MachineMgr/m_TransDrive").transform;
			// No physics engine moves the plate: the next stroke leaves the rear stop, then reaches its front stop.
			session.Do("click " + Btn + "1]/m_BtnUse");
			session.Do("move MachineMgr/m_TransDrive 0 0 -20");
			session.Do("move MachineMgr/m_TransDrive 0 0 10");
			Assert.Equal(6f, drive.position.z);
			Assert.Equal("1", Harness.Text(Btn + "1]/m_TxtCount"));
			Assert.True(Host.Find("UIRoot/HelpPanel").activeInHierarchy);
			session.Do("click HelpPanel/m_BtnClose");
			session.Do("wait 1");
			// After help is closed the same two moves stop at -10 instead of 6, so the plate
			// reaches its front stop only once.
			Assert.Null(Host.Find("UIRoot/HelpPanel"));
			session.Do("move MachineMgr/m_TransDrive 0 0 -40");
			session.Do("move MachineMgr/m_TransDrive 0 0 10");
			Assert.Equal(-10f, drive.position.z);
			session.Do("wait 10");
			session.Do("click " + Btn + "1]/m_BtnUse");
			session.Do("wait 1");
			Assert.Null(Host.Find("UIRoot/HelpPanel"));
			Assert.Equal("0", Harness.Text(Btn + "1]/m_TxtCount"));
		}

		[Fact]
		public void CoinDropSpawnsThreeCoinsAndAfterTheLastChargeAnAd()
		{
			Session session = AtLevel4();
			int coins = Coins();
			session.Do("click " + Btn + "2]/m_BtnUse");
			session.Do("wait 0.1");
			Assert.Equal(coins + 3, Coins());
			session.Do("wait 11");
			session.Do("click " + Btn + "2]/m_BtnUse");
			session.Do("wait 11");
			// After the second use, the ad image replaces the count; a use in that state still
			// drops three coins.
			Assert.True(Host.Find(Btn + "2]/m_ImgAd").activeInHierarchy);
			Assert.False(Host.Find(Btn + "2]/m_ImgCount").activeInHierarchy);
			coins = Coins();
			session.Do("click " + Btn + "2]/m_BtnUse");
			session.Do("wait 0.1");
			Assert.Equal(coins + 3, Coins());
			Assert.Equal("0", Harness.Text(Btn + "2]/m_TxtCount"));
		}

		[Fact]
		public void ShopAndSlotHandlersRaiseTheShownCount()
		{
			AtLevel4();
			string[] handlers = { "AddObsHandler", "AddPushHandler", "AddDropHandler" };
			for (int i = 0; i < 3; i++)
			{
				HandlerMgr.S.GetHandlerByName("SydaTia.Game." + handlers[i]).Handler(1);
				// One charge from each handler makes that button's count show 3.
				Assert.Equal("3", Harness.Text(Btn + i + "]/m_TxtCount"));
			}
		}
	}
}
