/*
 * Base for one upgrade entry: it holds the item's table data and the player's upgrade info,
 * derives price and effect values through overridable Calculate hooks, and notifies listeners
 * through two actions. Each getter recomputes before returning, so values track the info.
 * ClickButton raises the level, recomputes the values, and fires the price event and then the
 * value event; ProcessClickAction calls it only when the player's crystal covers Price. In this
 * base class the price is 0 and the values are never set.
 */
using System;

namespace SydaTia.Game
{
    public class UpgradeHandler
    {
        public Action On_ActionUpdateValue;
        public Action On_ActionUpdatePrice;

        protected TDUpgradeItem m_Data;
        protected UpgradeInfo   m_Info;
        protected int   m_EffectValue;
        protected int   m_NextEffectValue;
        /// <summary>
        /// Stays at -1 until CalculatePrice first runs; SetInfo runs it immediately.
        /// </summary>
        protected long  m_Price  = -1;

        public UpgradeHandler()
        {
        }

        public virtual void SetInfo(TDUpgradeItem data, UpgradeInfo info)
        {
            m_Data = data;
            m_Info = info;

            CalculatePrice();
            CalculateValue();
        }

        public int EffectValue
        {
            get
            {
                CalculateValue();
                return m_EffectValue;
            }
        }

        public int NextEffectValue
        {
            get
            {
                CalculateValue();

                return m_NextEffectValue;
            }
        }

        public long Price
        {
            get
            {
                CalculatePrice();

                return m_Price;
            }
        }

        public void FireValueUpdateEvent()
        {
            if (null != On_ActionUpdateValue)
            {
                On_ActionUpdateValue();
            }
        }

        /// <summary>
        /// The price is recalculated only when a listener is attached.
        /// </summary>
        public void FirePriceUpdateEvent()
        {
            if (null != On_ActionUpdatePrice)
            {
                CalculatePrice();

                On_ActionUpdatePrice();
            }
        }

        public TDUpgradeItem data
        {
            get
            {
                return m_Data;
            }
        }

        public UpgradeInfo Info
        {
            get
            {
                return m_Info;
            }
        }

        /// <summary>
        /// Reads Price, so the check always compares against a freshly computed cost.
        /// </summary>
        public virtual bool isActionAble
        {
            get
            {
                return PlayerInfoMgr.playerCrystal >= Price;
            }
        }

        public void ProcessClickAction(bool isAd=false)
        {
            if (isActionAble)
            {
                ClickButton(isAd);
            }
        }
        
        /// <summary>
        /// Does no affordability check itself; that gate sits in ProcessClickAction. It passes isAd
        /// straight to AddItemLevel.
        /// </summary>
        public virtual void ClickButton(bool isAd = false)
        {
            m_Info.AddItemLevel(isAd);

            CalculateValue();

            FirePriceUpdateEvent();
            FireValueUpdateEvent();
        }

        protected virtual void CalculateValue()
        {
        }

        protected virtual void CalculatePrice()
        {
            m_Price = 0;
        }
    }
}
