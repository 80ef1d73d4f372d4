/*
 * Fades the mask background from fully transparent to 80% opacity over 0.4 seconds on open, and
 * back to zero over 0.4 seconds on close.
 */
using DG.Tweening;
using Qarth;
using UnityEngine;
using UnityEngine.UI;

namespace Qarth
{
	public class MyMaskPanel : AbstractPanel
	{
		[SerializeField] private RawImage m_BgImage;

		protected override void OnOpen()
		{
			// Keeps the colour and clears only alpha, so each open fades in from transparent.
			m_BgImage.color = new Color(m_BgImage.color.r, m_BgImage.color.g, m_BgImage.color.b,0);
			m_BgImage.DOFade(0.8f, 0.4f);
		}

		protected override void OnClose()
		{
			m_BgImage.DOFade(0, 0.4f);
		}
	}
}
