/*
 * Pausing popup offering to upgrade the last special coin taken from MachineMgr. Opening shows
 * icons and owned counts for the coin's current type and the next type. Close and buy both add 1
 * to the coin interval and hide; a shown and rewarded ad instead subtracts 2 from the interval,
 * upgrades the coin and hides. The panel closes itself once the hide animation completes.
 */
using SydaTia.Game;
using Qarth;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
	public class UpgradeCoinPanel : AbstractAnimPausePanel
	{
		[SerializeField]
		Button m_BtnClose;
		[SerializeField]
		Button m_BtnBuy;
		[SerializeField]
		Button m_BtnAd;
		[SerializeField]
		Image m_ImgBefore;
		[SerializeField]
		Text m_TxtOwnBefore;
		[SerializeField]
		Image m_ImgAfter;
		[SerializeField]
		Text m_TxtOwnAfter;

		BullectCoin m_BullectCoin;

		protected override void OnUIInit()
		{
			base.OnUIInit();
			// Close is wired to ClickBuy, so closing also adds 1 to the coin interval.
			m_BtnClose.onClick.AddListener(ClickBuy);
			m_BtnBuy.onClick.AddListener(ClickBuy);
			m_BtnAd.onClick.AddListener(ClickAd);
		}

		void ClickBuy()
		{
			DataClassHandler<GameData>.data.AddCoinInterval(1);
			TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("OpenPanel", "UpgradeCoinPanel_1");
			HideSelfWithAnim();
		}

		void ClickAd()
		{
			// Without a ready ad a localized message is shown and nothing else changes.
			if (GameExtensions.CheckAdReady())
			{
				AdDisplayer.Builder().
				  SetOnAdShowResultCallback(OnAdFinishedEvent).
				  SetForceShow(true).
				  SetPlacementID("MainReward").
				  Show("UpgradeCoinPanel");
			}
			else
			{
				TSingleton<FloatMessage>.S.ShowMsg(TDLanguageTable.Get("NoAd"));
			}
		}

		void OnAdFinishedEvent(bool isShowSuccess, bool isRewardSuccess, string rewardID)
		{
			// Only an ad that was both shown and rewarded grants the upgrade; any other result
			// leaves the panel open.
			if (isShowSuccess && isRewardSuccess)
			{
				DataClassHandler<GameData>.data.AddAdTask();
				DataClassHandler<GameData>.data.AddCoinInterval(-2);
				TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("OpenPanel", "UpgradeCoinPanel_0");
				GetReward();
			}
		}

		protected override void OnPanelOpen(params object[] args)
		{
			base.OnPanelOpen(args);
			OpenDependPanel<EngineUI>(EngineUI.MaskPanel);

			m_BullectCoin = TMonoSingleton<MachineMgr>.S.LastSpeCoin;
			m_ImgBefore.sprite = FindSprite(Define.COIN_ICONNAME[m_BullectCoin.CoinData.type]);
			// The after icon uses type + 1, so the current type needs a next entry in
			// COIN_ICONNAME.
			m_ImgAfter.sprite = FindSprite(Define.COIN_ICONNAME[m_BullectCoin.CoinData.type + 1]);

			m_TxtOwnBefore.text = (DataClassHandler<GameData>.data.GetCapCoinCount(m_BullectCoin.CoinData.type) - 1).ToString();

			// The before text shown is the full owned count of the current type.
			m_TxtOwnBefore.text = string.Format("{0}", DataClassHandler<GameData>.data.GetCapCoinCount(m_BullectCoin.CoinData.type));
			m_TxtOwnAfter.text = string.Format("{0}", DataClassHandler<GameData>.data.GetCapCoinCount(m_BullectCoin.CoinData.type + 1));



			this.RegisterEvent(EventID.OnCystalAdd, OnCystalAdd);
			OnCystalAdd(0);
			TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("OpenPanel", "UpgradeCoinPanel");
		}

		protected override void OnPanelHideComplete()
		{
			base.OnPanelHideComplete();
			// Closing waits for the hide animation to finish.
			CloseSelfPanel();
		}

		void OnCystalAdd(int key, params object[] para)
		{

		}

		void GetReward()
		{
			DataClassHandler<GameData>.data.AddCoinUpgrade();
			// The saved upgrade count is raised before the coin object itself is upgraded.
			m_BullectCoin.Upgrade();
			HideSelfWithAnim();
		}
	}
}
