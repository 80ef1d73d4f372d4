/*
 * Wires back-key and debug-key input. On awake it builds a key-code tracker whose default action
 * shows a localized quit tip, and a keyboard inputter with F1 to F6 mapped to test actions. Both
 * are polled in every late update, and creating them in OnComAwake means they exist before the
 * first OnComLateUpdate.
 */
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    public class InputModule : AbstractModule
    {
        private IInputter m_KeyboardInputter;
        private KeyCodeTracker m_KeyCodeTracker;
        
        public override void OnComLateUpdate(float dt)
        {
            m_KeyboardInputter.LateUpdate();
            m_KeyCodeTracker.LateUpdate();
        }

        protected override void OnComAwake()
        {
            m_KeyCodeTracker = new KeyCodeTracker();
            m_KeyCodeTracker.SetDefaultProcessListener(ShowBackKeydownTips);

            m_KeyboardInputter = new KeyboardInputter();
            // The second argument is passed as null; only the third argument, the handler, is
            // supplied for each key.
            m_KeyboardInputter.RegisterKeyCodeMonitor(KeyCode.F1, null, OnClickF1);
            m_KeyboardInputter.RegisterKeyCodeMonitor(KeyCode.F2, null, OnClickF2);
            m_KeyboardInputter.RegisterKeyCodeMonitor(KeyCode.F3, null, OnClickF3);
            m_KeyboardInputter.RegisterKeyCodeMonitor(KeyCode.F4, null, OnClickF4);
            m_KeyboardInputter.RegisterKeyCodeMonitor(KeyCode.F5, null, OnClickF5);
            m_KeyboardInputter.RegisterKeyCodeMonitor(KeyCode.F6, null, OnClickF6);
        }

        private void ShowBackKeydownTips()
        {
            TSingleton<FloatMessage>.S.ShowMsg(TDLanguageTable.Get("Quit"));
        }

        private void OnClickF1()
        {
            // Adds fixed values to the measure-unit counts, then logs the resulting total.
            MeasureUnitHelper.AddCount(0,0, -50, -500);
            Log.i(MeasureUnitHelper.GetTotalCount());
        }

        private void OnClickF2()
        {
            // Adds one to the skill timer of a type chosen at random.
            DataClassHandler<GameData>.data.GetSkillTimerByType(RandomHelper.Range(0, 3)).AddCount(1);
        }
        private void OnClickF3()
        {
            TMonoSingleton<RollSlotMgr>.S.AddRollChance();
        }

        private void OnClickF4()
        {
            // F4 and F5 both broadcast OnPassLevel and differ only in the boolean they send: false
            // here, true for F5.
            TSingleton<EventSystem>.S.Send(EventID.OnPassLevel, false);
        }

        private void OnClickF5()
        {
            TSingleton<EventSystem>.S.Send(EventID.OnPassLevel, true);
        }

        private void OnClickF6()
        {
            TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.NewLevelUpPanel);
        }

        private void OnSceneLoadResult(string sceneName, bool result)
        {
            Log.i("SceneLoad:" + sceneName + " " + result);
        }

    }
}
