/*
 * A task reward panel. The opener passes a callback at args[1], which the panel calls with a
 * multiplier: 1 for the plain claim or 3 after a rewarded ad. Both paths record the claim, start
 * the animated close and then invoke the callback. The close button invokes nothing. The labels
 * show the fixed task reward and three times that amount.
 */
using System;
using Qarth;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

namespace SydaTia.Game
{
    public class TaskDoublePanel : AbstractSPAnimPanel
    {
        [SerializeField]
        Button m_BtnClose;
        [SerializeField]
        Button m_BtnClaim;
        [SerializeField]
        Button m_BtnDouble;
        [SerializeField]
        Text m_TxtReward;
        [SerializeField]
        Text m_TxtRewardBtn;
        [SerializeField]
        Text m_TxtAdRewardBtn;

        Action<int> m_CallBack;
        /// <summary>
        /// Holds the last chosen multiplier; each GetReward call overwrites it.
        /// </summary>
        private int m_Rate = 1;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_BtnClose.onClick.AddListener(OnAnimClose);
            m_BtnClaim.onClick.AddListener(() => {
                // "TaskDoublePanel_1" marks the plain claim and "TaskDoublePanel_0" the ad claim.
                TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("OpenPanel", "TaskDoublePanel_1");

                GetReward(1);
            });
            m_BtnDouble.onClick.AddListener(OnClickAd);
        }

        void OnClickAd()
        {
            if (GameExtensions.CheckAdReady())
            {
                AdDisplayer.Builder().SetOnAdShowResultCallback(OnAdFinishedEvent)
                            .SetForceShow(true).SetPlacementID("MainReward").Show("TaskPanel");
            }
            else
            {
                TSingleton<FloatMessage>.S.ShowMsg(TDLanguageTable.Get("NoAd"));
            }
        }
        private void OnAdFinishedEvent(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            if (isShowSuccess && isRewardSuccess)
            {
                DataClassHandler<GameData>.data.AddAdTask();
                TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("OpenPanel", "TaskDoublePanel_0");

                GetReward(3);
            }
        }

        void GetReward(int rate = 1)
        {
            DataClassHandler<GameData>.data.AddTaskClaim();
            m_Rate = rate;

            OnAnimClose();

            // The callback runs after the close has started, and it needs a non-null callback from
            // args[1].
            m_CallBack.Invoke(m_Rate);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            this.OpenDependPanel(EngineUI.MaskPanel);
            // The as-cast yields null when args[1] is not an Action<int>.
            m_CallBack = args[1] as Action<int>;

            float _amount = Define.TASK_REWARD;
            m_TxtReward.text = string.Format("x{0}", _amount);
            m_TxtRewardBtn.text = string.Format("+{0}", _amount);
            // This 3 must match the rate that OnAdFinishedEvent passes after the ad.
            m_TxtAdRewardBtn.text = string.Format("+{0}", _amount * 3);

            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("OpenPanel", "TaskDoublePanel");
        }
    }
}
