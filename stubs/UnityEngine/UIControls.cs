// Stand-in for Unity's UI controls (UnityEngine.UI): Button, Toggle, ScrollRect keep their values and raise their events.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>A control that can be made non-interactable.</summary>
	public class Selectable : UIBehaviour
	{
		public bool interactable { get; set; } = true;
	}

	/// <summary>A button; onClick.Invoke runs its listeners.</summary>
	public class Button : Selectable
	{
		/// <summary>The click event.</summary>
		[Serializable]
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
	}

	/// <summary>An on/off switch; a change of isOn raises onValueChanged.</summary>
	public class Toggle : Selectable
	{
		/// <summary>The change event.</summary>
		[Serializable]
		public class ToggleEvent : UnityEvent<bool>
		{
		}

		private bool m_IsOn;

		public ToggleEvent onValueChanged { get; } = new ToggleEvent();

		public bool isOn
		{
			get { return m_IsOn; }
			set
			{
				if (m_IsOn == value)
				{
					return;
				}
				m_IsOn = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	/// <summary>A scroll view: its vertical position (1 = top); a change raises onValueChanged.</summary>
	public class ScrollRect : UIBehaviour
	{
		/// <summary>The scroll event.</summary>
		[Serializable]
		public class ScrollRectEvent : UnityEvent<Vector2>
		{
		}

		private float m_Vertical = 1f;

		public ScrollRectEvent onValueChanged { get; } = new ScrollRectEvent();

		public float verticalNormalizedPosition
		{
			get { return m_Vertical; }
			set
			{
				if (m_Vertical != value)
				{
					m_Vertical = value;
					onValueChanged.Invoke(new Vector2(0f, value));
				}
			}
		}
	}
}
