/*
 * Boss variant that moves without checking m_Shief and whose Update only spins m_HalfRing about
 * its local Y axis at 30 degrees per second, so the base timer, m_Shief and the animator freeze
 * never run.
 */
using DG.Tweening;
using UnityEngine;

namespace SydaTia.Game
{
	public class Boss_1 : BossBase
	{

		[SerializeField]
		private GameObject m_HalfRing;

		public override void OnAnimMovePlay()
		{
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
			Vector3 raw = m_HalfRing.transform.localRotation.eulerAngles;
			Quaternion next = Quaternion.Euler(0, raw.y + 30 * Time.deltaTime, 0);
			m_HalfRing.transform.localRotation = next;
		}
	}
}
