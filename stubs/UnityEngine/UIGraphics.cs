// Stand-in for Unity's UI graphics (UnityEngine.UI): Graphic, Text, Image, RawImage keep their values; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>A UI element with a colour.</summary>
	public abstract class Graphic : UIBehaviour
	{
		private Color m_Color = Color.white;

		public virtual Color color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}
	}

	/// <summary>A graphic that a mask may clip.</summary>
	public abstract class MaskableGraphic : Graphic
	{
	}

	/// <summary>A text label.</summary>
	public class Text : MaskableGraphic
	{
		private string m_Text = string.Empty;

		public string text
		{
			get { return m_Text; }
			set { m_Text = value ?? string.Empty; }
		}

		public int fontSize { get; set; } = 14;

		public Font font { get; set; }

		/// <summary>Estimate: half the font size per character.</summary>
		public float preferredWidth
		{
			get { return m_Text.Length * fontSize * 0.5f; }
		}
	}

	/// <summary>An image showing a sprite.</summary>
	public class Image : MaskableGraphic
	{
		private float m_FillAmount = 1f;

		public Sprite sprite { get; set; }

		public float fillAmount
		{
			get { return m_FillAmount; }
			set { m_FillAmount = Mathf.Clamp01(value); }
		}

		/// <summary>The sprite's width.</summary>
		public float preferredWidth
		{
			get { return sprite == null ? 0f : sprite.rect.width; }
		}

		/// <summary>Sizes the element to its sprite.</summary>
		public void SetNativeSize()
		{
			RectTransform rt = transform as RectTransform;
			if (rt != null && sprite != null)
			{
				rt.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
			}
		}
	}

	/// <summary>An image showing a texture.</summary>
	public class RawImage : MaskableGraphic
	{
		public Texture texture { get; set; }
	}
}
