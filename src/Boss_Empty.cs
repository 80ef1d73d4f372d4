/*
 * Boss component with no registration, movement, HP display or death handling of its own; each hit
 * is forwarded to the referenced m_BossBase.
 */
using UnityEngine;

namespace SydaTia.Game
{
	public class Boss_Empty : BossBase
	{
		[SerializeField]
		protected BossBase m_BossBase;
		public override void RegistData(TeddyItem item)
		{
		}

		public override void OnAnimMovePlay()
		{
		}

		protected override void Update()
		{

		}

		public override void OnDeath()
		{
		}

		public override void UpdateHp()
		{

		}

		public override void Hit()
		{
			m_BossBase.Hit();
		}
	}
}
