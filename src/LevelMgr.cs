/*
 * Holds one level's bullet supply, hit count, state and reward. LoadLevel waits until tokens plus
 * leftover bullets reach the "LevelFlip" cap. It then tops the bullets up from the tokens,
 * rebuilds the obstacle and creates the teddy. CheckLevelFail ends the level once Shoot has
 * drained the bullets without a pass. PassLevel computes the reward and opens the collect panel.
 * While Loaded, further LoadLevel calls are ignored until PassLevel marks the level Complete.
 */
using Qarth;
using System;
using UnityEngine;

namespace SydaTia.Game
{
	public class LevelMgr : TSingleton<LevelMgr>
	{
		private int m_BullectInit;
		private int m_BullectAmount;
		private bool m_LevelPassFlag = false;
		private int m_HitCount;
		private Transform m_GlassRoot;
		private long m_LevelReward;
		private int m_ShootCount;

		private LevelState m_LevelState = LevelState.None;
		public LevelState LevelState { get { return m_LevelState; } }

		public bool LevelPassFlag { get { return m_LevelPassFlag; } set { m_LevelPassFlag = value; } }

		public long LevelReward { get { return m_LevelReward; } }

		public int HitCount { get { return m_HitCount; } set { m_HitCount = value; } }

		/// <summary>
		/// Before any load sets m_BullectInit it is 0, so the float division gives NaN or infinity
		/// instead of a fraction.
		/// </summary>
		public float BullectFillAmount { get { return (float)m_BullectAmount / m_BullectInit; } }

		public int BullectAmount { get { return m_BullectAmount; } }

		public override void OnSingletonInit()
		{
			base.OnSingletonInit();
		}

		public bool Shoot(int count)
		{
			// Negative counts spend bullets: with 3 left, Shoot(-1) leaves 2, while with 0 left it
			// returns false and changes nothing.
			if (m_BullectAmount < 0 || m_BullectAmount + count < 0)
			{
				return false;
			}

			// Every accepted call counts, whatever its sign; the 20th grants one roll chance and
			// the counter restarts.
			m_ShootCount++;
			if (m_ShootCount >= 20)
			{
				m_ShootCount -= 20;
				RollSlotMgr.S.AddRollChance();
			}

			m_BullectAmount += count;

			EventSystem.S.Send(EventID.UpdateBullect);
			return true;
		}

		public void CheckLevelFail()
		{
			if (BullectAmount <= 0 && !m_LevelPassFlag)
			{
				PassLevel(false);
			}
		}

