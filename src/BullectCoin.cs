/*
 * Drives one pooled coin from launch to payout. Init either makes a fresh coin, registered with
 * GameData and fired as a damaging projectile, or restores a saved coin as a still, kinematic
 * body. OnCollisionEnter does the hit logic once, since the damage flag clears on the first
 * contact. Update keeps the saved CoinData position in sync. When the coin drops below y = -10 it
 * pays out, if it passed an AddCoin trigger, and then leaves GameData and the pool. Upgrade raises
 * the coin's type in data and swaps its look after a delay.
 */
using UnityEngine;
using Qarth;
using System;
using SydaTia.Game;
using DG.Tweening;

namespace SydaTia.Game
{
    public class BullectCoin : MonoBehaviour
    {
        [SerializeField]
        private Rigidbody m_RigBody;

        public Vector3 velocy;
        /// <summary>
        /// Set while touching a "Wheel"; Update then slides the coin along world +x.
        /// </summary>
        private bool m_MoveLeft;
        /// <summary>
        /// Set by passing an "AddCoin" trigger; only such coins pay out when they fall away.
        /// </summary>
        private bool m_AddCoin;
        /// <summary>
        /// True only for freshly launched coins until their first collision, so a coin can hurt a
        /// teddy or boss at most once.
        /// </summary>
        private bool m_IsDamage;

        private CoinData m_CoinData;
        public CoinData CoinData
        {
            get
            {
                return m_CoinData;
            }
        }
        private CoinType m_Type;

        /// <summary>
        /// When set, the first collision asks LevelMgr to check for level failure, then clears so
        /// it runs only once.
        /// </summary>
        private bool m_CheckLevelFail;

        /// <summary>
        /// Base scale for plain coins; SetMaterial uses 1.5 times this for the metal types.
        /// </summary>
        private Vector3 m_ScaleInit = new Vector3(8, 12, 8);

        /// <summary>
        /// Must run on every pool reuse, because it resets tag, velocity and flags left over from
        /// the coin's last life.
        /// </summary>
        public void Init(CoinType coinType, string tag = "Untagged", bool AddForce = true, CoinData coinData = null, bool checkLevelFail = false)
        {
            m_CheckLevelFail = checkLevelFail;
            m_Type = coinType;
            SetMaterial();
            gameObject.tag = tag;
            m_AddCoin = false;
            m_RigBody.velocity = Vector3.zero;
            if (coinData == null)
            {
                //新创建
                m_CoinData = new CoinData();
                m_CoinData.type = (int)m_Type;
                DataClassHandler<GameData>.data.AddCoin(m_CoinData);
                if (AddForce)
                {
                    // VelocityChange ignores mass, so the coin leaves at 150 units/s along its
                    // local -forward.
                    m_RigBody.AddForce(-transform.forward * 150, ForceMode.VelocityChange);
                    m_RigBody.constraints = RigidbodyConstraints.FreezeRotation;
                    transform.gameObject.SetAllLayer((int)Layers.Bullet);
                }
                m_IsDamage = true;
            }
            else
            {
                //读存储数据
                transform.gameObject.SetAllLayer((int)Layers.Still);
                m_CoinData = coinData;
                m_RigBody.isKinematic = true;
                m_IsDamage = false;
            }

            m_MoveLeft = false;
        }

        public void SetKin(bool isKin)
        {
            m_RigBody.isKinematic = false;
        }
        private void OnCollisionEnter(Collision other)
        {
            // Any contact moves the coin off the Bullet layer, so after its first hit it behaves
            // as a resting coin.
            transform.gameObject.SetAllLayer((int)Layers.Still);
            if (other.gameObject.CompareTag("Wheel"))
            {
                m_MoveLeft = true;
            }
            if (other.gameObject.CompareTag("Teddy") || other.gameObject.CompareTag("Wall") || other.gameObject.CompareTag("Boss"))
            {
                m_RigBody.constraints = RigidbodyConstraints.None;
                m_RigBody.velocity = Vector3.zero;
                // Knocks the coin forward and down at a random speed from RandomHelper.Range(13,
                // 20), with rotation now free, so it tumbles off what it hit.
                m_RigBody.AddForce((Vector3.forward + Vector3.down) * RandomHelper.Range(13, 20), ForceMode.VelocityChange);
            }

            if (other.gameObject.CompareTag("Teddy") && m_IsDamage)
            {
                Vector3 side = other.contacts[0].point;

                TMonoSingleton<EffectControl>.S.PlayHitEffect(side, "SparkHit");
                TMonoSingleton<AudioMgr>.S.PlaySound(GameSound.Hit);
                other.gameObject.GetComponent<TeddyBase>().Hit();
            }

            var boss = other.gameObject.GetComponent<BossBase>();
            if (boss != null && m_IsDamage)
            {
                boss.Hit();
            }

            // When two coins still tagged "Coin" meet, both stop and this one is untagged, so the
            // pair settles and this coin does not trigger the rule again.
            if (gameObject.CompareTag("Coin") && other.gameObject.CompareTag("Coin"))
            {
                gameObject.tag = "Untagged";
                m_RigBody.velocity = Vector3.zero;
                if (other.transform.GetComponent<Rigidbody>())
                {
                    other.transform.GetComponent<Rigidbody>().velocity = Vector3.zero;
                }
            }
            if (m_CheckLevelFail)
            {
                TSingleton<LevelMgr>.S.CheckLevelFail();
                m_CheckLevelFail = false;
            }
            // Cleared after the checks above, so damage applies on this first contact only.
            m_IsDamage = false;
        }

