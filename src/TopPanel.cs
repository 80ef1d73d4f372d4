/*
 * Animated panel with no behaviour beyond AbstractAnimPanel.
 */
using SydaTia.Game;
using Qarth;
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;

namespace SydaTia.Game
{
	 public class TopPanel : AbstractAnimPanel
	{
	}
}
