/*
 * Displays one final task as a progress row. Init stores the task, sets the icon and title,
 * subscribes to two events and draws once. Each event recomputes a 0–1 ratio from game data,
 * chosen by task type. It then shows that ratio as a percent, a fill amount and a done or not-done
 * marker. Init must run before any event arrives, because the handler reads the stored task.
 */
namespace SydaTia.Game
{
    using DG.Tweening;
    using UnityEngine;
    using UnityEngine.UI;
    using Qarth;

    public class ProcessPrefab : MonoBehaviour
    {
        [SerializeField]
        Image m_ImgProcess;

        [SerializeField]
        Image m_ImgUnCom;

        [SerializeField]
        Image m_ImgCom;

        [SerializeField]
        Text m_TxtDes;

        [SerializeField]
        Text m_TxtPercent;

        TDFinalTask m_TdTask;

        public void Init(TDFinalTask tdTask,AbstractPanel panel)
        {
            m_TdTask = tdTask;

            m_ImgProcess.sprite = panel.FindSprite(tdTask.iconName);

            m_TxtDes.text = TDLanguageTable.Get(tdTask.title);

            TSingleton<EventSystem>.S.Register(EventID.OnUpdateFinalTask, OnUpdateFinalTask);

            TSingleton<EventSystem>.S.Register(EventID.OnCystalAdd, OnUpdateFinalTask);

            // Key 0 is only a placeholder so that the row shows the current state right away.
            OnUpdateFinalTask(0);
        }

        void OnUpdateFinalTask(int key, params object[] para)
        {
            // The task's type string is parsed again on every update.
            FinalTaskType type = m_TdTask.type.GetStringEnum<FinalTaskType>();

            float value = 0f;
            switch (type)
            {
                case FinalTaskType.DestoryToy:
                    // The target is a fixed 11: for example, 5 entries give 5/11 ≈ 0.45.
                    value = Mathf.Clamp((DataClassHandler<GameData>.data.lstFinalTaskTeddy.Count) / 11f, 0, 1);
                    break;
                case FinalTaskType.GetProp:
                    // Multiplying by 1f forces float division: 3 props out of 12 give 0.25.
                    value = Mathf.Clamp((DataClassHandler<GameData>.data.lstProp.Count*1f / TDPropInfoTable.count), 0, 1);
                    break;
                case FinalTaskType.GetCystal:
                    // This case measures progress by the level id against the task amount.
                    value = Mathf.Clamp(DataClassHandler<GameData>.data.levelId * 1f / m_TdTask.amount, 0, 1);
                    break;
                case FinalTaskType.WatchAd:
                    // Starting from 0, += acts the same as plain assignment.
                    value += Mathf.Clamp(DataClassHandler<GameData>.data.adTask * 1f / m_TdTask.amount, 0, 1);
                    break;
                default:
                    break;
            }

            // The "P" format follows the current culture; 0.25 shows roughly as "25.00 %".
            m_TxtPercent.text = value.ToString("P");

            m_ImgProcess.fillAmount = value;

            // Clamping means 1 is reached only at or past the target, and exactly one of the two
            // markers is active.
            m_ImgUnCom.gameObject.SetActive(value < 1);

            m_ImgCom.gameObject.SetActive(value>=1);
        }

        /// <summary>
        /// The row goes with its panel, so it stops listening then.
        /// </summary>
        void OnDestroy()
        {
            TSingleton<EventSystem>.S.UnRegister(EventID.OnUpdateFinalTask, OnUpdateFinalTask);
            TSingleton<EventSystem>.S.UnRegister(EventID.OnCystalAdd, OnUpdateFinalTask);
        }



    }
}
