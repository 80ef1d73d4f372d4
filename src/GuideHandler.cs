/*
 * Tutorial hint with a frame-animated hand, a point and a line: Show reveals them and loops the
 * hand downward, and Hide stops the tween and puts the hand back where Show found it.
 */
using DG.Tweening;
using Qarth;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class GuideHandler : WorldUIBindPos
    {
        [SerializeField]
        private ImageFrameAnim m_Hand;
        [SerializeField]
        private Image m_HandImg;

        [SerializeField]
        private Image m_Point;

        [SerializeField]
        private Image m_Line;

        private Vector3 m_InitPos;

        private void Awake()
        {
            m_Hand.gameObject.SetActive(false);

            m_Point.gameObject.SetActive(false);

            m_Line.gameObject.SetActive(false);
        }

        public void Show()
        {

            m_Hand.gameObject.SetActive(true);

            // Captured on each Show, so Hide restores the position held when Show last ran.
            m_InitPos = m_Hand.transform.localPosition;

            m_Hand.Play(false);

            m_Point.gameObject.SetActive(true);

            m_Line.gameObject.SetActive(true);

            // Moves to local Y -200 over one second and restarts forever (-1 loops) until Hide
            // kills it.
            m_Hand.transform.DOLocalMoveY(-200, 1f).SetLoops(-1, LoopType.Restart);
        }

        public void Hide()
        {
            // Kill the loop first, or the tween would keep overwriting the restored position.
            m_Hand.transform.DOKill();

            m_Hand.transform.localPosition = m_InitPos;

            m_Hand.gameObject.SetActive(false);

            m_Point.gameObject.SetActive(false);

            m_Line.gameObject.SetActive(false);
        }


        void OnHandClick(bool rev)
        {

        }
    }
}
