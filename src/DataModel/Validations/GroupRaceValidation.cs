/*
 * Group race payout record with the same layout as DailyRaceValidation: the time's ticks followed
 * by the cash as a plain Int32.
 */
using System;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using ServerInit;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataModel.Validations
{
  public class GroupRaceValidation : BaseInit<GroupRaceValidation>
  {
    [BsonDateTimeOptions(Kind = DateTimeKind.Unspecified)]
    public DateTime DateTime;
    /// <summary>
    /// Kept obscured in memory and cast to int only when written.
    /// </summary>
    public ObscuredInt Cash;

    #region --------------- Serialize ---------------

    public override void SaveBinary(System.IO.BinaryWriter writer)
    {
      writer.Write(DateTime.Ticks);
      writer.Write((int)Cash);
    }

    public static GroupRaceValidation Load(System.IO.BinaryReader reader)
    {
      // Fields are read in the order they were written, ticks first, and the DateTime comes back
      // with Unspecified kind.
      return new GroupRaceValidation()
      {
        DateTime = new DateTime(reader.ReadInt64()),
        Cash = reader.ReadInt32()
      };
    }

    #endregion //----------- Serialize ---------------
  }
}
