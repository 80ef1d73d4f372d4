/*
 * Turns a BigInteger into a short display string with one decimal digit and a scale word, from
 * Thousand up to Nonillion. BigToShortString tests the thresholds from largest down and passes the
 * first one the number exceeds to GetString, which does the arithmetic.
 */
using Qarth;
namespace SydaTia.Game
{
    public class BigIntToShortHelper
    {
        static BigInteger m_Nonillion = new BigInteger("1000000000000000000000000000000");
        static BigInteger m_Octillion = new BigInteger("1000000000000000000000000000");
        static BigInteger m_Septillion = new BigInteger("1000000000000000000000000");
        static BigInteger m_Sextillion = new BigInteger("1000000000000000000000");
        static BigInteger m_Quintillion = new BigInteger("1000000000000000000");
        static BigInteger m_Quadrillion = new BigInteger("1000000000000000");
        static BigInteger m_Trillion = new BigInteger("1000000000000");
        static BigInteger m_Billion = new BigInteger("1000000000");
        static BigInteger m_Million = new BigInteger("1000000");
        static BigInteger m_Thousand = new BigInteger("1000");
        
        /// <summary>
        /// ShortLine uses abbreviations such as "K" or "Qua"; LongLine uses full words such as
        /// "Thousand", always after seq.
        /// </summary>
        public enum ShortType
        {
            ShortLine = 0,
            LongLine = 1, 
        }

        public static string BigToShortString(BigInteger num, string seq = "\n", ShortType showtype = ShortType.ShortLine)
        {
            // Comparisons are strict, so exactly 1000 prints as "1000", while 1000000 is not above
            // m_Million and prints "1000.0K".
            if (num > m_Nonillion)
            {
                if (showtype == ShortType.ShortLine)
                    return GetString(num, m_Nonillion, "Non", seq);
                else
                    return GetString(num, m_Nonillion, "Nonillion", seq);
            }
            else if (num > m_Octillion)
            {
                if (showtype == ShortType.ShortLine)
                    return GetString(num, m_Octillion, "Oct", seq);
                else
                    return GetString(num, m_Octillion, "Octillion", seq);
            }
            else if (num > m_Septillion)
            {
                if (showtype == ShortType.ShortLine)
                    return GetString(num, m_Septillion, "Sep", seq);
                else
                    return GetString(num, m_Septillion, "Septillion", seq);
            }
            else if (num > m_Sextillion)
            {
                if (showtype == ShortType.ShortLine)
                    return GetString(num, m_Sextillion, "Sex", seq);
                else
                    return GetString(num, m_Sextillion, "Sextillion", seq);
            }
            else if (num > m_Quintillion)
            {
                if (showtype == ShortType.ShortLine)
                    return GetString(num, m_Quintillion, "Quin", seq);
                else
                    return GetString(num, m_Quintillion, "Quintillion", seq);
            }
            else if (num > m_Quadrillion)
            {
                if (showtype == ShortType.ShortLine)
                    return GetString(num, m_Quadrillion, "Qua", seq);
                else
                    return GetString(num, m_Quadrillion, "Quadrillion", seq);
            }
            else if (num > m_Trillion)
            {
                // Short forms from T down to K drop seq and join the digits straight to the
                // letter, while Qua and above keep seq between them.
                if (showtype == ShortType.ShortLine)
                    return GetString(num, m_Trillion, "T", string.Empty);
                else
                    return GetString(num, m_Trillion, "Trillion", seq);
            }
            else if (num > m_Billion)
            {
                if (showtype == ShortType.ShortLine)
                    return GetString(num, m_Billion, "B", string.Empty);
                else
                    return GetString(num, m_Billion, "Billion", seq);
            }
            else if (num > m_Million)
            {
                if (showtype == ShortType.ShortLine)
                    return GetString(num, m_Million, "M", string.Empty);
                else
                    return GetString(num, m_Million, "Million", seq);
            }
            else if (num > m_Thousand)
            {
                if (showtype == ShortType.ShortLine)
                    return GetString(num, m_Thousand, "K", string.Empty);
                else
                    return GetString(num, m_Thousand, "Thousand", seq);
            }
            else
            {
                // Values not above 1000, including zero and negatives, come back as plain digits.
                return num.ToString();
            }
        }

        /// <summary>
        /// Builds the whole part, one decimal digit, the separator and the symbol. For 1234567 with
        /// m_Million: 1234567 / 1000000 = 1, 1234567 % 1000000 = 234567, 234567 / 100000 = 2,
        /// giving "1.2M" in short form. The digit is cut, not rounded: 1299999 also gives "1.2M".
        /// </summary>
        private static string GetString(BigInteger num, BigInteger index, string sympol, string seg = "\n")
        {
            return string.Format("{0}.{1}{2}{3}", (num / index).ToString(), int.Parse((num % index / (index / 10)).ToString()), seg, sympol);
        }
    }
}
