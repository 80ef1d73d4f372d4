/*
 * Pools the SingleTable prefab with the loader passed to InitEntityControl, then hands out and
 * takes back pooled objects by pool key. Initialisation must come before any allocation.
 */
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    public class EntityControl : TMonoSingleton<EntityControl>
    {
        [SerializeField]
        private Transform m_EffectRoot;


        private ResLoader m_ResLoader;
        private Transform m_TrsSingleTableParent;

        public void InitEntityControl(ResLoader loader)
        {
            Log.i("InitEntityControl.");

            m_ResLoader = loader;

            Init();
        }
        private void Init()
        {
            GameObject prefab = null;

            prefab = m_ResLoader.LoadSync("SingleTable") as GameObject;
            GameObjectPoolMgr.S.AddPool("SingleTable", prefab, 5, 3);

        }

        /// <summary>
        /// Logs the key and returns null when the pool yields nothing, so callers must check the
        /// result.
        /// </summary>
        public GameObject GetObjByName(string name)
        {
            GameObject obj = GameObjectPoolMgr.S.Allocate(name);

            if (obj == null)
            {
                Log.e("obj==null   name = " + name);
            }

            return obj;
        }

        public void Recycle(GameObject obj)
        {
            GameObjectPoolMgr.S.Recycle(obj);
        }


    }
}
