using System;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
	/// <summary>
	/// One prop slot of a suit row: the prop with its icon and count, or the empty mark.
	/// </summary>
	[Serializable]
	public class PropItem
	{
		public GameObject propGo;
		public GameObject noneGo;
		public Image icon;
		public Text propCount;
	}
}
