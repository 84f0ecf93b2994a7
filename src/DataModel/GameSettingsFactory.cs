/*
 * Assembles GameSettings from a set of named text assets in one directory, and stores or reloads
 * the whole object as a single binary prefs entry per id. Each asset name is resolved against the
 * directory, its text read and deserialized into the matching field, in a fixed sequence. Saving
 * to prefs writes the binary form and then a CRC under a separate key. Unlike GameDatasFactory, it
 * neither calls CheatToolkit.Save nor queues a server task.
 */
using DataModel.DataSpace;
using DataModel.Xml;
using UnityEngine;
using Utils;

namespace DataModel
{
    public static class GameSettingsFactory
    {
        /// <summary>
        /// The names below are combined with a directory by AssetPath; only Path4GameSettings and
        /// Path4GameSettingsCrc are used as prefs keys.
        /// </summary>
        private const string Path4SettingsId = "SettingsId";

        private const string Path4GameSettings = "SettingsData";

        /// <summary>
        /// Being public, this constant lets code outside the class form the same CRC key for a
        /// given id.
        /// </summary>
        public const string Path4GameSettingsCrc = "FB.Debug.DateTime";
        
        private const string Path4GoldPacks = "GoldPacks";

        private const string Path4CarPrices = "CarPrices";

        private const string Path4CarClasses = "CarClasses";

        private const string Path4ColorPrices = "ColorPrices";

        private const string Path4VinylPrices = "VinylPrices";

        private const string Path4DisksPrices = "DisksPrices";

        private const string Path4NeonPrices = "NeonPrices";

        private const string Path4SkinPrices = "SkinPrices";

        private const string Path4MapParams = "MapParams";

        private const string Path4FuelSettings = "FuelSettings";

        private const string Path4RaceSettings = "RaceSettings";

        private const string Path4MissionParams = "MissionParams";

        private const string Path4CommonSettings = "CommonSettings";

        public static class Assets
        {
            /// <summary>
            /// The steps run one after another with no checks between them, so an exception from
            /// any read or deserialization ends the load and no partially filled GameSettings is
            /// returned.
            /// </summary>
            public static GameSettings LoadGameSettings(string dir)
            {
                var result = new GameSettings();

                string text = Path4SettingsId.AssetPath(dir).GetText();
               
                // The id goes through the same deserializer as the other assets, so its asset
                // holds a serialized string rather than plain text.
                result.Id = text.DeserializeFromText<string>();

                text = Path4GoldPacks.AssetPath(dir).GetText();
                result.GoldPacks = text.DeserializeFromText<GoldPack[]>();

                text = Path4CarClasses.AssetPath(dir).GetText();
                result.CarClasses = text.DeserializeFromText<CarClass[]>();

                text = Path4CarPrices.AssetPath(dir).GetText();
                result.CarPrices = text.DeserializeFromText<CarPrice[]>();

                text = Path4ColorPrices.AssetPath(dir).GetText();
                result.ColorsPrices = text.DeserializeFromText<ColorPrice[]>();

                text = Path4DisksPrices.AssetPath(dir).GetText();
                result.DisksPrices = text.DeserializeFromText<DisksPrice[]>();
                
                text = Path4NeonPrices.AssetPath(dir).GetText();
                result.NeonsPrices = text.DeserializeFromText<NeonPrice[]>();

                text = Path4VinylPrices.AssetPath(dir).GetText();
                result.VinylsPrices = text.DeserializeFromText<VinylPrice[]>();
                
                text = Path4SkinPrices.AssetPath(dir).GetText();
                result.SkinsPrices = text.DeserializeFromText<SkinPrice[]>();

                text = Path4MapParams.AssetPath(dir).GetText();
                result.MapParams = text.DeserializeFromText<MapParams[]>();

                text = Path4FuelSettings.AssetPath(dir).GetText(); 
                // This and the three assets after it hold single objects rather than arrays.
                result.FuelSettings = text.DeserializeFromText<FuelSettings>();

                text = Path4RaceSettings.AssetPath(dir).GetText(); 
                result.RaceSettings = text.DeserializeFromText<RaceSettings>();

                text = Path4MissionParams.AssetPath(dir).GetText(); 
                result.MissionParams = text.DeserializeFromText<MissionParams>();

                text = Path4CommonSettings.AssetPath(dir).GetText();
                result.CommonSettings = text.DeserializeFromText<CommonSettings>();

                return result;
            }
        }

        public static class Prefs
        {
            public static GameSettings LoadGameSettings(string id)
            {
                // Get is given GameSettings.Load to read the stored binary entry.
                return Path4GameSettings.PrefsKey(id).Get(GameSettings.Load);
            }

            public static void SaveGameSettings(GameSettings settings, string id)
            {
                Path4GameSettings.PrefsKey(id).Set(settings.SaveBinary);

                // The CRC is computed after the write and kept under a key from
                // Path4GameSettingsCrc for the same id.
                var crc = settings.GetCrc();
                CheatToolkit.SetInt(Path4GameSettingsCrc.PrefsKey(id), crc);
            }
        }
    }
}
