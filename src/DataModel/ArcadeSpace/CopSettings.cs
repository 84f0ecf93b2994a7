using System.IO;
using ServerInit;

namespace DataModel.ArcadeSpace
{
	/// <summary>
	/// The cops of one pursuit level (RaceSettings.Cops). The record has no values of its own: the
	/// cars' pursuit values are set on the scene (GamePropertiesController).
	/// </summary>
	public class CopSettings : BaseInit<CopSettings>
	{
		public CopSettings()
		{}

		public CopSettings(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context) { }

		public static CopSettings Load(BinaryReader reader)
		{
			return new CopSettings();
		}
	}
}
