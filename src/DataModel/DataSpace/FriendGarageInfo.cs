/*
 * Holds one player's visible garage setup: an id string, the skin, and the current car with its
 * color, vinyl and disks ids. It can be filled from a GameDatas and written to or read from a
 * compact binary stream. The GameDatas constructor copies the current car's cosmetic ids.
 * SaveBinary(writer) writes the id string and then five single bytes, and Load reads them back in
 * the same order. username, points and texture have no DataIndex and are not written by
 * SaveBinary(writer).
 */
using System;
using System.IO;
using System.Linq;
using DataModel.DataSpace;
using ServerActions;
using ServerInit;
using UnityEngine;

namespace DataModel.DataSpace
{
	public class FriendGarageInfo : BaseInit<FriendGarageInfo>
	{
		public string username;
		public int points;
		public Texture2D texture;
		
		[DataIndex(0)]
		public string FacebookId;
		[DataIndex(1)]
		public SkinId SkinId;
		[DataIndex(2)]
		public CarId CurrentCarId;
		[DataIndex(3)]
		public ColorId ColorId;
		[DataIndex(4)]
		public VinylId VinylId;
		[DataIndex(5)]
		public DisksId DisksId;

		public FriendGarageInfo(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context) {}

		public FriendGarageInfo()
		{}

		public FriendGarageInfo(GameDatas gameDatas)
		{
			FacebookId = gameDatas.UniqueId;
			SkinId = gameDatas.CurrentSkin;
			// Single throws unless exactly one owned car has the CurrentCar id, so the current car
			// must be in Cars once and only once.
			CarSpecification currentCar = gameDatas.CarParams.Cars.Single(car => car.CarId == gameDatas.CarParams.CurrentCar);
			CurrentCarId = currentCar.CarId;
			ColorId = currentCar.ColorId;
			VinylId = currentCar.VinylId;
			DisksId = currentCar.DisksId;
		}

		public override byte[] SaveBinary()
		{
			return ServerActions.ServerActions.Serialize(this);
		}

		public override void SaveBinary(BinaryWriter writer)
		{
			writer.Write(FacebookId);
			// Each id is stored as one byte, so only values 0 to 255 survive a round trip through
			// Load.
			writer.Write((byte) SkinId);
			writer.Write((byte) CurrentCarId);
			writer.Write((byte) ColorId);
			writer.Write((byte) VinylId);
			writer.Write((byte) DisksId);
		}

		/// <summary>
		/// The read order must match SaveBinary(writer) exactly: the string first, then skin, car,
		/// color, vinyl and disks.
		/// </summary>
		public static FriendGarageInfo Load(BinaryReader reader)
		{
			return new FriendGarageInfo
			{
				FacebookId = reader.ReadString(),
				SkinId = (SkinId) reader.ReadByte(),
				CurrentCarId = (CarId) reader.ReadByte(),
				ColorId = (ColorId) reader.ReadByte(),
				VinylId = (VinylId) reader.ReadByte(),
				DisksId = (DisksId) reader.ReadByte()
			};
		}
	}
}
