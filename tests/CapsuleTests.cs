/*
 * Exercises capsule draws, the prop upgrade offer, suit selling and the final-task panel. Each
 * test boots a session, seeds props or capsule coins in GameData, and clicks through the panels by
 * path. Props sums every prop count, so a draw shows as a rise of one and a sale as a drop.
 * BootWithCoins adds capsule coins at index 0 and waits a second so the capsule panel is open for
 * the clicks that follow.
 */
using System.Linq;
using Qarth;
using SydaTia.Game;
using SydaTia.Player;
using UnityEngine;
using Xunit;
using static SydaTia.Tests.Harness;

namespace SydaTia.Tests
{
	public class CapsuleTests
	{
		/// <summary>
		/// The sum of all prop counts; it is the number of props held.
		/// </summary>
		static int Props => Data.lstProp.Sum(p => p.count);

		/// <summary>A boot where the first capsule coins (as a boss pays them) open the capsule panel.</summary>
		static Session BootWithCoins(int coins)
		{
			Session session = Harness.Boot();
			Data.AddCapCoinCount(0, coins);
			session.Do("wait 1");
			return session;
		}

		[Fact]
		public void FirstCoinOpensThePanelAndATapDrawsAProp()
		{
			Session session = BootWithCoins(2);
			// The first capsule coins set the GetGa pref, show the item button and list 2 coins in
			// slot 0. Each tap then spends one coin and draws one prop.
			Assert.Equal(1, PlayerPrefs.GetInt("GetGa"));
			Assert.True(Host.Find("GamingPanel/m_BtnItem").activeInHierarchy);
			Assert.Equal("2", Harness.Text("CapsulePanel/m_LstTxtCount[0]"));
			session.Do("click CapsulePanel/m_LstBtnCapsule[0]");
			Assert.Equal("1", Harness.Text("CapsulePanel/m_LstTxtCount[0]"));
			Assert.Equal(1, Props);
			session.Do("click CapsulePanel/m_BtnClose");
			session.Do("wait 1");
			Assert.Null(Host.Find("UIRoot/CapsulePanel"));
			session.Do("click GamingPanel/m_BtnCapsule");
			Assert.Equal("1", Harness.Text("CapsulePanel/m_LstTxtCount[0]"));
			// No coin left: the draw gives nothing.
			session.Do("click CapsulePanel/m_LstBtnCapsule[1]");
			Assert.Equal(1, Props);
		}

		[Fact]
		public void SeventhDrawOffersTheUpgradeAndTheAdUpgrades()
		{
			// With 12 coins, six draws open no offer; the seventh opens UpgradePropPanel for
			// CapsuleMgr.S.UpgradePropId.
			Session session = BootWithCoins(12);
			for (int i = 0; i < 6; i++)
			{
				session.Do("click CapsulePanel/m_LstBtnCapsule[0]");
			}
			Assert.Null(Host.Find("UIRoot/UpgradePropPanel"));
			session.Do("click CapsulePanel/m_LstBtnCapsule[0]");
			int prop = CapsuleMgr.S.UpgradePropId;
			// Taking the ad spends one of that prop and gives one of the next id. It also resets
			// upgradePropIndex to 0 and counts one ad task.
			int before = Data.GetPropCount(prop);
			session.Do("click UpgradePropPanel/m_BtnAd");
			session.Do("wait 1");
			Assert.Null(Host.Find("UIRoot/UpgradePropPanel"));
			Assert.Equal(before - 1, Data.GetPropCount(prop));
			Assert.Equal(1, Data.GetPropCount(prop + 1));
			Assert.Equal(0, Data.upgradePropIndex);
			Assert.Equal(1, Data.adTask);
			// The interval is now 3: the fourth draw offers again; closing raises the interval.
			for (int i = 0; i < 4; i++)
			{
				session.Do("click CapsulePanel/m_LstBtnCapsule[0]");
			}
			session.Do("click UpgradePropPanel/m_BtnClose");
			session.Do("wait 1");
			// Closing the offer raises upgradePropIndex to 1. Props total 11: 7 + 4 draws, and the
			// upgrade's minus one and plus one cancel out.
			Assert.Equal(1, Data.upgradePropIndex);
			Assert.Equal(11, Props);
		}

