/*
 * Guide step that completes on the next screen touch. OnStart subscribes to EasyTouch's
 * touch-start event, the handler calls FinishStep, and OnFinish unsubscribes so later touches do
 * nothing.
 */
using Qarth;
using HedgehogTeam.EasyTouch;

namespace SydaTia.Game
{
    public class ScreenTouchCommand : AbstractGuideCommand
    {
        public override void SetParam(object[] pv)
        {
        }

        protected override void OnStart()
        {
            EasyTouch.On_TouchStart += OnTouchStart;
        }

        protected override void OnFinish(bool forceClean)
        {
            EasyTouch.On_TouchStart -= OnTouchStart;
        }

        private void OnTouchStart(Gesture ges)
        {
            FinishStep();
        }
    }
}
