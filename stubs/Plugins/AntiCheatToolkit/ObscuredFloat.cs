// Stand-in for Anti-Cheat Toolkit's ObscuredFloat: a plain float. It converts to and from float both
// ways and has float's arithmetic, comparisons and formatting; it serializes (BinaryFormatter) with
// its value.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredFloat : IEquatable<ObscuredFloat>, IComparable<ObscuredFloat>, IComparable, IFormattable
	{
		float Value;

		ObscuredFloat(float value)
		{
			Value = value;
		}

		public static implicit operator ObscuredFloat(float value)
		{
			return new ObscuredFloat(value);
		}

		public static implicit operator float(ObscuredFloat value)
		{
			return value.Value;
		}

		public bool Equals(ObscuredFloat other)
		{
			return Value.Equals(other.Value);
		}

		public override bool Equals(object obj)
		{
			return obj is ObscuredFloat && Equals((ObscuredFloat)obj);
		}

		public override int GetHashCode()
		{
			return Value.GetHashCode();
		}

		public int CompareTo(ObscuredFloat other)
		{
			return Value.CompareTo(other.Value);
		}

		public int CompareTo(object obj)
		{
			return obj is ObscuredFloat ? CompareTo((ObscuredFloat)obj) : Value.CompareTo(obj);
		}

		public override string ToString()
		{
			return Value.ToString();
		}

		public string ToString(string format, IFormatProvider provider)
		{
			return Value.ToString(format, provider);
		}
	}
}
