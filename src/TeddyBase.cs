/*
 * The level's main teddy target. It loads sprite, hp, reward and display model from
 * TDNewTeddyTable and patrols along x once StartMove runs. A kill sets the level-pass flag before
 * the death animation, records an achievement when the pulse ends, and passes the level after it
 * is recycled.
 */
using UnityEngine;
using DG.Tweening;
using Qarth;

namespace SydaTia.Game
{
    public class TeddyBase : EntityBase
    {
        public override void RegistData(TeddyItem item)
        {
            if (m_AnimSeq != null)
            {
                m_AnimSeq.Kill();
                m_AnimSeq = null;
            }
            var data = TDNewTeddyTable.GetData(item.id);
            m_HitEffect = "Eff_BigSpla";
            m_HitEffect1 = "Eff_Spla";

            // The sprite must be set before base.RegistData, which places it using the sprite's
            // bounds.
            m_Sprite.sprite = TMonoSingleton<GameplayMgr>.S.ResLoader.LoadSync(data.teddyName) as Sprite;
            base.RegistData(item);

            m_RewardFull = data.amount;
            // Partial reward is two thirds of the table amount: 30 gives 20.
            m_Reward = (int)(m_RewardFull / 3.0f * 2.0f);

            m_InitHp = (int)data.hp;
            UpdateHp();

            if (m_TeddyExtension == null)
            {
                m_TeddyExtension = new TeddyExtension();
            }
            m_TeddyExtension.UpdateViewByData(data, m_Sprite.transform);

            // Random starting direction: Range(0, 2) yields 0 or 1, left on 1.
            moveLeft = Qarth.RandomHelper.Range(0, 2) > 0 ? true : false;
        }



        private Sequence m_AnimSeq;
        private bool moveLeft = true;
        private void Update()
        {
            if (TMonoSingleton<MachineMgr>.S.IsGamePause || m_IsDie)
            {
                return;
            }
            if (m_IsMove)
            {
                // Reverses at x = 20 and x = -20, moving 10 units/s in local space.
                if (transform.position.x >= 20)
                {
                    moveLeft = true;
                }
                else if (transform.position.x <= -20)
                {
                    moveLeft = false;
                }
                transform.Translate(new Vector3(moveLeft ? -1 : 1, 0, 0) * Time.deltaTime * 10f);
            }
        }

        public override void BeforeDie()
        {
            base.BeforeDie();
            // Flagged as soon as the kill is confirmed, before the 1.8 s death pulse.
            TSingleton<LevelMgr>.S.LevelPassFlag = true;
        }

        public override void OnDeath()
        {
            base.OnDeath();
            // Runs after recycling through RecyleEntity; the true argument takes the
            // instant-removal path in OnPassLevel.
            TSingleton<LevelMgr>.S.PassLevel(true);
        }

        protected override void CheckTask()
        {
            base.CheckTask();
            DataClassHandler<GameData>.data.AddFinalTaskTeddy(TDNewTeddyTable.GetData(m_TeddyItem.id).achiveId);
        }
    }
}
