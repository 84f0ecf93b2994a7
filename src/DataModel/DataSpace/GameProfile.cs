/*
 * Bundles a GameDatas and a GameSettings and converts them to and from binary. SaveBinary with a
 * writer emits GameDatas then GameSettings, and Load reads them back in that same order, so the
 * two methods must change together. Load may take its GameDatas from ServerActions instead, but
 * GameSettings always come from the stream. CheckCrc recomputes checksums of both parts and
 * compares them with values the caller supplies.
 */
using System.IO;
using System.Runtime.Serialization;
using ServerActions;
using UnityEngine;

namespace DataModel.DataSpace
{
	public sealed class GameProfile : ServerInit.BaseInit<GameProfile>
	{
		public GameProfile() {}

		public GameProfile(SerializationInfo info, StreamingContext context) : base(info, context) {}

		public GameProfile(GameDatas gameDatas, GameSettings gameSettings)
		{
			GameDatas = gameDatas;
			GameSettings = gameSettings;
		}

		[DataIndex(0)]
		public GameDatas GameDatas { get; private set; }

		[DataIndex(1)]
		public GameSettings GameSettings { get; private set; }

		public void SetGameDatas(GameDatas gameDatas)
		{
			GameDatas = gameDatas;
		}

		public override byte[] SaveBinary()
		{
			return ServerActions.ServerActions.Serialize(this);
		}

		/// <summary>
		/// The layout is GameDatas followed directly by GameSettings, with nothing written here
		/// between them, and Load depends on exactly this order.
		/// </summary>
		public override void SaveBinary(BinaryWriter writer)
		{
			Debug.Log("Save");
			GameDatas.SaveBinary(writer);
			GameSettings.SaveBinary(writer);
		}

		public static GameProfile Load(BinaryReader reader)
		{
			GameDatas gameDatas;

			// Data from ServerActions takes precedence over the reader. The reader's GameDatas is
			// used only when that data is absent or fails to load. The reader's GameDatas bytes are
			// always read, so GameSettings.Load starts after them.
			if (ServerActions.ServerActions.dataAvailable())
			{
				var data = ServerActions.ServerActions.LoadData();
				var mmStream = new MemoryStream(data);
				var writer = new BinaryReader(mmStream);
				gameDatas = DataModel.DataSpace.GameDatas.Load(writer);
				writer.Close();
				mmStream.Close();
				Debug.Log("IsLoaded: " + (gameDatas == null));
				var readerDatas = DataModel.DataSpace.GameDatas.Load(reader);
				if (gameDatas == null)
					gameDatas = readerDatas;
			}
			else
			{
				gameDatas = DataModel.DataSpace.GameDatas.Load(reader);
			}
			Debug.Log("fuel " + gameDatas.Fuel);
			var gameSettings = DataModel.DataSpace.GameSettings.Load(reader);
			return new GameProfile(gameDatas, gameSettings);
		}

		/// <summary>
		/// Returns true only when both recomputed checksums equal the expected ones, so a mismatch
		/// in either part fails the whole check; all four values are logged either way.
		/// </summary>
		public bool CheckCrc(int gameDatasCrc, int gameSettingsCrc)
		{
			var datasCrc = GameDatasExtension.GetCrc(GameDatas);
			var settingsCrc = GameSettingsExtension.GetCrc(GameSettings);
			string result = string.Format("gameDatasCrc:{0}, datasCrc:{1}, gameSettingsCrc:{2}, settingsCrc:{3}", gameDatasCrc, datasCrc, gameSettingsCrc, settingsCrc);
			Debug.Log(result); 
			return gameDatasCrc == datasCrc && gameSettingsCrc == settingsCrc;
		}
	}
}
