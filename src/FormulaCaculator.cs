/*
 * Computes a BigInteger value for a level from a formula type and coefficient array, returning
 * zero for null or too-short args and for types other than 1, 2, 3, 4 and 7.
 */
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    public class FormulaCaculator
    {
        public static BigInteger CalcFormulaVal(int type, int lvl, BigInteger[] args)
        {
            if (args == null)
            {
                return 0;
            }
            BigInteger result = new BigInteger("0");
            switch (type)
            {
                case 1:
                    if (args.Length < 2)
                    {
                        return result;
                    }
                    // Linear: level 3 with args 10 and 5 gives 3 * 5 + 10 = 25.
                    result = lvl * args[1] + args[0];
                    break;
                case 2:
                    if (args.Length < 3)
                    {
                        return result;
                    }
                    // Adds i * args[2] + args[1] for i from lvl - 1 down to 0; level 3 with args
                    // 10, 5, 2 gives 9 + 7 + 5 + 10 = 31.
                    for (int i = lvl - 1; i >= 0; i--)
                    {
                        result += i * args[2] + args[1];
                    }
                    result += args[0];
                    break;
                case 3:
                    if (args.Length < 3)
                    {
                        return result;
                    }
                    // The power is computed in float, so it carries float precision before being
                    // parsed back into a BigInteger; "F0" writes it in whole digits, never in
                    // exponent form.
                    result = (new BigInteger(Mathf.Pow(lvl + 1, float.Parse(args[1].ToString())).ToString("F0")) + args[2]) * (args[0]); ;
                    break;
                case 4:
                    if (args.Length < 2)
                    {
                        return result;
                    }
                    // Each term equals (i + 1)^4 - i^4, so the sum over 0 to lvl is (lvl + 1)^4;
                    // level 1 gives 1 + 15 = 16, times args[1], plus args[0].
                    for (int i = lvl; i >= 0; i--)
                    {
                        var value = (4 * Mathf.Pow(i, 3) + 6 * Mathf.Pow(i, 2) + 4 * i + 1);
                        result += args[1] * new BigInteger(value.ToString("F0"));
                    }
                    result += args[0];
                    break;
                case 7:
                    if (args.Length < 3)
                    {
                        return result;
                    }
                    // (lvl - 1)(lvl - 2) multiplies consecutive integers, so it is even and
                    // halving loses nothing; level 4 gives args[0] + 3 * args[1] + 3 * args[2].
                    result = args[0] + args[1] * (lvl - 1) + args[2] * ((lvl - 1) * (lvl - 2)) / 2;

                    break;
            }
            return result;
        }
    }
}
