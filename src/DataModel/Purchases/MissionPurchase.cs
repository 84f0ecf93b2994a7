/*
 * Records a purchase tied to a mission id and the time it happened, stored as the id followed by
 * the time's ticks; the binary layout is the same as MissionCompleteValidation.
 */
using System;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using ServerInit;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataModel.Purchases
{
  public class MissionPurchase : BaseInit<MissionPurchase>
  {
    //-----------------------------------------
    public Int32 MissionId;

    [BsonDateTimeOptions(Kind = DateTimeKind.Unspecified)]
    public DateTime DateTime;

    //-----------------------------------------
    public MissionPurchase(Int32 missionId, DateTime dateTime)
    {
      MissionId = missionId;
      DateTime = dateTime;
    }

    #region --------------- Serialize ---------------

    public override void SaveBinary(System.IO.BinaryWriter writer)
    {
      writer.Write(MissionId);
      writer.Write(DateTime.Ticks);
    }

    public static MissionPurchase Load(System.IO.BinaryReader reader)
    {
      // The id is read first and the ticks second because C# evaluates arguments in order; the
      // rebuilt DateTime has Unspecified kind.
      return new MissionPurchase(
        reader.ReadInt32(),
        new DateTime(reader.ReadInt64()));
    }

    #endregion //----------- Serialize ---------------
  }
}
