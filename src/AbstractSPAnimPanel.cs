using UnityEngine;
using Qarth;
using DG.Tweening;

namespace SydaTia.Game
{
	/// <summary>
	/// A pop-up that grows out of the world position it is opened from (args[0], a Vector3; none
	/// means in place) and, on OnAnimClose, shrinks back there, hides with its animation and closes.
	/// </summary>
	public class AbstractSPAnimPanel : AbstractAnimPanel
	{
		private const float ANIM_TIME = 0.3f;

		private Vector3 m_CenterPos;
		private Vector3 m_FromPos;
		private bool m_Closing;

		protected override void OnUIInit()
		{
			base.OnUIInit();
			m_CenterPos = transform.position;
		}

		protected override void OnPanelOpen(params object[] args)
		{
			base.OnPanelOpen(args);
			m_Closing = false;
			m_FromPos = (args != null && args.Length > 0 && args[0] is Vector3) ? (Vector3)args[0] : m_CenterPos;
			transform.DOKill();
			transform.position = m_FromPos;
			transform.localScale = Vector3.zero;
			transform.DOMove(m_CenterPos, ANIM_TIME);
			transform.DOScale(Vector3.one, ANIM_TIME).SetEase(Ease.OutBack);
		}

		/// <summary>
		/// Closes with the animation; calls while it is closing are ignored.
		/// </summary>
		public void OnAnimClose()
		{
			if (m_Closing)
			{
				return;
			}
			m_Closing = true;
			transform.DOKill();
			transform.DOMove(m_FromPos, ANIM_TIME);
			transform.DOScale(Vector3.zero, ANIM_TIME).OnComplete(HideSelfWithAnim);
		}

		protected override void OnPanelHideComplete()
		{
			base.OnPanelHideComplete();
			transform.position = m_CenterPos;
			transform.localScale = Vector3.one;
			CloseSelfPanel();
		}
	}
}
