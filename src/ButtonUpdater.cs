/*
 * Creates ButtonUpdater subclasses from a type name and caches one instance per name, so
 * reflection runs once per name. The base UpdateButtonUI does nothing; subclasses override it.
 */
using System;
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
    public class ButtonUpdater
    {
        protected static Dictionary<string, ButtonUpdater> m_UpdaterMap = new Dictionary<string, ButtonUpdater>();

        public static ButtonUpdater GetUpdater(string name)
        {
            ButtonUpdater updater = null;
            // A failed creation is cached as null too, so later calls with that name return null
            // without retrying.
            if (!m_UpdaterMap.TryGetValue(name, out updater))
            {
                updater = CreateButtonUpdater(name);
                m_UpdaterMap.Add(name, updater);
            }

            return updater;
        }

        protected static ButtonUpdater CreateButtonUpdater(string className)
        {
            if (string.IsNullOrEmpty(className))
            {
                return null;
            }

            Type classType = Type.GetType(className);
            if (classType == null)
            {
                Log.e("Not Find ButtonUpdater Class:" + className);
                return null;
            }

            try
            {
                // The true argument allows a non-public parameterless constructor; a type that is
                // not a ButtonUpdater yields null through as.
                return System.Activator.CreateInstance(classType, true) as ButtonUpdater;
            }
            catch (System.Exception e)
            {
                Log.e(e);
            }

            return null;
        }

        public virtual void UpdateButtonUI(UpgradeButton button, UpgradeHandler handler)
        {
        }
    }
}
