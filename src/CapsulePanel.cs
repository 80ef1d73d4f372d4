using System.Collections.Generic;
using Qarth;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
	/// <summary>
	/// The capsule machine: one button per capsule coin type with the owned count. A tap draws a
	/// prop for one coin and offers the prop upgrade when the draw marks one.
	/// </summary>
	public class CapsulePanel : AbstractSPAnimPanel
	{
		[SerializeField]
		Button m_BtnClose;

		[SerializeField]
		List<Button> m_LstBtnCapsule;

		[SerializeField]
		List<Text> m_LstTxtCount;

		protected override void OnUIInit()
		{
			base.OnUIInit();
			m_BtnClose.onClick.AddListener(OnAnimClose);
			for (int i = 0; i < TDCapsuleCoinTable.count; i++)
			{
				int id = TDCapsuleCoinTable.dataList[i].id;
				m_LstBtnCapsule[i].onClick.AddListener(() => ClickCapsule(id));
			}
		}

		protected override void OnPanelOpen(params object[] args)
		{
			base.OnPanelOpen(args);
			OpenDependPanel(EngineUI.MaskPanel);
			RegisterEvent(EventID.OnCapCoinsNumChange, OnCapCoinsNumChange);
			OnCapCoinsNumChange(0);
			// The first opening unlocks the item and capsule buttons.
			if (PlayerPrefs.GetInt("GetGa", 0) == 0)
			{
				PlayerPrefs.SetInt("GetGa", 1);
				(TMonoSingleton<UIMgr>.S.FindPanel(UIID.GamingPanel) as GamingPanel).ShowBtnGa();
			}
		}

		void OnCapCoinsNumChange(int key, params object[] param)
		{
			for (int i = 0; i < TDCapsuleCoinTable.count; i++)
			{
				m_LstTxtCount[i].text = DataClassHandler<GameData>.data.GetCapCoinCount(TDCapsuleCoinTable.dataList[i].id).ToString();
			}
		}

		void ClickCapsule(int id)
		{
			TMonoSingleton<CapsuleMgr>.S.CapsuleLottery(id);
			if (TMonoSingleton<CapsuleMgr>.S.UpgradePropId != -1)
			{
				TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.UpgradePropPanel);
			}
		}
	}
}
