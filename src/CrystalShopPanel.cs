/*
 * Shows the shop list with one cell per row of TDShopItemTable, each cell's ShopItem bound to its
 * index. A mask panel opens alongside it, and the panel closes itself once its hide animation
 * finishes.
 */
using Qarth;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
	public class CrystalShopPanel : AbstractAnimPausePanel
	{
		[SerializeField] private USimpleListView m_ListView;
		[SerializeField] private Button m_BtnClose;

		protected override void OnUIInit()
		{
			base.OnUIInit();
			m_ListView.SetCellRenderer(OnCellRender);
			m_BtnClose.onClick.AddListener(HideSelfWithAnim);
		}
		protected override void OnPanelOpen(params object[] args)
		{
			base.OnPanelOpen(args);
			OpenDependPanel(EngineUI.MaskPanel);
			m_ListView.SetDataCount(TDShopItemTable.count);
		}

		protected override void OnPanelHideComplete()
		{
			base.OnPanelHideComplete();
			CloseSelfPanel();
		}

		/// <summary>
		/// Every cell root needs a ShopItem component.
		/// </summary>
		private void OnCellRender(Transform root, int index)
		{
			var item = root.GetComponent<ShopItem>();
			item.SetData(this, index);
		}
	}
}
