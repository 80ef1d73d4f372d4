// Stand-in for EasyTouch (HedgehogTeam.EasyTouch): touch events and the gesture they carry; the host raises them.
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
	/// <summary>One touch: where it is and what UI it is over.</summary>
	public class Gesture
	{
		public Vector2 position;
		public bool isOverGui;
		public GameObject pickedUIElement;

		public bool IsOverUIElement()
		{
			return pickedUIElement != null;
		}
	}

	/// <summary>Touch events; the host (player, tests) raises them since there is no touch screen.</summary>
	public class EasyTouch
	{
		public delegate void TouchHandler(Gesture gesture);

		public static event TouchHandler On_TouchStart;
		public static event TouchHandler On_TouchUp;

		static EasyTouch()
		{
			Host.Resetting += () =>
			{
				On_TouchStart = null;
				On_TouchUp = null;
			};
		}

		/// <summary>A finger goes down.</summary>
		public static void RaiseTouchStart(Gesture gesture)
		{
			if (On_TouchStart != null)
			{
				On_TouchStart(gesture);
			}
		}

		/// <summary>The finger is lifted.</summary>
		public static void RaiseTouchUp(Gesture gesture)
		{
			if (On_TouchUp != null)
			{
				On_TouchUp(gesture);
			}
		}
	}
}
