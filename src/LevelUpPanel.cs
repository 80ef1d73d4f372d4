/*
 * The level-up screen shows progress from stored experience toward the next level's requirement,
 * and enables its button once that requirement is met. Above level index 5 a level-up needs a
 * rewarded ad; below that it happens at once. A level-up posts a close for one second later and
 * then upgrades the level. The close button cancels that timer so it cannot fire after a manual
 * close. The buff rows under the grid are set up once, each using its child order as its buff
 * index.
 */
using Coffee.UIExtensions;
using DG.Tweening;
using Qarth;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class LevelUpPanel : AbstractSPAnimPanel
    {
        [SerializeField]
        Text m_TxtLevel;
        [SerializeField]
        Button m_BtnLevelUp;
        [SerializeField]
        Image m_ImgExpProcess;
        [SerializeField]
        Text m_TxtProcess;
        [SerializeField]
        Button m_BtnClose;
        [SerializeField]
        Transform m_GridTrans;
        [SerializeField]
        Toggle m_Toggle;

        bool m_NeedAd;
        /// <summary>
        /// -1 means no close timer has been posted yet.
        /// </summary>
        int m_IntTimerClose = -1;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_BtnLevelUp.onClick.AddListener(ClickLevelUp);
            m_BtnClose.onClick.AddListener(() => {
                OnAnimClose();
                TMonoSingleton<Timer>.S.Cancel(m_IntTimerClose);
            });

            var scripts = m_GridTrans.GetComponentsInChildren<LevelBuffPrefab>();
            for (int i = 0; i < scripts.Length; i++)
            {
                // Child order decides which buff index each row shows.
                scripts[i].Init(i);
            }
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            this.OpenDependPanel(EngineUI.MaskPanel);

            CheckNeddAdSy();

            // The direct UpdateLevelExp(0) call draws the current state without waiting for an
            // event.
            this.RegisterEvent(EventID.UpdateLevelExp, UpdateLevelExp);
            UpdateLevelExp(0);
        }

        void CheckNeddAdSy()
        {
            // Level indexes 0 through 5 are free and 6 or more need an ad; the toggle is on when
            // no ad is needed.
            m_NeedAd = DataClassHandler<GameData>.data.levelIndex > 5;
            m_Toggle.isOn = !m_NeedAd;
        }

        private void UpdateLevelExp(int key, params object[] para)
        {
            int level = DataClassHandler<GameData>.data.levelIndex;
            // Once the last table row is reached there is no next requirement, so the bar is full
            // and the button is disabled.
            if (level >= TDLevelTable.count - 1)
            {
                m_TxtLevel.text = ("MAX");
                m_TxtProcess.text = ("MAX");
                m_ImgExpProcess.fillAmount = 1;
                m_BtnLevelUp.interactable = false;
            }
            else
            {
                // Example: 150 experience against a next requirement of 200 gives 0.75; 250
                // against 200 gives 1.25, which is clamped to 1.
                float process =  ((float)DataClassHandler<GameData>.data.levelExp / TDLevelTable.GetData((level + 1)).exp);
                process = Mathf.Clamp(process, 0, 1);
                m_BtnLevelUp.interactable = process >= 1;

                m_TxtLevel.text = (level.ToString());
                // The running fill tween is killed first so that quick successive updates do not
                // fight over the bar.
                m_ImgExpProcess.DOKill();
                m_ImgExpProcess.DOFillAmount(process, 0.3f);
                m_TxtProcess.text = (string.Format("{0}/{1}", DataClassHandler<GameData>.data.levelExp,
                    TDLevelTable.GetData((level + 1)).exp));
            }
        }

        void ClickLevelUp()
        {
            if (m_NeedAd)
            {
                if (GameExtensions.CheckAdReady())
                {
                    AdDisplayer.Builder().SetOnAdShowResultCallback(OnAdFinishedEvent)
                                .SetForceShow(true).SetPlacementID("MainReward").Show("LevelUpPanel");
                }
                else
                {
                    TSingleton<FloatMessage>.S.ShowMsg(TDLanguageTable.Get("NoAd"));
                }
            }
            else
            {
                UpdateLevel();
                // The ad requirement is rechecked because the level index has just changed.
                CheckNeddAdSy();
            }
        }

        private void OnAdFinishedEvent(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            if (isShowSuccess && isRewardSuccess)
            {
                DataClassHandler<GameData>.data.AddAdTask();
                UpdateLevel();
                CheckNeddAdSy();
            }
        }

        void UpdateLevel()
        {
            // The delayed close is posted before the upgrade. Its id is kept so the close button
            // can cancel it.
            m_IntTimerClose = TMonoSingleton<Timer>.S.Post2Really((count) => {
                OnAnimClose();
            }, 1);
            DataClassHandler<GameData>.data.UpgradeLevel();
        }
    }
}
