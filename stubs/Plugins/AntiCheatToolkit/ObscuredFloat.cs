// Stand-in for Anti-Cheat Toolkit's ObscuredFloat: a float kept XOR-ed (by its bits) with a
// per-value key in memory. It converts to and from float both ways and has float's arithmetic,
// comparisons and formatting; it serializes (BinaryFormatter) with its hidden value and key.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredFloat : IEquatable<ObscuredFloat>, IComparable<ObscuredFloat>, IComparable, IFormattable
	{
		static int nextKey = Environment.TickCount;

		int cryptoKey;
		int hiddenValue;

		ObscuredFloat(float value)
		{
			cryptoKey = ++nextKey;
			hiddenValue = BitConverter.SingleToInt32Bits(value) ^ cryptoKey;
		}

		float Value
		{
			get { return BitConverter.Int32BitsToSingle(hiddenValue ^ cryptoKey); }
		}

		public static implicit operator ObscuredFloat(float value)
		{
			return new ObscuredFloat(value);
		}

		public static implicit operator float(ObscuredFloat value)
		{
			return value.Value;
		}

		public static ObscuredFloat operator +(ObscuredFloat a, ObscuredFloat b) { return a.Value + b.Value; }
		public static ObscuredFloat operator -(ObscuredFloat a, ObscuredFloat b) { return a.Value - b.Value; }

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
