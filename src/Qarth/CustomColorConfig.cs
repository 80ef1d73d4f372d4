/*
 * Asset holding color arrays for stars, buttons, energy and sign prefabs, set in the inspector.
 */
using System;
using UnityEngine;

namespace Qarth
{
	[Serializable]
	public class CustomColorConfig : ScriptableObject
    {
        [SerializeField] public Color[] StarColors;
        [SerializeField] public Color[] BtnColors;
        [SerializeField] public Color[] EnergyColor;
		[SerializeField] public Color[] SignPrefabColor;

	}
}
