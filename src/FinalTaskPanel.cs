/*
 * Builds the final task list once, at UI init, with one ProcessPrefab row per TDFinalTaskTable
 * entry. It also wires buttons for closing, a pig tap bounce, the suit panel and sharing. On each
 * open it shows the mask panel and subscribes to UpdateItemState, so the new-item badge follows
 * GameData.isNewItem. It then refreshes the badge once, logs an analytics event and calls
 * AddOpenFTaskPanelDaily.
 */
using DG.Tweening;
using Qarth;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
	public class FinalTaskPanel : AbstractSPAnimPanel
	{
		[SerializeField] private ProcessPrefab m_Prefab;
		[SerializeField] private Transform m_ParentGrid;
		[SerializeField] private Button m_BtnClose;
		[SerializeField] private Button m_BtnPig;
		[SerializeField] private Button m_BtnItem;
		[SerializeField] private Image m_ImgNewItem;
		[SerializeField] private Button m_BtnShare;
		
		protected override void OnUIInit()
		{
			base.OnUIInit();
			m_BtnClose.onClick.AddListener(OnAnimClose);
			m_BtnPig.onClick.AddListener(ClickPig);
			m_BtnItem.onClick.AddListener(() => { UIMgr.S.OpenTopPanel(UIID.SuitPanel); });
			m_BtnShare.onClick.AddListener(() => { GameExtensions.ShareGame(); });
			InitPrefab();
		}

		/// <summary>
		/// This runs once, from OnUIInit, so reopening the panel reuses the existing rows rather
		/// than adding more.
		/// </summary>
		private void InitPrefab()
		{
			  for (int i = 0; i < TDFinalTaskTable.count; i++)
			  {
				  var row = Instantiate(m_Prefab.gameObject, m_ParentGrid);
				  row.GetComponent<ProcessPrefab>().Init(TDFinalTaskTable.GetData(i), this);
			  }
		}
		
		protected override void OnPanelOpen(params object[] args)
		{
			base.OnPanelOpen(args);
			OpenDependPanel(EngineUI.MaskPanel);
			RegisterEvent<EventID>(EventID.UpdateItemState, UpdateItemState);
			// Called once directly so the badge is correct before any event arrives. The key
			// argument is not read.
			UpdateItemState(0);
			DataAnalysisMgr.S.CustomEventLifeCircleSingle("OpenPanel", "FinaTaskPanel");
			DataClassHandler<GameData>.data.AddOpenFTaskPanelDaily();
		}

		void UpdateItemState(int key, params object[] para)
		{
			m_ImgNewItem.gameObject.SetActive(DataClassHandler<GameData>.data.isNewItem);
		}

		void ClickPig()
		{
			 // Killing running tweens and resetting the scale first means rapid taps restart the
			 // bounce from 1 rather than from a mid-tween size. The pop to 1.3 then snaps back to
			 // 1 on completion.
			 m_BtnPig.transform.DOKill();
			 m_BtnPig.transform.localScale = Vector3.one;
			 m_BtnPig.transform.DOScale(new Vector3(1.3f,1.3f, 1.3f), 0.2f).OnComplete(() =>
			 {
				m_BtnPig.transform.localScale = Vector3.one;
			 });
		}
	}
}
