/*
 * An upgrade entry for flip count, priced and valued from the current rank's TDRankTable row. Its
 * level resets to zero when the rank changes.
 */
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    public class LevelFlipHandler : UpgradeHandler
    {
        public override void SetInfo(TDUpgradeItem data, UpgradeInfo info)
        {
            base.SetInfo(data, info);
            TSingleton<EventSystem>.S.Register<EventID>(EventID.UpdateRank, UpdateRank);
        }

        private void UpdateRank(int key, params object[] para)
        {
            m_Info.m_ItemLevel = 0;
        }

        protected override void CalculatePrice()
        {
            var item = TDRankTable.GetData(DataClassHandler<GameData>.data.rank);
            // Same formula and columns as the damage upgrade: 100 times 1.5 to the power 2 gives
            // 225.
            m_Price = (long)(item.flipUpCost * Mathf.Pow(item.costRate, m_Info.GetItemLevel()));
        }

        protected override void CalculateValue()
        {
            // Does not call the base calculation, unlike the damage handler.
            var item = TDRankTable.GetData(DataClassHandler<GameData>.data.rank);
            // Linear: flipCount 3, flipUp 1 and level 2 give 5, and the next level 6.
            m_EffectValue = item.flipCount + item.flipUp * m_Info.GetItemLevel();
            m_NextEffectValue = item.flipCount + item.flipUp * (m_Info.GetItemLevel() + 1);
        }
    }
}
