/*
 * One row of the level buff list. It shows a buff's description, its percentage at the current
 * level and at the next level, and an arrow when the two differ. The row listens for
 * level-experience updates from Init until it is destroyed.
 */
using DG.Tweening;
using Qarth;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Coffee.UIExtensions;

namespace SydaTia.Game
{
    public class LevelBuffPrefab : MonoBehaviour
    {
        [SerializeField]
        Text m_TxtDes;
        [SerializeField]
        Text m_TxtBefore;
        [SerializeField]
        Text m_TxtAfter;
        [SerializeField]
        Image m_ImgArrow;

        int m_Index;
        UIShiny m_Shiny;

        public void Init(int index)
        {
            m_TxtDes.text = (TDLanguageTable.Get(TDBuffTypeTable.GetData(index).des));
            // The shine component is fetched once here, and the play calls below assume it sits on
            // the same object.
            m_Shiny = GetComponent<UIShiny>();

            m_Index = index;
            TSingleton<EventSystem>.S.Register(EventID.UpdateLevelExp, UpdateLevelExp);
            // Passing no extra parameters draws the values without the shine effect.
            UpdateLevelExp(0);
        }

        private void UpdateLevelExp(int key, params object[] para)
        {
            m_TxtBefore.text = (TDLevelTable.GetData(DataClassHandler<GameData>.data.levelIndex).LstBuffAdd[m_Index] + "%");
            // At the last level there is no next entry, so "-" is shown; with a count of 10 and a
            // level index of 9, the test 9 < 9 fails.
            m_TxtAfter.text = DataClassHandler<GameData>.data.levelIndex < TDLevelTable.count - 1
                ? (TDLevelTable.GetData(DataClassHandler<GameData>.data.levelIndex + 1).LstBuffAdd[m_Index] + "%")
                : "-";

            // The comparison is on the rendered strings, so "5%" against "5%" hides the arrow.
            m_ImgArrow.gameObject.SetActive(!m_TxtBefore.text.Equals(m_TxtAfter.text));

            if (para.Length > 0)
            {
                // The shine plays at once and again after a delay that grows with the row index:
                // 0.03 s for row 0 and 0.09 s for row 2.
                this.CallWithDelay(() => {
                    m_Shiny.Play();
                }, (m_Index + 1) * 0.03f);
                m_Shiny.Play();
            }
        }

        /// <summary>
        /// The row goes with its panel, so it stops listening then.
        /// </summary>
        void OnDestroy()
        {
            TSingleton<EventSystem>.S.UnRegister(EventID.UpdateLevelExp, UpdateLevelExp);
        }
    }
}
