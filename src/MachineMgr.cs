/*
 * Runs a coin-pusher machine: it fires and spawns pooled coins, moves a physics pusher board back
 * and forth, scrolls the wheel texture, slides two obstacle colliders, and tracks the teddy or
 * boss that takes damage. OnSingletonInit registers event handlers, restores saved coins, parks
 * the pusher at the back and hooks touch input; touches aim the gun by raycast and fire, repeating
 * while held. Tick does nothing until InitWheel has run, or while paused. m_TeddyCurrent is
 * shared: CreateTeddy and SetBossMode set it, HitTeddyDie clears it, and Tick turns the gun toward
 * it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Qarth;
using HedgehogTeam.EasyTouch;

namespace SydaTia.Game
{
    /// <summary>
    /// 机器转盘管理器
    /// </summary>
    public class MachineMgr : TMonoSingleton<MachineMgr>
    {
        [SerializeField]
        private Transform m_TransWheel;
        [SerializeField]
        private Transform m_TransDrive;
        [SerializeField]
        private Transform m_TransGun;
        [SerializeField]
        private Transform m_Pos1;
        [SerializeField]
        private Transform m_Pos2;
        [SerializeField]
        private BoxCollider m_TransObs1;//障碍物
        [SerializeField]
        private BoxCollider m_TransObs2;//障碍物
        [SerializeField]
        private Transform m_ShootTrans;//子弹发射口
        [SerializeField]
        private GameObject m_PowerParEffect;//能源舱 粉色粒子
        [SerializeField]
        private ParticleSystem m_ShootPar;//粉色粒子


        private float m_DegreeDrive = -90;//推板角度变化
        private float m_DriveRate = 11;
        private float m_DriveAdd = -21;
        private float m_LastCreateTime;

        private float m_CreateTimeInterval = 0;//转盘出熊间隔
        private bool m_IsLoad = false;//转盘生成熊开启和关闭

        private float m_Degree;//转盘角度
        private float m_WheelMoveX;//转盘移动
        private Queue<TeddyItem> m_TeddyQueue = new Queue<TeddyItem>();//等待登场的熊对象列队
        private float m_SpwanY;//生成零件起始高度

        private int m_ObjSkillTimer = -1;
        private int m_IntShootTimer = -1;
        private int m_IntPowerTimer = -1;

        private float m_DegreeObj;//转盘障碍物角度
        private float m_DegreeRate = 0;//转盘障碍物角度变化率

        /// <summary>
        /// Forward limit of the pusher along z; the back stop is fixed at -32. ResetDriveValue sets
        /// this to -10 and SetDriveMaxValue sets it to 6.
        /// </summary>
        private float m_PushPos = -10;
        /// <summary>
        /// Extended strokes still owed from MaxPushSkill; each return of the pusher to the back
        /// stop uses one.
        /// </summary>
        private int m_PushCount = 0;


        /// <summary>
        /// Saved by SetGamePause so the pusher can resume with the velocity it had before the
        /// pause.
        /// </summary>
        private Vector3 m_DriveVelocity = Vector3.zero;//推盘速度
        private BullectCoin m_LastSpeCoin = null;//最近特殊硬币
        private bool m_IsBossMode = false;
        private bool m_IsPowerModeOpen = false;
        /// <summary>
        /// While true, both touch handlers return at once, so touch aiming and hold-to-fire stay
        /// off.
        /// </summary>
        private bool m_IsShowShootBtn = true;
        private bool m_IsGamePause = false;//游戏暂停
        private bool m_IsNeedGamePause = false;//设定开关
        private bool m_IsBossSign = true;//boss标识
        private bool m_MoveTowards = true;//推盘移动方向 true 向前 false向后
        /// <summary>
        /// Scale factor for the pusher force, recomputed in each Tick; it turns negative near
        /// either end, and the force then brakes the board.
        /// </summary>
        private float m_MovePercent = 1;
        private TeddyItem m_PigItem = null;

        [SerializeField]
        private bool m_IsPigRewardCDCompleted = false;//金猪奖励冷却
        /// <summary>
        /// Starts at the threshold so the gold pig check can pass before any shot; reset to 0
        /// whenever a pig is granted.
        /// </summary>
        private int m_ShotCount = Define.GOLD_PIG_PREFIX2;
        /// <summary>
        /// Cleared when a pig is granted; no further pig is granted until the IsPigRewardAvaliable
        /// setter sets it again.
        /// </summary>
        private bool m_IsPigRewardAvaliable = true;
        /// <summary>
        /// Target the gun follows in Tick; while null, the gun keeps its last aim.
        /// </summary>
        private EntityBase m_TeddyCurrent = null;

        public bool IsBossMode
        {
            get { return m_IsBossMode; }
        }

        public bool IsPigRewardAvaliable
        {
            set { this.m_IsPigRewardAvaliable = value; }
        }

        public bool IsGamePause
        {
            get { return m_IsGamePause; }
        }

        public bool IsBossSign
        {
            get { return m_IsBossSign; }
        }

        public bool IsShowShootBtn
        {
            get { return m_IsShowShootBtn; }
        }

        public BullectCoin LastSpeCoin
        {
            get { return m_LastSpeCoin; }
        }

        public override void OnSingletonInit()
        {
            base.OnSingletonInit();
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("GuideEnd", null);
            TSingleton<EventSystem>.S.Register(EventID.ForceCancleTime, ForceCancleTime);
            TSingleton<EventSystem>.S.Register(EventID.OnPowerModeChange, UpdateMachineState);
            TSingleton<EventSystem>.S.Register(EventID.OnCoinsNumChanged, CheckNeedCreatGoldPig);

            // The pusher starts at the back stop z = -32 with the short -10 limit. The obstacles
            // start with their colliders off at x = ±45, which matches the zero shift Tick
            // computes while m_DegreeObj is 0.
            ResetDriveValue();
            LoadCoin();
            m_TransDrive.position = new Vector3(m_TransDrive.position.x, m_TransDrive.position.y, -32);
            m_SpwanY = m_Pos1.transform.position.y;
            SetObsVisiable(false);
            m_TransObs1.transform.position = new Vector3(-45, m_TransObs1.transform.position.y, m_TransObs1.transform.position.z);
            m_TransObs2.transform.position = new Vector3(45, m_TransObs2.transform.position.y, m_TransObs2.transform.position.z);
            EasyTouch.On_TouchStart += OnTouchStart;
            EasyTouch.On_TouchUp += OnTouchUp;
        }

        private void CheckNeedCreatGoldPig(int key, params object[] param)
        {
            // Runs on every coin count change. A gold pig gift is granted only when tokens are at
            // or below GOLD_PIG_PREFIX1, the pig cooldown is 0, at least GOLD_PIG_PREFIX2 shots
            // were fired since the last pig, and the availability flag is set. Granting a pig
            // clears the flag and resets the shot count.
            m_IsPigRewardCDCompleted =
              (PlayerInfoMgr.playerTokens <= Define.GOLD_PIG_PREFIX1
               && DataClassHandler<GameData>.data.GetPigCD() == 0
              && m_ShotCount >= Define.GOLD_PIG_PREFIX2);

            if (m_IsPigRewardCDCompleted && m_IsPigRewardAvaliable)
            {
                m_IsPigRewardAvaliable = false;
                DataClassHandler<GameData>.data.OnGoldPigCreat();
                m_ShotCount = 0;
                m_IsPigRewardCDCompleted = false;
                (TMonoSingleton<UIMgr>.S.FindPanel(UIID.GamingPanel) as GamingPanel).AddFlyGift(GiftType.GoldPig);
            }
        }

        private void UpdateMachineState(int key, params object[] args)
        {
            // args[0] must be a bool; a call with no arguments changes nothing.
            if (args != null && args.Length > 0)
            {
                m_IsPowerModeOpen = (bool)args[0];
                this.m_PowerParEffect.SetActive(this.m_IsPowerModeOpen);
                if (m_IsPowerModeOpen)
                {
                    // Power mode turns itself off after 30 scaled seconds by calling this handler
                    // again with false; switching it on again restarts the 30 seconds.
                    TMonoSingleton<Timer>.S.Cancel(m_IntPowerTimer);
                    m_IntPowerTimer = TMonoSingleton<Timer>.S.Post2Scale(count => UpdateMachineState(0, new object[] { false }), 30f);
                }
                else
                {
                    // Runs on every switch-off, including the automatic one from the 30 second
                    // timer.
                    TSingleton<FlyGiftMgr>.S.StartCutDownCdTime();
                }
            }
        }

        private void ForceCancleTime(int key, params object[] para)
        {
            // Stops the hold-to-fire repeat that OnTouchStart posted.
            TMonoSingleton<Timer>.S.Cancel(m_IntShootTimer);
        }

        private void OnTouchStart(Gesture ges)
        {
            if (this.m_IsShowShootBtn)
            {
                return;
            }

            // The very first touch (GuideHand still 0) fires once and advances the guide, even
            // over UI; after that the key is 1.
            if (PlayerPrefs.GetInt("GuideHand", 0) == 0)
            {
                PlayerPrefs.SetInt("GuideHand", 1);
                (UIMgr.S.FindPanel<UIID>(UIID.GamingPanel) as GamingPanel).CheckGuide();
                Shoot();
            }
            // Cancelling first keeps at most one repeating fire timer alive. It also stops the
            // repeat when the new touch lands on UI.
            TMonoSingleton<Timer>.S.Cancel(m_IntShootTimer);

            if (ges.isOverGui || ges.IsOverUIElement())
            {
                return;
            }

            Ray ray = GameCamMgr.S.gameplayCamera.ScreenPointToRay(ges.position);
            CheckRayShoot(ray);
            // The repeat reads Input.mousePosition rather than the gesture, so dragging while
            // holding keeps aiming at the pointer. It is posted with a 0.2 interval and a count of
            // -1 and runs until OnTouchUp or ForceCancleTime cancels it.
            m_IntShootTimer = TMonoSingleton<Timer>.S.Post2Scale(count =>
            {
                Ray holdRay = GameCamMgr.S.gameplayCamera.ScreenPointToRay(Input.mousePosition);
                CheckRayShoot(holdRay);
            }, 0.2f, -1);
        }

        private void OnTouchUp(Gesture ges)
        {
            if (m_IsShowShootBtn)
            {
                return;
            }
            TMonoSingleton<Timer>.S.Cancel(m_IntShootTimer);
        }

        private void CheckRayShoot(Ray ray)
        {
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                // The hit point is moved to the gun's height, so the signed angle from -Z around
                // +Y is a pure yaw. A miss fires nothing; a hit turns the gun over 0.1 s and fires
                // one coin when the tween ends.
                Vector3 targetPos = new Vector3(hit.point.x, m_TransGun.position.y, hit.point.z);
                float angle = GameExtensions.AngleSigned(new Vector3(0, 0, -1), targetPos - m_TransGun.position,
                    new Vector3(0, 1, 0));
                m_TransGun.DORotate(new Vector3(m_TransGun.eulerAngles.x, angle, m_TransGun.eulerAngles.z), 0.1f)
                    .OnComplete(Shoot);
            }
        }

        /// <summary>
        /// 加载没有消掉的金币 生成零件
        /// </summary>
        private void LoadCoin()
        {
            // Each saved CoinData becomes a pooled coin at its stored position and rotation. The
            // list is kept so that SetKin(false) can be applied to all restored coins together one
            // second later.
            List<CoinData> data = DataClassHandler<GameData>.data.LstCoinData;
            List<BullectCoin> lst = new List<BullectCoin>();
            for (int i = 0; i < data.Count; i++)
            {
                GameObject obj = TMonoSingleton<GameObjectPoolMgr>.S.Allocate("Coin");
                obj.transform.SetParent(GameplayMgr.S.trsRootEntity);
                obj.transform.position = Helper.String2Vector3(data[i].posVec);
                obj.transform.eulerAngles = Helper.String2Vector3(data[i].rotVec);
                obj.GetComponent<BullectCoin>()
                    .Init((CoinType)data[i].type, "Untagged", false, data[i], false);
                lst.Add(obj.GetComponent<BullectCoin>());
            }

            this.CallWithDelay(() =>
            {
                for (int i = 0; i < lst.Count; i++)
                {
                    lst[i].SetKin(false);
                }
            }, 1f);
        }

        /// <summary>
        /// 发射零件
        /// </summary>
        public void Shoot()
        {
            // LevelMgr.Shoot decides whether a shot is allowed; when it returns false, nothing
            // else happens.
            if (TSingleton<LevelMgr>.S.Shoot(-1))
            {
                // This count feeds the gold pig condition in CheckNeedCreatGoldPig.
                m_ShotCount++;
                GameObject obj = TMonoSingleton<GameObjectPoolMgr>.S.Allocate("Coin");
                obj.transform.SetParent(GameplayMgr.S.trsRootEntity);
                obj.transform.localPosition = m_ShootTrans.position;
                // The coin is tilted 8 degrees in x and turned to the gun's current yaw.
                obj.transform.localEulerAngles = new Vector3(8, m_TransGun.localEulerAngles.y, 0);
                // The last argument is true when this shot used the last bullet.
                obj.GetComponent<BullectCoin>().Init(CoinType.Coin, "Untagged", true, null, TSingleton<LevelMgr>.S.BullectAmount <= 0);
                string clip = (m_IsPowerModeOpen) ? "DoubleShot" : GameSound.Shot;
                if (m_IsPowerModeOpen)
                {
                    GameObject trail = TMonoSingleton<GameObjectPoolMgr>.S.Allocate("PowerTrail");
                    trail.transform.SetParent(obj.transform);
                    trail.transform.localPosition = Vector3.zero;
                }

                DataClassHandler<GameData>.data.AddGuideCount();
                AudioMgr.S.PlaySound(clip);
                TSingleton<FlyGiftMgr>.S.AddShootCount();
                DataClassHandler<GameData>.data.AddShootDaily();
                // Stopping before Play restarts the muzzle particles on every shot, even when
                // shots come in quick succession.
                m_ShootPar.Stop(true, ParticleSystemStopBehavior.StopEmitting);
                m_ShootPar.Play(true);
            }
        }

        /// <summary>
        /// 初始化转盘
        /// </summary>
        public void InitWheel()
        {
            // Setting m_IsLoad lets Tick start running.
            m_LastCreateTime = -10;
            m_IsLoad = true;
        }

        /// <summary>
        /// 生成队列里的零件
        /// </summary>
        /// <param name="item"></param>
        public void AddTeddyItem(TeddyItem item)
        {
            m_TeddyQueue.Enqueue(item);
        }

        /// <summary>
        /// 转盘转动
        /// </summary>
        /// <param name="deltaTime"></param>
        public void Tick(float deltaTime)
        {
            if (m_IsLoad == false)
                return;
            if (m_IsGamePause == true)
                return;


            //推盘移动
            m_DegreeDrive += 1;

            // Angles advance by fixed steps per call, not by time: m_Degree by 2 and m_DegreeObj
            // by m_DegreeRate. Only the texture scroll below uses Time.deltaTime.
            m_Degree += 2;
            m_DegreeObj += m_DegreeRate;
            if (m_Degree >= 360)
            {
                m_Degree = m_Degree - 360;
            }

            // m_DegreeObj is held in 0..90, so at a rate of ±2 the obstacles take 45 calls to
            // slide fully in or fully out.
            if (m_DegreeObj >= 90)
            {
                m_DegreeObj = 90;
            }
            if (m_DegreeObj <= 0)
            {
                m_DegreeObj = 0;
            }

            // Scrolls the wheel texture horizontally by 0.2 UV units per second.
            m_WheelMoveX += Time.deltaTime * 0.2f;
            m_TransWheel.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(m_WheelMoveX, 0);

            // At the back stop the pusher is pinned at z = -32 and turned forward. If MaxPushSkill
            // left strokes owed, the next stroke reaches z = 6 and one is used up; otherwise the
            // limit returns to -10.
            if (m_TransDrive.position.z <= -32)
            {
                //到达底端 停下
                m_MoveTowards = true;
                m_TransDrive.GetComponent<Rigidbody>().velocity = Vector3.zero;
                m_TransDrive.position = new Vector3(m_TransDrive.position.x, m_TransDrive.position.y, -32);
                if (m_PushCount > 0)
                {
                    SetDriveMaxValue();
                    m_PushCount--;
                }
                else
                {
                    ResetDriveValue();
                }
            }
            else if (m_TransDrive.position.z >= m_PushPos)
            {
                //到达顶端 停下
                m_MoveTowards = false;
                m_TransDrive.GetComponent<Rigidbody>().velocity = Vector3.zero;
                m_TransDrive.position = new Vector3(m_TransDrive.position.x, m_TransDrive.position.y, m_PushPos);
            }

            if (m_MoveTowards)
            {
                // The force scales with the share of the stroke still to travel, minus 0.3. With
                // limit -10 (a stroke of 22) and moving forward from z = -32, the factor is 22/22
                // - 0.3 = 0.7, so the acceleration is 6 × 0.7 = 4.2. Past z = -16.6 fewer than 6.6
                // units remain, so the factor turns negative and the force brakes the board.
                m_MovePercent = Mathf.Abs(m_PushPos - m_TransDrive.position.z) / (m_PushPos + 32) - 0.3f;
            }
            else
            {
                // Moving back, the same rule uses the distance from the back stop: from z = -10 it
                // is 22/22 - 0.3 = 0.7, so the force is -4.2.
                m_MovePercent = Mathf.Abs(m_TransDrive.position.z + 32) / (m_PushPos + 32) - 0.3f;
            }

            m_TransDrive.GetComponent<Rigidbody>().AddForce(new Vector3(0, 0, m_MoveTowards ? 6 : -6) * m_MovePercent,
                ForceMode.Acceleration);

            if (m_TeddyCurrent != null)
            {
                // While a target exists, the gun's yaw is overwritten on every Tick, so it tracks
                // the teddy or boss instead of the last touch aim.
                float angle = GameExtensions.AngleSigned(new Vector3(0, 0, -1), m_TeddyCurrent.transform.position -
                                                                                m_TransGun.position, new Vector3(0, 1, 0));
                m_TransGun.localEulerAngles = new Vector3(m_TransGun.localEulerAngles.x, angle, 0);
            }

            // obsShift = sin(angle) * 11.3, so at 90 degrees the obstacles slide 11.3 inward, from ±45 to
            // ±33.7.
            float obsShift = Mathf.Sin(Mathf.Deg2Rad * m_DegreeObj) * 11.3f;
            m_TransObs1.transform.position = new Vector3(-45 + obsShift, m_TransObs1.transform.position.y,
                m_TransObs1.transform.position.z);
            m_TransObs2.transform.position = new Vector3(45 - obsShift, m_TransObs2.transform.position.y,
                m_TransObs2.transform.position.z);

            if (m_IsBossMode)
                return;
        }

        /// <summary>
        /// 是否生成小猪
        /// </summary>
        public void AddPig()
        {
            // The pig appears at a random x between -20 and 20, at y 9 and z -20 under the entity
            // root; m_PigItem keeps its data.
            m_PigItem = new GoldPigItem();
            GameObject obj = TMonoSingleton<GameObjectPoolMgr>.S.Allocate("Pig_Prefab");
            obj.GetComponent<GoldPig>().RegistData(m_PigItem);
            obj.transform.parent = GameplayMgr.S.trsRootEntity;
            obj.transform.localPosition = new Vector3(RandomHelper.Range(-20, 20), 9, -20f);
        }

        /// <summary>
        /// 生成熊
        /// </summary>
        /// <param name="id"></param>
        public void CreateTeddy(int id)
        {
            GameObject obj = TMonoSingleton<GameObjectPoolMgr>.S.Allocate("Player");
            TeddyBase entity = obj.GetComponent<TeddyBase>();
            // Set at once, so the gun tracks the teddy while it is still falling.
            m_TeddyCurrent = entity;
            entity.RegistData(DataClassHandler<GameData>.data.teddyData.GetNewTeddyById(id));
            obj.transform.parent = GameplayMgr.S.trsRootEntity;
            Vector3 targetPos = new Vector3(RandomHelper.Range(-20, 20), 9, -20f);
            // The teddy starts 50 units above a random spot, drops for 0.7 s, then makes one hop 5
            // high over 0.3 s onto that spot. Only then does it get the Teddy tag and start
            // moving. The activeSelf checks skip these later steps if the pooled object was
            // deactivated during the drop.
            obj.transform.localPosition = targetPos + Vector3.up * 50;
            obj.transform.DOLocalMoveY(targetPos.y, 0.7f).SetEase(Ease.InSine)
                .OnComplete(() =>
                {
                    if (obj.activeSelf)
                    {
                        obj.transform.DOJump(targetPos, 5f, 1, 0.3f).OnComplete(() =>
                        {
                            if (obj.activeSelf)
                            {
                                obj.tag = "Teddy";
                                entity.StartMove();
                            }
                        });
                    }
                });
        }

        /// <summary>
        /// 熊受到碰撞
        /// </summary>
        /// <param name="item"></param>
        /// <param name="posTeddy"></param>
        /// <returns></returns>
        public bool HitTeddyDie(TeddyItem item, Vector3 posTeddy)
        {
            // Damage is negative: -BuffCoinDmg, doubled on a crit, multiplied by the LevelDamage
            // effect value, then doubled again in power mode. For example, with BuffCoinDmg 5, a
            // level value of 3, a crit and power mode on: -10 × 3 × 2 = -60, which is passed to
            // item.IsDie.
            TSingleton<LevelMgr>.S.HitCount++;
            
            bool isCrit = this.isCrit();
            if(isCrit)
            {
                TMonoSingleton<EffectControl>.S.PlayHitEffect(posTeddy + new Vector3(0, 7, 5), "Effect_Great");
            }
            long levelValue = DataClassHandler<GameData>.data.GetLevelHandlerByKey("LevelDamage").EffectValue; 

            double hurt = isCrit ? 2 * (-1 * DataClassHandler<GameData>.data.BuffCoinDmg()) : (-1 * DataClassHandler<GameData>.data.BuffCoinDmg());
            
            hurt *= levelValue;
            if (this.m_IsPowerModeOpen)
            {
                hurt *= 2f;
            }
            bool isDie = item.IsDie(hurt);
            // The target is dropped only when a non-boss teddy with an id other than -1 dies; in
            // boss mode m_TeddyCurrent keeps the boss.
            if (isDie && !m_IsBossMode && item.id != -1)
            {
                m_TeddyCurrent = null;
            }

            return isDie;
        }

        public bool isCrit()
        {
            // BuffCritRate is used as a fraction: 0.25 becomes 25, and the hit is a crit when the
            // integer roll is below 25.
            int rate = RandomHelper.Range(0, 100);
           return rate < DataClassHandler<GameData>.data.BuffCritRate() * 100f;
        }

        /// <summary>
        /// 重置推盘最大位置
        /// </summary>
        private void ResetDriveValue()
        {
            m_PushPos = -10;
        }

        /// <summary>
        /// 修改推板最大位置
        /// </summary>
        private void SetDriveMaxValue()
        {
            m_PushPos = 6;
        }

        /// <summary>
        /// 推板技能
        /// </summary>
        public void MaxPushSkill()
        {
            // Each call adds one extended stroke, which Tick applies on later arrivals of the
            // pusher at the back stop.
            m_PushCount++;
        }

        /// <summary>
        /// 障碍物技能
        /// </summary>
        public void ObsSkill()
        {
            // Enabling the colliders and setting the rate to 2 slides the obstacles in. Using the
            // skill again cancels the old timer, so the 10 s count restarts. When the timer fires,
            // the rate becomes -2 and the colliders are disabled 2 s later.
            SetObsVisiable(true);
            m_DegreeRate = 2;
            TMonoSingleton<Timer>.S.Cancel(m_ObjSkillTimer);
            m_ObjSkillTimer = TMonoSingleton<Timer>.S.Post2Scale(count =>
             {
                 m_DegreeRate = -2;
                 this.CallWithDelay(() =>
                 {
                     SetObsVisiable(false);
                 }, 2f);
             }, 10f);
        }

        /// <summary>
        /// 障碍物显示与否
        /// </summary>
        /// <param name="isShow"></param>
        private void SetObsVisiable(bool isShow)
        {
            // Only the colliders' enabled flags change; Tick moves the obstacle transforms either
            // way.
            m_TransObs1.enabled = isShow;
            m_TransObs2.enabled = isShow;
        }

        /// <summary>
        /// 生成零件
        /// </summary>
        /// <param name="amount"></param>
        /// <param name="type"></param>
        public void SpawnCoin(int amount, CoinType type)
        {
            for (int i = 0; i < amount; i++)
            {
                // Each coin lands at a random x between m_Pos2 and m_Pos1 and a random z between
                // m_Pos1 and m_Pos2, at the height cached from m_Pos1 during init.
                Vector3 spawnpostatin = new Vector3(RandomHelper.Range(m_Pos2.position.x, m_Pos1.position.x), m_SpwanY,
                    RandomHelper.Range(m_Pos1.position.z, m_Pos2.position.z));
                GameObject obj = TMonoSingleton<GameObjectPoolMgr>.S.Allocate("Coin");
                obj.transform.SetParent(GameplayMgr.S.trsRootEntity);
                obj.transform.position = spawnpostatin;
                obj.transform.localEulerAngles = Vector3.zero;
                BullectCoin script = obj.GetComponent<BullectCoin>();
                // Every type other than Coin and GoldCoin overwrites m_LastSpeCoin, so after a
                // batch it holds the last special coin spawned.
                if (type != CoinType.Coin && type != CoinType.GoldCoin)
                {
                    m_LastSpeCoin = script;
                }

                // Spawned coins are tagged Coin, while fired coins stay Untagged.
                script.Init(type, "Coin", false, null, false);
            }
        }

        /// <summary>
        /// 设置boss模式
        /// </summary>
        /// <param name="isBoss"></param>
        public void SetBossMode(bool isBoss)
        {
            // A second true while already in boss mode is ignored, so no second boss spawns; false
            // always switches back to the normal music.
            if (m_IsBossMode && isBoss)
            {
                return;
            }

            m_IsBossMode = isBoss;
            if (isBoss)
            {
                AudioMgr.S.PlayBg(GameSound.BossBgm);
                TSingleton<EventSystem>.S.Send(EventID.ChangeBossMode);
                // The boss cycles through the table by sign-in id: with signId 7 and 3 rows, index
                // 1 loads p_Boss_1. The boss is parented to this manager and becomes the gun's
                // target.
                int index = DataClassHandler<GameData>.data.signData.signId % TDBossTable.count;
                GameObject obj = TMonoSingleton<GameObjectPoolMgr>.S.Allocate(string.Format("p_Boss_{0}", Mathf.Clamp(index, 0, TDBossTable.count - 1)));
                obj.transform.SetParent(transform);
                obj.transform.position = new Vector3(0, 9, -25.5f);
                BossItem bossItem = new BossItem();
                bossItem.id = index;
                // Boss hit points come from the table's fChallengeCystal value.
                bossItem.hp = TDBossTable.GetData(index).fChallengeCystal;
                BossBase boss = obj.GetComponent<BossBase>();
                boss.RegistData(bossItem);
                m_TeddyCurrent = boss;
            }
            else
            {
                AudioMgr.S.PlayBg(GameSound.BGM1);
            }
        }

        /// <summary>
        /// 游戏暂停
        /// </summary>
        /// <param name="isPause"></param>
        public void SetGamePause(bool isPause)
        {
            // Nothing changes unless m_IsNeedGamePause is true; Tick stops while m_IsGamePause is
            // set.
            if (m_IsNeedGamePause == false)
            {
                return;
            }

            if (isPause)
            {
                // Velocity is stored only when it has a z component, so pausing while the board is
                // at rest keeps the last moving velocity for the resume.
                if (m_TransDrive.GetComponent<Rigidbody>().velocity.z != 0)
                {
                    m_DriveVelocity = m_TransDrive.GetComponent<Rigidbody>().velocity;
                }

                m_TransDrive.GetComponent<Rigidbody>().isKinematic = true;
                m_TransDrive.GetComponent<Rigidbody>().velocity = Vector3.zero;
            }
            else
            {
                // A resume restores physics only if the game was actually paused, so a false
                // without a matching true leaves the rigidbody alone.
                if (m_IsGamePause == true)
                {
                    m_TransDrive.GetComponent<Rigidbody>().isKinematic = false;
                    m_TransDrive.GetComponent<Rigidbody>().velocity = m_DriveVelocity;
                }
            }

            m_IsGamePause = isPause;
        }
      
    }
}
