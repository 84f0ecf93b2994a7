/*
 * Describes one leaderboard entry: Facebook id, level, race and car counts, points and an optional
 * nickname. Entries come from three constructors: an empty one used by Load, a display one built
 * from a name and points, and one filled from GameDatas. An entry is saved as a binary record or
 * as JSON, and neither form includes isMe or texture.
 */
using System;

using ServerInit;
using CustomDataTypes;

using CodeStage.AntiCheat.ObscuredTypes;

namespace DataModel.DataSpace
{
  public class LeaderInfo: BaseInit<LeaderInfo>
  {
    public delegate LeaderInfo Factory();
    //-----------------------------------------
    public String FacebookId;

    public int Level;

    public int RacesCounter;
    public int CarsCounter;

    public int Points;
    public string NickName;
    public bool isMe;
    public UnityEngine.Texture2D texture;

    //-----------------------------------------
    public LeaderInfo()
    {

    }

    //-----------------------------------------
    public LeaderInfo(string nickName, int points, bool isMe = false, UnityEngine.Texture2D texture = null)
    {
      this.isMe = isMe;
      NickName = nickName;
      Points = points;
      this.texture = texture;
      Level = 0;
      // Only the local player's entry gets an id, and only while logged in to Facebook; every
      // other entry built this way has an empty id.
      FacebookId = isMe ? (FB.IsLoggedIn ? FB.UserId : string.Empty) : string.Empty;
      RacesCounter = 0;
      CarsCounter = 0;
    }
    //-----------------------------------------
    public LeaderInfo(GameDatas gameDatas, string nickName)
    {
      // When the player is not logged in to Facebook, the UniqueId from GameDatas is used as the
      // identifier instead.
      FacebookId = FB.IsLoggedIn ? FB.UserId : gameDatas.UniqueId;
      Level = (int)gameDatas.Level;
      RacesCounter = gameDatas.RacesCounter;
      CarsCounter = gameDatas.CarParams.Cars.Length;
      Points = (int)gameDatas.Points;
      NickName = nickName;
    }

    #region --------------- Serialize ---------------

    //------------------------------------------------
    public override void SaveBinary(System.IO.BinaryWriter writer)
    {
      writer.Write(FacebookId);
      writer.Write(Level);

      writer.Write(RacesCounter);
      writer.Write(CarsCounter);

      writer.Write(Points);

      // A leading bool marks whether a nickname follows, which lets Load restore null rather than
      // an empty string.
      if (NickName != null)
      {
        writer.Write(true);
        writer.Write(NickName);
      }
      else
        writer.Write(false);
    }

    //-----------------------------------------
    public override JSON SaveToJson()
    {
      JSON out_json = new JSON();

      out_json["level"] = Level;
      out_json["racesCounter"] = RacesCounter;
      out_json[ServerActions.Config.Parameters.count] = CarsCounter;
      out_json["points"] = Points;
      // The JSON has no Facebook id, and a null nickname becomes an empty string here; the car
      // count goes under the shared parameter key rather than a literal.
      out_json["nickName"] = NickName != null ? NickName : String.Empty;

      return out_json;
    }

    //------------------------------------------------
    public static LeaderInfo Load(System.IO.BinaryReader reader)
    {
      return new LeaderInfo()
      {
        FacebookId = reader.ReadString(),
        Level = reader.ReadInt32(),

        RacesCounter = reader.ReadInt32(),
        CarsCounter = reader.ReadInt32(),

        Points = reader.ReadInt32(),
        NickName = reader.ReadBoolean() ? reader.ReadString() : null
      };
    }

    #endregion //------- Serialize --------------
  }

}
