/*
 * Holds the player's saved progress (tokens, cash, crystal fragments, capsule coins, props, suits,
 * skills, level, rank, tasks and daily analytics counters) plus runtime timers built from it. A
 * new profile is set up by InitWithEmptyData. OnDataLoadFinish fills fields missing from older
 * saves, reattaches the shared dirty recorder to nested data, builds the skill timer dictionary
 * and level upgrade helper, and starts the token refill timer, so GetSkillTimerByType and
 * GetLevelHandlerByKey work only after it has run. Most mutators mark the data dirty and many send
 * an EventSystem event. The Buff methods turn suit tiers from TDSuitInfoTable and level bonuses
 * from TDLevelTable into multipliers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
	public class GameData : IDataClass
	{
		/// <summary>
		/// AddCashCount floors it at 0 and sets any total above 10 to 9.9; a total of exactly 10 is
		/// kept.
		/// </summary>
		public double cashCount;

		public int tokenCount;

		public int guideCount;

		public int interCount;

		/// <summary>
		/// A long kept as decimal text; every read and write goes through long.Parse, and an empty
		/// value becomes "0" on load.
		/// </summary>
		public string crystalFragmentCount;

		public string lastPlayTimeString;

		/// <summary>
		/// The first start date in the "D" format of the invariant culture, set on load when empty
		/// and parsed back by GetPassDay.
		/// </summary>
		public string fistStartTimeString;

		public SignData signData;

		public List<CoinData> LstCoinData;

		public TeddyData teddyData;

		public GiftData giftData;

		public List<CapsuleCoinData> lstCapCoinData;

		public List<PropData> lstProp;

		public List<SuitData> lstSuit;

		public List<SkillData> lstSkillData;

		public TaskData taskData;

		public List<int> lstFinalTaskTeddy;

		/// <summary>
		/// Start of the current refill period as a GameExtensions timestamp; reset to now at each
		/// refill.
		/// </summary>
		public string recoverTime;

		public bool isNewItem;

		/// <summary>
		/// Index into Define.UPGRADE_COIN_INTERVAL, kept in range by AddCoinInterval;
		/// upgradePropIndex does the same for UPGRADE_PROP_INTERVAL.
		/// </summary>
		public int upgradeCoinIndex = 2;

		public int upgradePropIndex = 2;

		public int levelIndex;

		public int levelExp;

		public bool showFlyGift;

		public int loginTask;

		public int adTask;

		public int levelId;

		public List<UpgradeInfo> levelUpgrades;

		private UpgradeInfoHelper m_LevelUpgradeHelper;

		public int rank;

		/// <summary>
		/// Each daily_ counter pairs with an index field holding its next analytics threshold step;
		/// CheckAnalysisDaily resets all of them when a new pass day is reached, and the -1 start
		/// lets day 0 trigger it.
		/// </summary>
		public int daily_OpenFinaltask;

		public int daily_CoinUse;

		public int daily_ItemUpgrade;

		public int daily_CoinUpgrade;

		public int daily_Shoot;

		public int daily_TaskClaim;

		public int dataAnalysisPassDay = -1;

		public int indexOpenFinaltask = 1;

		public int indexCoinUse = 1;

		public int indexItemUpgrade = 1;

		public int indexCoinUpgrade = 1;

		public int indexShoot = 1;

		public int indexTaskClaim = 1;

		/// <summary>
		/// Either the full cooldown while a pig timer is pending, or 0; it never counts down in
		/// between.
		/// </summary>
		public int pigRewardTimer = Define.GOLD_PIG_COLD_DOWN_TIME;

		private int m_PigTimer = -1;

		private int m_IntTimeShootRecover = -1;

		/// <summary>
		/// One SkillTimer per skill type, filled in OnDataLoadFinish; Add there throws on a
		/// repeated type, because the dictionary is never cleared.
		/// </summary>
		private Dictionary<int, SkillTimer> m_DicSkillTimer = new Dictionary<int, SkillTimer>();

		/// <summary>
		/// Id returned by Post2Really for the refill tick, replaced each time CheckRecoverTime
		/// posts a new one.
		/// </summary>
		private int m_IntRecoverTimer = -1;

		public GameData()
		{
			this.SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
		}

		/// <summary>
		/// Leaves fistStartTimeString, the skill timer dictionary and the level upgrade helper
		/// unset; OnDataLoadFinish fills those.
		/// </summary>
		public override void InitWithEmptyData()
		{
			Qarth.Log.w("InitWithEmptyData");
			lastPlayTimeString = GameExtensions.GetTimeStamp();
			cashCount = 0.0;
			tokenCount = Define.DEFAULT_COIN;
			crystalFragmentCount = "0";
			guideCount = 0;
			interCount = 0;
			signData = new SignData();
			LstCoinData = new List<CoinData>();
			teddyData = new TeddyData();
			giftData = new GiftData();
			lstCapCoinData = new List<CapsuleCoinData>();
			lstProp = new List<PropData>();
			lstSuit = new List<SuitData>();
			lstSkillData = new List<SkillData>();
			lstFinalTaskTeddy = new List<int>();
			InitSkillData();
			taskData = new TaskData();
			taskData.InitWithEmptyData();
			levelUpgrades = new List<UpgradeInfo>();
		}

		/// <summary>
		/// Fills null fields from older saves and re-attaches the dirty recorder, which is not
		/// serialized. A save without lstSkillData gets the fresh-profile skill charges.
		/// </summary>
		public override void OnDataLoadFinish()
		{
			if (string.IsNullOrEmpty(lastPlayTimeString))
			{
				lastPlayTimeString = GameExtensions.GetTimeStamp();
			}
			if (string.IsNullOrEmpty(fistStartTimeString))
			{
				fistStartTimeString = DateTime.Now.ToString("D", CultureInfo.InvariantCulture);
			}
			if (signData == null)
			{
				signData = new SignData();
			}
			if (LstCoinData == null)
			{
				LstCoinData = new List<CoinData>();
			}
			for (int i = 0; i < LstCoinData.Count; i++)
			{
				LstCoinData[i].SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
			}
			if (teddyData == null)
			{
				teddyData = new TeddyData();
			}
			if (giftData == null)
			{
				giftData = new GiftData();
			}
			if (lstCapCoinData == null)
			{
				lstCapCoinData = new List<CapsuleCoinData>();
			}
			if (lstSuit == null)
			{
				lstSuit = new List<SuitData>();
			}
			if (lstProp == null)
			{
				lstProp = new List<PropData>();
			}
			if (taskData == null)
			{
				taskData = new TaskData();
				taskData.InitWithEmptyData();
			}
			if (lstFinalTaskTeddy == null)
			{
				lstFinalTaskTeddy = new List<int>();
			}
			if (levelUpgrades == null)
			{
				levelUpgrades = new List<UpgradeInfo>();
			}
			if (lstSkillData == null)
			{
				InitSkillData();
			}
			m_LevelUpgradeHelper = new UpgradeInfoHelper("Level", levelUpgrades);
			if (m_LevelUpgradeHelper.InitAsTable())
			{
				SetDataDirty();
			}
			if (string.IsNullOrEmpty(crystalFragmentCount))
			{
				crystalFragmentCount = "0";
			}
			// Runs after the null checks above so lstSkillData exists; each saved skill gets its
			// recorder and a SkillTimer keyed by its type.
			for (int i = 0; i < lstSkillData.Count; i++)
			{
				lstSkillData[i].SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
				SkillTimer value = new SkillTimer(lstSkillData[i]);
				m_DicSkillTimer.Add(lstSkillData[i].type, value);
			}
			signData.SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
			giftData.SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
			giftData.CheckRewardGift();
			taskData.SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
			taskData.InitData();
			// Keeps a saved interCount within 0..450; AddGuideCount raises it with no limit.
			interCount = Mathf.Clamp(interCount, 0, 450);
			// Must follow the fistStartTimeString fill above, because GetPassDay parses that
			// string.
			CheckAnalysisDaily();
			// A pending pig cooldown is not kept across loads, so GetPigCD returns 0 after
			// loading.
			pigRewardTimer = 0;
			// Posts the refill timer and runs one tick at once, which may grant a refill earned
			// while away.
			CheckRecoverTime();
		}

		public UpgradeHandler GetLevelHandlerByKey(string key)
		{
			return m_LevelUpgradeHelper.GetHandlerByKey(key);
		}

		public SkillTimer GetSkillTimerByType(int type)
		{
			// Throws KeyNotFoundException for a type with no saved skill, or before
			// OnDataLoadFinish has run.
			return m_DicSkillTimer[type];
		}

		/// <summary>
		/// Clears the old sign data's dirty flag, then builds fresh data; the skill timers and
		/// level helper made at load are left as they were.
		/// </summary>
		public void ResetData()
		{
			signData.ResetDataDirty();
			InitWithEmptyData();
		}

		public float GetCashs()
		{
			return (float)cashCount;
		}

		public int GetTokens()
		{
			return tokenCount;
		}

		public int GetCapCoinCount(int capCoinId)
		{
			if (lstCapCoinData.Count < 1)
			{
				return 0;
			}
			for (int i = 0; i < lstCapCoinData.Count; i++)
			{
				if (lstCapCoinData[i].capsuleCoinId == capCoinId)
				{
					return lstCapCoinData[i].count;
				}
			}
			return 0;
		}

		public int GetCapCoinTotalCount()
		{
			int total = 0;
			for (int i = 0; i < lstCapCoinData.Count; i++)
			{
				total += lstCapCoinData[i].count;
			}
			return total;
		}

		public int GetCapCoinUseTimes(int capCoinId)
		{
			if (lstCapCoinData.Count < 1)
			{
				return 0;
			}
			for (int i = 0; i < lstCapCoinData.Count; i++)
			{
				if (lstCapCoinData[i].capsuleCoinId == capCoinId)
				{
					// Sets a negative stored value to 0 in place without marking the data dirty.
					if (lstCapCoinData[i].useTimes < 0)
					{
						lstCapCoinData[i].useTimes = 0;
					}
					return lstCapCoinData[i].useTimes;
				}
			}
			return 0;
		}

		public long GetCrystalFragmentCount()
		{
			return long.Parse(crystalFragmentCount);
		}

		public int GetPropCount(int propId)
		{
			if (lstProp.Count < 1)
			{
				return 0;
			}
			for (int i = 0; i < lstProp.Count; i++)
			{
				if (lstProp[i].propId == propId)
				{
					return lstProp[i].count;
				}
			}
			return 0;
		}

		/// <summary>
		/// The number of complete suits, which is the smallest count among the suit's props: counts
		/// 3, 1 and 2 sort to 1, 2, 3 and give 1.
		/// </summary>
		public int GetSuitCount(int suitId)
		{
			if (!CheckSuitCanCompose(suitId))
			{
				return 0;
			}
			List<int> propCounts = new List<int>();
			for (int i = 0; i < TDSuitInfoTable.Prop2IntList(suitId).Count; i++)
			{
				propCounts.Add(GetPropCount(TDSuitInfoTable.Prop2IntList(suitId)[i]));
			}
			propCounts.Sort();
			return propCounts[0];
		}

		/// <summary>
		/// True only when every prop in the suit's list has a positive count; an empty list gives
		/// false, and a prop listed twice is counted twice.
		/// </summary>
		public bool CheckSuitCanCompose(int suitId)
		{
			int ownedCount = 0;
			for (int i = 0; i < TDSuitInfoTable.Prop2IntList(suitId).Count; i++)
			{
				if (GetPropCount(TDSuitInfoTable.Prop2IntList(suitId)[i]) > 0 && ++ownedCount == TDSuitInfoTable.Prop2IntList(suitId).Count)
				{
					return true;
				}
			}
			return false;
		}

		public int GetCurrentSuitLevel(int suitId)
		{
			// Suit count capped at the number of buff tiers: 5 suits with 3 tiers give level 3.
			// The Buff methods use it as a 1-based tier index, and 0 means no suit bonus.
			return (GetSuitCount(suitId) <= TDSuitInfoTable.Buff2IntList(suitId).Count) ? GetSuitCount(suitId) : TDSuitInfoTable.Buff2IntList(suitId).Count;
		}

		public void AddCashCount(float count)
		{
			cashCount += count;
			if (cashCount < 0.0)
			{
				cashCount = 0.0;
			}
			else
			{
				// Example: 9.5 plus 1 gives 10.5, which becomes 9.9.
				if (cashCount > 10.0)
				{
					cashCount = 9.9;
				}
			}
			TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("PlayerCash", cashCount.ToString());
			SetDataDirty();
		}

		public void AddTokenCount(int count)
		{
			tokenCount += count;
			// Floored at 0 with no upper limit; OnCoinsNumChanged is sent even when the total did
			// not change.
			if (tokenCount < 0)
			{
				tokenCount = 0;
			}
			SetDataDirty();
			TSingleton<EventSystem>.S.Send<EventID>(EventID.OnCoinsNumChanged);
		}

		public void UpgradeCapCoin(int capCoinid)
		{
			// The removal floors at 0 while the addition always happens, so the caller must check
			// that one capCoinid is owned.
			AddCapCoinCount(capCoinid, -1);
			AddCapCoinCount(capCoinid + 1, 1);
		}

		/// <summary>
		/// Changes the first entry with the id, or creates one. The event carries the requested
		/// change and is sent before flooring. Spending on an existing entry adds to useTimes: 2
		/// owned and -3 give count 0 and useTimes up by 3.
		/// </summary>
		public void AddCapCoinCount(int capCoinid, int count)
		{
			// Opens the capsule panel on every call until its first opening sets the "GetGa" pref.
			if (PlayerPrefs.GetInt("GetGa", 0) == 0)
			{
				TMonoSingleton<UIMgr>.S.OpenPanel<UIID>(UIID.CapsulePanel);
			}
			for (int i = 0; i < lstCapCoinData.Count; i++)
			{
				if (lstCapCoinData[i].capsuleCoinId == capCoinid)
				{
					lstCapCoinData[i].count += count;
					TSingleton<EventSystem>.S.Send<EventID>(EventID.OnCapCoinsNumChange, capCoinid, count);
					if (count < 0)
					{
						lstCapCoinData[i].useTimes += -count;
					}
					if (lstCapCoinData[i].count < 0)
					{
						lstCapCoinData[i].count = 0;
					}
					SetDataDirty();
					return;
				}
			}
			CapsuleCoinData capsuleCoinData = new CapsuleCoinData();
			capsuleCoinData.capsuleCoinId = capCoinid;
			capsuleCoinData.count += count;
			if (capsuleCoinData.count < 0)
			{
				capsuleCoinData.count = 0;
			}
			lstCapCoinData.Add(capsuleCoinData);
			SetDataDirty();
			TSingleton<EventSystem>.S.Send<EventID>(EventID.OnCapCoinsNumChange, capCoinid, count);
		}

		public void AddCrystalFragmentCount(long count)
		{
			// Parses, adds and writes the text back, then floors a negative result to "0".
			crystalFragmentCount = (long.Parse(crystalFragmentCount) + count).ToString();
			if (long.Parse(crystalFragmentCount) < 0L)
			{
				crystalFragmentCount = "0";
			}
			SetDataDirty();
		}

		public void AddPropCount(int propId, int count)
		{
			for (int i = 0; i < lstProp.Count; i++)
			{
				if (lstProp[i].propId == propId)
				{
					// Flags a new item when the prop's count was at or below 0 before this change,
					// whatever the sign of count; a newly created entry is always flagged.
					if (lstProp[i].count <= 0)
					{
						SetNewItemSy(isNew: true);
					}
					lstProp[i].count += count;
					if (lstProp[i].count < 0)
					{
						lstProp[i].count = 0;
					}
					SetDataDirty();
					TSingleton<EventSystem>.S.Send<EventID>(EventID.OnUpdateFinalTask);
					return;
				}
			}
			PropData propData = new PropData();
			propData.propId = propId;
			propData.count += count;
			if (propData.count < 0)
			{
				propData.count = 0;
			}
			lstProp.Add(propData);
			SetDataDirty();
			SetNewItemSy(isNew: true);
			TSingleton<EventSystem>.S.Send<EventID>(EventID.OnUpdateFinalTask);
		}

		public void SetNewItemSy(bool isNew)
		{
			isNewItem = isNew;
			SetDataDirty();
			TSingleton<EventSystem>.S.Send<EventID>(EventID.UpdateItemState);
		}

		public void AddSuitCount(int suitId, int count)
		{
			for (int i = 0; i < lstSuit.Count; i++)
			{
				if (lstSuit[i].suitId == suitId)
				{
					// A negative change also removes that many of each prop in the suit through
					// the shared DataClassHandler<GameData>.data instance, so -1 takes one of
					// each. Creating a new entry leaves props untouched.
					if (count < 0)
					{
						for (int j = 0; j < TDSuitInfoTable.Prop2IntList(suitId).Count; j++)
						{
							DataClassHandler<GameData>.data.AddPropCount(TDSuitInfoTable.Prop2IntList(suitId)[j], count);
						}
					}
					lstSuit[i].count += count;
					if (lstSuit[i].count < 0)
					{
						lstSuit[i].count = 0;
					}
					SetDataDirty();
					return;
				}
			}
			SuitData suitData = new SuitData();
			suitData.suitId = suitId;
			suitData.count += count;
			if (suitData.count < 0)
			{
				suitData.count = 0;
			}
			lstSuit.Add(suitData);
			SetDataDirty();
		}

		public void SetLastPlayTime(string time)
		{
			if (long.Parse(time) > long.Parse(lastPlayTimeString))
			{
				lastPlayTimeString = time;
				SetDataDirty();
			}
		}

		/// <summary>
		/// Days since the first start, leap years included. Example: Dec 31 of a 365-day year to
		/// Jan 2 the next year gives 2 - 365 + 365 = 2. The date is stored culture-free; an older
		/// save holds it in the device's culture.
		/// </summary>
		public int GetPassDay()
		{
			DateTime firstStart;
			if (!DateTime.TryParse(fistStartTimeString, CultureInfo.InvariantCulture, DateTimeStyles.None, out firstStart))
			{
				firstStart = DateTime.Parse(fistStartTimeString);
			}
			DateTime now = DateTime.Now;
			int passDay = now.DayOfYear - firstStart.DayOfYear;
			if (now.Year != firstStart.Year)
			{
				passDay += (new DateTime(now.Year, 1, 1) - new DateTime(firstStart.Year, 1, 1)).Days;
			}
			return passDay;
		}

		public void AddCoin(CoinData coinData)
		{
			LstCoinData.Add(coinData);
			SetDataDirty();
		}

		public void RemoveCoin(CoinData coinData)
		{
			LstCoinData.Remove(coinData);
			SetDataDirty();
		}

		public void AddCapsuleCoin(CapsuleCoinData capCoinData)
		{
			lstCapCoinData.Add(capCoinData);
			SetDataDirty();
		}

		public void RemoveCapsuleCoin(CapsuleCoinData capCoinData)
		{
			lstCapCoinData.Remove(capCoinData);
			SetDataDirty();
		}

		private void InitSkillData()
		{
			// Each skill row of TDSkillTable gets two charges and timestamp "0"; the SkillTimer
			// objects are made later in OnDataLoadFinish.
			lstSkillData = new List<SkillData>();
			for (int i = 0; i < TDSkillTable.dataList.Count; i++)
			{
				SkillData skillData = new SkillData();
				skillData.type = TDSkillTable.dataList[i].id;
				skillData.count = 2;
				skillData.timeStamp = "0";
				lstSkillData.Add(skillData);
				SetDataDirty();
			}
		}

		public float BuffCoinDmg()
		{
			int suidIdByBuffType = TDSuitInfoTable.GetSuidIdByBuffType(BuffType.ExtraDmg);
			int currentSuitLevel = GetCurrentSuitLevel(suidIdByBuffType);
			// 1 plus the suit tier percent plus the level percent: tier value 10 and LstBuffAdd[0]
			// of 5 give 1 + 0.10 + 0.05 = 1.15. The other Buff methods follow this pattern, each
			// with its own buff type and LstBuffAdd slot.
			return 1f + ((currentSuitLevel == 0) ? 0f : (TDSuitInfoTable.Buff2IntList(suidIdByBuffType)[currentSuitLevel - 1] * 0.01f)) + TDLevelTable.GetData(levelIndex).LstBuffAdd[0] * 0.01f;
		}

		public float BuffCritRate()
		{
			int suidIdByBuffType = TDSuitInfoTable.GetSuidIdByBuffType(BuffType.Crit);
			int currentSuitLevel = GetCurrentSuitLevel(suidIdByBuffType);
			return ((currentSuitLevel == 0) ? 0f : (TDSuitInfoTable.Buff2IntList(suidIdByBuffType)[currentSuitLevel - 1] * 0.01f)) + TDLevelTable.GetData(levelIndex).LstBuffAdd[1] * 0.01f;
		}

		public float BuffExtraCrystal()
		{
			int suidIdByBuffType = TDSuitInfoTable.GetSuidIdByBuffType(BuffType.ExtraCys);
			int currentSuitLevel = GetCurrentSuitLevel(suidIdByBuffType);
			return 1f + ((currentSuitLevel == 0) ? 0f : (TDSuitInfoTable.Buff2IntList(suidIdByBuffType)[currentSuitLevel - 1] * 0.01f)) + TDLevelTable.GetData(levelIndex).LstBuffAdd[3] * 0.01f;
		}

		public float BuffCDTimeRate()
		{
			int suidIdByBuffType = TDSuitInfoTable.GetSuidIdByBuffType(BuffType.SkillCd);
			int currentSuitLevel = GetCurrentSuitLevel(suidIdByBuffType);
			// Both bonuses are subtracted from 1: tier 10 and slot 4 of 5 give 0.85;
			// BuffShopDiscount does the same with slot 5.
			return 1f - ((currentSuitLevel == 0) ? 0f : (TDSuitInfoTable.Buff2IntList(suidIdByBuffType)[currentSuitLevel - 1] * 0.01f)) - TDLevelTable.GetData(levelIndex).LstBuffAdd[4] * 0.01f;
		}

		public float BuffShopDiscount()
		{
			int suidIdByBuffType = TDSuitInfoTable.GetSuidIdByBuffType(BuffType.ShopDiscount);
			int currentSuitLevel = GetCurrentSuitLevel(suidIdByBuffType);
			return 1f - ((currentSuitLevel == 0) ? 0f : (TDSuitInfoTable.Buff2IntList(suidIdByBuffType)[currentSuitLevel - 1] * 0.01f)) - TDLevelTable.GetData(levelIndex).LstBuffAdd[5] * 0.01f;
		}

		public float BuffMoreCoinSlot()
		{
			int suidIdByBuffType = TDSuitInfoTable.GetSuidIdByBuffType(BuffType.ExtraCoin);
			int currentSuitLevel = GetCurrentSuitLevel(suidIdByBuffType);
			return 1f + ((currentSuitLevel == 0) ? 0f : (TDSuitInfoTable.Buff2IntList(suidIdByBuffType)[currentSuitLevel - 1] * 0.01f)) + TDLevelTable.GetData(levelIndex).LstBuffAdd[2] * 0.01f;
		}

		public float BuffMoreCoinGift()
		{
			int suidIdByBuffType = TDSuitInfoTable.GetSuidIdByBuffType(BuffType.GiftPackage);
			int currentSuitLevel = GetCurrentSuitLevel(suidIdByBuffType);
			// The gift and rare prop bonuses take only the suit tier, with no level term.
			if (currentSuitLevel == 0)
			{
				return 1f;
			}
			return 1f + TDSuitInfoTable.Buff2IntList(suidIdByBuffType)[currentSuitLevel - 1] * 0.01f;
		}

		public float BuffRarePropRate()
		{
			int suidIdByBuffType = TDSuitInfoTable.GetSuidIdByBuffType(BuffType.RateItem);
			int currentSuitLevel = GetCurrentSuitLevel(suidIdByBuffType);
			if (currentSuitLevel == 0)
			{
				return 1f;
			}
			return 1f + TDSuitInfoTable.Buff2IntList(suidIdByBuffType)[currentSuitLevel - 1] * 0.01f;
		}

		public void AddGuideCount()
		{
			guideCount++;
			interCount++;
			SetDataDirty();
		}

		public void AddFinalTaskTeddy(int id)
		{
			if (!lstFinalTaskTeddy.Contains(id))
			{
				lstFinalTaskTeddy.Add(id);
				SetDataDirty();
				TSingleton<EventSystem>.S.Send<EventID>(EventID.OnUpdateFinalTask);
			}
		}

		private void CheckRecoverTime()
		{
			if (string.IsNullOrEmpty(recoverTime))
			{
				recoverTime = GameExtensions.GetTimeStamp();
			}
			// Posts the timer tick, then calls it at once so listeners get the remaining time
			// without waiting one interval.
			m_IntRecoverTimer = TMonoSingleton<Timer>.S.Post2Really(UpdateRecoverTime, 1f, -1);
			UpdateRecoverTime(0);
		}

		private void UpdateRecoverTime(int count)
		{
			// Example: 14000 seconds since recoverTime leave 400; at 14400 or more a refill is
			// due.
			long leftSeconds = Define.RECOVER_TIME - GameExtensions.GetSecFromTimestamps(recoverTime);
			if (leftSeconds <= 0)
			{
				// Tops tokens up to DEFAULT_COIN: 150 owned adds 50, 250 owned adds 0. Only one
				// refill is given however many periods passed, because recoverTime restarts at
				// now.
				PlayerInfoMgr.AddTokens(Mathf.Clamp(Define.DEFAULT_COIN - PlayerInfoMgr.playerTokens, 0, Define.DEFAULT_COIN));
				TMonoSingleton<Timer>.S.Cancel(m_IntRecoverTimer);
				recoverTime = GameExtensions.GetTimeStamp();
				// The old timer is cancelled first; the new one's immediate tick sees a full
				// period left and does not recurse again. This call then still sends its own
				// non-positive leftSeconds.
				CheckRecoverTime();
			}
			TSingleton<EventSystem>.S.Send<EventID>(EventID.UpdateRecoverTimer, leftSeconds);
		}

		public void AddExp(int exp)
		{
			// At the last level no exp is added, but the event and the dirty mark still happen.
			if (levelIndex < TDLevelTable.count - 1)
			{
				levelExp += exp;
				// Capped at the next level's requirement: 90 plus 30 with a requirement of 100
				// gives 100.
				levelExp = Mathf.Clamp(levelExp, 0, TDLevelTable.GetData(levelIndex + 1).exp);
			}
			TSingleton<EventSystem>.S.Send<EventID>(EventID.UpdateLevelExp);
			SetDataDirty();
		}

		public void UpgradeLevel()
		{
			levelIndex++;
			levelExp = 0;
			TSingleton<EventSystem>.S.Send<EventID>(EventID.UpdateLevelExp, true);
			SetDataDirty();
			TMonoSingleton<AudioMgr>.S.PlaySound(GameSound.LevelUpExp);
		}

		public void AddCoinInterval(int count)
		{
			upgradeCoinIndex += count;
			// Example: index 2 plus 5 gives 7, clamped to 4, the last of the five intervals.
			upgradeCoinIndex = Mathf.Clamp(upgradeCoinIndex, 0, Define.UPGRADE_COIN_INTERVAL.Length - 1);
			SetDataDirty();
		}

		public void AddPropInterval(int count)
		{
			upgradePropIndex += count;
			upgradePropIndex = Mathf.Clamp(upgradePropIndex, 0, Define.UPGRADE_PROP_INTERVAL.Length - 1);
			SetDataDirty();
		}

		public void CheckAnalysisDaily()
		{
			if (GetPassDay() > dataAnalysisPassDay)
			{
				dataAnalysisPassDay = GetPassDay();
				daily_OpenFinaltask = 0;
				indexOpenFinaltask = 1;
				daily_CoinUse = 0;
				indexCoinUse = 1;
				daily_ItemUpgrade = 0;
				indexItemUpgrade = 1;
				daily_CoinUpgrade = 0;
				indexCoinUpgrade = 1;
				daily_Shoot = 0;
				indexShoot = 1;
				daily_TaskClaim = 0;
				indexTaskClaim = 1;
				SetDataDirty();
			}
		}

		public void OnGoldPigCreat()
		{
			pigRewardTimer = Define.GOLD_PIG_COLD_DOWN_TIME;
			// One-shot timer after GOLD_PIG_COLD_DOWN_TIME that zeroes the cooldown; the -1 check
			// makes it do nothing once m_PigTimer has been cleared.
			m_PigTimer = TMonoSingleton<Timer>.S.Post2Really(delegate
			{
				if (m_PigTimer != -1)
				{
					pigRewardTimer = 0;
					TMonoSingleton<Timer>.S.Cancel(m_PigTimer);
					m_PigTimer = -1;
				}
			}, Define.GOLD_PIG_COLD_DOWN_TIME, 1);
		}

		public int GetPigCD()
		{
			return pigRewardTimer;
		}

		public void passLevel()
		{
			levelId++;
			TSingleton<EventSystem>.S.Send<EventID>(EventID.OnUpdateFinalTask);
			// Opens the rate panel on every pass from level id 11 on while the HasRate pref is 0;
			// this method never sets that pref.
			if (levelId >= 11 && PlayerPrefs.GetInt("HasRate", 0) == 0)
			{
				TMonoSingleton<UIMgr>.S.OpenTopPanel<UIID>(UIID.RatePanel);
			}
			SetDataDirty();
		}

		public void AddRank()
		{
			// rank stays within 0..count-1 of TDRankTable.
			if (rank < TDRankTable.count - 1)
			{
				rank++;
				SetDataDirty();
				TSingleton<EventSystem>.S.Send<EventID>(EventID.UpdateRank);
			}
		}

		public void AddAdTask()
		{
			adTask++;
			SetDataDirty();
			TSingleton<EventSystem>.S.Send<EventID>(EventID.OnUpdateFinalTask);
		}

		public void AddOpenFTaskPanelDaily()
		{
			daily_OpenFinaltask++;
			// The threshold step equals the counter after each call, so every call here sends an
			// event: _1, _2, _3 and so on.
			if (daily_OpenFinaltask >= indexOpenFinaltask)
			{
				TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("MediaBuy_DailyUltraOpen_" + indexOpenFinaltask);
				indexOpenFinaltask++;
			}
			SetDataDirty();
		}

		public void AddCoinUseDaily()
		{
			daily_CoinUse++;
			// Fires at every fifth daily use: the 5th sends MediaBuy_DailyCoinUse_5 and moves the
			// next threshold to 10.
			if (daily_CoinUse >= indexCoinUse * 5)
			{
				TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("MediaBuy_DailyCoinUse_" + indexCoinUse * 5);
				indexCoinUse++;
			}
			SetDataDirty();
		}

		public void AddItemUpgrade()
		{
			daily_ItemUpgrade++;
			// Every second upgrade sends an event with the threshold in its name; AddCoinUpgrade
			// and AddTaskClaim work the same way, and AddShootDaily fires every 200 shots.
			if (daily_ItemUpgrade >= indexItemUpgrade * 2)
			{
				TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("MediaBuy_DailyItemUpgrade_" + indexItemUpgrade * 2);
				indexItemUpgrade++;
			}
			SetDataDirty();
		}

		public void AddCoinUpgrade()
		{
			daily_CoinUpgrade++;
			if (daily_CoinUpgrade >= indexCoinUpgrade * 2)
			{
				TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("MediaBuy_DailyCoinUpgrade_" + indexCoinUpgrade * 2);
				indexCoinUpgrade++;
			}
			SetDataDirty();
		}

		public void AddShootDaily()
		{
			daily_Shoot++;
			if (daily_Shoot >= indexShoot * 200)
			{
				TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("MediaBuy_DailyShoot_" + indexShoot * 200);
				indexShoot++;
			}
			SetDataDirty();
		}

		public void AddTaskClaim()
		{
			daily_TaskClaim++;
			if (daily_TaskClaim >= indexTaskClaim * 2)
			{
				TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("MediaBuy_DailyTaskClaim_" + indexTaskClaim * 2);
				indexTaskClaim++;
			}
			SetDataDirty();
		}
	}
}
