/*
 * A help panel that sets PlayerPrefs flags the first time it hides and closes. The first flag
 * makes the gaming panel reveal its help button; the second makes it show its card guide. Each
 * step runs only while its flag is still 0.
 */
using Qarth;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class HelpPanel : AbstractAnimPausePanel
    {
        [SerializeField]
        Button m_BtnClose;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_BtnClose.onClick.AddListener(HideSelfWithAnim);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
            // The key "ComleteGuide" is also read by SkillButtonItem, so the spelling must match
            // there for its help-panel check to see this flag.
            if (PlayerPrefs.GetInt("ComleteGuide", 0) == 0)
            {
                PlayerPrefs.SetInt("ComleteGuide", 1);
                (TMonoSingleton<UIMgr>.S.FindPanel(UIID.GamingPanel) as GamingPanel).ShowHelpBtn();
            }
        }
        protected override void OnClose()
        {
            base.OnClose();
            // A separate flag limits the card guide to the first close.
            if (PlayerPrefs.GetInt("ShowCardGuide", 0) == 0)
            {
                PlayerPrefs.SetInt("ShowCardGuide", 1);
                (TMonoSingleton<UIMgr>.S.FindPanel(UIID.GamingPanel) as GamingPanel).ShowCardGuide();
            }
        }
    }
}
