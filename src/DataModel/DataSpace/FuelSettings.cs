/*
 * Holds the fuel economy settings: refill cost, respawn seconds, base tank size, tank upgrade step
 * and upgrade price factor. The three ObscuredInt fields carry XmlIgnore. Plain int properties
 * expose them to XML under the field names and give them DataIndex 2 to 4, after the two plain
 * fields at 0 and 1. SaveBinary(writer) writes four int32 values and one double in a fixed order,
 * and Load reads them back in that same order.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using CodeStage.AntiCheat.ObscuredTypes;
using ServerActions;
using ServerInit;

namespace DataModel.DataSpace
{
	public class FuelSettings : BaseInit<FuelSettings>
	{
		[XmlIgnore]
		public ObscuredInt RefillCost;
		
		[DataIndex(0)]
		public int RespawnSeconds;
		
		[XmlIgnore]
		public ObscuredInt TankageBase;
		
		[XmlIgnore]
		public ObscuredInt TankageUpgrade;
		
		[DataIndex(1)]
		public float TankageUpgradePriceFactor;

		public FuelSettings()
		{}

		public FuelSettings(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context) { }

		/// <summary>
		/// The duration comes from ServerActions.ServerActions.fuelRespawnTime, not from this
		/// object's RespawnSeconds.
		/// </summary>
		public TimeSpan GetRespawnTimeSpan()
		{
			return TimeSpan.FromSeconds(ServerActions.ServerActions.fuelRespawnTime);
		}
		
		public override byte[] SaveBinary()
		{
			return ServerActions.ServerActions.Serialize(this);
		}

		public override void SaveBinary(BinaryWriter writer)
		{
			writer.Write((int)RefillCost);
			writer.Write(RespawnSeconds);
			writer.Write((int)TankageBase);
			writer.Write((int)TankageUpgrade);
			// The float is widened to an 8-byte double in the stream, and Load narrows it back to
			// a float.
			writer.Write((double)TankageUpgradePriceFactor);
		}

		public static FuelSettings Load(BinaryReader reader)
		{
			return new FuelSettings
			{
				RefillCost = reader.ReadInt32(),
				RespawnSeconds = reader.ReadInt32(),
				TankageBase = reader.ReadInt32(),
				TankageUpgrade = reader.ReadInt32(),
				TankageUpgradePriceFactor = (float)reader.ReadDouble()
			};
		}
		
		/// <summary>
		/// Exposes the obscured value as a plain int for XML and indexed serialization. The getter
		/// and setter rely on ObscuredInt's implicit conversions to and from int.
		/// </summary>
		[XmlElement("RefillCost")]
		[DataIndex(2)]
		public int XmlRefillCost
		{
			get { return RefillCost; }
			set { RefillCost = value; }
		} 
		[XmlElement("TankageBase")]
		[DataIndex(3)]
		public int XmlTankageBase
		{
			get { return TankageBase; }
			set { TankageBase = value; }
		}
		[XmlElement("TankageUpgrade")]
		[DataIndex(4)]
		public int XmlTankageUpgrade
		{
			get { return TankageUpgrade; }
			set { TankageUpgrade = value; }
		}
	}
}
