/*
 * Base behaviour for pooled targets such as teddies and the gold pig. RegistData binds a
 * TeddyItem, subscribes to boss-mode and level-pass events, and attaches a world-space life bar.
 * Hit shakes the entity and asks MachineMgr whether the hit kills it. On a kill it plays a pulse,
 * then effects and an explosion push, and finally recycles through RecyleEntity, which calls
 * OnDeath. Subclasses hook in through BeforeDie, BeforeRecyle, OnDeath and CheckTask. m_IsDie is
 * the shared guard that makes each of the death paths (kill, level pass, boss mode) recycle the
 * object only once.
 */
using UnityEngine;
using DG.Tweening;
using System;
using Qarth;

using SydaTia.Game;

namespace SydaTia.Game
{
    public class EntityBase : MonoBehaviour
    {
        [SerializeField]
        protected SpriteRenderer m_Sprite;

        protected Transform m_LifeShowRoot;
        protected TeddyExtension m_TeddyExtension;

        protected TeddyItem m_TeddyItem;
        protected bool m_IsMove;
        protected bool m_IsDie;
        protected TeddyLifeHandler m_LifeHandler;
        protected Vector3 m_ScaleInit = new Vector3(1.3f, 1.3f, 1.3f);
        protected int m_Reward;
        protected int m_RewardFull;
        /// <summary>
        /// The current hit-shake tween, kept so a new hit can kill it before starting another.
        /// </summary>
        protected Sequence m_SeqAnimShake;

        /// <summary>
        /// Effect played on a kill; m_HitEffect1 is played on a non-lethal hit.
        /// </summary>
        protected string m_HitEffect;
        protected string m_HitEffect1;

        /// <summary>
        /// Starting hp, used as the life-bar denominator and as the exp granted on death.
        /// </summary>
        protected int m_InitHp;

        public virtual void RegistData(TeddyItem item)
        {
            // Unregistering before registering keeps one subscription even when a pooled entity is
            // registered again.
            TSingleton<EventSystem>.S.UnRegister<EventID>(EventID.ChangeBossMode, ChangeBossMode);
            TSingleton<EventSystem>.S.Register<EventID>(EventID.ChangeBossMode, ChangeBossMode);

            TSingleton<EventSystem>.S.UnRegister<EventID>(EventID.OnPassLevel, OnPassLevel);
            TSingleton<EventSystem>.S.Register<EventID>(EventID.OnPassLevel, OnPassLevel);
            m_TeddyItem = item;
            m_IsMove = false;
            m_IsDie = false;
            transform.localScale = m_ScaleInit;
            // The life-bar anchor is made once and kept across pool reuse, 13 units above the
            // entity.
            if (m_LifeShowRoot == null)
            {
                var root = new GameObject("LifeShowRoot");
                m_LifeShowRoot = root.transform;
                root.transform.SetParent(transform);
                root.transform.localPosition = new Vector3(0, 13, 0);
            }
            m_LifeHandler = WorldUIPanel.S.SetTeddyLife(m_LifeShowRoot);
            // Raises the sprite by 40% of its height so it sits above the entity origin.
            m_Sprite.transform.localPosition = new Vector3(0, m_Sprite.bounds.size.y * 0.4f, 0);
        }

        private void OnPassLevel(int key, params object[] para)
        {
            m_IsMove = false;
            bool checkReward = false;
            if (para != null && para.Length > 0)
            {
                // The optional first event argument chooses an instant removal instead of the
                // bounce animation.
                checkReward = (bool)para[0];
            }
            // Guarded by m_IsDie so a kill already in progress, or a second event, does not
            // recycle twice.
            Action OnClose = () => {
                if (!m_IsDie)
                {
                    TMonoSingleton<GameObjectPoolMgr>.S.Recycle(gameObject);
                    WorldUIPanel.S.DestoryTeddyLife(m_LifeHandler.gameObject);
                    m_IsDie = true;
                }
            };
            if (checkReward)
            {
                OnClose.Invoke();
                return;
            }
            // Bounces 3 units up in 0.3 s legs, 6 yoyo loops or about 1.8 s, then bursts and is
            // removed.
            transform.DOMoveY(transform.position.y + 3, 0.3f).SetLoops(6, LoopType.Yoyo).SetEase(Ease.OutQuint).OnComplete(() =>
            {
                TMonoSingleton<EffectControl>.S.PlayHitEffect(transform.position + new Vector3(0, 7, 0), "DieBomb");
                OnClose.Invoke();
            });
        }

        /// <summary>
        /// Like OnPassLevel, this sets m_IsDie, so a later event does not recycle the pooled entity
        /// or its life bar again.
        /// </summary>
        protected void ChangeBossMode(int key, params object[] para)
        {
            if (!m_IsDie)
            {
                m_IsDie = true;
                TMonoSingleton<GameObjectPoolMgr>.S.Recycle(gameObject);
                WorldUIPanel.S.DestoryTeddyLife(m_LifeHandler.gameObject);
                TMonoSingleton<EffectControl>.S.PlayHitEffect(transform.position + new Vector3(0, 7, 0), "DieBomb");
            }
        }

