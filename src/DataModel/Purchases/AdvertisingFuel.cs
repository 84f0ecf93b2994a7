/*
 * Persists a single DateTime as its 64-bit tick count and rebuilds it from those ticks, so the
 * value's DateTimeKind is not carried over.
 */
using System;
using System.IO;
using ServerActions;

namespace DataModel.Purchases
{
	public class AdvertisingFuel : ServerInit.BaseInit<AdvertisingFuel>
	{
		public DateTime DateTime;

		public AdvertisingFuel() {}

		public override void SaveBinary(BinaryWriter writer)
		{
			writer.Write(DateTime.Ticks);
		}

		public static AdvertisingFuel Load(BinaryReader reader)
		{
			return new AdvertisingFuel{DateTime = new DateTime(reader.ReadInt64())};
		}
	}
}
