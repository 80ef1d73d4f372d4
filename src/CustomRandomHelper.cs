/*
 * Returns random values on a grid: min plus a random whole number of steps.
 */
using System;
using UnityEngine;

namespace SydaTia.Game
{
	public class CustomRandomHelper
	{
		public static int seed = 31;

		public static float Range(float min, float max, float step)
		{
			seed = 214013 * seed + 2531011;
			// For min 0, max 1 and step 0.25, total is 4, so the result is a multiple of 0.25.
			int total = (int)((max - min) / step);
			int indx = Qarth.RandomHelper.Range(0, total + 1);
			return min + step * indx;
		}

		public static int Range(int min, int max, int step = 1)
		{
			seed = 214013 * seed + 2531011;
			int total = (max - min) / step;
			int indx = Qarth.RandomHelper.Range(0, total + 1);
			return min + step * indx;
		}
		static CustomRandomHelper()
		{
			seed = (int)DateTime.Now.Ticks;
		}
    }
}
