/*
 * An upgrade entry whose cost and damage come from the current rank's TDRankTable row. Its level
 * resets to zero whenever the rank changes.
 */
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    public class LevelDamageHandler : UpgradeHandler
    {
        public override void SetInfo(TDUpgradeItem data, UpgradeInfo info)
        {
            base.SetInfo(data, info);
            // Subscribes again on every SetInfo call.
            TSingleton<EventSystem>.S.Register<EventID>(EventID.UpdateRank, UpdateRank);
        }

        private void UpdateRank(int key, params object[] para)
        {
            m_Info.m_ItemLevel = 0;
        }

        protected override void CalculatePrice()
        {
            var item = TDRankTable.GetData(DataClassHandler<GameData>.data.rank);
            // Cost grows geometrically with level: flipUpCost 100, costRate 1.5 and level 2 give
            // 225.
            m_Price = (long)(item.flipUpCost * Mathf.Pow(item.costRate, m_Info.GetItemLevel()));
        }

        protected override void CalculateValue()
        {
            base.CalculateValue();
            var item = TDRankTable.GetData(DataClassHandler<GameData>.data.rank);
            // Damage grows linearly: damage 10, damageUp 2 and level 3 give 16, and the next level
            // 18.
            m_EffectValue = item.damage + item.damageUp * m_Info.GetItemLevel();
            m_NextEffectValue = item.damage + item.damageUp * (m_Info.GetItemLevel() + 1);
        }
    }
}
