/*
 * Marks when a level-up happened; the binary form is just the time's ticks, and Load rebuilds the
 * record through the constructor.
 */
using System;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using ServerInit;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataModel.Validations
{
  public class LevelUpValidation : BaseInit<LevelUpValidation>
  {
    //-----------------------------------------
    [BsonDateTimeOptions(Kind = DateTimeKind.Unspecified)]
    public DateTime DateTime;

    public LevelUpValidation(DateTime dateTime)
    {
      DateTime = dateTime;
    }

    #region --------------- Serialize ---------------

    public override void SaveBinary(System.IO.BinaryWriter writer)
    {
      // Ticks alone drop the DateTimeKind, so the loaded value has Unspecified kind, in line with
      // the Bson option on the field.
      writer.Write(DateTime.Ticks);
    }

    public static LevelUpValidation Load(System.IO.BinaryReader reader)
    {
      return new LevelUpValidation(new DateTime(reader.ReadInt64()));
    }

    #endregion //----------- Serialize ---------------
  }
}
