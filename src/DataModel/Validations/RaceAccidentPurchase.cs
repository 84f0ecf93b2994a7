/*
 * Purchase record for a race accident, holding a special flag, the Price paid and its Currency.
 * Price writes and reads its own binary block between the flag and the currency byte.
 */
using System;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using ServerInit;
using CodeStage.AntiCheat.ObscuredTypes;
using DataModel.DataSpace;

namespace DataModel.Validations
{
  public class RaceAccidentPurchase : BaseInit<RaceAccidentPurchase>
  {
    //---------------------------------------
    public Boolean Special;
    public Price Price;
    public Currency Currency;
    //---------------------------------------
    public RaceAccidentPurchase(bool special, Price price, Currency currency)
    {
      Special = special;
      Price = price;
      Currency = currency;
    }

    #region --------------- Serialize ---------------

    public override void SaveBinary(System.IO.BinaryWriter writer)
    {
      writer.Write(Special);
      Price.SaveBinary(writer);
      // Currency is stored as one byte, so its enum values must fit in 0–255.
      writer.Write((Byte)Currency);
    }

    public static RaceAccidentPurchase Load(System.IO.BinaryReader reader)
    {
      // Arguments are evaluated left to right, so the flag, the Price block and the currency byte
      // are read in the order SaveBinary wrote them.
      return new RaceAccidentPurchase(
        reader.ReadBoolean(),
        Price.Load(reader),
        (Currency)reader.ReadByte());
    }

    #endregion //----------- Serialize ---------------
  }
}
