// Stands in for Qarth's AbstractPanel and AbstractAnimPanel: the panel lifecycle UIMgr drives; animations are short waits.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Qarth
{
	/// <summary>A UI panel: OnUIInit once, then OnPanelOpen(args) and OnOpen on each open, OnClose on close.</summary>
	public class AbstractPanel : MonoBehaviour
	{
		private static Dictionary<string, Sprite> m_Sprites = new Dictionary<string, Sprite>();
		private bool m_UIInited;
		private bool m_IsOpen;
		private List<KeyValuePair<int, OnEvent>> m_Events = new List<KeyValuePair<int, OnEvent>>();
		internal int panelID;
		internal List<int> depends = new List<int>();

		internal bool isOpen
		{
			get { return m_IsOpen; }
		}

		internal void DoOpen(object[] args)
		{
			m_IsOpen = true;
			if (!m_UIInited)
			{
				m_UIInited = true;
				OnUIInit();
			}
			OnPanelOpen(args);
			OnOpen();
			OnShowBegin();
		}

		internal void DoClose()
		{
			m_IsOpen = false;
			foreach (KeyValuePair<int, OnEvent> pair in m_Events)
			{
				EventSystem.S.UnRegister(pair.Key, pair.Value);
			}
			m_Events.Clear();
			OnClose();
		}

		internal virtual void OnShowBegin()
		{
		}

		protected virtual void OnUIInit()
		{
		}

		protected virtual void OnPanelOpen(params object[] args)
		{
		}

		protected virtual void OnOpen()
		{
		}

		protected virtual void OnClose()
		{
		}

		public void CloseSelfPanel()
		{
			UIMgr.S.ClosePanel(this);
		}

		/// <summary>Registers an event listener that is removed when the panel closes.</summary>
		public void RegisterEvent<T>(T key, OnEvent fun) where T : IConvertible
		{
			m_Events.Add(new KeyValuePair<int, OnEvent>(Convert.ToInt32(key), fun));
			EventSystem.S.Register(key, fun);
		}

		/// <summary>Opens another panel (e.g. the mask) below this one; it closes with this one.</summary>
		protected void OpenDependPanel<T>(T uiid) where T : IConvertible
		{
			int id = Convert.ToInt32(uiid);
			if (!depends.Contains(id))
			{
				depends.Add(id);
			}
			UIMgr.S.OpenDepend(this, id);
		}

		/// <summary>The sprite of that name: the listed asset, else a blank sprite carrying the name (missing art).</summary>
		public Sprite FindSprite(string spriteName, bool global = false)
		{
			Sprite sprite;
			if (!m_Sprites.TryGetValue(spriteName ?? string.Empty, out sprite) || sprite == null)
			{
				sprite = Resources.Load<Sprite>(spriteName);
				if (sprite == null)
				{
					sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
					sprite.name = spriteName;
				}
				m_Sprites[spriteName ?? string.Empty] = sprite;
			}
			return sprite;
		}
	}

	/// <summary>A panel with show/hide animations; each one ends after a short wait and then calls back.</summary>
	public class AbstractAnimPanel : AbstractPanel
	{
		private const float ANIM_TIME = 0.2f;

		internal override void OnShowBegin()
		{
			AfterAnim(OnPanelShowComplete);
		}

		protected virtual void OnPanelShowComplete()
		{
		}

		protected virtual void OnPanelHideComplete()
		{
		}

		protected void HideSelfWithAnim()
		{
			AfterAnim(OnPanelHideComplete);
		}

		protected void ShowSubElements(string elementName, Action callback = null)
		{
			AfterAnim(callback);
		}

		protected void HideSubElements(string elementName, Action callback = null)
		{
			AfterAnim(callback);
		}

		private void AfterAnim(Action callback)
		{
			if (callback != null)
			{
				Timer.S.Post2Really(count =>
				{
					if (isOpen)
					{
						callback();
					}
				}, ANIM_TIME);
			}
		}
	}
}
