/*
 * Health bar following a world transform: sets the fill to the given fraction and writes hp
 * rounded up, e.g. 12.1 becomes 13, into a text that it then hides.
 */
using UnityEngine;
using Qarth;
using UnityEngine.UI;

namespace SydaTia.Game
{
	public class TeddyLifeHandler : WorldUIBindTransform
	{
		[SerializeField]
		private Image m_ImgLife;

		[SerializeField]
		private Text m_TxtHp;

		public void UpdateLife(float percent, double hp)
		{
			m_ImgLife.fillAmount = percent;
			m_TxtHp.text = Mathf.CeilToInt((float)hp).ToString();
			m_TxtHp.gameObject.SetActive(false);
		}
	}
}