        public virtual void StartMove()
        {
            m_IsMove = true;
        }

        public virtual void Hit()
        {
            if (m_IsDie)
            {
                return;
            }
            // A running shake is killed and rotation is zeroed, so repeated hits do not stack
            // rotations.
            if (m_SeqAnimShake != null)
            {
                m_SeqAnimShake.Kill();
            }
            transform.localEulerAngles = Vector3.zero;
            m_SeqAnimShake = DOTween.Sequence().Append(transform
                .DOPunchRotation(new Vector3(RandomHelper.Range(-15, 15), RandomHelper.Range(-35, 35), RandomHelper.Range(-15, 15)), 1.6f, 6).SetEase(Ease.OutQuad));

            // MachineMgr decides whether this hit is lethal; the entity only reacts to its answer.
            if (TMonoSingleton<MachineMgr>.S.HitTeddyDie(m_TeddyItem, transform.position))
            {
                // Set before the death animation so further hits return early while the pulse
                // plays.
                m_IsDie = true;
                BeforeDie();
                WorldUIPanel.S.DestoryTeddyLife(m_LifeHandler.gameObject);

                GameObject effect = TMonoSingleton<GameObjectPoolMgr>.S.Allocate("GlowOrbYellow2");
                effect.transform.position = m_Sprite.transform.position;
                effect.transform.SetParent(transform);
                var ps = effect.GetComponent<ParticleSystem>();
                ps.Clear();
                ps.Play(true);
                TMonoSingleton<AudioMgr>.S.PlaySound(GameSound.Change);

                var boom = TMonoSingleton<GameObjectPoolMgr>.S.Allocate("Effect_ScaleWithGold");
                boom.transform.position = transform.position;
                boom.transform.SetParent(TMonoSingleton<EffectControl>.S.transform);

                // Pulses at 1.5 times scale, 12 yoyo loops of 0.15 s or about 1.8 s, before the
                // final burst and recycle.
                transform.DOScale(m_ScaleInit * 1.5f, 0.15f).SetLoops(12, LoopType.Yoyo).OnComplete(() =>
                {
                    CheckTask();
                    TMonoSingleton<AudioMgr>.S.PlaySound(GameSound.Explore);
                    GameExtensions.DoBuzz(0.2f);
                    Vector3 side = new Vector3(RandomHelper.Range(-5f, 5f), RandomHelper.Range(-5f, 5f), RandomHelper.Range(-5f, 5f));
                    TMonoSingleton<GameCamMgr>.S.gameplayCamera.transform.DOPunchPosition(side, 0.1f, 10, 1).SetEase(Ease.OutQuad);
                    TMonoSingleton<EffectControl>.S.PlayHitEffect(transform.position + new Vector3(0, 7, 0), "DieBomb");
                    TMonoSingleton<EffectControl>.S.PlayHitEffect(transform.position + new Vector3(0, 7, 0), m_HitEffect);
                    Collider[] cols = Physics.OverlapSphere(transform.position, 50);
                    foreach (var col in cols)
                    {
                        if (col.GetComponent<Rigidbody>())
                        {
                            // Pushes every rigidbody within 50 units outward, such as nearby
                            // coins.
                            col.GetComponent<Rigidbody>().AddExplosionForce(0.0002f, transform.position, 50);
                        }
                    }
                    BeforeRecyle();
                    TMonoSingleton<GameObjectPoolMgr>.S.Recycle(effect);
                    // Runs last, after the glow effect returns to the pool, so OnDeath fires once
                    // the entity is gone.
                    RecyleEntity();
                });
            }
            else
            {
                Vector3 side = new Vector3(RandomHelper.Range(-1f, 1f), RandomHelper.Range(-1f, 1f), RandomHelper.Range(-1f, 1f));
                TMonoSingleton<GameCamMgr>.S.gameplayCamera.transform.DOPunchPosition(side, 0.1f, 10, 1).SetEase(Ease.OutQuad);
                TMonoSingleton<EffectControl>.S.PlayHitEffect(transform.position + new Vector3(0, 7, 0), m_HitEffect1);
            }
            // Runs on both paths, so the bar also shows the hp after a lethal hit.
            UpdateHp();

        }

        protected virtual void RecyleEntity()
        {
            TMonoSingleton<GameObjectPoolMgr>.S.Recycle(gameObject);
            OnDeath();
        }

        protected virtual void BeforeRecyle()
        {
        }

        public virtual void BeforeDie()
        {
        }

        public virtual void OnDeath()
        {
            // Exp equals starting hp: a teddy with 18 hp grants 18.
            DataClassHandler<GameData>.data.AddExp(m_InitHp);
        }

        public virtual void UpdateHp()
        {
            // Fill is current over starting hp: 9 of 18 gives 0.5.
            m_LifeHandler.UpdateLife((float)m_TeddyItem.hp / m_InitHp, m_TeddyItem.hp);
        }

        protected virtual void CheckTask()
        {

        }
    }
}
