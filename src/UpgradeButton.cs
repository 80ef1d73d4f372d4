/*
 * A cost button for one upgrade handler. It shows the handler's price in short form and enables
 * itself from the handler's availability. It redraws on rank updates, crystal additions and the
 * handler's price event. A click plays a sound, sends the upgrade guide event with false, and
 * passes the click on to the handler.
 */
using Qarth;
using UnityEngine;
using UnityEngine.UI;
namespace SydaTia.Game
{
    public class UpgradeButton : MonoBehaviour
    {
        public Text m_TxtCost;
        public Button m_BtnUpgrade;

        UpgradeHandler m_Handler;


        public void SetData(UpgradeHandler handler, AbstractPanel panel)
        {
            // These events are registered on every SetData call with no unregister here, so
            // SetData should run once per button.
            TSingleton<EventSystem>.S.Register(EventID.UpdateRank, UpdateUIPara);
            TSingleton<EventSystem>.S.Register(EventID.OnCystalAdd, UpdateUIPara);

            m_Handler = handler;
            // The button always reports a non-ad click.
            m_BtnUpgrade.onClick.AddListener(() => { ClickBtnUpgrade(false); });
            m_Handler.On_ActionUpdatePrice += OnUpdatePrice;

            UpdateUI();
        }

        public void ClickBtnUpgrade(bool isAd = false)
        {
            TMonoSingleton<AudioMgr>.S.PlaySound(GameSound.LevelUpExp);
            TSingleton<EventSystem>.S.Send<EventID>(EventID.UpgradeGuide, false);
            m_Handler.ProcessClickAction(isAd);
        }

        private void OnUpdatePrice()
        {
            UpdateUI();
        }

        private void UpdateUIPara(int key, params object[] para)
        {
            UpdateUI();
        }

        public void UpdateUI()
        {
            // The "\n" separator splits the short number across lines.
            m_TxtCost.text = BigIntToShortHelper.BigToShortString(m_Handler.Price, "\n", BigIntToShortHelper.ShortType.ShortLine);
            m_BtnUpgrade.interactable = m_Handler.isActionAble;
        }
    }
}
