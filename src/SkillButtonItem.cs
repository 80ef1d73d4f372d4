/*
 * A button for one skill type, driven by a shared skill timer from game data; the timer's amount
 * and time events update the count label and the cooldown mask. If charges remain, the skill is
 * used directly. If none remain, a rewarded ad grants one charge that is spent at once. Handler
 * spends a charge and starts the effect for the skill type on the machine manager.
 */
using Qarth;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;

namespace SydaTia.Game
{
    public class SkillButtonItem : MonoBehaviour
    {
        [SerializeField]
        Button m_BtnUse;
        [SerializeField]
        Text m_TxtCount;
        [SerializeField]
        Image m_ImgCount;
        [SerializeField]
        Image m_ImgAd;
        [SerializeField]
        Text m_TxtCutDownTime;
        [SerializeField]
        Image m_ImgMask;

        private SkillType m_Type;
        private SkillTimer m_SkillTimer;

        /// <summary>
        /// Subscribes to the timer's events with no unsubscribe here, so Init should run once per
        /// item.
        /// </summary>
        public void Init(SkillType type)
        {
            m_Type = type;

            m_SkillTimer = DataClassHandler<GameData>.data.GetSkillTimerByType((int)type);
            m_SkillTimer.amountUpdate += UpdateUI;
            m_SkillTimer.timeUpdate += UpdateTime;

            m_BtnUse.onClick.AddListener(ClickSkill);

            UpdateUI();
            // The remaining cooldown is the table cooldown times the CD buff, rounded up, minus
            // the seconds GetSecFromTimestamps derives from the stored timestamp. For example, 60
            // × 0.8 = 48, minus 20 leaves 28, so the button stays locked.
            UpdateTime(Mathf.CeilToInt(TDSkillTable.GetData((int)type).cdTime * DataClassHandler<GameData>.data.BuffCDTimeRate())
                - m_SkillTimer.Data.timeStamp.GetSecFromTimestamps());
        }

        void UpdateUI()
        {
            int amount = m_SkillTimer.Data.count;
            m_TxtCount.text = amount.ToString();
            // The count badge and the ad badge exclude each other; at 0 or below only the ad badge
            // shows.
            m_ImgCount.gameObject.SetActive(amount > 0);
            m_ImgAd.gameObject.SetActive(amount <= 0);
        }

        void UpdateTime(long time)
        {
            // A time of zero or less means the cooldown is over, so the button becomes usable and
            // the mask and countdown hide.
            m_BtnUse.interactable = time <= 0;
            m_ImgMask.enabled = time > 0;
            m_TxtCutDownTime.gameObject.SetActive(time > 0);
            m_TxtCutDownTime.text = time.FormatMaxUnitTimeOutTwo();
        }

        void ClickSkill()
        {
            // The ad path is chosen by charge count alone; the cooldown is enforced through the
            // button's interactable state.
            if(m_SkillTimer.Data.count <= 0)
            {
                if (GameExtensions.CheckAdReady())
                {
                    AdDisplayer.Builder().SetOnAdShowResultCallback(OnAdFinishedEvent)
                                .SetForceShow(true).SetPlacementID("MainReward").Show("UseSkill" + (int)m_Type);
                }
                else
                {
                    TSingleton<FloatMessage>.S.ShowMsg(TDLanguageTable.Get("NoAd"));
                }
            }
            else
            {
                // This analytics event is sent only on the charge path, not after an ad.
                TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("UseSkill", "skill" + (int)m_Type);
                Handler();
            }
        }
        private void OnAdFinishedEvent(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            if (isShowSuccess && isRewardSuccess)
            {
                DataClassHandler<GameData>.data.AddAdTask();
                // The ad gives the charge that Handler then takes, so the count stays at 0.
                m_SkillTimer.AddCount(1);
                Handler();
            }
        }

        void Handler()
        {
            // The count is decreased before the effect; on the ad path the ad has just added it.
            m_SkillTimer.AddCount(-1);
            switch (m_Type)
            {
                case SkillType.Obstacle:
                    TMonoSingleton<MachineMgr>.S.ObsSkill();
                    break;
                case SkillType.PushCoin:
                    // Uses the same "ComleteGuide" flag as HelpPanel, so the help panel opens on
                    // use until that panel has set the flag.
                    if (PlayerPrefs.GetInt("ComleteGuide", 0) == 0)
                    {
                        Qarth.TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.HelpPanel, null);
                    }
                    TMonoSingleton<MachineMgr>.S.MaxPushSkill();
                    break;
                case SkillType.CoinDrop:
                    // CoinDrop always spawns 3 coins.
                    TMonoSingleton<MachineMgr>.S.SpawnCoin(3, CoinType.Coin);
                    break;
            }
        }
    }
}
