// Stands in for Qarth's UIMgr and EngineUI: panels by id, made from their prefab under "UIRoot", opened, found and closed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Qarth
{
	/// <summary>Qarth's own panel ids; they start at 100000 so the game's UIID stays below them.</summary>
	public enum EngineUI
	{
		MaskPanel = 100000,
	}

	/// <summary>Opens registered panels from their prefabs under the "UIRoot" object and closes them again.</summary>
	public class UIMgr : TMonoSingleton<UIMgr>
	{
		private Dictionary<int, string> m_Prefabs = new Dictionary<int, string>();
		private List<AbstractPanel> m_Panels = new List<AbstractPanel>();
		private Transform m_Root;

		public override void OnSingletonInit()
		{
			GameObject root = GameObject.Find("UIRoot");
			m_Root = (root != null ? root : new GameObject("UIRoot")).transform;
			RegisterPanel(EngineUI.MaskPanel, "MyMaskPanel");
		}

		/// <summary>Maps a panel id to the prefab (asset list) whose component is the panel.</summary>
		public void RegisterPanel(Enum uiid, string prefabName)
		{
			m_Prefabs[Convert.ToInt32(uiid)] = prefabName;
		}

		public void OpenPanel<T>(T uiid, params object[] args) where T : IConvertible
		{
			Open(Convert.ToInt32(uiid), null, args);
		}

		public void OpenTopPanel<T>(T uiid, Action<AbstractPanel> listener = null, params object[] args) where T : IConvertible
		{
			Open(Convert.ToInt32(uiid), listener, args);
		}

		public void ClosePanelAsUIID<T>(T uiid) where T : IConvertible
		{
			ClosePanel(FindPanel(uiid));
		}

		public AbstractPanel FindPanel<T>(T uiid) where T : IConvertible
		{
			int id = Convert.ToInt32(uiid);
			return m_Panels.Find(p => p.panelID == id);
		}

		internal AbstractPanel Open(int id, Action<AbstractPanel> listener, object[] args)
		{
			AbstractPanel panel = FindPanel(id);
			if (panel == null)
			{
				string prefabName;
				GameObject prefab = m_Prefabs.TryGetValue(id, out prefabName) ? Resources.Load<GameObject>(prefabName) : null;
				if (prefab == null)
				{
					Log.e("UIMgr: no panel prefab for id {0} ({1})", id, prefabName);
					return null;
				}
				GameObject obj = UnityEngine.Object.Instantiate(prefab);
				obj.name = prefabName;
				obj.transform.SetParent(m_Root, false);
				obj.SetActive(true);
				panel = obj.GetComponent<AbstractPanel>();
				if (panel == null)
				{
					Log.e("UIMgr: prefab {0} has no panel component", prefabName);
					UnityEngine.Object.Destroy(obj);
					return null;
				}
				panel.panelID = id;
			}
			m_Panels.Remove(panel);
			m_Panels.Add(panel);
			panel.transform.SetAsLastSibling();
			panel.DoOpen(args ?? new object[0]);
			if (listener != null)
			{
				listener(panel);
			}
			return panel;
		}

		/// <summary>Opens the depend panel (e.g. the mask) just below its owner.</summary>
		internal void OpenDepend(AbstractPanel owner, int id)
		{
			AbstractPanel panel = Open(id, null, null);
			if (panel != null)
			{
				panel.transform.SetSiblingIndex(owner.transform.GetSiblingIndex());
			}
		}

		internal void ClosePanel(AbstractPanel panel)
		{
			if (panel == null || !m_Panels.Remove(panel))
			{
				return;
			}
			panel.DoClose();
			foreach (int id in panel.depends)
			{
				if (!m_Panels.Exists(p => p.depends.Contains(id)))
				{
					ClosePanel(FindPanel(id));
				}
			}
			panel.gameObject.SetActive(false);
			UnityEngine.Object.Destroy(panel.gameObject);
		}
	}
}
