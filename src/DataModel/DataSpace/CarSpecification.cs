/*
 * Describes one owned car: its id, the color, vinyl, disks and neon it has on, and lists of the
 * options bought for it. The two value constructors put the option fitted at creation into each
 * purchased list, so a new car owns what it wears. Clone copies the lists, and SaveBinary and Load
 * handle the same fields in the same order, with each id as a single byte.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ServerActions;
using ServerInit;

namespace DataModel.DataSpace
{
	public class CarSpecification : BaseInit<CarSpecification>
	{
		/// <summary>
		/// The DataIndex numbers run from 0 to 8 in the same order that SaveBinary writes the
		/// fields.
		/// </summary>
		[XmlAttribute("id")]
		[DataIndex(0)]
		public CarId CarId;

		[DataIndex(1)]
		[XmlAttribute("color")]
		public ColorId ColorId;

		[DataIndex(2)]
		[XmlAttribute("vinyl")]
		public VinylId VinylId;

		[DataIndex(3)]
		[XmlAttribute("disks")]
		public DisksId DisksId;

		[DataIndex(4)]
		[XmlAttribute("neon")]
		public NeonId NeonId;

		[DataIndex(5)]
		public List<ColorId> PurchasedColors;

		[DataIndex(6)]
		public List<VinylId> PurchasedVinyls;

		[DataIndex(7)]
		public List<DisksId> PurchasedDisks;

		[DataIndex(8)]
		public List<NeonId> PurchasedNeons;

		public CarSpecification(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		public CarSpecification()
		{
		}

		/// <summary>
		/// Options not passed in are set to VinylId.None, DisksId.Default and NeonId.Default. For
		/// example, a car made with one color starts with exactly one entry in each of the four
		/// purchased lists.
		/// </summary>
		public CarSpecification(CarId carId, ColorId colorId)
		{
			CarId = carId;
			ColorId = colorId;
			PurchasedColors = new List<ColorId>
			{
				ColorId
			};
			VinylId = VinylId.None;
			PurchasedVinyls = new List<VinylId>
			{
				VinylId
			};
			DisksId = DisksId.Default;
			PurchasedDisks = new List<DisksId>
			{
				DisksId
			};
			NeonId = NeonId.Default;
			PurchasedNeons = new List<NeonId>
			{
				NeonId
			};
		}

		public CarSpecification(CarId carId, ColorId colorId, VinylId vinylId, DisksId disksId)
		{
			CarId = carId;
			ColorId = colorId;
			PurchasedColors = new List<ColorId>
			{
				ColorId
			};
			VinylId = vinylId;
			PurchasedVinyls = new List<VinylId>
			{
				VinylId
			};
			DisksId = disksId;
			PurchasedDisks = new List<DisksId>
			{
				DisksId
			};
			NeonId = NeonId.Default;
			PurchasedNeons = new List<NeonId>
			{
				NeonId
			};
		}

		/// <summary>
		/// The purchased lists are copied with ToList, so adding a purchase to the clone does not
		/// change the original. All four lists must be non-null.
		/// </summary>
		public CarSpecification Clone()
		{
			return new CarSpecification
			{
				CarId = CarId,
				ColorId = ColorId,
				VinylId = VinylId,
				DisksId = DisksId,
				NeonId = NeonId,
				PurchasedColors = PurchasedColors.ToList(),
				PurchasedVinyls = PurchasedVinyls.ToList(),
				PurchasedDisks = PurchasedDisks.ToList(),
				PurchasedNeons = PurchasedNeons.ToList(),
			};
		}

		public override byte[] SaveBinary()
		{
			return ServerActions.ServerActions.Serialize(this);
		}

		public override void SaveBinary(BinaryWriter writer)
		{
			// Each id takes one byte, and Load reads it back with ReadByte in this same order.
			writer.Write((byte) CarId);
			writer.Write((byte) ColorId);
			writer.Write((byte) VinylId);
			writer.Write((byte) DisksId);
			writer.Write((byte)NeonId);

			writer.Write(PurchasedColors, (colorId, binaryWriter) => binaryWriter.Write((byte) colorId));
			writer.Write(PurchasedVinyls, (vinylId, binaryWriter) => binaryWriter.Write((byte) vinylId));
			writer.Write(PurchasedDisks, (disksId, binaryWriter) => binaryWriter.Write((byte) disksId));
			writer.Write(PurchasedNeons, (neonId, binaryWriter) => binaryWriter.Write((byte)neonId));
		}

		public new static CarSpecification Load(BinaryReader reader)
		{
			// The initializer entries run in the order written, which keeps each read in step with
			// the writes in SaveBinary. Reordering either side shifts every field that comes
			// after.
			return new CarSpecification
			{
				CarId = (CarId) reader.ReadByte(),
				ColorId = (ColorId) reader.ReadByte(),
				VinylId = (VinylId) reader.ReadByte(),
				DisksId = (DisksId) reader.ReadByte(),
				NeonId = (NeonId)reader.ReadByte(),
				PurchasedColors = reader.ReadList(binaryReader => (ColorId) binaryReader.ReadByte()),
				PurchasedVinyls = reader.ReadList(binaryReader => (VinylId) binaryReader.ReadByte()),
				PurchasedDisks = reader.ReadList(binaryReader => (DisksId) binaryReader.ReadByte()),
				PurchasedNeons = reader.ReadList(binaryReader=>(NeonId)binaryReader.ReadByte())
			};
		}
	}
}
