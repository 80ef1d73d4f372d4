/*
 * Centres a pair of UI elements side by side around local x = 0, using each element's preferred
 * width. The first element goes on the left and the second follows after a gap of offset.
 */
using Qarth;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
	public class UICenterHelper
	{
		public static void CenterImageWithText(Image img, Text text, float offset)
		{
			var textWidth = text.preferredWidth;
			var imgWidth = img.preferredWidth;
			var totalWidth = textWidth + imgWidth + offset;

			// Example: an image 40 wide, text 100 wide and offset 10 give a total of 150 and left
			// = -75. The image centre lands at -55 and the text x at -25. The text is placed by
			// its left edge, which suits a left-side pivot.
			var left = -totalWidth * 0.5f;
			
			var imgPos = img.transform.localPosition;
			imgPos.x = left + imgWidth * 0.5f;
			img.transform.localPosition = imgPos;
			
			var txtPos = text.transform.localPosition;
			txtPos.x = left + imgWidth + offset;
			text.transform.localPosition = txtPos;
		}

		public static void CenterTextWithText(Text textOne, Text textTwo, float offset)
		{
			var textOneWidth = textOne.preferredWidth;
			var textTwoWidth = textTwo.preferredWidth;
			var totalWidth = textOneWidth + textTwoWidth + offset;

			var left = -totalWidth * 0.5f;
			
			var textOnePos = textOne.transform.localPosition;
			// Uses the same layout for two texts: the first is placed by its centre, the second by
			// its left edge.
			textOnePos.x = left + textOneWidth * 0.5f;
			textOne.transform.localPosition = textOnePos;
			
			var textTwoPos = textTwo.transform.localPosition;
			textTwoPos.x = left + textOneWidth + offset;
			textTwo.transform.localPosition = textTwoPos;	
		}
	}
}
