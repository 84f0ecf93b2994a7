/*
 * Holds a map's id, factor and four continuation prices. Id and factor are readable from XML
 * attributes, and all six values use a fixed binary layout that Load reads back in exactly the
 * order SaveBinary writes it.
 */
using System.IO;
using System.Xml.Serialization;
using ServerActions;

namespace DataModel.DataSpace
{
	public class MapParams : ServerInit.BaseInit<MapParams>
	{
		public MapParams() {}

		[XmlAttribute("id")]
		[DataIndex(0)]
		public MapId MapId;

		[XmlAttribute("factor")]
		[DataIndex(1)]
		public float Factor { get; set; }

		[DataIndex(2)]
		public Price ContinuationPrice1;

		[DataIndex(3)]
		public Price ContinuationPrice2;

		[DataIndex(4)]
		public Price SpecialContinuationPrice1;

		[DataIndex(5)]
		public Price SpecialContinuationPrice2;

		public override byte[] SaveBinary()
		{
			return ServerActions.ServerActions.Serialize(this);
		}

		/// <summary>
		/// MapId goes out as one byte, so only values that fit in a byte round-trip. Factor follows
		/// as a 4-byte float, then the four Prices in declaration order, and every Price must be
		/// set.
		/// </summary>
		public override void SaveBinary(BinaryWriter writer)
		{
			writer.Write((byte)MapId);
			writer.Write(Factor);
			ContinuationPrice1.SaveBinary(writer);
			ContinuationPrice2.SaveBinary(writer);
			SpecialContinuationPrice1.SaveBinary(writer);
			SpecialContinuationPrice2.SaveBinary(writer);
		}

		public static MapParams Load(BinaryReader reader)
		{
			var mapParams = new MapParams();
			mapParams.MapId = (MapId) reader.ReadByte();
			mapParams.Factor = reader.ReadSingle();
			mapParams.ContinuationPrice1 = Price.Load(reader);
			mapParams.ContinuationPrice2 = Price.Load(reader);
			mapParams.SpecialContinuationPrice1 = Price.Load(reader);
			mapParams.SpecialContinuationPrice2 = Price.Load(reader);
			return mapParams;
		}
	}
}
