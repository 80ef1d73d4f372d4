/*
 * Wires the header's redeem and withdraw buttons and registers for cash-update events through the
 * owning panel. OnInit must run before OnOpen, because OnOpen registers through the panel stored
 * there. UpdateStats lets outside code trigger the same refresh that OnOpen performs.
 */
using SydaTia.Game;
using Qarth;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class TopStatsGroup : MonoBehaviour
    {

        [SerializeField] private Button m_BtnRedeem;
        [SerializeField] private Button m_BtnWithdraw;
        [SerializeField] private Text m_TxtCashes;
        [SerializeField] private Text m_TxtGems;

        private AbstractPanel m_Panel;

        public void OnInit(AbstractPanel panel)
        {
            m_BtnRedeem.onClick.AddListener(OnClickRedeem);
            m_BtnWithdraw.onClick.AddListener(OnClickWithDraw);
            m_Panel = panel;
            // Moves the withdraw button to the end of its parent's children, which draws it above
            // its siblings in UGUI.
            m_BtnWithdraw.transform.SetAsLastSibling();

        }

        public void OnOpen()
        {
            m_Panel.RegisterEvent<EventID>(EventID.OnCashAdd, UpdateCoins);
            UpdateCoins(0);

        }

        public void OnClose()
        {
        }
        
        public void UpdateStats()
        {
            UpdateCoins(0);
        }

        private void UpdateCoins(int key, params object[] param)
        {
        }

        private void OnClickRedeem()
        {
	        // The top panel is opened before the OnTopLottery event is sent.
	        UIMgr.S.OpenTopPanel(UIID.TopPanel);
	        EventSystem.S.Send(EventID.OnTopLottery, true);
        }

        private void OnClickWithDraw()
        {
	        // Below 10 cash the redeem panel opens; at 10 or more the network waiting panel opens.
	        // Either way, the current cash amount is logged as the event value.
	        if (PlayerInfoMgr.playerCashs < 10)
	        {
		        UIMgr.S.OpenTopPanel(UIID.RedeemCashPanel);
	        }
	        else
	        {
		        UIMgr.S.OpenTopPanel(UIID.NetWaitingPanel);
	        }
	       
	        DataAnalysisMgr.S.CustomEvent("Withdraw", PlayerInfoMgr.playerCashs.ToString());
        }
    }
}
