using System.IO;
using ServerInit;

namespace DataModel.DataSpace
{
	/// <summary>
	/// Balance values that belong to no other settings record.
	/// </summary>
	public class CommonSettings : BaseInit<CommonSettings>
	{
		/// <summary>
		/// Fuel given for watching an advertisement.
		/// </summary>
		[DataIndex(0)]
		public int AdvertisingFuel;

		/// <summary>
		/// Gold given for watching an advertisement.
		/// </summary>
		[DataIndex(1)]
		public int AdvertisingGold;

		[DataIndex(2)]
		public float BannerShowProbability;

		[DataIndex(3)]
		public int DaysBeforeShowingBanner;

		/// <summary>
		/// Prize for the first Facebook login.
		/// </summary>
		[DataIndex(4)]
		public int FacebookLoginPrize;

		public CommonSettings()
		{}

		public CommonSettings(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context) { }

		public override byte[] SaveBinary()
		{
			return ServerActions.ServerActions.Serialize(this);
		}

		public override void SaveBinary(BinaryWriter writer)
		{
			// Load must read the fields in this same order.
			writer.Write(AdvertisingFuel);
			writer.Write(AdvertisingGold);
			writer.Write(BannerShowProbability);
			writer.Write(DaysBeforeShowingBanner);
			writer.Write(FacebookLoginPrize);
		}

		public static CommonSettings Load(BinaryReader reader)
		{
			return new CommonSettings
			{
				AdvertisingFuel = reader.ReadInt32(),
				AdvertisingGold = reader.ReadInt32(),
				BannerShowProbability = reader.ReadSingle(),
				DaysBeforeShowingBanner = reader.ReadInt32(),
				FacebookLoginPrize = reader.ReadInt32()
			};
		}
	}
}
