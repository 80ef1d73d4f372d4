/*
 * A gold-pig target that reuses TeddyBase's hit and death flow with fixed stats. It loads its own
 * sprite and effects and uses a pig prefab instead of table data. On death it grants exp and opens
 * a reward panel, and it does not flag or pass the level.
 */
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    public class GoldPig : TeddyBase
    {
        /// <summary>
        /// Repeats the EntityBase setup instead of calling base, and it subscribes only to
        /// ChangeBossMode, not OnPassLevel.
        /// </summary>
        public override void RegistData(TeddyItem item)
        {
            m_HitEffect = "Effect_GoldPig";
            m_HitEffect1 = "Eff_Hit1";
            m_Sprite.sprite = TMonoSingleton<GameplayMgr>.S.ResLoader.LoadSync("doll_12") as Sprite;
            m_TeddyItem = item;
            m_IsMove = false;
            m_IsDie = false;
            transform.localScale = m_ScaleInit;
            if (m_LifeShowRoot == null)
            {
                var root = new GameObject("LifeShowRoot");
                m_LifeShowRoot = root.transform;
                root.transform.SetParent(transform);
                root.transform.localPosition = new Vector3(0, 13, 0);
            }
            m_LifeHandler = WorldUIPanel.S.SetTeddyLife(m_LifeShowRoot);
            m_Sprite.transform.localPosition = new Vector3(0, m_Sprite.bounds.size.y * 0.4f, 0);

            TSingleton<EventSystem>.S.UnRegister<EventID>(EventID.ChangeBossMode, ChangeBossMode);
            TSingleton<EventSystem>.S.Register<EventID>(EventID.ChangeBossMode, ChangeBossMode);

            if (m_TeddyExtension == null)
            {
                m_TeddyExtension = new TeddyExtension();
            }
            // Passing null with isPig set makes TeddyExtension use the pig prefab.
            m_TeddyExtension.UpdateViewByData(null, m_Sprite.transform, true);

            m_RewardFull = Define.GOLD_PIG_REWARD_BASE;
            // The partial reward is two thirds of the full one: a base of 30 gives 20.
            m_Reward = (int)(m_RewardFull / 3.0f * 2.0f);

            // Fixed at 18 hp rather than a table value, which also sets the exp granted on death.
            m_InitHp = 18;
            UpdateHp();
        }

        /// <summary>
        /// The pig is a bonus beside the level's teddy: its kill neither flags nor passes the level.
        /// </summary>
        public override void BeforeDie()
        {
        }

        public override void OnDeath()
        {
            DataClassHandler<GameData>.data.AddExp(m_InitHp);
            // Replaces TeddyBase's PassLevel with the pig reward panel.
            TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.PigRewardPanel);
        }

        /// <summary>
        /// Overridden so a pig kill records no teddy achievement.
        /// </summary>
        protected override void CheckTask()
        {
        }
    }
}
