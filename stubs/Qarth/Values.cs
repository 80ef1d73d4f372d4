// Stands in for Qarth's EInt and EFloat (plain values here) and its BigInteger (handed on to System.Numerics.BigInteger).
using System.Globalization;

namespace Qarth
{
	/// <summary>An int (Qarth hides it in memory; here it is plain).</summary>
	public struct EInt
	{
		private int m_Value;

		public static implicit operator int(EInt value)
		{
			return value.m_Value;
		}

		public static implicit operator EInt(int value)
		{
			return new EInt { m_Value = value };
		}

		public override string ToString()
		{
			return m_Value.ToString();
		}
	}

	/// <summary>A float (Qarth hides it in memory; here it is plain).</summary>
	public struct EFloat
	{
		private float m_Value;

		public static implicit operator float(EFloat value)
		{
			return value.m_Value;
		}

		public static implicit operator EFloat(float value)
		{
			return new EFloat { m_Value = value };
		}

		public override string ToString()
		{
			return m_Value.ToString();
		}
	}

	/// <summary>A whole number of any size, made from a string or a long.</summary>
	public struct BigInteger
	{
		private System.Numerics.BigInteger m_Value;

		public BigInteger(string value)
		{
			System.Numerics.BigInteger parsed;
			m_Value = System.Numerics.BigInteger.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out parsed)
				? parsed : new System.Numerics.BigInteger(double.Parse(value));
		}

		private BigInteger(System.Numerics.BigInteger value)
		{
			m_Value = value;
		}

		public static implicit operator BigInteger(long value)
		{
			return new BigInteger(new System.Numerics.BigInteger(value));
		}

		public static BigInteger operator +(BigInteger a, BigInteger b)
		{
			return new BigInteger(a.m_Value + b.m_Value);
		}

		public static BigInteger operator *(BigInteger a, BigInteger b)
		{
			return new BigInteger(a.m_Value * b.m_Value);
		}

		public static BigInteger operator /(BigInteger a, BigInteger b)
		{
			return new BigInteger(a.m_Value / b.m_Value);
		}

		public static BigInteger operator %(BigInteger a, BigInteger b)
		{
			return new BigInteger(a.m_Value % b.m_Value);
		}

		public static bool operator >(BigInteger a, BigInteger b)
		{
			return a.m_Value > b.m_Value;
		}

		public static bool operator <(BigInteger a, BigInteger b)
		{
			return a.m_Value < b.m_Value;
		}

		public override string ToString()
		{
			return m_Value.ToString(CultureInfo.InvariantCulture);
		}
	}
}
