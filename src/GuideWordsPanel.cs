/*
 * Places a guide hand, and optionally a localized caption, at a screen node supplied by the
 * opener. Arguments are read by position: index 1 is a node finder, 2 an offset string split on
 * '|', 3 a language key and 4 the caption's offset. Index 0 is not read here. When hiding
 * completes, the panel closes itself.
 */
using DG.Tweening;
using Qarth;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class GuideWordsPanel : AbstractAnimPanel
    {
        [SerializeField]
        Image m_ImgHand;
        [SerializeField]
        Text m_TxtWord;
        IUINodeFinder m_Finder;
        Vector3 m_HandPos;
        /// <summary>
        /// This field is never reset, so if a later open passes no offset, the previous offset
        /// still applies.
        /// </summary>
        Vector3 m_HandOffset = Vector3.zero;

        protected override void OnPanelOpen(params object[] args)
        {
            m_TxtWord.gameObject.SetActive(false);

            // With no arguments the caption stays hidden and the hand is not moved.
            if (args == null || args.Length < 1)
            {
                return;
            }
            if (args.Length > 1)
            {
                m_Finder = args[1] as IUINodeFinder;
                // Without a finder, m_HandPos keeps whatever value it was last given.
                m_HandPos = m_Finder.FindNode(false).position;
            }
            if (args.Length > 2)
            {
                this.m_HandOffset = Helper.String2Vector3(args[2].ToString(), '|');
            }
            if (args.Length > 3)
            {
                m_TxtWord.gameObject.SetActive(true);
                m_TxtWord.text = TDLanguageTable.Get(args[3].ToString());

                // The world position is set first and the offset is then added to localPosition,
                // so the offset is measured in the parent's space around the target node.
                m_TxtWord.transform.position = m_HandPos;
                // A caller that passes a key at index 3 must also pass the caption offset at index
                // 4.
                m_TxtWord.transform.localPosition = m_TxtWord.transform.localPosition + Helper.String2Vector3(args[4].ToString(), '|');
            }

            UpdatePos();
        }

        void UpdatePos()
        {
            m_ImgHand.transform.position = m_HandPos;
            m_ImgHand.transform.localPosition = m_ImgHand.transform.localPosition + m_HandOffset;
        }

        protected override void OnPanelShowComplete()
        {
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();

            CloseSelfPanel();
        }
    }
}
