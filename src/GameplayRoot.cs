using UnityEngine;
using DG.Tweening;
namespace SydaTia.Game
{
	/// <summary>
	/// Holds only a private flag.
	/// </summary>
	public class GameplayRoot : MonoBehaviour 
	{
		bool m_IsGame;
	}
}
