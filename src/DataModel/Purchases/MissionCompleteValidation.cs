/*
 * Record that the mission with the given id was completed at a given time, written as the id
 * followed by the time's ticks.
 */
using System;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using ServerInit;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataModel.Purchases
{
  public class MissionCompleteValidation : BaseInit<MissionCompleteValidation>
  {
    //-----------------------------------------
    public Int32 MissionId;

    [BsonDateTimeOptions(Kind = DateTimeKind.Unspecified)]
    public DateTime DateTime;

    //-----------------------------------------
    public MissionCompleteValidation(Int32 missionId, DateTime dateTime)
    {
      MissionId = missionId;
      DateTime = dateTime;
    }

    #region --------------- Serialize ---------------

    public override void SaveBinary(System.IO.BinaryWriter writer)
    {
      writer.Write(MissionId);
      // Only ticks are written, so the DateTimeKind is lost; Load rebuilds the value with
      // Unspecified kind, which matches the Bson option above.
      writer.Write(DateTime.Ticks);
    }

    public static MissionCompleteValidation Load(System.IO.BinaryReader reader)
    {
      // Arguments are evaluated left to right, so the Int32 is read before the Int64, in the order
      // SaveBinary wrote them.
      return new MissionCompleteValidation(
        reader.ReadInt32(),
        new DateTime(reader.ReadInt64()));
    }

    #endregion //----------- Serialize ---------------
  }
}
