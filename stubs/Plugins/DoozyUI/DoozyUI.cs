// Stand-in for DoozyUI's UIElement and UIEffect: settings are kept; nothing is drawn or sorted.
using UnityEngine;

namespace DoozyUI
{
	/// <summary>A UI element that effects can be drawn above.</summary>
	public class UIElement : MonoBehaviour
	{
	}

	/// <summary>Sorting settings for a particle effect shown over a UI element.</summary>
	public class UIEffect : MonoBehaviour
	{
		public UIElement targetUIElement;
		public bool useCustomOrderInLayer;
		public bool useCustomSortingLayerName;
		public string customSortingLayerName;
		public int customOrderInLayer;

		/// <summary>There is no UI manager drawing here, so nothing needs to know of the effect.</summary>
		public void RegisterToUIManager()
		{
		}
	}
}
