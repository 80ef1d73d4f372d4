/*
 * World-space life indicator that pops in with a 0.3 s OutBack scale tween, showing a given number
 * of life icons, and shrinks away either animated or at once.
 */
using UnityEngine;
using System.Collections.Generic;
using Qarth;
using DG.Tweening;

namespace SydaTia.Game
{
	public class BallLifeHandler : WorldUIBindTransform
	{
		[SerializeField]
		private List<GameObject> m_ObjLifes;

		private void Awake()
		{
			transform.localScale = Vector3.zero;
		}

		public void Show(int count)
		{
			for (int i = 0; i < m_ObjLifes.Count; i++)
            {
				// Icons with index below count are lit, e.g. count 2 with four icons lights the
				// first two; a count above the list length lights all.
				if (i < count)
                {
					m_ObjLifes[i].SetActive(true);
                }
                else
                {
					m_ObjLifes[i].SetActive(false);
				}
            }

			transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
		}

		public void Hide(bool instance = false)
		{
			if(instance)
            {
				transform.localScale = Vector3.zero;
			}
			else
			{
				transform.DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBack);
			}
			
		}
	}
}
