/*
 * Holds one player's best score on a map. Only the map, Facebook id and points are stored in
 * binary, so texture, username and isMe come back as defaults after Load.
 */
using System;
using ServerInit;
using UnityEngine;

namespace DataModel.DataSpace
{
  public class BestRaceResult : BaseInit<BestRaceResult>
  {
    public MapId MapId;
    public string FacebookId;
    public Int32 Points;
    public Texture2D texture;
    public string username;
    public bool isMe;

    #region --------------- Serialize ---------------

    public override void SaveBinary(System.IO.BinaryWriter writer)
    {
      // MapId is written as one byte, so its values must fit in 0–255.
      writer.Write((Byte)MapId);
      writer.Write(FacebookId);
      writer.Write(Points);
    }

    public static BestRaceResult Load(System.IO.BinaryReader reader)
    {
      var result = new BestRaceResult()
      {
        MapId = (MapId)reader.ReadByte(),
        FacebookId = reader.ReadString(),
        Points = reader.ReadInt32(),
      };
      return result;
    }
    #endregion //----------- Serialize ---------------
  }
}
