/*
 * Lists suits in a scrolling view where each row shows the suit's props with owned counts, its
 * level, buff text and a sell button. SuitPanel sizes the list to the suit table count, and its
 * cell renderer passes the row index to SuitItem.SetData as the suit id. Selling composes the
 * suit, lowers its count by one, adds its sold price as tokens and redraws the row.
 */
using DG.Tweening;
using SydaTia.Game;
using Qarth;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace SydaTia.Game
{
	public class SuitItem : IUListItemView
	{


		[SerializeField]
		PropItem[] m_ArrProps;


		[SerializeField]
		Text m_TxtSoldPrice;

		[SerializeField]
		Text m_SuitDesc;

		[SerializeField]
		Text m_SuitLv;

		[SerializeField]
		Button m_BtnSold;

		AbstractPanel m_Panel;

		TDSuitInfo m_SuitInfo;

		int m_SuitId;
		
		public void SetData(AbstractPanel parent, int suitId)
		{
			m_Panel = parent;

			m_SuitInfo = TDSuitInfoTable.GetData(suitId);

			m_SuitId = suitId;

			// Rows are reused by the list view, so old listeners are removed first to keep one
			// click handler per row.
			m_BtnSold.onClick.RemoveAllListeners();

			m_BtnSold.onClick.AddListener(OnSoldBtnClick);

			InitSuitItem(suitId);
		}

		void InitSuitItem(int suitId)
		{
				for (int i = 0; i < TDSuitInfoTable.Prop2IntList(suitId).Count; i++)
				{
					InitPropItem(suitId);
				}

				int suitCount = DataClassHandler<GameData>.data.GetSuitCount(suitId);

				// Level is the owned suit count, shown as Max once it reaches the length of the
				// suit's buff list.
				m_SuitLv.text = string.Format("Lv {0}", suitCount >= TDSuitInfoTable.Buff2IntList(suitId).Count ? "Max" : suitCount.ToString());

				int buffCoefficient = 0;

				// E.g. with buffs [5,10,20]: count 0 gives 0, count 2 gives 10, and count 3 or
				// more gives the last entry, 20.
				if (suitCount >= TDSuitInfoTable.Buff2IntList(suitId).Count)
								{
								buffCoefficient = TDSuitInfoTable.Buff2IntList(suitId)[TDSuitInfoTable.Buff2IntList(suitId).Count - 1];
								}
								else
								{
								buffCoefficient = suitCount == 0 ? 0 : TDSuitInfoTable.Buff2IntList(suitId)[suitCount - 1];
								}

				// The localized description is a format string whose {0} receives the buff value.
				m_SuitDesc.text = string.Format(TDLanguageTable.Get(TDSuitInfoTable.GetData(suitId).desc), buffCoefficient);

				m_TxtSoldPrice.text = TDSuitInfoTable.GetData(suitId).soldPrice.ToString();

				// Selling is enabled only while at least one suit is owned.
				m_BtnSold.interactable = DataClassHandler<GameData>.data.GetSuitCount(suitId) > 0;
		}

		/// <summary>
		/// Slot i shows the suit's i-th prop id: icon and count when owned, the empty marker
		/// otherwise. The suit must list at least as many props as there are slots.
		/// </summary>
		void InitPropItem(int suitId)
		{
			for (int i = 0; i < m_ArrProps.Length; i++)
			{
				if (DataClassHandler<GameData>.data.GetPropCount(TDSuitInfoTable.Prop2IntList(suitId)[i]) > 0)
				{
					m_ArrProps[i].propGo.SetActive(true);
					m_ArrProps[i].noneGo.SetActive(false);
					m_ArrProps[i].icon.sprite = m_Panel.FindSprite(TDPropInfoTable.GetData(TDSuitInfoTable.Prop2IntList(suitId)[i]).spriteName);
					m_ArrProps[i].icon.SetNativeSize();
					m_ArrProps[i].propCount.text = DataClassHandler<GameData>.data.GetPropCount(TDSuitInfoTable.Prop2IntList(suitId)[i]).ToString();
				}
				else
				{
					m_ArrProps[i].noneGo.SetActive(true);
					m_ArrProps[i].propGo.SetActive(false);
				}
			}
		}

		void OnSoldBtnClick()
		{
			// Nothing happens unless at least one suit is owned.
			if (DataClassHandler<GameData>.data.GetSuitCount(m_SuitId) < 1)
							{
							return;
							}
			TMonoSingleton<AudioMgr>.S.PlaySound(GameSound.Sold);
			// Composing first gives the suit its entry, so the sale below takes the props.
			TMonoSingleton<CapsuleMgr>.S.ComposeProps2Suit(m_SuitId);
			DataClassHandler<GameData>.data.AddSuitCount(m_SuitId, -1);
			PlayerInfoMgr.AddTokens(m_SuitInfo.soldPrice);
			// Redraws the row so counts, level, buff text and button state show the sale.
			InitSuitItem(m_SuitId);
			TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("SellSuit", "1");
		}
	}
	public class SuitPanel : AbstractSPAnimPanel
	{
		[SerializeField]
		USimpleListView m_ListView;
		[SerializeField]
		Button m_BtnClose;

		[SerializeField]
		List<SuitItem> m_LstSuit = new List<SuitItem>();

		protected override void OnUIInit()
		{
			base.OnUIInit();
			m_ListView.SetCellRenderer(OnCellRender);
			// The close button plays the closing animation.
			m_BtnClose.onClick.AddListener(OnAnimClose);
		}

		protected override void OnPanelOpen(params object[] args)
		{
			base.OnPanelOpen(args);
			OpenDependPanel<EngineUI>(EngineUI.MaskPanel);

			// One cell per suit table row; OnCellRender uses the cell index as the suit id, so ids
			// are expected to run from 0 to count minus one.
			m_ListView.SetDataCount(TDSuitInfoTable.count);

			TMonoSingleton<DataAnalysisMgr>.S.CustomEventLifeCircleSingle("OpenPanel", "SuitPanel");

			DataClassHandler<GameData>.data.SetNewItemSy(false);
        }

		void OnCellRender(Transform root, int index)
		{
			SuitItem suitComponent = root.GetComponent<SuitItem>();
			suitComponent.SetData(this, index);
		}
	}
}
