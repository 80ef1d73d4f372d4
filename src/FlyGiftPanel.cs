/*
 * Shows a flying-gift offer picked by an integer gift id passed as the first open argument. It
 * fills the panel's sprites and localized texts, and logs analytics events on open, on close and
 * on reward. A rewarded ad applies the effect for ids 0, 1 and 2, resets the gaming panel's gift
 * timer and hides the panel with its animation. Once that hide finishes, the panel closes itself.
 */
namespace SydaTia.Game
{
    using UnityEngine;
    using UnityEngine.UI;
    using Qarth;

    public class FlyGiftPanel : AbstractAnimPausePanel
    {
        [SerializeField]
        Button m_BtnAd;

        [SerializeField]
        Button m_BtnGet;

        [SerializeField]
        Button m_BtnClose;

        [SerializeField]
        Image m_ImgWing;

        [SerializeField]
        Image m_ImgBg;

        [SerializeField]
        Image m_ImgType;

        [SerializeField]
        Text m_TxtTitle;

        [SerializeField]
        Text m_TxtDes;

        int m_GiftId = 0;

        protected override void OnUIInit()
        {
            base.OnUIInit();

            m_BtnClose.onClick.AddListener(ClickClose);
            // The Get button shares the close handler, so it logs the same "_1" event and grants
            // nothing.
            m_BtnGet.onClick.AddListener(ClickClose);
            m_BtnAd.onClick.AddListener(ClickAd);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);

            OpenDependPanel(EngineUI.MaskPanel);

            // args[0] goes through ToString, so either an int or a numeric string works; a
            // non-numeric value makes int.Parse throw a FormatException.
            m_GiftId = int.Parse(args[0].ToString());

            switch (m_GiftId)
            {
                // Ids 0 and 2 use the same sprites and differ only in their language keys.
                case 0:
                    m_ImgWing.sprite = FindSprite("flyGift");

                    m_ImgBg.sprite= FindSprite("flyGiftBg");

                    m_ImgType.sprite = FindSprite("star01");

                    m_ImgType.gameObject.SetActive(true);

                    m_TxtTitle.text = TDLanguageTable.Get("PowerTime");

                    m_TxtDes.text = TDLanguageTable.Get("PowerDes");

                    break;
                case 1:
                    m_ImgWing.sprite = FindSprite("pigWing");

                    m_ImgBg.GetComponent<Image>().sprite = FindSprite("pigIcon");

                    // Only id 1 hides the type icon; ids 0 and 2 switch it back on.
                    m_ImgType.gameObject.SetActive(false);

                    m_TxtTitle.text = TDLanguageTable.Get("PigTime");

                    m_TxtDes.text = TDLanguageTable.Get("PigDes");
                    break;

                case 2:

                    m_ImgWing.sprite = FindSprite("flyGift");

                    m_ImgBg.sprite = FindSprite("flyGiftBg");

                    m_ImgType.sprite = FindSprite("star01");

                    m_ImgType.gameObject.SetActive(true);

                    m_TxtTitle.text = TDLanguageTable.Get("RichTime");

                    m_TxtDes.text = TDLanguageTable.Get("RichDes");

                    break;
                // Other ids change nothing, so the panel keeps whatever the previous open set, yet
                // the open event is still logged.
                default:
                    break;
            }

            // The event value joins the id and a suffix: id 1 gives "1_FlyGiftPanel", closing
            // gives "1_FlyGiftPanel_1" and a reward gives "1_FlyGiftPanel_0".
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("OpenPanel", m_GiftId + "_FlyGiftPanel");
        }

        void ClickClose()
        {
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("OpenPanel", m_GiftId + "_FlyGiftPanel_1");

            // This only starts the hide; OnPanelHideComplete does the actual close.
            HideSelfWithAnim();

        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();

            // Closing waits until the hide animation ends, so the animation is not cut off.
            CloseSelfPanel();
        }

        void ClickAd()
        {
            // When no ad is ready, a float message is shown and the panel stays open.
            if (GameExtensions.CheckAdReady())
            {
                // The show tag carries the gift id, for example "FlyGiftPanel_2".
                AdDisplayer.Builder()
                .SetOnAdShowResultCallback(OnAdFinishedEvent)
                .SetForceShow(true)
                .SetPlacementID("MainReward")
                .Show("FlyGiftPanel_"+ m_GiftId);
            }
            else
            {
                TSingleton<FloatMessage>.S.ShowMsg(TDLanguageTable.Get("NoAd"));
            }
        }

        void OnAdFinishedEvent(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            // Both flags must be true; a skipped or failed ad leaves the panel open and grants
            // nothing.
            if (isShowSuccess && isRewardSuccess)
            {
                DataClassHandler<GameData>.data.AddAdTask();
                TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("OpenPanel", m_GiftId + "_FlyGiftPanel_0");

                if (m_GiftId==0)
                {
                    // Power mode is switched on through an event, then the gift manager starts its
                    // countdown.
                    TSingleton<EventSystem>.S.Send(EventID.OnPowerModeChange,true);
                    TSingleton<FlyGiftMgr>.S.StartCutDownCdTime();
                }
                else if (m_GiftId==1)
                {
                    TMonoSingleton<MachineMgr>.S.AddPig();
                    // The pig is added before the reward flag is raised.
                    TMonoSingleton<MachineMgr>.S.IsPigRewardAvaliable = true;
                }
                else if (m_GiftId==2)
                {
                    TSingleton<FlyGiftMgr>.S.StartDoubleCystal();
                }

                (TMonoSingleton<UIMgr>.S.FindPanel(UIID.GamingPanel) as GamingPanel).ResetGiftTime();

                // The gift timer reset above runs for every rewarded id, including ids outside 0
                // to 2.
                HideSelfWithAnim();
            }
        }
    }
}
