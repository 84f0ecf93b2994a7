/*
 * A reward with an id, a status and a prize, read from XML attributes and stored in binary, where
 * saving and loading the prize is handed to PrizeFactory.
 */
using System;
using System.Xml.Serialization;
using ServerInit;

namespace DataModel
{
  public class Reward : BaseInit<Reward>
  {
    [XmlAttribute("id")]
    public Int32 Id;

    [XmlAttribute("status")]
    public RewardStatus Status;

    public Prize Prize;

    #region --------------- Serialize ---------------

    public override void SaveBinary(System.IO.BinaryWriter writer)
    {
      writer.Write(Id);
      // Status is stored as one byte, so RewardStatus values must fit in 0–255.
      writer.Write((byte)Status);
      PrizeFactory.Save(Prize, writer);
    }

    public static Reward Load(System.IO.BinaryReader reader)
    {
      return new Reward()
      {
        Id = reader.ReadInt32(),
        Status = (RewardStatus)reader.ReadByte(),
        Prize = PrizeFactory.Load(reader)
      };
    }
    #endregion //----------- Serialize ---------------
  }
}
