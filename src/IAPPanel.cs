/*
 * A shop panel whose tabs are toggles. The close listener is added on each open and removed on
 * each close, so listeners do not pile up as long as every open is matched by a close.
 * ChangeToggle lets other code select a tab by index.
 */
using Qarth;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class IAPPanel : AbstractAnimPanel
    {
        [SerializeField, Header("MyFields")]
        private Button m_BtnCloseUI;
        [SerializeField]
        Toggle[] m_Toggles;
        [SerializeField]
        Text m_Title;
        [SerializeField]
        Text m_GemTabText;
        [SerializeField]
        Text m_MemberTabText;
        [SerializeField]
        Text m_ProTabText;

        protected override void OnUIInit()
        {
            base.OnUIInit();
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            m_BtnCloseUI.onClick.AddListener(OnClickCloseBtn);
        }

        protected override void OnClose()
        {
            base.OnClose();
            m_BtnCloseUI.onClick.RemoveAllListeners();
        }

        private void OnClickCloseBtn()
        {
            CloseSelfPanel();
        }

        public void ChangeToggle(int index)
        {
            // The index must be within m_Toggles. Only the chosen toggle is set here; no other
            // toggle is touched.
            m_Toggles[index].isOn = true;
        }
    }
}