        public void Upgrade()
        {
            DataClassHandler<GameData>.data.UpgradeCapCoin(m_CoinData.type);
            // Data is upgraded first and m_Type is read back from it, so view and save stay in
            // step; the material swap, sound and smoke wait 0.5 s.
            m_CoinData.Updrate();
            m_Type = (CoinType)m_CoinData.type;
            this.CallWithDelay(() => { SetMaterial(); 
                TMonoSingleton<AudioMgr>.S.PlaySound(GameSound.LevelUp);
                TMonoSingleton<EffectControl>.S.PlayHitEffect(transform.position, "eff_Smoke", transform);
                
            }, 0.5f);
        }

        private void OnCollisionExit(Collision other)
        {
            if (other.gameObject.CompareTag("Wheel"))
            {
                m_MoveLeft = false;
            }
        }

        private void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag("AddCoin"))
            {
                m_AddCoin = true;
            }
        }

        private void Update()
        {
            // While paused nothing moves or pays out, and the saved position is not updated.
            if (TMonoSingleton<MachineMgr>.S.IsGamePause)
            {
                return;
            }
            if (m_CoinData != null)
            {
                m_CoinData.UpdatePos(transform);
            }
            if (m_MoveLeft)
            {
                transform.Translate(new Vector3(1, 0, 0) * Time.deltaTime * 10f, Space.World);
            }

            // Below y = -10 the coin counts as gone: reward if earned, drop it from save data, and
            // return it to the pool.
            if(transform.position.y < -10)
            {
                if (m_AddCoin)
                {
                    CalReward();
                }
                DataClassHandler<GameData>.data.RemoveCoin(m_CoinData);
                TMonoSingleton<GameObjectPoolMgr>.S.Recycle(gameObject);
            }
            velocy = m_RigBody.velocity;
        }

        private void CalReward()
        {
            // Plain coins pay one token and show floating text; every other type plays its drop
            // sound and adds one to the cap-coin count indexed by its CoinType value.
            if (m_Type == CoinType.Coin)
            {
                TMonoSingleton<AudioMgr>.S.PlaySound(GameSound.CoinDrop);
                PlayerInfoMgr.AddTokens(1);
                WorldUIPanel.S.AllocateAddCoinText(new Vector3(transform.position.x, 3, 25));
            }
            else
            {
                string sound = string.Empty;
                switch (m_Type)
                {
                    case CoinType.BronzeCoin:
                        sound = GameSound.BronzeDrop;
                        break;
                    case CoinType.CopperCoin:
                        sound = GameSound.CopperDrop;
                        break;
                    case CoinType.SilverCoin:
                        sound = GameSound.SilverDrop;
                        break;
                    case CoinType.GoldCoin:
                        sound = GameSound.GoldDrop;
                        break;
                }
                TMonoSingleton<AudioMgr>.S.PlaySound(sound);
                DataClassHandler<GameData>.data.AddCapCoinCount((int)m_Type, 1);
            }
        }

        private void SetMaterial()
        {
            // Metal coins use 1.5 times the base scale, (12, 18, 12); the Coin case below resets
            // to (8, 12, 8).
            transform.localScale = m_ScaleInit * 1.5f;
            string mat = string.Empty;
            switch (m_Type)
            {
                case CoinType.Coin:
                    mat = "MCoin";
                    transform.localScale = m_ScaleInit;
                    break;
                case CoinType.BronzeCoin:
                    mat = "MBronzeCoin";
                    break;
                case CoinType.CopperCoin:
                    mat = "MCopperCoin";
                    break;
                case CoinType.SilverCoin:
                    mat = "MSilverCoin";
                    break;
                case CoinType.GoldCoin:
                    mat = "MGoldCoin";
                    break;
            }
            GetComponent<Renderer>().material = TMonoSingleton<GameplayMgr>.S.ResLoader.LoadSync(mat) as Material;
        }
    }
}
