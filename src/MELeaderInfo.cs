/*
 * Represents one leaderboard row for the local player, a bot or a server entry, and converts it
 * between forms: Base64 text over ServerActions binary serialization, a prefs slot keyed by board
 * type and map, and JSON objects. The local player's row is saved with SaveToPrefs and read back
 * through GetMy. On load, UpdateStatic overwrites the stored name, level, counts and car with live
 * data-model values. Sort and Insert order rows by points, highest first, and renumber the number
 * field of those same instances consecutively.
 */
using System;
using System.Runtime.Serialization;
using System.Linq;
using System.Collections.Generic;
using DataModel.DataSpace;
using CodeStage.AntiCheat.Storage;
using ServerActions;
using CustomDataTypes;


[Serializable] 
public partial class MELeaderInfo: DataSerializer<MELeaderInfo> {
    [DataIndex(0)] public int number = 0;
    [DataIndex(1)] public bool isMe = false;
    [DataIndex(2)] public string uniqueId = string.Empty;
    [DataIndex(3)] public int level = 0;
    [DataIndex(4)] public int cars = 0;
    [DataIndex(5)] public int races = 0;
    [DataIndex(6)] public int points = 0;
    [DataIndex(7)] public string nickName = string.Empty;
    [DataIndex(8)] public string facebookName = string.Empty;
    [DataIndex(9)] public string facebookId = string.Empty;
    [DataIndex(10)] public CarId currentCarId = CarId.None;
    [DataIndex(11)] public ColorId currentCarColorId;
    [DataIndex(12)] public VinylId currentCarVinylId;
    [DataIndex(13)] public int lpoints = 0;

    /// <summary>
    /// Has no DataIndex. In this code it is set only by the bot constructor.
    /// </summary>
    public UnityEngine.Texture2D icon = null;


    public MELeaderInfo() { }


    /// <summary>
    /// Deserialization constructor that hands SerializationInfo to DataSerializer.
    /// </summary>
    public MELeaderInfo(SerializationInfo info, StreamingContext context) : base(info, context) { }


    /// <summary>
    /// With isMe true the row is filled at once from live account and garage data. With false every
    /// field keeps its default.
    /// </summary>
    public MELeaderInfo(bool isMe) {
        this.isMe = isMe;
        UpdateStatic();
    }


    /// <summary>
    /// LoadImage runs before the copy so the icon matches the bot's current avatarIndex. The
    /// nickname is the localized text of the bot's key, not the key itself.
    /// </summary>
    public MELeaderInfo(Bot bot) {
        isMe = false;
        points = bot.points;
        nickName = Localization.Localize(bot.localizationName);
        bot.LoadImage();
        icon = bot.icon;
        currentCarId = bot.currentCarId;
        currentCarColorId = bot.currentCarColorId;
        currentCarVinylId = bot.currentCarVinylId;
    }


    /// <summary>
    /// Null input yields an empty array, not null. Rows keep the bot order and number 0 until they
    /// pass through Sort.
    /// </summary>
    public static MELeaderInfo[] ConvertFromBots(Bot[] bots) {
        MELeaderInfo[] result = new MELeaderInfo[0];
        if (bots != null) {
            var count = bots.Length;
            result = new MELeaderInfo[count];
            for (var index = 0; index < count; index++) {
                result[index] = new MELeaderInfo(bots[index]);
            }
        }
        return result;
    }


    /// <summary>
    /// Does nothing for rows not marked as the local player. The Facebook fields change only when
    /// logged in with personalisation info present, and otherwise keep their old values. Points,
    /// lpoints and uniqueId are never touched here.
    /// </summary>
    public void UpdateStatic() {
        if (isMe) {
            if (FB.IsLoggedIn && FacebookController.Instance.personalisationInfo != null) {
                facebookId = FacebookController.Instance.personalisationInfo.FacebookId;
                facebookName = FacebookController.Instance.personalisationInfo.NickName;
            }
            nickName = DataOwnerSample.DataModel.Account.userName;
            level = (int)DataOwnerSample.DataModel.Account.Level;
            cars = DataOwnerSample.DataModel.Garage.Cars.Count;
            races = DataOwnerSample.DataModel.RaceManager.RaceCounter;
            currentCarId = DataOwnerSample.DataModel.Garage.CurrentCar.CarId;
            currentCarVinylId = DataOwnerSample.DataModel.Garage.CurrentCar.VinylId;
            currentCarColorId = DataOwnerSample.DataModel.Garage.CurrentCar.ColorId;
        }
    }


    /// <summary>
    /// Base64 turns the binary form into text that fits a string prefs entry.
    /// </summary>
    static public string Serialize(MELeaderInfo instance) {
        return Convert.ToBase64String(ServerActions.ServerActions.Serialize(instance));
    }


    static public MELeaderInfo Deserialize(string inputData) {
        return ServerActions.ServerActions.Deserialize(Convert.FromBase64String(inputData)) as MELeaderInfo;
    }


    /// <summary>
    /// Each type and map pair gets its own slot, so saving for one map does not overwrite another.
    /// </summary>
    static public void SaveToPrefs(MELeaderboardController.Type type, MapId mapId, MELeaderInfo instance) {
        CheatToolkit.SetString("MELeaderInfo_" + type.ToString() + "_" + mapId.ToString(), Serialize(instance));
    }


