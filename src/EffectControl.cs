/*
 * Preloads effect prefabs into named object pools and plays pooled effects in the world or inside
 * UI elements. InitEffectControl must run first, because it stores the loader that Init uses to
 * fill the pools. The play methods then allocate by pool key and return early when the pool yields
 * nothing; the coin effect still runs its callback in that case. Each allocated effect gets a
 * ParticleCtrller if it lacks one, and the UI variant also gets a UIEffect for sorting.
 */
using System;
using DG.Tweening;
using DoozyUI;
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    public class EffectControl : TMonoSingleton<EffectControl>
    {
        /// <summary>
        /// Loader stored by InitEffectControl and used by Init to load every prefab synchronously.
        /// </summary>
        ResLoader   m_Loader;

        [SerializeField]
        private LineRenderer m_LineDirection;
        [SerializeField]
        private LineRenderer m_LineRetry;
        [SerializeField]
        private LineRenderer m_LineGuide;
        

        public void InitEffectControl(ResLoader loader)
        {
            Log.i("InitEffectControl.");

            m_Loader = loader;

            Init();
        }

        /// <summary>
        /// Registers one pool per prefab, mostly keyed by the prefab name, except CFX2_Big_Splash,
        /// which is pooled as "splash". Play calls must pass these keys. Both numeric arguments go
        /// to AddPool as given.
        /// </summary>
        void Init()
        {
            UnityEngine.GameObject prefab = m_Loader.LoadSync("CFX2_Big_Splash") as UnityEngine.GameObject;
            GameObjectPoolMgr.S.AddPool("splash", prefab, 6, 1);

            //初始化命中特效
            prefab = m_Loader.LoadSync("SparkHit") as UnityEngine.GameObject;
            GameObjectPoolMgr.S.AddPool("SparkHit", prefab, 10, 2);

            //初始化爆炸特效
            prefab = m_Loader.LoadSync("DieBomb") as UnityEngine.GameObject;
            GameObjectPoolMgr.S.AddPool("DieBomb", prefab, 6, 1);

            prefab = m_Loader.LoadSync("eff_Smoke") as UnityEngine.GameObject;
            GameObjectPoolMgr.S.AddPool("eff_Smoke", prefab, 6, 1);

            prefab = m_Loader.LoadSync("Eff_Spla") as UnityEngine.GameObject;
            GameObjectPoolMgr.S.AddPool("Eff_Spla", prefab, -1, 10);

            prefab = m_Loader.LoadSync("Eff_BigSpla") as UnityEngine.GameObject;
            GameObjectPoolMgr.S.AddPool("Eff_BigSpla", prefab, 5, 3);
            
            prefab = m_Loader.LoadSync("GlowOrbYellow2") as UnityEngine.GameObject;
            GameObjectPoolMgr.S.AddPool("GlowOrbYellow2", prefab, 5, 3);
            
            //初始化烟花
            prefab = m_Loader.LoadSync("eff_firework") as UnityEngine.GameObject;
            GameObjectPoolMgr.S.AddPool("eff_firework", prefab, 5, 3);

            prefab = m_Loader.LoadSync("eff_firework_big") as UnityEngine.GameObject;
            GameObjectPoolMgr.S.AddPool("eff_firework_big", prefab, 5, 3);
            
            //Great！
            prefab = m_Loader.LoadSync("Effect_Great") as UnityEngine.GameObject;
            GameObjectPoolMgr.S.AddPool("Effect_Great", prefab, 10, 3);
            
            prefab = m_Loader.LoadSync("PowerTrail") as UnityEngine.GameObject;
            GameObjectPoolMgr.S.AddPool("PowerTrail", prefab, 100, 50);
            
            //金币猪
            prefab = m_Loader.LoadSync("Effect_GoldPig") as UnityEngine.GameObject;
            GameObjectPoolMgr.S.AddPool("Effect_GoldPig", prefab, 100, 50);
            
            //打击反馈
            prefab = m_Loader.LoadSync("Eff_Hit1") as UnityEngine.GameObject;
            GameObjectPoolMgr.S.AddPool("Eff_Hit1", prefab, 100, 50);
            
            //玻璃破碎
            prefab = m_Loader.LoadSync("Eff_Glass_Break") as UnityEngine.GameObject;
            GameObjectPoolMgr.S.AddPool("Eff_Glass_Break", prefab, 100, 50);
            
            //初始化缩放金币特效
            prefab = m_Loader.LoadSync("Effect_ScaleWithGold") as UnityEngine.GameObject;
            GameObjectPoolMgr.S.AddPool("Effect_ScaleWithGold", prefab, 100, 10);

            prefab = m_Loader.LoadSync("Eff_DiamondBigGet") as UnityEngine.GameObject;
            GameObjectPoolMgr.S.AddPool("Eff_DiamondBigGet", prefab, 5, 3);
        }

        /// <summary>
        /// Clears particles left over from the previous use before reparenting, moving and
        /// replaying, so a reused pooled effect does not show old particles at its new spot.
        /// </summary>
        private void PlayParticleSystem(UnityEngine.GameObject effect, UnityEngine.Vector3 position)
        {
            var ps = effect.GetComponent<UnityEngine.ParticleSystem>();
            ps.Clear();
            ps.transform.SetParent(transform);
            ps.transform.position = position;
            ps.Play();
        }


        /// <summary>
        /// Estimates how long a system runs. It returns -1 when looping and 0 when emission is off.
        /// Otherwise it adds the start delay to the start lifetime, or to the larger of duration
        /// and lifetime when rate over distance is positive. Example: delay 0.2, lifetime 1 and
        /// duration 3 give 3.2 with distance emission and 1.2 without. The interval comparison
        /// keeps the result at 0 or above.
        /// </summary>
        private float ParticleSystemLength(ParticleSystem ps)
        {
            float interval = 0f;
            if (ps.emission.enabled)
            {
                if (ps.main.loop)
                {
                    return -1f;
                }
                else
                {
                    float length = 0f;
                    if (ps.emission.rateOverDistanceMultiplier <= 0f)
                    {
                        length = ps.main.startDelayMultiplier + ps.main.startLifetimeMultiplier;
                    }
                    else
                    {
                        length = ps.main.startDelayMultiplier + Mathf.Max(ps.main.duration, ps.main.startLifetimeMultiplier);
                    }

                    if (length > interval)
                    {
                        interval = length;
                    }
                }
            }
            return interval;
        }

        /// <summary>
        /// Places the pooled diamond effect at src under trs's parent. After a 0.5 s delay, it
        /// shrinks the effect to half scale and moves it to des over duration. The callback runs
        /// when the move completes, or at once if no effect could be allocated, so callers receive
        /// it in both cases.
        /// </summary>
        public void PlayGetBigCoinsEffect(Transform trs , Vector3 src , Vector3 des , System.Action callback = null, float duration = 0.5f)
        {
            GameObject effect = Qarth.GameObjectPoolMgr.S.Allocate("Eff_DiamondBigGet");
            if (effect == null)
            {
                if (callback != null)
                {
                    callback.Invoke();
                }

                return;
            }
            
            // SetMaxTimeUseless pairs with ResetMaxTimeUseful in the completion handler below,
            // bracketing the tweened flight.
            effect.AddMissingComponent<ParticleCtrller>().SetMaxTimeUseless();
            
            effect.transform.SetParent(trs.parent);
            effect.transform.position = src;
            effect.transform.localScale = Vector3.one;
            // Scale and move use the same delay and duration, so they finish together.
            effect.transform.DOScale(Vector3.one* 0.5f, duration).SetDelay(0.5f);

            // des is a position local to trs's parent, because the effect is parented there and
            // moved with DOLocalMove.
            effect.transform.DOLocalMove(des, duration).SetDelay(0.5f).OnComplete(
                () => {
                    if (callback != null)
                    {
                        callback.Invoke();
                    }
                    effect.GetComponent<ParticleCtrller>().ResetMaxTimeUseful();

                }
            );

        }


        /// <summary>
        /// Places a pooled effect, found by its pool key, at a world position. It goes under parent
        /// when one is given and under this object otherwise.
        /// </summary>
        public void PlayHitEffect(Vector3 pos, string name ,Transform parent = null)
        {
            GameObject effect = Qarth.GameObjectPoolMgr.S.Allocate(name);
            if(effect == null)
            {
                return;
            }

            effect.AddMissingComponent<ParticleCtrller>();
            if (parent == null)
            {
                effect.transform.SetParent(transform);
            }
            else
            {
                effect.transform.SetParent(parent);
            }
            effect.transform.position = pos;
        }

        /// <summary>
        /// Like PlayHitEffect, but always under the gameplay effect root and with a uniform scale;
        /// for example, 2 doubles every axis.
        /// </summary>
        public void PlayEffectScale(Vector3 pos, string name, float scale = 1f)
        {
            GameObject effect = Qarth.GameObjectPoolMgr.S.Allocate(name);
            if (effect == null)
            {
                return;
            }

            effect.AddMissingComponent<ParticleCtrller>();
            effect.transform.SetParent(GameplayMgr.S.trsRootEffect);
            effect.transform.position = pos;
            effect.transform.localScale = Vector3.one * scale;
        }


        /// <summary>
        /// Shows a particle effect inside a UI element. It centres the effect on parent and scales
        /// it by the given factor (50 by default), then plays it.
        /// </summary>
        public void PlayUiEffect(string name, Transform parent, UIElement element, float scale = 50f)
        {
            GameObject effect = Qarth.GameObjectPoolMgr.S.Allocate(name);
            if (effect == null)
            {
                return;
            }
            // Layer 5 is Unity's built-in UI layer, so cameras that render UI include these
            // particles.
            effect.SetAllLayer(5);

            effect.AddMissingComponent<ParticleCtrller>();
            effect.transform.SetParent(parent);
            effect.transform.localPosition = Vector3.zero;
            effect.transform.localScale = Vector3.one * scale;
            
            // UIEffect ties the particles to the target UIElement and renders them on the "UI"
            // sorting layer at order 50.
            UIEffect uiEffect = effect.AddMissingComponent<UIEffect>();
            uiEffect.targetUIElement = element;
            uiEffect.RegisterToUIManager();
            uiEffect.useCustomOrderInLayer = true;
            uiEffect.useCustomSortingLayerName = true;
            uiEffect.customSortingLayerName = "UI";
            uiEffect.customOrderInLayer = 50;
            
            effect.GetComponent<ParticleSystem>().Play();
        }
        
        
    }
}
