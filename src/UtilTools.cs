/*
 * Static helpers for random picks, shuffling, splitting on '|' and naming yesterday's date, built
 * on RandomHelper.Range.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
	public class UtilTools : TSingleton<UtilTools>
	{
        /// <summary>
        /// Fills Number slots with distinct values from RandomHelper.Range(minNum, maxNum),
        /// redrawing a slot whose value already appears; the range must hold at least Number
        /// distinct values or the redrawing never ends.
        /// </summary>
        public static int[] GetRandomArray(int Number, int minNum, int maxNum)
        {
            int j;
            int[] result = new int[Number];
            for (int i = 0; i < Number; i++)
            {
                int temp = RandomHelper.Range(minNum, maxNum);
                for (j = 0; j < i; j++)
                {
                    if (result[j] == temp)
                    {
                        break;
                    }
                }
                // j reaches i only when the scan found no match, so temp is new; otherwise i--
                // retries the same slot.
                if (j == i)
                {
                    result[i] = temp;
                }
                else
                {
                    i--;
                }
            }
            return result;
        }

        /// <summary>
        /// Draws sum items without replacement from a copy, leaving lst unchanged; logs and returns
        /// null when lst has fewer than sum items.
        /// </summary>
        public static List<int> GetRandomArray(List<int> lst, int sum)
        {
            List<int> tempLst = new List<int>();
            lst.ForEach(i =>
            {
                tempLst.Add(i);
            });
			if (tempLst.Count < sum) {
				Log.e ("tempLst.Count = " + tempLst.Count + "  sum = " + sum);
				return null;
			}

            List<int> result = new List<int>();
            for (int i = 0; i < sum; i++)
            {
                int index = RandomHelper.Range(0, tempLst.Count);
                result.Add(tempLst[index]);
                tempLst.RemoveAt(index);
            }
            return result;
        }

        public static List<int> GetDisturbArray(List<int> lst)
        {
            List<int> tempLst = new List<int>();
            List<int> result = new List<int>();
            lst.ForEach(i =>
            {
                tempLst.Add(i);
            });

            // The counter only sets how many draws happen, one per element, so every element moves
            // to result in random order.
            for (int i = tempLst.Count - 1; i >= 0; i--)
            {
                int index = RandomHelper.Range(0, tempLst.Count);
                result.Add(tempLst[index]);
                tempLst.RemoveAt(index);
            }
            return result;
        }
        public static string[] GetArrStringSplit(string str)
        {
            return str.Split(new char[1] { '|'});
        }

        public static string GetYesterdayMonthStrDay()
        {
            string date = string.Empty;
            var yesterday = System.DateTime.Now.AddDays(-1);
            date = yesterday.ToString("MMMM");
            // Uses the full month name for the current culture and appends a fixed "th" to the day
            // number.
            return $"{date} {yesterday.Day}th";
        }
    }
}
