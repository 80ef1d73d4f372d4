/*
 * Daily boss challenge pop-up shown over the mask panel. Challenge turns on boss mode, then closes
 * with the shrink animation; the first opening reveals GamingPanel's sign button.
 */
using Qarth;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    /// <summary>
    /// Daily boss challenge. The first open unlocks the sign button; the challenge button starts
    /// boss mode and closes.
    /// </summary>
    public class SignPanel : AbstractSPAnimPanel
    {
        [SerializeField]
        Button m_BtnClose;
        [SerializeField]
        Button m_BtnChallenge;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_BtnClose.onClick.AddListener(OnAnimClose);
            m_BtnChallenge.onClick.AddListener(() =>
            {
                MachineMgr.S.SetBossMode(true);
                OnAnimClose();
            });
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            this.OpenDependPanel(EngineUI.MaskPanel);
            // A missing pref reads as 0, so only the first opening takes this branch; the pref is
            // set before the button is shown.
            if (PlayerPrefs.GetInt("SignGuide") == 0)
            {
                PlayerPrefs.SetInt("SignGuide", 1);
                (UIMgr.S.FindPanel(UIID.GamingPanel) as GamingPanel).ShowSignBtn();
            }
        }
    }
}
