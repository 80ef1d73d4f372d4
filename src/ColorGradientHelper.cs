/*
 * Blends between evenly spaced colors in an array according to a fraction.
 */
using UnityEngine;

namespace SydaTia.Game
{
    public class ColorGradientHelper
    {
        /// <summary>
        /// 计算损失血量颜色渐变
        /// </summary>
        public static Color CalcualteColor(Color[] colors, float precent)
        {
            if (precent >= 1)
                return colors[colors.Length - 1];

            float step = 1f / (colors.Length - 1);
            // With three colors step is 0.5; precent 0.75 gives indx 1 and prec 0.5, halfway
            // between colors[1] and colors[2].
            int indx = (int)(precent / step);

            // Guards against float rounding putting indx on the last color, which has no next
            // color to blend with.
            if (indx >= colors.Length - 1)
                return colors[colors.Length - 1];

            float beforStart = step * indx;
            float prec = (precent - beforStart) / step;

            Color c1 = colors[indx];
            Color c2 = colors[indx + 1];

            float alpinel = 1 - prec;
            float r = c1.r * alpinel + c2.r * prec;
            float g = c1.g * alpinel + c2.g * prec;
            float b = c1.b * alpinel + c2.b * prec;
            float a = c1.a * alpinel + c2.a * prec;
            return new Color(r, g, b, a);
        }
    }
}
