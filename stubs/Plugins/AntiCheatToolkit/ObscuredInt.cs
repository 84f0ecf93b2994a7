// Stand-in for Anti-Cheat Toolkit's ObscuredInt: a plain int. It converts to and from int both ways
// and has int's arithmetic, comparisons and formatting; it serializes (BinaryFormatter) with its value.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredInt : IEquatable<ObscuredInt>, IComparable<ObscuredInt>, IComparable, IFormattable
	{
		int Value;

		ObscuredInt(int value)
		{
			Value = value;
		}

		public static implicit operator ObscuredInt(int value)
		{
			return new ObscuredInt(value);
		}

		public static implicit operator int(ObscuredInt value)
		{
			return value.Value;
		}

		public static ObscuredInt operator ++(ObscuredInt a) { return a.Value + 1; }

		public bool Equals(ObscuredInt other)
		{
			return Value == other.Value;
		}

		public override bool Equals(object obj)
		{
			return obj is ObscuredInt && Equals((ObscuredInt)obj);
		}

		public override int GetHashCode()
		{
			return Value.GetHashCode();
		}

		public int CompareTo(ObscuredInt other)
		{
			return Value.CompareTo(other.Value);
		}

		public int CompareTo(object obj)
		{
			return obj is ObscuredInt ? CompareTo((ObscuredInt)obj) : Value.CompareTo(obj);
		}

		public override string ToString()
		{
			return Value.ToString();
		}

		public string ToString(string format)
		{
			return Value.ToString(format);
		}

		public string ToString(string format, IFormatProvider provider)
		{
			return Value.ToString(format, provider);
		}
	}
}
