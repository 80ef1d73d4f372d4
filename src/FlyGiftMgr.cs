using Qarth;

namespace SydaTia.Game
{
    /// <summary>
    /// Tracks shot counts and timers that decide when the double-reward and double-crystal gifts
    /// appear.
    /// </summary>
    public class FlyGiftMgr : TSingleton<FlyGiftMgr>
    {

        int m_ShootCount;

        int m_CystalShootCount;

        bool m_FirstBossShow;

        bool m_GfitShowAvaliable;

        bool m_IsShowGift;

        bool m_IsDoubleCystal;

        public bool IsDoubleCystal
        {
            get { return m_IsDoubleCystal; }
        }

        int m_IntTimerCd = -1;

        bool m_IsDoubleCysCheck = true;

        public override void OnSingletonInit()
        {
            base.OnSingletonInit();

            StartCutDownCdTime();
        }

        /// <summary>
        /// 开始倒计时
        /// </summary>
        public void StartCutDownCdTime()
        {
            m_ShootCount = 0;
            m_GfitShowAvaliable = false;
            m_IsShowGift = false;

            TMonoSingleton<Timer>.S.Cancel(m_IntTimerCd);
            m_IntTimerCd = TMonoSingleton<Timer>.S.Post2Scale((count =>
            {
                m_GfitShowAvaliable = true;
                TMonoSingleton<Timer>.S.Cancel(m_IntTimerCd);
                CheckGift();
            }), 90f);
        }

        /// <summary>
        /// 检测是否为第一次迎接BOSS船
        /// </summary>
        public void CheckFirstFly()
        {
            m_FirstBossShow = true;
        }

        public void AddShootCount()
        {
            // Shots are not counted before level 5; the double-crystal count also stops while its
            // gift is pending or active.
            if(DataClassHandler<GameData>.data.levelId < 5)
            {
                return;
            }

            m_ShootCount++;
            CheckGift();
            if (!m_IsDoubleCysCheck)
            {
                return;
            }
            m_CystalShootCount++;

            if (m_CystalShootCount >= 60)
            {
                // Subtracting keeps any extra shots. Counting then stops until StartDoubleCystal's
                // timer turns it back on.
                m_CystalShootCount -= 60;
                SetCheckDoubleCystalState(false);
                (TMonoSingleton<UIMgr>.S.FindPanel(UIID.GamingPanel) as GamingPanel).AddFlyGift(GiftType.DoubleCystal);
            }

        }

        void CheckGift()
        {
            // The check runs at the end of the timer and on each shot after it, so the gift shows
            // once more than 180 shots are counted; it appears at most once per countdown and never
            // after the first boss fly.
            if (m_ShootCount > 180 
                && m_GfitShowAvaliable
                && !m_IsShowGift
                && !m_FirstBossShow)
            {
                (TMonoSingleton<UIMgr>.S.FindPanel(UIID.GamingPanel) as GamingPanel).AddFlyGift(GiftType.Double);
                
                m_GfitShowAvaliable = false;
                m_IsShowGift = true;
            }
        }

        /// <summary>
        /// 设置是否检查buff状态
        /// </summary>
        /// <param name="check"></param>
        public void SetCheckDoubleCystalState(bool check)
        {
            m_IsDoubleCysCheck = check;
        }

        public void StartDoubleCystal()
        {
            m_IsDoubleCystal = true;
            SetCheckDoubleCystalState(false);

            //刷新倍率时间
            TSingleton<EventSystem>.S.Send<EventID>(EventID.UpdateDoubleTime, Define.DOUBLE_TIME);
            // Ticks each real second, 90 times, telling listeners the seconds left; on the 90th
            // tick double crystal ends and shot counting resumes.
            TMonoSingleton<Timer>.S.Post2Really(
                (count =>
                {
                    if (count >= Define.DOUBLE_TIME)
                    {
                        m_IsDoubleCystal = false;
                        SetCheckDoubleCystalState(true);
                    }
                    TSingleton<EventSystem>.S.Send<EventID>(EventID.UpdateDoubleTime, Define.DOUBLE_TIME - count);
                }), 1f, Define.DOUBLE_TIME);
        }
    }
}
