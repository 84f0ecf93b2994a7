/*
 * Builds a GameProfile from game data and settings, preferring game data that the server layer has
 * ready as a binary blob. If none is available, the asset path falls back to the given oldData and
 * then the text asset, while the prefs path falls back to stored prefs. Settings come from text
 * assets on both paths. Saving writes the data and then the settings, both keyed by the data's
 * UniqueId.
 */
using System.IO;
using DataModel.DataSpace;

using UnityEngine;

namespace DataModel
{
    public static class GameProfileFactory
    {
        public static class Assets
        {
            public static GameProfile LoadGameProfile(string dir, GameDatas oldData = null)
            {
                GameDatas gameDatas = oldData;

                // Server data, when available, overrides oldData; the reader and stream are closed
                // right after GameDatas.Load has consumed them.
                if (ServerActions.ServerActions.dataAvailable())
                {
                    MemoryStream ms = new MemoryStream(ServerActions.ServerActions.LoadData());
                    BinaryReader reader = new BinaryReader(ms);
                    gameDatas = GameDatas.Load(reader);
                    reader.Close();
                    ms.Close();
                }

                // The text asset is read only when neither the server nor oldData supplied data.
                if (gameDatas == null)
                    gameDatas = GameDatasFactory.Assets.LoadGameDatas(dir);

                var gameSettings = GameSettingsFactory.Assets.LoadGameSettings(dir);
                return new GameProfile(gameDatas, gameSettings);
            }
        }

        public static class Prefs
        {
            public static GameProfile LoadGameProfile(string uniqueId)
            {
                GameDatas gameDatas = null;

                if (ServerActions.ServerActions.dataAvailable())
                {
                    MemoryStream ms = new MemoryStream(ServerActions.ServerActions.LoadData());
                    BinaryReader reader = new BinaryReader(ms);
                    gameDatas = GameDatas.Load(reader);
                    reader.Close();
                    ms.Close();
                }

                Debug.Log("IsLoaded: " + (gameDatas != null));

                if (gameDatas == null)
                    gameDatas = GameDatasFactory.Prefs.LoadGameDatas(uniqueId);
                    
                // gameDatas is dereferenced here, so a null result from the prefs fallback throws
                // NullReferenceException at this line.
                Debug.Log("Loaded " + gameDatas.Fuel);
                
                // Settings come from the fixed asset directory "Datas/", not from prefs, whatever
                // uniqueId is.
                var gameSettings = GameSettingsFactory.Assets.LoadGameSettings("Datas/");
                return new GameProfile(gameDatas, gameSettings);
            }

            public static void SaveGameProfile(GameProfile gameProfile)
            {
                // Settings are saved under the data's UniqueId, so both entries share one per-user
                // id.
                GameDatasFactory.Prefs.SaveGameDatas(gameProfile.GameDatas);
                GameSettingsFactory.Prefs.SaveGameSettings(gameProfile.GameSettings, gameProfile.GameDatas.UniqueId);
            }
        }
    }
}
