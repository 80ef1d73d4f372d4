using Qarth;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    /// <summary>
    /// Rate prompt. Rating sets the "HasRate" pref, so the prompt is not shown again.
    /// </summary>
    public class RatePanel : AbstractSPAnimPanel
    {
        [SerializeField]
        Button m_BtnClose;
        [SerializeField]
        Button m_BtnRate;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_BtnClose.onClick.AddListener(OnAnimClose);
            m_BtnRate.onClick.AddListener(() =>
            {
                PlayerPrefs.SetInt("HasRate", 1);
                OnAnimClose();
            });
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            this.OpenDependPanel(EngineUI.MaskPanel);
        }
    }
}
