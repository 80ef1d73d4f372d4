/*
 * A handler base with an empty virtual Handler; the token subclass only calls base, so neither
 * does anything.
 */
using Qarth;
using SydaTia.Game;

namespace SydaTia.Game
{
    public class TeddyBaseHandler
    {
        public virtual void Handler(int id, bool isDouble)
        {

        }
    }

    public class TeddyTokenHandler : TeddyBaseHandler
    {
        public override void Handler(int id, bool isDouble)
        {
            base.Handler(id, isDouble);
        }
    }
}
