/*
 * Runs a weighted lottery for capsule draws and grants the prop it picks. CapsuleLottery spends
 * one draw coin for the capsule and gathers the props whose unlock threshold the capsule's use
 * count has reached. It boosts their low weights and lets Draft pick one. A draw counter persists
 * across calls: once it passes the interval for the current upgrade index, the drawn prop is
 * stored as a candidate, which UpgradeProp later swaps for the next prop id. All counts live in
 * the shared GameData.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
    public class CapsuleMgr : TMonoSingleton<CapsuleMgr> {

        /// <summary>
        /// Draws since the last upgrade candidate was chosen. It goes up on every CapsuleLottery
        /// call, including calls that return 0 for lack of a coin, and drops back to 0 when a
        /// candidate is set.
        /// </summary>
        int m_DrawCount;

        /// <summary>
        /// Prop id waiting to be upgraded, with -1 meaning none. CapsuleLottery sets it and
        /// UpgradeProp clears it.
        /// </summary>
        int m_UpgradePropId = -1;

        public override void OnSingletonInit()
        {
            base.OnSingletonInit();
         
        }

        public int UpgradePropId
        {
            get { return m_UpgradePropId; }
            set { m_UpgradePropId = value; }
        }

        /// <summary>
        /// Swaps one of the candidate prop for one of the prop whose id is one higher (for example
        /// 12 becomes 13), then resets the candidate to -1.
        /// </summary>
        public void UpgradeProp()
        {
            DataClassHandler<GameData>.data.AddPropCount(m_UpgradePropId, -1);
            DataClassHandler<GameData>.data.AddPropCount(m_UpgradePropId + 1, 1);

            m_UpgradePropId = -1;
        }

        /// <summary>
        /// Returns the drawn prop id, or 0 when the player holds no coin for this capsule. The
        /// daily coin use, the analytics event and the draw counter are all recorded before that
        /// check.
        /// </summary>
        public int CapsuleLottery(int capsuleID)
        {
            DataClassHandler<GameData>.data.AddCoinUseDaily();

            DataAnalysisMgr.S.CustomEvent("UseCapsule", "id" + capsuleID);

            m_DrawCount++;

            //检测有无抽卡券
            if (DataClassHandler<GameData>.data.GetCapCoinCount(capsuleID) < 1)
            {
                //没有抽卡券
                return 0;
            }
            else
            {
                DataClassHandler<GameData>.data.AddCapCoinCount(capsuleID, -1);

                List<int> lstProp = new List<int>();
                List<int> lstWeight = new List<int>();

                // The draft-time, prop and weight lists are read in parallel by index. Entry i is
                // offered only once the capsule's use count reaches its draft-time value, so more
                // entries unlock as the capsule is used.
                for (int i = 0; i < TDCapsuleCoinTable.DraftTime2IntList(capsuleID).Count; i++)
                {
                    if (DataClassHandler<GameData>.data.GetCapCoinUseTimes(capsuleID) >= TDCapsuleCoinTable.DraftTime2IntList(capsuleID)[i])
                    {
                        lstProp.Add(TDCapsuleCoinTable.Prop2IntList(capsuleID)[i]);

                        // Weights under 100 are multiplied by the rare-prop buff and rounded up,
                        // e.g. 30 * 1.1 = 33.
                        int nWeight = TDCapsuleCoinTable.Weight2IntList(capsuleID)[i];
                        if (nWeight < 100)
                        {
                            //高级道具权重加成=本级道具权重*10% 等级强化中的高级道具概率提升
                            nWeight = UnityEngine.Mathf.CeilToInt(nWeight * DataClassHandler<GameData>.data.BuffRarePropRate());
                        }

                        lstWeight.Add(nWeight);
                    }
                }

                int nPropId = Draft(lstProp, lstWeight);

                DataClassHandler<GameData>.data.AddPropCount(nPropId, 1);

                for (int i = 0; i < TDSuitInfoTable.count; i++)
                {
                    if (DataClassHandler<GameData>.data.CheckSuitCanCompose(i))
                    {
                    }
                }

                // After more draws than the interval for the current upgradePropIndex, the drawn
                // prop becomes the upgrade candidate unless its posId is 4 or it is marked as
                // cheat. Otherwise the counter keeps growing and the next draw is checked again.
                if (m_DrawCount > Define.UPGRADE_PROP_INTERVAL[DataClassHandler<GameData>.data.upgradePropIndex]
                    && TDPropInfoTable.GetData(nPropId).posId != 4
                    && TDPropInfoTable.GetData(nPropId).isCheat != 1)
                {
                    m_DrawCount = 0;
                    m_UpgradePropId = nPropId;
                }

                return nPropId;
            }
        }

        /// <summary>
        /// Picks an entry with probability proportional to its weight, and returns 0 when the lists
        /// are empty or differ in length. For example, weights 50, 30 and 20 total 100; a roll of
        /// 65 exceeds 50, leaving 15, which is at most 30, so the second prop wins.
        /// </summary>
        private int Draft(List<int> lstProp, List<int> lstWeight)
        {
            if (lstProp.Count == 0 || lstWeight.Count == 0)
            {
                return 0;
            }

            if (lstProp.Count != lstWeight.Count)
            {
                return 0;
            }

            int nAllWeight = 0;

            for (int i = 0; i < lstWeight.Count; i++)
            {
                nAllWeight += lstWeight[i];
            }

            int nRandom = RandomHelper.Range(1, nAllWeight + 1);

            for (int i = 0; i < lstWeight.Count; i++)
            {
                if (nRandom <= lstWeight[i])
                {
                    return lstProp[i];
                }
                else
                {
                    nRandom = nRandom - lstWeight[i];
                }
            }

            // Reached only when the roll outlasts every weight; the last prop is returned as a
            // fallback.
            return lstProp[lstWeight.Count - 1];
        }

        /// <summary>
        /// Adds one of the suit only when GameData reports it can be composed; otherwise it logs an
        /// error and returns.
        /// </summary>
        public void ComposeProps2Suit(int suitId)
        {
            if (!DataClassHandler<GameData>.data.CheckSuitCanCompose(suitId))
            {
                Log.e("该套装无法合成！");
                return;
            }

            DataClassHandler<GameData>.data.AddSuitCount(suitId, 1);

            Log.e("套装{0}合成成功！", suitId);
        }
    }
}