    /// <summary>
    /// An absent or empty entry gives null. A loaded row is always marked local and refreshed, so
    /// only fields UpdateStatic skips, such as points, keep their stored values.
    /// </summary>
    static public MELeaderInfo LoadFromPrefs(MELeaderboardController.Type type, MapId mapId) {
        var inputData = CheatToolkit.GetString("MELeaderInfo_" + type.ToString() + "_" + mapId.ToString(), string.Empty);
        if (!string.IsNullOrEmpty(inputData)) {
            var result = Deserialize(inputData);
            result.isMe = true;
            result.UpdateStatic();
            return result;
        } else {
            return null;
        }
    }


    static public void ClearMy(MELeaderboardController.Type type, MapId mapId) {
        CheatToolkit.DeleteKey("MELeaderInfo_" + type.ToString() + "_" + mapId.ToString());
    }


    /// <summary>
    /// Country is redirected to the Global slot, so both share one stored row. found tells whether
    /// a saved row existed. If none did, a fresh local row with 0 points is returned.
    /// </summary>
    static public MELeaderInfo GetMy(MELeaderboardController.Type type, MapId mapId, out bool found) {
        if (type == MELeaderboardController.Type.Country) {
            type = MELeaderboardController.Type.Global;
        }
        found = true;
        var my = LoadFromPrefs(type, mapId);
        if (my == null) {
            found = false;
            my = new MELeaderInfo(true);
        }
        return my;
    }


    /// <summary>
    /// Same lookup without the found flag. With no map given it reads the NoMap slot.
    /// </summary>
    static public MELeaderInfo GetMy(MELeaderboardController.Type type, MapId mapId = MapId.NoMap) {
        if (type == MELeaderboardController.Type.Country) {
            type = MELeaderboardController.Type.Global;
        }
        var my = LoadFromPrefs(type, mapId);
        if (my == null) {
            my = new MELeaderInfo(true);
        }
        return my;
    }


    /// <summary>
    /// True only when item strictly beats at least one row, so ties do not count. An empty array
    /// gives false.
    /// </summary>
    static public bool CanInsert(MELeaderInfo[] items, MELeaderInfo item) {
        if (item == null) {
            return false;
        }
        foreach (var _item in items) {
            if (item.points > _item.points) {
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// OrderByDescending is stable, so tied rows keep their input order. If the top three rows
    /// carry numbers 5, 6 and 7, a negative startIndex gives 5, 6 and 7. A startIndex of 0 gives 1,
    /// 2 and 3.
    /// </summary>
    static public MELeaderInfo[] Sort(MELeaderInfo[] items, int startIndex = -1) {
        var result = items.OrderByDescending(item => item.points).ToArray();
        if (result.Length > 0) {
            var number = startIndex >= 0 ? startIndex : result[0].number - 1;
            foreach (var item in result) {
                item.number = ++number;
            }
        }
        return result;
    }


    /// <summary>
    /// A null item returns the very same array. Otherwise a new array is built, numbered as in
    /// Sort. Here the fallback start comes from whichever row ends up first, which may be the
    /// inserted item.
    /// </summary>
    static public MELeaderInfo[] Insert(MELeaderInfo[] items, MELeaderInfo item, int startIndex = -1) {
        if (item == null) {
            return items;
        }
        List<MELeaderInfo> list = items.ToList();
        list.Add(item);
        MELeaderInfo[] result = list.OrderByDescending(_item => _item.points).ToArray();
        if (result.Length > 0) {
            var number = startIndex >= 0 ? startIndex : result[0].number - 1;
            foreach (var _item in result) {
                _item.number = ++number;
            }
        }
        return result;
    }


    /// <summary>
    /// number and isMe keep their defaults, and the car is set to None.
    /// </summary>
    static public MELeaderInfo FromJSON(JSON data) {
        return new MELeaderInfo() {
            level = data.ToInt("level"),
            cars = data.ToInt(Config.Parameters.count),
            races = data.ToInt("racesCounter"),
            points = data.ToInt("points"),
            nickName = data.ToString(Config.Parameters.name),
            facebookName = data.ToString("nickName"),
            facebookId = data.ToString("fb"),
            uniqueId = data.ToString(Config.Parameters.uid),
            currentCarId = CarId.None
        };
    }


    /// <summary>
    /// Writes the keys FromJSON reads, except fb and uid, so a round trip through both loses
    /// facebookId and uniqueId.
    /// </summary>
    static public JSON ToJSON(MELeaderInfo data) {
        var result = new JSON();
        result["level"] = data.level;
        result["racesCounter"] = data.races;
        result[Config.Parameters.count] = data.cars;
        result["points"] = data.points;
        result[Config.Parameters.name] = data.nickName;
        result["nickName"] = data.facebookName;
        return result;
    }


    /// <summary>
    /// When FB reports no login, both Facebook fields are empty. Car fields keep their defaults.
    /// </summary>
    static public MELeaderInfo FromGameDatas(GameDatas gameDatas) {
        return new MELeaderInfo() {
            facebookId = FB.IsLoggedIn ? FB.UserId : string.Empty,
            facebookName = FB.IsLoggedIn && FacebookController.Instance.personalisationInfo != null ? FacebookController.Instance.personalisationInfo.NickName : string.Empty,
            nickName = gameDatas.userName,
            level = (int)gameDatas.Level,
            races = gameDatas.RacesCounter,
            cars = gameDatas.CarParams.Cars.Length,
            points = gameDatas.Points
        };
    }

}
