/*
 * Renders one shop cell. It loads a TDShopItem by index and applies the GameData shop discount to
 * its cost. The buy button is enabled only while the player's crystals cover that price. Buying
 * spends the crystals and passes the item amount to the handler named in the row.
 */
using Qarth;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
	public class ShopItem : IUListItemView
	{
		[SerializeField] private Image m_ImgIcon;
		[SerializeField] private Text m_TxtTitle;
		[SerializeField] private Text m_TxtSubTitle;
		[SerializeField] private Button m_BtnBuy;
		[SerializeField] private Text m_TxtAmount;

		private TDShopItem m_TdShop;
		private AbstractPanel m_Panel;
		private int m_DiscountPrice;

		public void SetData(AbstractPanel parent, int id)
		{
			// List cells are reused, so the old event subscription and click listener are dropped
			// before new ones are added. Without this, a reused cell would react twice per event
			// and buy twice per click.
			TSingleton<EventSystem>.S.UnRegister(EventID.OnCystalAdd, OnCystalAdd);
			m_BtnBuy.onClick.RemoveAllListeners();
			
			TSingleton<EventSystem>.S.Register(EventID.OnCystalAdd, OnCystalAdd);
			m_Panel = parent;
			m_TdShop = TDShopItemTable.GetData(id);
			// The price rounds up. Example: cost 25 with a 0.9 multiplier gives 22.5, which is
			// shown and charged as 23.
			m_DiscountPrice = Mathf.CeilToInt(m_TdShop.cost * DataClassHandler<GameData>.data.BuffShopDiscount());
			m_BtnBuy.onClick.AddListener(ClickBuy);
			UpdateUI();
			// Sets the button state now rather than waiting for the next crystal event.
			OnCystalAdd(0);
		}

		void UpdateUI()
		{
			m_ImgIcon.sprite = m_Panel.FindSprite(m_TdShop.icon, true);
			m_ImgIcon.SetNativeSize();
			m_TxtTitle.text = TDLanguageTable.Get(m_TdShop.desTitle);
			m_TxtSubTitle.text = TDLanguageTable.Get(m_TdShop.desSub);
			m_TxtAmount.text = m_DiscountPrice.ToString();
		}

		void OnCystalAdd(int key, params object[] para)
		{
			m_BtnBuy.interactable = PlayerInfoMgr.playerCrystal >= m_DiscountPrice;
		}

		void ClickBuy()
		{
			// Crystals are spent only when AddCrystal reports success. Otherwise no sound plays,
			// no handler runs and nothing is logged.
			if (PlayerInfoMgr.AddCrystal(-m_DiscountPrice))
			{
				 AudioMgr.S.PlaySound(GameSound.CrystalUse);
				 TSingleton<HandlerMgr>.S.GetHandlerByName(m_TdShop.handler).Handler(m_TdShop.amount);
				 DataAnalysisMgr.S.CustomEvent("BuyShop", "ShopId_" + m_TdShop.id);
			}
		}
	}
}
