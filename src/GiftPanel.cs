/*
 * Shows a gift offer whose coin amount is the fixed gift reward scaled by a game-data buff and
 * rounded up. It pays that same amount only after a rewarded ad reports both a successful show and
 * a successful reward. Opening the panel adds the mask panel, and both the close button and a
 * successful ad end in the animated close.
 */
using Qarth;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class GiftPanel : AbstractSPAnimPanel
    {

        [SerializeField]
        Button m_BtnClose;
        [SerializeField]
        Button m_BtnFree;
        [SerializeField]
        Text m_TxtCoinDes;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_BtnClose.onClick.AddListener(OnAnimClose);
            m_BtnFree.onClick.AddListener(ClickAd);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            this.OpenDependPanel(EngineUI.MaskPanel);

            // Rounding up means a reward of 10 with a buff of 1.25 gives 12.5, which is shown as x
            // 13.
            m_TxtCoinDes.text = string.Format("x {0}", Mathf.CeilToInt(Define.GIFT_REWARD * DataClassHandler<GameData>.data.BuffMoreCoinGift()));
        }

        void ClickAd()
        {
            if (GameExtensions.CheckAdReady())
            {
                AdDisplayer.Builder().SetOnAdShowResultCallback(OnAdFinishedEvent)
                            .SetForceShow(true).SetPlacementID("MainReward").Show("GiftPanel");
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
                // The gift count drops by one only after a rewarded ad; closing without watching
                // leaves it unchanged.
                DataClassHandler<GameData>.data.giftData.AddGiftCount(-1);
                // This recomputes the label's expression, so the paid amount matches the shown one
                // as long as the buff has not changed while the panel was open.
                PlayerInfoMgr.AddTokens(Mathf.CeilToInt(Define.GIFT_REWARD * DataClassHandler<GameData>.data.BuffMoreCoinGift()));
                OnAnimClose();
            }
        }
    }
}
