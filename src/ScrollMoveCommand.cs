/*
 * Guide step that scrolls a UI scroll view. SetParam takes a node finder and a target value, and
 * OnStart scrolls the node's ScrollRect vertically. The step never calls FinishStep itself.
 */
using Qarth;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class ScrollMoveCommand : AbstractGuideCommand
    {
        private IUINodeFinder m_Finder;
        private float m_Val;
        public override void SetParam(object[] pv)
        {
            if (pv != null && pv.Length > 0)
            {
                m_Finder = pv[0] as IUINodeFinder;
                if (pv.Length > 1)
                {
                    // The value is read through its string form; without a second parameter, m_Val
                    // stays 0.
                    m_Val = pv[1].ToString().String2Float();
                }
            }
        }

        protected override void OnStart()
        {
            RectTransform node = m_Finder.FindNode(false) as RectTransform;
            // Returns without scrolling if the found node is not a RectTransform or has no
            // ScrollRect.
            if (node == null)
            {
                return;
            }
            ScrollRect scrollRect = node.GetComponent<ScrollRect>();
            if (scrollRect == null)
            {
                return;
            }
            scrollRect.DoScrollVertical(m_Val, 0.5f);
        }

        protected override void OnFinish(bool forceClean)
        {
        }
    }
}
