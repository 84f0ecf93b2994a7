using System;
using ServerInit;

namespace DataModel.DataSpace
{
  /// <summary>
  /// One entry of the standard race top sent by the server.
  /// </summary>
  public class TopResult : BaseInit<TopResult>
  {
    public MapId MapId;
    public string FacebookId;
    public Int32 Points;

    #region --------------- Serialize ---------------

    public override void SaveBinary(System.IO.BinaryWriter writer)
    {
      // MapId is stored as one byte; FacebookId must not be null.
      writer.Write((Byte)MapId);
      writer.Write(FacebookId);
      writer.Write(Points);
    }

    public static TopResult Load(System.IO.BinaryReader reader)
    {
      return new TopResult()
      {
        MapId = (MapId)reader.ReadByte(),
        FacebookId = reader.ReadString(),
        Points = reader.ReadInt32(),
      };
    }
    #endregion //----------- Serialize ---------------
  }
}
