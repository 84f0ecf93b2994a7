/*
 * Daily race payout record holding a timestamp and a cash amount, stored in binary as the time's
 * ticks followed by the cash as a plain Int32.
 */
using System;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using ServerInit;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataModel.Validations
{
  public class DailyRaceValidation : BaseInit<DailyRaceValidation>
  {
    //---------------------------------------
    [BsonDateTimeOptions(Kind = DateTimeKind.Unspecified)]
    public DateTime DateTime;
    public ObscuredInt Cash;
    //---------------------------------------
    #region --------------- Serialize ---------------

    public override void SaveBinary(System.IO.BinaryWriter writer)
    {
      writer.Write(DateTime.Ticks);
      writer.Write((int)Cash);
    }

    public static DailyRaceValidation Load(System.IO.BinaryReader reader)
    {
      return new DailyRaceValidation()
      {
        DateTime = new DateTime(reader.ReadInt64()),
        Cash = reader.ReadInt32()
      };
    }

    #endregion //----------- Serialize ---------------
  }
}
