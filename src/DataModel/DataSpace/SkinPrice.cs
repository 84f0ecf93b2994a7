/*
 * Price of one skin in gold, cash or both, read from XML attributes and stored in binary. Either
 * amount may be absent, which the nullable properties keep.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using CodeStage.AntiCheat.ObscuredTypes;
using ServerInit;
using TrafficEditor.CarTypes;

namespace DataModel.DataSpace
{
  public class SkinPrice : BaseInit<SkinPrice>
  {
    [XmlAttribute("id")]
    public SkinId SkinId;

    [XmlIgnore]
    public ObscuredInt? Gold { get; set; }

    [XmlIgnore]
    public ObscuredInt? Cash { get; set; }

    /// <summary>
    /// Builds a new Price from the current amounts on each access.
    /// </summary>
    [XmlIgnore]
    public Price Price { get { return new Price(Gold, Cash); } }

    /// <summary>
    /// String proxies let XmlSerializer handle the nullable ObscuredInt values. A null getter
    /// result leaves the attribute out, and a present attribute is parsed with Convert.ToInt32.
    /// </summary>
    [XmlAttribute("gold")]
    public string XmlGold
    {
      get { return Gold == null ? null : Gold.ToString(); }
      set { Gold = Convert.ToInt32(value); }
    }

    [XmlAttribute("cash")]
    public string XmlCash
    {
      get { return Cash == null ? null : Cash.ToString(); }
      set { Cash = Convert.ToInt32(value); }
    }

    #region --------------  Serialize  --------------

    public override void SaveBinary(System.IO.BinaryWriter writer)
    {
      writer.Write((Byte)SkinId);
      writer.Write(Gold);
      writer.Write(Cash);
    }

    public static SkinPrice Load(System.IO.BinaryReader reader)
    {
      var spr = new SkinPrice();

      spr.SkinId = (SkinId)reader.ReadByte();
      spr.Gold = reader.ReadInt32Nullable();
      spr.Cash = reader.ReadInt32Nullable();

      return spr;
    }

    #endregion //----------  Serialize  --------------
  }
}
