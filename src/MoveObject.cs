/*
 * Procedural motion plus a breakable glass object. MoveMoments holds one serialized motion, with a
 * type, per-axis amplitude and frequency, and an optional pivot. It applies that motion each frame
 * relative to an initial pose passed in. MoveObject captures that pose in Awake, runs its
 * MoveMoments entries in array order from Update, and counts BullectCoin hits. As hits accumulate
 * it reveals breaker objects, and at zero it destroys itself with a glass-break effect.
 */
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
    [System.Serializable]
    public class MoveMoments
    {
        /// <summary>
        /// The type selects which branch of Update runs: a sine offset of position, a constant
        /// spin, a sine swing of rotation, or a sine offset of scale.
        /// </summary>
        public enum Type
        {
            Translation,
            Rotation,
            Yoyo,
            Scaling
        }

        [SerializeField]
        private Type type;

        [Header("振幅")]
        [SerializeField]
        private Vector3 amplitude;

        [Header("频率")]
        [SerializeField]
        private Vector3 frequency;

        [Header("中心")]
        [SerializeField]
        private Transform pivot;

        /// <summary>
        /// Oscillating modes compute absolute values from the captured pose rather than building on
        /// the previous frame. Rotation is the exception: it adds to the current rotation each
        /// frame.
        /// </summary>
        public void Update(Transform transform, Vector3 initialLocalPosition, Quaternion initialLocalRotation, Vector3 initialLocalScale)
        {
            Vector3 pivotPoint = initialLocalPosition;

            if (transform.parent != null)
                pivotPoint = transform.parent.position + initialLocalPosition;

            // A pivot overrides the computed point. pivotPoint is read only in the pivot branches
            // below, where it equals the pivot's world position.
            if (pivot != null)
                pivotPoint = pivot.transform.position;

            switch (type)
            {
                case Type.Translation:
                    {
                        // An axis with zero frequency or zero amplitude is skipped and keeps its
                        // current position. Example: with amplitude.x 0.5 and frequency.x 2, at
                        // Time.time π/4 the sine term is sin(π/2) = 1, so x = initial x + 0.5.
                        if (frequency.x != 0 && amplitude.x != 0)
                        {
                            Vector3 translation = transform.localPosition;
                            translation.x = initialLocalPosition.x + Mathf.Sin(Time.time * frequency.x) * amplitude.x;
                            transform.localPosition = translation;
                        }

                        if (frequency.y != 0 && amplitude.y != 0)
                        {
                            Vector3 translation = transform.localPosition;
                            translation.y = initialLocalPosition.y + Mathf.Sin(Time.time * frequency.y) * amplitude.y;
                            transform.localPosition = translation;
                        }

                        if (frequency.z != 0 && amplitude.z != 0)
                        {
                            Vector3 translation = transform.localPosition;
                            translation.z = initialLocalPosition.z + Mathf.Sin(Time.time * frequency.z) * amplitude.z;
                            transform.localPosition = translation;
                        }
                    }
                    break;
                case Type.Rotation:
                    {
                        // Amplitude acts as degrees per second, and multiplying by deltaTime keeps
                        // the spin rate independent of frame rate. Without a pivot the object
                        // turns in place.
                        if (pivot == null)
                        {
                            transform.Rotate(amplitude * Time.deltaTime);
                        }
                        else
                        {
                            // With a pivot, the object orbits the pivot's world position about
                            // world X, then Y, then Z. Both its position and its rotation change.
                            transform.RotateAround(pivotPoint, Vector3.right, amplitude.x * Time.deltaTime);
                            transform.RotateAround(pivotPoint, Vector3.up, amplitude.y * Time.deltaTime);
                            transform.RotateAround(pivotPoint, Vector3.forward, amplitude.z * Time.deltaTime);
                        }
                    }
                    break;

                case Type.Yoyo:
                    {
                        if (pivot == null)
                        {
                            // Without a pivot, each axis swings its Euler angle around the initial
                            // angle by sin(time·frequency)·amplitude degrees. Axes with zero
                            // frequency or amplitude are skipped.
                            if (frequency.x != 0 && amplitude.x != 0)
                            {
                                Vector3 rotate = transform.localRotation.eulerAngles;
                                rotate.x = initialLocalRotation.eulerAngles.x + Mathf.Sin(Time.time * frequency.x) * amplitude.x;
                                transform.localRotation = Quaternion.Euler(rotate);
                            }

                            if (frequency.y != 0 && amplitude.y != 0)
                            {
                                Vector3 rotate = transform.localRotation.eulerAngles;
                                rotate.y = initialLocalRotation.eulerAngles.y + Mathf.Sin(Time.time * frequency.y) * amplitude.y;
                                transform.localRotation = Quaternion.Euler(rotate);
                            }

                            if (frequency.z != 0 && amplitude.z != 0)
                            {
                                Vector3 rotate = transform.localRotation.eulerAngles;
                                rotate.z = initialLocalRotation.eulerAngles.z + Mathf.Sin(Time.time * frequency.z) * amplitude.z;
                                transform.localRotation = Quaternion.Euler(rotate);
                            }
                        }
                        else
                        {
                            // The initial local pose is restored first, so the RotateAround calls
                            // below produce this frame's absolute swing instead of adding to the
                            // last frame's swing.
                            transform.localRotation = initialLocalRotation;
                            transform.localPosition = initialLocalPosition;

                            transform.RotateAround(pivotPoint, Vector3.right, Mathf.Sin(Time.time * frequency.x) * amplitude.x);
                            transform.RotateAround(pivotPoint, Vector3.up, Mathf.Sin(Time.time * frequency.y) * amplitude.y);
                            transform.RotateAround(pivotPoint, Vector3.forward, Mathf.Sin(Time.time * frequency.z) * amplitude.z);
                        }
                    }
                    break;

                case Type.Scaling:
                    {
                        // Every axis is always written here. An axis with zero frequency or
                        // amplitude gets a sine term of 0 and stays at its initial scale.
                        Vector3 scale = initialLocalScale;
                        scale.x = initialLocalScale.x + Mathf.Sin(Time.time * frequency.x) * amplitude.x;
                        scale.y = initialLocalScale.y + Mathf.Sin(Time.time * frequency.y) * amplitude.y;
                        scale.z = initialLocalScale.z + Mathf.Sin(Time.time * frequency.z) * amplitude.z;
                        transform.localScale = scale;
                    }
                    break;
            }
        }
    }

    public class MoveObject : MonoBehaviour
    {
        [SerializeField]
        private MoveMoments[] m_MoveMents;

        [SerializeField]
        private GameObject m_Breaker1;

        [SerializeField]
        private GameObject m_Breaker2;

        private Vector3 m_LocalPos;
        private Quaternion m_LocalRotation;
        private Vector3 m_LocalScale;

        private int m_HitCount;
        private Animator m_Animator;

        private void Update()
        {
            if(m_MoveMents != null)
            {
                // Entries run in order on the same transform, so a later entry works on the values
                // an earlier entry just wrote.
                for (int i = 0; i < m_MoveMents.Length; ++i)
                {
                    m_MoveMents[i].Update(transform,m_LocalPos,m_LocalRotation,m_LocalScale);
                }
            }
        }

        /// <summary>
        /// Caches the pose before the first Update. Both breakers must be assigned, because they
        /// are hidden here and shown later by hits.
        /// </summary>
        public void Awake()
        {
            m_HitCount = Define.GLASS_HIT_COUNT;
            m_LocalPos = transform.localPosition;
            m_LocalRotation = transform.localRotation;
            m_LocalScale = transform.localScale;
            m_Breaker1.SetActive(false);
            m_Breaker2.SetActive(false);
        }

        private void OnCollisionEnter(Collision other)
        {
            BullectCoin coin = other.gameObject.GetComponent<BullectCoin>();
            if (coin != null)
            {
                m_HitCount--;

                // Breakers appear by remaining hits: m_Breaker2 at 2, m_Breaker1 at 1. Starting
                // from 3, three hits show m_Breaker2, then m_Breaker1, then break the glass.
                if(m_HitCount == 2)
                    m_Breaker2.gameObject.SetActive(true);

                if(m_HitCount == 1)
                    m_Breaker1.gameObject.SetActive(true);

                if (m_HitCount <= 0)
                {
                    TMonoSingleton<EffectControl>.S.PlayHitEffect(transform.position, "Eff_Glass_Break");
                    GameObject.Destroy(this.gameObject);
                }
            }
        }

        
    }
}
