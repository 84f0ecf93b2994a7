/*
 * Loads player game data either from a text asset or from a per-user prefs entry, and saves it
 * back to prefs. Saving writes the binary form, then a CRC of the data under a second per-user
 * key, then queues a server serialization task, and flushes the store last.
 */
using DataModel.DataSpace;
using DataModel.Xml;
using UnityEngine;
using Utils;

namespace DataModel
{
    public static class GameDatasFactory
    {
        private const string Path4GameDatas = "GameDatas";

        public const string Path4GameDatasCrc = "FB.Release.DateTime";

        public static class Assets
        {
            public static GameDatas LoadGameDatas(string dir)
            {
                var path = Path4GameDatas.AssetPath(dir);
                var text = path.GetText();
                var result = text.DeserializeFromText<GameDatas>();

                // When the asset lists no missions, XmlMissions is set to a single -1 entry.
                if (result.Missions == null)
                {
                    result.XmlMissions = new[] { -1 };
                }

                return result;
            }
        }

        public static class Prefs
        {
            public static GameDatas LoadGameDatas(string uniqueId)
            {
                var id = Path4GameDatas.PrefsKey(uniqueId);
                return id.Get(GameDatas.Load);
            }

            public static void SaveGameDatas(GameDatas datas, bool forced = false)
            {
                var id = Path4GameDatas.PrefsKey(datas.UniqueId);
                id.Set(datas.SaveBinary);
                // The CRC is computed after the binary write and stored under its own per-user key
                // built from Path4GameDatasCrc.
                var crc = datas.GetCrc();
                var crc4Id = Path4GameDatasCrc.PrefsKey(datas.UniqueId);
                CheatToolkit.SetInt(crc4Id, crc);
                // forced is passed through to the server task queue; CheatToolkit.Save comes last,
                // so the data and CRC written above are flushed together.
                ServerActions.ServerActions.AddSerializationTask(datas, ValidationCategory.AdvertisingFuel, ThreadingMain.GenericTask.AdditionalKey.Default, forced);
                CheatToolkit.Save();
            }
        }
    }
}
