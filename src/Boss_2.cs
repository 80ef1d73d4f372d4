/*
 * Boss that sweeps between x = 16 and -16 on a looping tween sequence with 2-second pauses instead
 * of animator moves; its move and Update do nothing. The sequence is built at registration and
 * killed when the object is recycled.
 */
using DG.Tweening;
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
	//无限回旋镖：在左侧和右侧旋转，会有较长的停顿时间
	public class Boss_2 : BossBase
	{
		Sequence m_AnimSeq;

		protected override void PlayAnim()
		{
			m_Anim.Play("Empty");
		}

		public override void RegistData(TeddyItem item)
		{
			transform.position = new Vector3(16, 9, -25.5f);
			base.RegistData(item);

			// The guard keeps a repeat registration from stacking a second sequence; BeforeRecyle
			// nulls it so the next spawn rebuilds it.
			if (m_AnimSeq == null)
			{
				m_AnimSeq = DOTween.Sequence().
				Append(transform.DOMoveX(-16, 0.2f).SetDelay(2)).
				Append(transform.DOMoveX(16, 0.2f).SetDelay(2));
				m_AnimSeq.SetLoops(-1, LoopType.Yoyo);
			}
		}

		protected override void  BeforeRecyle()
		{
			transform.DOKill();
			// Killing the transform's tweens leaves the sequence running, so it is killed itself.
			m_AnimSeq.Kill();
			m_AnimSeq = null;
		}

		public override void OnAnimMovePlay()
		{
		}

		protected override void Update()
		{

		}
	}
}
