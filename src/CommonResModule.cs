/*
 * On module awake, registers the default button sound with the shared resource holder, then loads
 * the registered resources synchronously.
 */
using Qarth;

namespace SydaTia.Game
{
    public class CommonResModule : AbstractModule
    {
        protected override void OnComAwake()
        {
            HolderCommondAudio();

            TSingleton<ResHolder>.S.loader.LoadSync();
        }

        void HolderCommondAudio()
        {
            TSingleton<ResHolder>.S.AddRes(TDConstTable.QueryString(ConstType.SOUND_DEFAULT_BUTTON, string.Empty));
        }
    }
}
