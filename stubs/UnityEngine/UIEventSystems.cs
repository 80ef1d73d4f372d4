// Stand-in for Unity's UnityEngine.EventSystems: the event system (its raycast finds nothing), pointer data, handler interfaces.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	/// <summary>Base of the UI components.</summary>
	public class UIBehaviour : MonoBehaviour
	{
	}

	/// <summary>The scene's UI event system; one is made on first use of current.</summary>
	public class EventSystem : UIBehaviour
	{
		private static EventSystem m_Current;

		public static EventSystem current
		{
			get
			{
				if (m_Current == null)
				{
					m_Current = new GameObject("EventSystem").AddComponent<EventSystem>();
				}
				return m_Current;
			}
		}

		/// <summary>No graphics are drawn, so nothing is under the pointer.</summary>
		public void RaycastAll(PointerEventData eventDataCurrentPosition, List<RaycastResult> raycastResults)
		{
			raycastResults.Clear();
		}
	}

	/// <summary>Data handed to event handlers.</summary>
	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem)
		{
		}
	}

	/// <summary>Pointer event data: where the pointer is.</summary>
	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem)
		{
		}

		public Vector2 position { get; set; }
	}

	/// <summary>One object hit by a UI raycast.</summary>
	public struct RaycastResult
	{
		public GameObject gameObject { get; set; }
	}

	/// <summary>Marks event handler interfaces.</summary>
	public interface IEventSystemHandler
	{
	}

	/// <summary>Receives pointer presses.</summary>
	public interface IPointerDownHandler : IEventSystemHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	/// <summary>Receives pointer releases.</summary>
	public interface IPointerUpHandler : IEventSystemHandler
	{
		void OnPointerUp(PointerEventData eventData);
	}
}
