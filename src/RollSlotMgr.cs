/*
 * Runs the slot machine. AddRollChance queues a spin, and CheckRoll starts one only when no spin
 * is running. RollAll draws a result from the slot wheel table and gives each controller its wheel
 * id by list position. SetResult counts calls; on the third it plays a firework, applies the
 * result's reward handler, clears the running flag and starts the next queued spin.
 */
using Qarth;
using UnityEngine;
using System.Collections.Generic;

namespace SydaTia.Game
{
    public class RollSlotMgr : TMonoSingleton<RollSlotMgr>
    {
        [SerializeField]
        private List<RollController> m_LstSlotControllers = new List<RollController>();
        private int m_RollCount;
        private int m_Result;
        private int m_RollChance;
        private bool m_IsRoll;
        private int m_RollCoinCount;

        Dictionary<int, RollController> m_DicRollCon = new Dictionary<int, RollController>();

        public override void OnSingletonInit()
        {
            base.OnSingletonInit();
        }

        /// <summary>
        /// Keys are list indices. Dictionary.Add throws on a key that is already present, so a
        /// second call on the same instance fails.
        /// </summary>
        public void InitRollSprite()
        {
            for (int i = 0; i < m_LstSlotControllers.Count; i++)
            {
                m_DicRollCon.Add(i, m_LstSlotControllers[i]);
            }
        }

        public void AddRollChance()
        {
            m_RollChance++;
            CheckRoll();
        }

        void CheckRoll()
        {
            if (m_RollChance > 0 && !m_IsRoll)
            {
                m_RollChance--;
                RollAll();
            }
        }

        public void RollAll()
        {
            m_IsRoll = true;
            m_Result = TDSlotWheelTable.GetSlotResult();
            for (int i = 0; i < m_LstSlotControllers.Count; i++)
            {
                // LstWheelId needs at least as many entries as there are controllers, matched by
                // position.
                m_LstSlotControllers[i].RollSlotByRotations(TDSlotWheelTable.GetData(m_Result).LstWheelId[i]);
            }
        }

        public void SetResult(int resultId)
        {
            m_RollCount++;
            if (m_RollCount >= 3)
            {
                // The firework is placed at the second controller's x and y with z fixed at -30,
                // so the list needs at least two controllers.
                TMonoSingleton<EffectControl>.S.PlayEffectScale(new Vector3(m_LstSlotControllers[1].transform.position.x, m_LstSlotControllers[1].transform.position.y, -30f), "eff_firework_big",10f);
                GameExtensions.CreateHandler<IBaseHandler>(TDSlotWheelTable.GetData(m_Result).handler).Handler(TDSlotWheelTable.GetData(m_Result).num, false);

                m_RollCount = 0;
                m_IsRoll = false;
                CheckCoinRollCount();
                CheckRoll();
            }

        }

        void CheckCoinRollCount()
        {
            m_RollCoinCount++;
            // Compares completed spins with the interval for the current upgradeCoinIndex. Past
            // that interval, the panel opens only on a coin-type result, and the count keeps
            // growing until one lands. Example: with an interval of 5, the first coin result from
            // spin 6 on opens the panel.
            if(m_RollCoinCount > Define.UPGRADE_COIN_INTERVAL[DataClassHandler<GameData>.data.upgradeCoinIndex])
            {
                ShopType shopType = TDSlotWheelTable.GetData(m_Result).type.GetStringEnum<ShopType>();
                if (shopType == ShopType.AddBronzeCoin || shopType == ShopType.AddCopperCoin || shopType == ShopType.AddSilverCoin)
                {
                    TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.UpgradeCoinPanel);
                    m_RollCoinCount = 0;
                }
            }
        }
    }
}
