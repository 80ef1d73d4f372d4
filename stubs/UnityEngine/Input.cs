// Stand-in for Unity's Input: the host sets keys and the mouse position for one frame at a time.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Return = 13,
		Escape = 27,
		Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12
	}

	/// <summary>Keys pressed for the current frame only, and the mouse position.</summary>
	public static class Input
	{
		static HashSet<KeyCode> m_Next = new HashSet<KeyCode>();
		static HashSet<KeyCode> m_Down = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; internal set; }

		public static bool multiTouchEnabled { get; set; } = true;

		public static bool GetKeyDown(KeyCode key) => m_Down.Contains(key);

		internal static void Press(KeyCode key)
		{
			m_Next.Add(key);
		}

		internal static void NextFrame()
		{
			m_Down = m_Next;
			m_Next = new HashSet<KeyCode>();
		}

		internal static void Reset()
		{
			m_Next.Clear();
			m_Down.Clear();
			mousePosition = Vector3.zero;
		}
	}
}
