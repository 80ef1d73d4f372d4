/*
 * Manages the one pooled display model attached to a target. Each call returns the previous model
 * to the pool and then allocates either the pig model or the table's showModel. It parents the
 * model under the given root, offsets it on local z, and tints teddy models with the table's hex
 * colour.
 */
using Qarth;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace SydaTia.Game
{
    public class TeddyExtension
    {
        private GameObject m_Prefab;
        public TeddyExtension()
        {
            
        }

        public void UpdateViewByData(TDNewTeddy data, Transform insRoot, bool isPig = false)
        {
            if (m_Prefab != null)
            {
                // Recycling first keeps one model per extension across pool reuse.
                TMonoSingleton<GameObjectPoolMgr>.S.Recycle(m_Prefab);
            }
            if (isPig && data == null)
            {
                // The pig path needs no table data and gets no tint.
                m_Prefab = TMonoSingleton<GameObjectPoolMgr>.S.Allocate("doll_12_Shower");
                m_Prefab.transform.localScale = Vector3.one * 1.3f;
                m_Prefab.transform.SetParent(insRoot);
                // Offset along local -z by the model's z scale plus 0.03.
                m_Prefab.transform.localPosition = Vector3.zero - new Vector3(0, 0, m_Prefab.transform.localScale.z + 0.03f);
                return;
            }
            m_Prefab = TMonoSingleton<GameObjectPoolMgr>.S.Allocate(data.showModel);
            m_Prefab.transform.localScale = Vector3.one * 1.3f;
            m_Prefab.transform.SetParent(insRoot);
            m_Prefab.transform.localPosition = Vector3.zero - new Vector3(0, 0, m_Prefab.transform.localScale.z + 0.03f);
            // Only the first child renderer found is tinted.
            m_Prefab.GetComponentInChildren<Renderer>().material.color = Helper.String2ColorHex(data.mainColor);
        }
    }
}
