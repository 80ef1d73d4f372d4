/*
 * Starts an endless shine on this object's Image after a random 0.1 to 1.7 second delay, so stars
 * twinkle out of step.
 */
using Qarth;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
	public class StarSprite : MonoBehaviour
	{
		private Image m_Image;
		void Start ()
		{
			m_Image = GetComponent<Image>();
			Anim.PlayShine(m_Image, 0.8f, RandomHelper.Range(0.1f,1.7f), RandomHelper.Range(0.9f,1.2f));
		}
	}
}
