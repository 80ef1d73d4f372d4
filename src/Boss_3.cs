/*
 * Boss whose m_Wind particle system plays every 9 seconds; while it plays, hits are ignored and
 * moves are skipped. A coin bullet that hits it is knocked back and recycled to the pool one
 * second later.
 */
using UnityEngine;
using Qarth;
using DG.Tweening;

namespace SydaTia.Game
{
	public class Boss_3 : BossBase
	{

		[SerializeField]
		private ParticleSystem m_Wind;

		public override void OnAnimMovePlay()
		{
			if (m_Wind.isPlaying)
				return;

			if (transform.position.x >= 11)
				isRightMove = true;
			if (transform.position.x <= -11)
				isRightMove = false;

			if (isRightMove)
				transform.DOMoveX(transform.position.x - 4, 0.3f);
			else
				transform.DOMoveX(transform.position.x + 4, 0.3f);
		}

		protected override void Update()
		{
			m_Anim.speed = m_Shief != null && m_Shief.isPlaying ? 0 : 1;

			m_Timer += Time.deltaTime;
			// Unlike the base, this timer plays m_Wind, while the animator is still frozen only by
			// m_Shief.
			if (m_Timer >= 9)
			{
				m_Wind.Play(true);
				m_Timer = 0;
			}
		}

		public override void Hit()
		{
			if (m_Wind.isPlaying)
				return;
			base.Hit();
		}
		//狮王子弹专用
		void OnCollisionEnter(Collision collision)
        {

            BullectCoin bullet = collision.gameObject.GetComponent<BullectCoin>();

            //子弹回弹
            if (bullet != null)
            {
				// The velocity is set to ten times the collision impulse, sending the bullet away
				// along it.
				bullet.GetComponent<Rigidbody>().velocity = collision.impulse * 10;
                //删除子弹
				GameExtensions.CallWithDelay(this, () => 
				{
					// The closure holds this bullet, so each collision recycles its own bullet
					// after the delay.
					TMonoSingleton<GameObjectPoolMgr>.S.Recycle(bullet.gameObject);
				},1f);
            }
        }
	}
}
