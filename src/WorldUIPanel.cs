using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using Qarth;
using UnityEngine.UI;


namespace SydaTia.Game
{
    /// <summary>
    /// Screen layer for world-anchored UI: life bars, floating +1 coin labels and crystal pickups.
    /// OnUIInit stores the panel in the static S and builds three object pools from serialized
    /// templates, so the other methods need it to have run. Life bars are allocated and recycled by
    /// callers, coin labels recycle themselves when their animation ends, and crystals recycle when
    /// their flight finishes.
    /// </summary>
    public class WorldUIPanel : AbstractPanel
    {
        /// <summary>
        /// Set in OnUIInit; null before then.
        /// </summary>
        public static WorldUIPanel S;

        [SerializeField]
        private TeddyLifeHandler m_HandlerTeddyLife;

        [SerializeField]
        private CoinAddHandler m_HandlerAddCoin;

        [SerializeField]
        private Image m_ImgCrystal;

        public Vector3 PosCrystal { set; get; }

        private Vector2 m_LastTouchPos;

        private GameObjectPool m_GameObjPollLife;

        private GameObjectPool m_GameObjPollAddCoin;

        private GameObjectPool m_GameObjPollCrystal;

        protected override void OnUIInit()
        {
            S = this;

            InitLifePool();
        }

        void InitLifePool()
        {
            // The life and coin pools use UIPoolStrategy; the crystal pool passes no strategy.
            m_GameObjPollLife = TMonoSingleton<GameObjectPoolMgr>.S.
               CreatePool("TeddyLife", m_HandlerTeddyLife.gameObject, -1, 5, TSingleton<UIPoolStrategy>.S);


            m_GameObjPollAddCoin = TMonoSingleton<GameObjectPoolMgr>.S.
               CreatePool("AddCoinPoll", m_HandlerAddCoin.gameObject, -1, 5, TSingleton<UIPoolStrategy>.S);


            m_GameObjPollCrystal = TMonoSingleton<GameObjectPoolMgr>.S.
               CreatePool("ImgCrystal", m_ImgCrystal.gameObject, -1, 5);
        }

        protected override void OnOpen()
        {

        }

        public TeddyLifeHandler SetTeddyLife(Transform target)
        {
            GameObject lifeObj = m_GameObjPollLife.Allocate();
            // Passing true keeps the world position when reparenting; the handler then follows
            // target.
            lifeObj.transform.SetParent(transform, true);
            TeddyLifeHandler handler = lifeObj.GetComponent<TeddyLifeHandler>();
            handler.followTransform = target;
            return handler;
        }

        /// <summary>
        /// Pass the object returned by SetTeddyLife so it goes back to the life pool.
        /// </summary>
        public void DestoryTeddyLife(GameObject lifeObj)
        {
            m_GameObjPollLife.Recycle(lifeObj);
        }

        public CoinAddHandler AllocateAddCoinText(Vector3 target)
        {
            CoinAddHandler handler =
                  m_GameObjPollAddCoin.Allocate().GetComponent<CoinAddHandler>();
            handler.followPosition = target;
            handler.transform.SetParent(transform);
            // Show starts the animation at once and the label recycles itself when done, so
            // callers need not recycle it.
            handler.Show();
            return handler;
        }

        public void RecyleGoldFlyrText(CoinAddHandler handler)
        {
            m_GameObjPollAddCoin.Recycle(handler.gameObject);
        }

		public void CreateCrystal(int count, Vector3 initPos)
        {

			for (int i = 0; i < count; i++)
			{
				GameObject crystal = m_GameObjPollCrystal.Allocate();
				crystal.transform.parent = transform;

				crystal.transform.position = initPos;

				// x and y are drawn separately from OFFECT_POS, so with three entries a crystal
				// can scatter to nine offsets.
				float x = Define.OFFECT_POS[RandomHelper.Range(0, Define.OFFECT_POS.Length)];
				float y = Define.OFFECT_POS[RandomHelper.Range(0, Define.OFFECT_POS.Length)];
				// Two stages: a 0.8 s OutCubic scatter, then 0.3 s to PosCrystal, read only when
				// the second stage starts, then back to the pool.
				crystal.transform.DOMove(initPos + new Vector3(x, y, 0), 0.8f).SetEase(Ease.OutCubic).OnComplete(() =>
				 {
					 crystal.transform.DOMove(PosCrystal, 0.3f).OnComplete(() =>
					{
						m_GameObjPollCrystal.Recycle(crystal);
					});
				 });
			}
		}

	}
}
