/*
 * One slot in the task's target list. Slot m_Id shows the teddy at that index of the target ids
 * and hides when the list is shorter. On every task update it shows the icon until the goal is
 * reached and a coin afterwards, and it pops when the update names its own teddy. ShowCoin adds a
 * looping coin pulse, and ResetPos slides the slot in from beside its starting spot.
 */
using System.Collections.Generic;
using Qarth;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

namespace SydaTia.Game
{
    public class TaskTeddyPrefab : MonoBehaviour
    {
        [SerializeField]
        Image m_ImgTeddyIcon;
        [SerializeField]
        Image m_ImgFlyCoin;

        int m_Id;
        TaskData m_TaskData;
        GamingPanel m_Panel;
        private Vector3 m_VecPosInit;
        public Vector3 VecPosInit { get { return m_VecPosInit; } }

        public void Init(int index, GamingPanel panel)
        {
            // The start position is captured here, so Init must run before any ResetPos moves the
            // slot.
            m_VecPosInit = transform.position;
            m_Panel = panel;
            m_Id = index;
            m_TaskData = DataClassHandler<GameData>.data.taskData;

            TSingleton<EventSystem>.S.Register(EventID.UpdateTask, OnUpdateTask);
            OnUpdateTask(0);
        }

        private void OnUpdateTask(int key, params object[] para)
        {
            // The coin and scale are reset before the new state is worked out, so an earlier pop
            // does not carry over.
            m_ImgFlyCoin.enabled = false;
            transform.localScale = Vector3.one;

            List<int> _lstIDs = m_TaskData.targetTeddyIds;
            // Example: with 3 targets, slots 0 to 2 show and slot 3 hides.
            bool _isShow = (_lstIDs.Count > m_Id);
            this.gameObject.SetActive(_isShow);

            if (_isShow)
            {
                m_ImgFlyCoin.enabled = m_TaskData.IsGetGoal(_lstIDs[m_Id]);
                m_ImgTeddyIcon.enabled = !m_TaskData.IsGetGoal(_lstIDs[m_Id]);
                m_ImgTeddyIcon.sprite = m_Panel.FindSprite(TDTeddyTable.GetTeddyIcon(_lstIDs[m_Id]), true);
                m_ImgTeddyIcon.SetNativeSize();

                if (para != null && para.Length > 0)
                {
                    // The first event parameter is the teddy id just collected, parsed from its
                    // string form; only the matching slot plays the sound and the pop.
                    int _teddyId = int.Parse(para[0].ToString());
                    if (_lstIDs[m_Id] == _teddyId)
                    {
                        TMonoSingleton<AudioMgr>.S.PlaySound("task");
                        m_ImgFlyCoin.transform.DOKill();
                        m_ImgFlyCoin.transform.localScale = Vector3.one;
                        m_ImgFlyCoin.enabled = true;
                        // The slot jumps to 1.3 and tweens back to 1 over 0.3 s.
                        transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
                        transform.DOScale(Vector3.one, 0.3f);
                    }
                }
            }
        }

        public void ShowCoin()
        {
            m_ImgFlyCoin.transform.DOKill();
            m_ImgFlyCoin.transform.localScale = Vector3.one;
            m_ImgFlyCoin.enabled = true;

            // Loops without end (-1) between 1 and 1.2 until the coin's tweens are killed, which
            // ShowCoin itself and the matching update branch both do.
            m_ImgFlyCoin.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.4f).SetLoops(-1, LoopType.Yoyo);
        }

        public void ResetPos()
        {
            transform.localScale = new Vector3(2, 2, 2);
            transform.position = new Vector3(m_VecPosInit.x - 2, m_VecPosInit.y, m_VecPosInit.z);

            // Durations scale with the slot index: slot 0 returns at once, while slot 3 takes 0.3
            // s to move and 0.6 s to scale.
            transform.DOMove(m_VecPosInit, m_Id * 0.1f);
            transform.DOScale(Vector3.one, m_Id * 0.2f);
        }
    }
}
