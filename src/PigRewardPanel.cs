/*
 * Gold pig reward pop-up: opening shows the fixed reward Define.GOLD_PIG_REWARD_BASE, and the get
 * button adds that many tokens, then shrinks the panel back and closes it.
 */
using Qarth;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    /// <summary>
    /// Gold pig reward: shows the reward and adds it as tokens when taken.
    /// </summary>
    public class PigRewardPanel : AbstractSPAnimPanel
    {
        [SerializeField]
        Button m_BtnGet;
        [SerializeField]
        Text m_TxtReward;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_BtnGet.onClick.AddListener(ClickGet);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            // The text shows the same constant that ClickGet pays, so the shown and added amounts
            // match.
            m_TxtReward.text = string.Format("x {0}", Define.GOLD_PIG_REWARD_BASE);
        }

        void ClickGet()
        {
            PlayerInfoMgr.AddTokens(Define.GOLD_PIG_REWARD_BASE);
            OnAnimClose();
        }
    }
}
