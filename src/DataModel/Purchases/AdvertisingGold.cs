/*
 * A record with no fields: SaveBinary writes nothing, and Load reads no bytes and returns a new
 * instance.
 */
using System.IO;
using ServerActions;

namespace DataModel.Purchases
{
	public class AdvertisingGold : ServerInit.BaseInit<AdvertisingGold>
	{
		public AdvertisingGold() {}

		public override void SaveBinary(BinaryWriter writer)
		{
		}

		public static AdvertisingGold Load(BinaryReader reader)
		{
			return new AdvertisingGold();
		}
	}
}