		public void LoadLevel(int level, bool firstLoad = false)
		{
			if (m_LevelState == LevelState.Loaded)
			{
				return;
			}
			int maxToken = DataClassHandler<GameData>.data.GetLevelHandlerByKey("LevelFlip").EffectValue;
			m_LevelState = LevelState.Waiting;

			// Example: a cap of 30, 10 tokens and 5 leftover bullets make 15, so the state stays
			// Waiting and a later call can retry.
			if (PlayerInfoMgr.playerTokens + m_BullectAmount < maxToken)
			{
				if (firstLoad)
				{
					UIMgr.S.OpenTopPanel(UIID.GiftPanel);
				}
				EventSystem.S.Send(EventID.UploadBullect);
				return;
			}

			DataAnalysisMgr.S.CustomEvent("LevelStart", DataClassHandler<GameData>.data.levelId.ToString());
			UIMgr.S.OpenTopPanel(UIID.AnimPanel, null, 0);

			m_LevelState = LevelState.Loaded;

			if(DataClassHandler<GameData>.data.levelId >= 4 && PlayerPrefs.GetInt("SkillGuide") == 0)
			{
				PlayerPrefs.SetInt("SkillGuide", 1);
				((GamingPanel)UIMgr.S.FindPanel(UIID.GamingPanel)).ShowSkillBtn();
			}

			// SignGuide is only read here, so this panel opens on every such load while the flag
			// stays 0.
			if (DataClassHandler<GameData>.data.levelId >= 6 && PlayerPrefs.GetInt("SignGuide") == 0)
			{
				UIMgr.S.OpenTopPanel(UIID.SignPanel);
			}

			// A failed or boss level leaves its obstacle standing; it goes before this load adds its own.
			if (m_GlassRoot != null)
			{
				GameObject.Destroy(m_GlassRoot.gameObject);
			}
			m_GlassRoot = new GameObject("GlassRoot").transform;

			// Levels past the last row reuse it: with 50 rows, level 60 reads row 49.
			TDNewTeddy newTeddyData = TDNewTeddyTable.GetData(level >= TDNewTeddyTable.count ? TDNewTeddyTable.count - 1 : level);
			if(newTeddyData.obstructType != 0)
			{
				var prefab = GameplayMgr.S.ResLoader.LoadSync(string.Format("Obs_{0}", newTeddyData.obstructType));
				var glass = GameObject.Instantiate(prefab) as GameObject;
				glass.transform.SetParent(m_GlassRoot);
			}
			MachineMgr.S.CreateTeddy(newTeddyData.id);

			m_HitCount = 0;
			m_BullectInit = maxToken;
			if (maxToken - m_BullectAmount > PlayerInfoMgr.playerTokens)
			{

				m_BullectAmount += PlayerInfoMgr.playerTokens;
				PlayerInfoMgr.AddTokens(-PlayerInfoMgr.playerTokens);
			}
			else
			{
				// With the same cap of 30, 5 bullets and 40 tokens, 25 tokens move over and the
				// bullets stand at 30.
				PlayerInfoMgr.AddTokens(-(maxToken - m_BullectAmount));
				m_BullectAmount = maxToken;
			}

			EventSystem.S.Send(EventID.UploadBullect);

			m_LevelPassFlag = false;
		}

		public void PassLevel(bool isPass = true)
		{
			Action act = () =>
			{
				EventSystem.S.Send(EventID.OnPassLevel, isPass);
				float animTime = isPass ? 0.2f : 0.8f;
				GameplayMgr.S.CallWithDelay(() =>
				{
					UIMgr.S.OpenPanel(UIID.CollectPanel, MachineMgr.S.IsBossMode);

					if (MachineMgr.S.IsBossMode)
					{
						MachineMgr.S.SetBossMode(false);
					}
				}, animTime);
			};

			m_LevelState = LevelState.Complete;

			CalLevelReward(DataClassHandler<GameData>.data.levelId, isPass);
			if (isPass)
			{
				DataAnalysisMgr.S.CustomEvent("LevelPass", DataClassHandler<GameData>.data.levelId.ToString());
				AudioMgr.S.PlaySound("clear");
				m_LevelPassFlag = true;
				UIMgr.S.OpenTopPanel(UIID.AnimPanel, null, 1, act);
				// A boss pass keeps the level id and leaves the obstacle in place.
				if (!MachineMgr.S.IsBossMode)
				{
					DataClassHandler<GameData>.data.passLevel();
					if (m_GlassRoot != null)
					{
						GameObject.Destroy(m_GlassRoot.gameObject);
						m_GlassRoot = null;
					}
					EventSystem.S.Send(EventID.UpgradeGuide, true);
				}

			}
			else
			{
				DataAnalysisMgr.S.CustomEvent("LevelFail", DataClassHandler<GameData>.data.levelId.ToString());
				AudioMgr.S.PlaySound("fail");

				act();
			}

		}

		public void CalLevelReward(int levelId, bool isPass)
		{
			// Example: 10 hits and damageReward 20 at rank 4 give 10 * 20 * 1.2 = 240. A pass
			// multiplies this by 3 times rewardRate, or by 9 in boss mode, so rewardRate 2 gives
			// 1440.
			m_LevelReward = (long)(m_HitCount * TDRankTable.GetData(DataClassHandler<GameData>.data.rank).damageReward * (1 + 0.05 * DataClassHandler<GameData>.data.rank));

			if (isPass)
			{
				m_LevelReward *= (3 * (MachineMgr.S.IsBossMode ? 3 : TDNewTeddyTable.GetData(Math.Min(levelId, TDNewTeddyTable.count - 1)).rewardRate));
			}
		}
	}
}
