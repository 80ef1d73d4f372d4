/*
 * Pausing popup offering to upgrade the prop whose id CapsuleMgr holds in UpgradePropId. Opening
 * shows the prop and the next prop id with their counts. Close and buy both add 1 to the prop
 * interval and hide; a shown and rewarded ad upgrades the prop, subtracts 2 from the interval and
 * hides. After the hide animation the panel closes and clears the pending id.
 */
using SydaTia.Game;
using Qarth;
using UnityEngine;
using UnityEngine.UI;


namespace SydaTia.Game
{
	public class UpgradePropPanel : AbstractAnimPausePanel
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
		Image m_ImgAfter;
		[SerializeField]
		Text m_TxtBeforeCount;
		[SerializeField]
		Text m_TxtAfterCount;

		int m_PropId;

		protected override void OnUIInit()
		{
			base.OnUIInit();
			// Close is wired to ClickBuy, so closing also adds 1 to the prop interval.
			m_BtnClose.onClick.AddListener(ClickBuy);
			m_BtnBuy.onClick.AddListener(ClickBuy);
			m_BtnAd.onClick.AddListener(ClickAd);
		}

		void ClickBuy()
		{
			TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("OpenPanel", "UpgradePropPanel_1");
			DataClassHandler<GameData>.data.AddPropInterval(1);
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
				  Show("UpgradePropPanel");
			}
			else
			{
				TSingleton<FloatMessage>.S.ShowMsg(TDLanguageTable.Get("NoAd"));
			}
		}

		void OnAdFinishedEvent(bool isShowSuccess, bool isRewardSuccess, string rewardID)
		{
			// Only an ad that was both shown and rewarded grants the upgrade.
			if (isShowSuccess && isRewardSuccess)
			{
				DataClassHandler<GameData>.data.AddAdTask();
				TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("OpenPanel", "UpgradePropPanel_0");
				GetReward();
				DataClassHandler<GameData>.data.AddPropInterval(-2);
			}
		}

		protected override void OnPanelOpen(params object[] args)
		{
			base.OnPanelOpen(args);
			OpenDependPanel<EngineUI>(EngineUI.MaskPanel);

			// UpgradePropId must be set before this panel opens; it is cleared to -1 when the
			// panel closes.
			m_PropId = TMonoSingleton<CapsuleMgr>.S.UpgradePropId;
			m_ImgBefore.sprite = FindSprite(TDPropInfoTable.GetData(m_PropId).spriteName);
			// The next prop is id + 1, so that id must exist in the prop table.
			m_ImgAfter.sprite = FindSprite(TDPropInfoTable.GetData(m_PropId + 1).spriteName);
			m_ImgBefore.SetNativeSize();
			m_ImgAfter.SetNativeSize();

			this.RegisterEvent(EventID.OnCystalAdd, OnCystalAdd);
			OnCystalAdd(0);
			TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("OpenPanel", "UpgradePropPanel");

			// Before shows owned minus one, e.g. owning 3 shows 2; after shows the owned count of
			// id + 1.
			m_TxtBeforeCount.text = string.Format("{0}", DataClassHandler<GameData>.data.GetPropCount(m_PropId) - 1);
			m_TxtAfterCount.text = string.Format("{0}", DataClassHandler<GameData>.data.GetPropCount(m_PropId + 1));
		}

		protected override void OnPanelHideComplete()
		{
			base.OnPanelHideComplete();
			CloseSelfPanel();
			// Reset after closing so a later open starts from a freshly set id.
			TMonoSingleton<CapsuleMgr>.S.UpgradePropId = -1;
		}

		void OnCystalAdd(int key, params object[] para)
		{

		}

		void GetReward()
		{
			DataClassHandler<GameData>.data.AddItemUpgrade();
			TMonoSingleton<CapsuleMgr>.S.UpgradeProp();
			HideSelfWithAnim();
		}
	}
}
