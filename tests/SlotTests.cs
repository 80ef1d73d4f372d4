/*
 * Checks the slot wheel: rolls started by shooting, the payout of each row kind, which rows can be
 * drawn, and the coin upgrade panel that some rolls open. Wheel replaces the wheel table with rows
 * parsed from tab-separated text. Each roll is finished by feeding RollSlotMgr.SetResult once per
 * reel. Held reads whichever count a row's reward adds to, so it can be compared before and after
 * a payout.
 */
using System.Linq;
using System.Text;
using Qarth;
using SydaTia.Game;
using UnityEngine;
using Xunit;
using static SydaTia.Tests.Harness;

namespace SydaTia.Tests
{
	public class SlotTests
	{
		/// <summary>What a row's reward adds to: coins of its kind on the board, or its skill's charges.</summary>
		static int Held(TDSlotWheel row)
		{
			// Shop types from AddObsSkill on map in order to skill timers 0, 1, 2. AddCoin maps to
			// the plain coin kind, and each other type maps to the coin kind one below it.
			ShopType t = row.type.GetStringEnum<ShopType>();
			if (t >= ShopType.AddObsSkill)
			{
				return Data.GetSkillTimerByType(t - ShopType.AddObsSkill).Data.count;
			}
			CoinType c = t == ShopType.AddCoin ? CoinType.Coin : (CoinType)(t - 1);
			return Data.LstCoinData.Count(d => d.type == (int)c);
		}

		static void Wheel(string rows)
		{
			TDSlotWheelTable.Parse(Encoding.UTF8.GetBytes("Id\tType\tNum\tWeight\tCon\tMachineIndex\tHandler\n" + rows));
		}

		/// <summary>Finishes rolls on a one-row wheel of that coin kind, as the three reels report back.</summary>
		static void Roll(string kind, int times)
		{
			// The single row has id 0 and shows 0 on all three reels, so every roll lands on it.
			Wheel("0\tAdd" + kind + "Coin\t1\t1\t\t0|0|0\tAdd" + kind + "Handler\n");
			for (int i = 0; i < 3 * times; i++)
			{
				RollSlotMgr.S.SetResult(0);
			}
		}

		[Fact]
		public void TwentyShotsRollTheWheelAndPayItsRow()
		{
			var s = Harness.Boot();
			for (int i = 0; i < 20; i++)
			{
				s.Do("click GamingPanel/m_BtnShoot");
				s.Do("wait 0.3");
			}
			int[] before = TDSlotWheelTable.dataList.Select(Held).ToArray();
			s.Do("wait 2");
			// The reel turns in 45-degree steps, so its angle divided by 45 and wrapped to 8 gives
			// the face: 135 degrees is face 3, and 360 wraps back to 0.
			int face = (int)System.Math.Round(Host.Find("RollSlotMgr/m_LstSlotControllers[0]/trans").transform.localEulerAngles.x / 45) % 8;
			int r = TDSlotWheelTable.dataList.FindIndex(d => d.LstWheelId[0] == face);
			TDSlotWheel row = TDSlotWheelTable.dataList[r];
			for (int i = 1; i < 3; i++)
			{
				Assert.Equal(45 * row.LstWheelId[i], Host.Find("RollSlotMgr/m_LstSlotControllers[" + i + "]/trans").transform.localEulerAngles.x, 1);
			}
			// Only the plain coin row is scaled by the slot coin buff, rounded up. Every other row
			// pays its num as is.
			int gain = row.type == "AddCoin" ? Mathf.CeilToInt(row.num * Data.BuffMoreCoinSlot()) : row.num;
			Assert.Equal(before[r] + gain, Held(row));
		}

		[Fact]
		public void CoinRowPaysTheLevelsExtraCoinBuffWithoutTheSuit()
		{
			Harness.Boot();
			Data.UpgradeLevel();
			int coins = Data.LstCoinData.Count;
			Wheel("0\tAddCoin\t20\t1\t\t0|0|0\tSydaTia.Game.AddCoinHandler\n");
			for (int i = 0; i < 3; i++)
			{
				RollSlotMgr.S.SetResult(0);
			}
			// Level 1 adds 5 % coins: 20 become 21.
			Assert.Equal(coins + 21, Data.LstCoinData.Count);
		}

		[Fact]
		public void WheelReachesEveryRowButSkillsAtTheirCap()
		{
			Harness.Boot();
			var hits = Enumerable.Range(0, 300).Select(i => TDSlotWheelTable.GetSlotResult()).Distinct().OrderBy(i => i);
			Assert.Equal(TDSlotWheelTable.dataList.Select(d => d.id), hits);
			Assert.All(TDSlotWheelTable.dataList, d => Assert.NotNull(GameExtensions.CreateHandler<IBaseHandler>(d.handler)));
			for (int t = 0; t < 3; t++)
			{
				Data.GetSkillTimerByType(t).AddCount(5);
			}
			// Once every skill holds 5 more charges, 300 draws give only results below 5.
			Assert.All(Enumerable.Range(0, 300), i => Assert.True(TDSlotWheelTable.GetSlotResult() < 5));
		}

		[Fact]
		public void UpgradePanelOpensAfterItsIntervalOnACoinTierAndCloseRaisesIt()
		{
			var s = Harness.Boot();
			Data.upgradeCoinIndex = 0;
			// Gold is no tier to upgrade: past the interval of 5 the count runs on to the next tier result.
			Roll("Gold", 5);
			RollSlotMgr.S.AddRollChance();
			RollSlotMgr.S.AddRollChance();
			// The running roll ends on gold (row 0), the queued one on bronze (row 1).
			Wheel("0\tAddGoldCoin\t1\t0\t\t4|4|4\tAddGoldHandler\n1\tAddBronzeCoin\t1\t1\t\t1|1|1\tAddBronzeHandler\n");
			s.Do("wait 2.1");
			Assert.Null(UIMgr.S.FindPanel(UIID.UpgradeCoinPanel));
			s.Do("wait 2.1");
			Assert.True(Host.Find("UIRoot/UpgradeCoinPanel").activeInHierarchy);
			s.Do("click UpgradeCoinPanel/m_BtnClose");
			s.Do("wait 1");
			Assert.Null(UIMgr.S.FindPanel(UIID.UpgradeCoinPanel));
			UIMgr.S.OpenTopPanel(UIID.UpgradeCoinPanel);
			s.Do("click UpgradeCoinPanel/m_BtnBuy");
			// Buying after the panel is closed leaves the upgrade index at 2.
			Assert.Equal(2, Data.upgradeCoinIndex);
		}

		[Fact]
		public void UpgradePanelAdUpgradesTheLastSpecialCoin()
		{
			var s = Harness.Boot();
			Roll("Silver", 1);
			BullectCoin coin = MachineMgr.S.LastSpeCoin;
			UIMgr.S.OpenTopPanel(UIID.UpgradeCoinPanel);
			s.Do("click UpgradeCoinPanel/m_BtnAd");
			s.Do("wait 1");
			Assert.Equal(0, Data.upgradeCoinIndex);
			Assert.Equal((int)CoinType.GoldCoin, coin.CoinData.type);
			Assert.Equal(1, Data.GetCapCoinCount((int)CoinType.GoldCoin));
			// The ad turns the last special coin into a gold coin, changes its material and counts
			// it, but leaves upgradeCoinIndex at 0 and closes the panel.
			Assert.Equal("MGoldCoin", coin.GetComponent<Renderer>().material.name);
			Assert.Null(UIMgr.S.FindPanel(UIID.UpgradeCoinPanel));
		}
	}
}
