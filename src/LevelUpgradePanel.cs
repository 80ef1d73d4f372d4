/*
 * Binds each serialized upgrade button, once at UI init, to the upgrade handler at the same index
 * in game data's level upgrades. Opening the panel adds the mask panel.
 */
using Qarth;
using System.Collections.Generic;
using UnityEngine;

namespace SydaTia.Game
{
    public class LevelUpgradePanel : AbstractAnimPanel
    {
        [SerializeField]
        List<UpgradeButton> m_LstUpgradeButton;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            for (int i = 0; i < m_LstUpgradeButton.Count; i++)
            {
                // Game data needs at least as many level upgrades as there are buttons, because
                // button i uses entry i.
                m_LstUpgradeButton[i].SetData(DataClassHandler<GameData>.data.levelUpgrades[i].GetHandler(), this);
            }
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);

            this.OpenDependPanel(EngineUI.MaskPanel);
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
        }
    }
}
