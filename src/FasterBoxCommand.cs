/*
 * Guide command with no behaviour: setting parameters, starting and finishing all do nothing.
 */
using Qarth;

namespace SydaTia.Game
{
    public class FasterBoxCommand : AbstractGuideCommand
    {
        public override void SetParam(object[] pv)
        {
        }

        protected override void OnStart()
        {
        }

        protected override void OnFinish(bool forceClean)
        {
        }
    }

}