		[Fact]
		public void RarePropSuitRaisesTheRareWeights()
		{
			Harness.Boot();
			// Three each of props 28 to 31 build the suit at the level the assertion's comment
			// relies on.
			for (int i = 28; i < 32; i++)
			{
				Data.AddPropCount(i, 3);
			}
			// 4000 coins cover the 4000 draws below, one coin each.
			Data.AddCapCoinCount(0, 4000);
			int rare = 0;
			for (int i = 0; i < 4000; i++)
			{
				// A drawn id of 16 or more counts as rare.
				rare += CapsuleMgr.S.CapsuleLottery(0) >= 16 ? 1 : 0;
			}
			// Weights 100 x4 and 50 x4; the suit at level 3 lifts 50 to 60: 240/640 of the draws, not 200/600.
			Assert.InRange(rare, 1420, 1600);
		}

		[Fact]
		public void ANewCapsuleIsPushedAlongItsOwnForward()
		{
			Harness.Boot();
			GameObject capsule = GameObjectPoolMgr.S.Allocate("CapsuleCoin");
			// The capsule is turned 90 degrees about y before Init. Its velocity must therefore be
			// 60 along its turned forward, checked to three decimals.
			capsule.transform.eulerAngles = new Vector3(0, 90, 0);
			capsule.GetComponent<CapsuleCoin>().Init();
			Vector3 velocity = capsule.transform.Find("m_RigBody").GetComponent<Rigidbody>().velocity;
			Assert.Equal(0f, (velocity - capsule.transform.forward * 60f).magnitude, 3);
		}

		[Fact]
		public void SellingACompleteSuitTakesItsPropsAndPays()
		{
			// One coin is given only to get past the first-coin panel. One each of props 0 to 3
			// completes suit 0 at Lv 1.
			Session session = BootWithCoins(1);
			for (int i = 0; i < 4; i++)
			{
				Data.AddPropCount(i, 1);
			}
			session.Do("click CapsulePanel/m_BtnClose");
			session.Do("wait 1");
			session.Do("click GamingPanel/m_BtnItem");
			Assert.Equal("Lv 1", Harness.Text("SuitPanel/m_ListView/Item0/m_SuitLv"));
			int tokens = Data.tokenCount;
			// Selling pays 100 tokens, empties those props and drops the suit to Lv 0. The sell
			// button then no longer counts as a button.
			session.Do("click SuitPanel/m_ListView/Item0/m_BtnSold");
			Assert.Equal(tokens + 100, Data.tokenCount);
			Assert.Equal(0, Props);
			Assert.Equal("Lv 0", Harness.Text("SuitPanel/m_ListView/Item0/m_SuitLv"));
			Assert.Contains("not a button", session.Execute("click SuitPanel/m_ListView/Item0/m_BtnSold"));
		}

		[Fact]
		public void FinalTaskPanelShowsTasksOpensSuitsAndCountsShares()
		{
			Session session = Harness.Boot();
			Data.AddPropCount(0, 1);
			Data.AddPropCount(1, 1);
			session.Do("click GamingPanel/m_BtnFTask");
			// print dumps each row's title and percent line, so the asserts match a title followed
			// by its indented percent.
			string shown = session.Execute("print FinalTaskPanel/m_ParentGrid");
			Assert.Contains("Collect props\n  m_TxtPercent: 6.25 %", shown);
			Assert.Contains("Watch ads\n  m_TxtPercent: 0.00 %", shown);
			// Sharing, then waiting three seconds, raises loginTask to 1.
			session.Do("click FinalTaskPanel/m_BtnShare");
			session.Do("wait 3");
			Assert.Equal(1, Data.loginTask);
			session.Do("click FinalTaskPanel/m_BtnItem");
			Assert.True(Host.Find("UIRoot/SuitPanel").activeInHierarchy);
		}

		[Fact]
		public void ClosedFinalTaskRowsNoLongerFollowTheTasks()
		{
			Session session = Harness.Boot();
			session.Do("click GamingPanel/m_BtnFTask");
			// The rows' percent Text components are taken while the panel is open, and then the
			// panel is closed. A later prop gain must leave them at 0.00 %, showing closed rows
			// stop updating.
			UnityEngine.UI.Text[] percents = Host.Find("FinalTaskPanel/m_ParentGrid").GetComponentsInChildren<ProcessPrefab>()
				.Select(row => row.transform.Find("m_TxtPercent").GetComponent<UnityEngine.UI.Text>()).ToArray();
			session.Do("click FinalTaskPanel/m_BtnClose");
			session.Do("wait 1");
			Data.AddPropCount(0, 1);
			// Row 1 counts the props.
			Assert.Equal("0.00 %", percents[1].text);
		}
	}
}
