/*
 * Holds an optional gold amount and an optional cash amount, each as an ObscuredInt. The amounts
 * are exposed to XML as string attributes. In binary they are written as flagged Int32 values that
 * Load reads back in the same order. Arithmetic operators combine them and keep absent amounts
 * absent.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using CodeStage.AntiCheat.ObscuredTypes;
using ServerActions;

namespace DataModel.DataSpace
{
	public class Price : ServerInit.BaseInit<Price>
	{
		public Price() {}

		public Price (ObscuredInt? gold, ObscuredInt? cash) : this()
		{
			Gold = gold;
			Cash = cash;
		}

		[XmlIgnore]
		public ObscuredInt? Gold { get; set; }

		[XmlIgnore]
		public ObscuredInt? Cash { get; set; }

		/// <summary>
		/// Returns null when Gold is absent, so the attribute is left out. The setter parses the
		/// string, and Convert.ToInt32 turns null into 0; XmlCash works the same way.
		/// </summary>
		[XmlAttribute("gold")]
		public string XmlGold
		{
			get
			{
				return Gold.HasValue ? Gold.ToString() : null;
			}

			set
			{
				Gold = (ObscuredInt)Convert.ToInt32(value);
			}
		}

		[XmlAttribute("cash")]
		public string XmlCash
		{
			get
			{
				return Cash.HasValue ? Cash.ToString() : null;
			}

			set
			{
				Cash = (ObscuredInt)Convert.ToInt32(value);
			}
		}

		/// <summary>
		/// Each amount is written as a bool flag, followed by an Int32 only when the amount is
		/// present, so gold 50 with no cash takes 1 + 4 + 1 = 6 bytes.
		/// </summary>
		public override void SaveBinary(BinaryWriter writer)
		{
			var countValid = Gold.HasValue;
			writer.Write(countValid);
			if (countValid)
				writer.Write((Int32)Gold.Value);
			countValid = Cash.HasValue;
			writer.Write(countValid);
			if (countValid)
				writer.Write((Int32)Cash.Value);
		}

		public static Price Load(BinaryReader reader)
		{
			var result = new Price();

			var countValid = reader.ReadBoolean();
			if (countValid)
				result.Gold = (ObscuredInt)reader.ReadInt32();

			countValid = reader.ReadBoolean();
			if (countValid)
				result.Cash = (ObscuredInt)reader.ReadInt32();
			return result;
		}

		/// <summary>
		/// A currency survives only if both operands have it, so (gold 10) + (gold 5, cash 3) gives
		/// gold 15 and no cash; subtraction follows the same rule.
		/// </summary>
		public static Price operator +(Price a, Price b)
		{
			var result = new Price();
			if (a.Gold.HasValue)
				if (b.Gold.HasValue)
					result.Gold = (ObscuredInt)((int)a.Gold.Value + (int)b.Gold.Value);

			if (a.Cash.HasValue)
				if (b.Cash.HasValue)
					result.Cash = (ObscuredInt)((int)a.Cash.Value + (int)b.Cash.Value);
			return result;
		}

		public static Price operator -(Price a, Price b)
		{
			var result = new Price();
			if (a.Gold.HasValue)
				if (b.Gold.HasValue)
					result.Gold = (ObscuredInt)((int)a.Gold.Value - (int)b.Gold.Value);

			if (a.Cash.HasValue)
				if (b.Cash.HasValue)
					result.Cash = (ObscuredInt)((int)a.Cash.Value - (int)b.Cash.Value);
			return result;
		}

		public static Price operator *(Price price, int factor)
		{
			var result = new Price();
			if (price.Gold.HasValue)
				result.Gold = (ObscuredInt)((int)price.Gold.Value * factor);

			if (price.Cash.HasValue)
				result.Cash = (ObscuredInt)((int)price.Cash.Value * factor);
			return result;
		}

		/// <summary>
		/// The product is truncated toward zero, so gold 10 times 1.25 gives 12.5, stored as 12.
		/// </summary>
		public static Price operator *(Price price, float factor)
		{
			var result = new Price();
			if (price.Gold.HasValue)
				result.Gold = (ObscuredInt)(int) ((int)price.Gold.Value * factor);

			if (price.Cash.HasValue)
				result.Cash = (ObscuredInt)(int) ((int)price.Cash.Value * factor);
			return result;
		}

		public static implicit operator Price(SkinPrice price)
		{
			return price.Price;
		}
	}
}
