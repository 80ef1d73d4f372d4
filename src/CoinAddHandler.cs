/*
 * Floating "+1" coin label: Show grows and fades it over one second while drifting up 120 units,
 * then returns itself to WorldUIPanel's pool.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Qarth;
using SydaTia.Game;

namespace SydaTia.Game
{
    public class CoinAddHandler : WorldUIBindPos
    {
        [SerializeField]
        Text m_TxtAdd;
        [SerializeField]
        Image m_ImgCoin;
        public void Show()
		{
			m_TxtAdd.text = "+1";
			// Alpha is reset to 1 because a pooled instance keeps the faded alpha of its last run.
			m_TxtAdd.color = new Color(m_TxtAdd.color.r, m_TxtAdd.color.g, m_TxtAdd.color.b, 1);
			transform.DOScale(1.4f, 1f);
			m_TxtAdd.DOFade(0, 1f);

			transform.DOBlendableLocalMoveBy(new Vector3(0, 120, 0), 1f).SetEase(Ease.Linear).SetDelay(0.1f).OnComplete(() =>
					   {
						   WorldUIPanel.S.RecyleGoldFlyrText(this);
					   });
		}
	}
}
