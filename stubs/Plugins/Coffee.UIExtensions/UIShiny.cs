// Stand-in for Coffee.UIExtensions' UIShiny: the shine effect on a UI graphic; nothing is drawn.
using UnityEngine;

namespace Coffee.UIExtensions
{
	/// <summary>A shine sweep over a UI graphic.</summary>
	public class UIShiny : MonoBehaviour
	{
		/// <summary>Would play the sweep once; nothing is drawn here.</summary>
		public void Play()
		{
		}
	}
}
