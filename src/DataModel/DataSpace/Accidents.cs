/*
 * Per-race collision tally. It records how many hits and how much cash came from friends, trucks,
 * police, taxis and a default category, plus overall totals and counts of 2x, 3x and 4x combos.
 * SaveBinary and Load share one fixed order of fifteen Int32 values, so both must change together.
 * RaceResult embeds this block at the end of its own binary record.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using ServerInit;

namespace DataModel.DataSpace
{
  public class Accidents : BaseInit<Accidents>
  {
    public int Count;
    /// <summary>
    /// Cash fields are ObscuredInt in memory and are cast to plain int only for writing, so the
    /// stored form is an ordinary 32-bit integer.
    /// </summary>
    public ObscuredInt Cash;

    public int Friends;
    public ObscuredInt CashByFriends;

    public int Trucks;
    public ObscuredInt CashByTrucks;

    public int Polices;
    public ObscuredInt CashByPolices;

    public int Taxis;
    public ObscuredInt CashByTaxis;

    public int Default;
    public ObscuredInt CashByDefault;

    public int Combo2X;
    public int Combo3X;
    public int Combo4X;

    #region --------------- Serialize ---------------

    public override void SaveBinary(System.IO.BinaryWriter writer)
    {
      writer.Write(Count);
      writer.Write((int)Cash);

      writer.Write(Friends);
      writer.Write((int)CashByFriends);

      writer.Write(Trucks);
      writer.Write((int)CashByTrucks);

      writer.Write(Polices);
      writer.Write((int)CashByPolices);

      writer.Write(Taxis);
      writer.Write((int)CashByTaxis);

      writer.Write(Default);
      writer.Write((int)CashByDefault);

      writer.Write(Combo2X);
      writer.Write(Combo3X);
      writer.Write(Combo4X);
    }

    public static Accidents Load(System.IO.BinaryReader reader)
    {
      // Reads in exactly the order SaveBinary writes; a field added to one side alone would shift
      // every later value.
      return new Accidents()
      {
        Count = reader.ReadInt32(),
        Cash = (ObscuredInt)reader.ReadInt32(),

        Friends = reader.ReadInt32(),
        CashByFriends = (ObscuredInt)reader.ReadInt32(),

        Trucks = reader.ReadInt32(),
        CashByTrucks = (ObscuredInt)reader.ReadInt32(),

        Polices = reader.ReadInt32(),
        CashByPolices = (ObscuredInt)reader.ReadInt32(),

        Taxis = reader.ReadInt32(),
        CashByTaxis = (ObscuredInt)reader.ReadInt32(),

        Default = reader.ReadInt32(),
        CashByDefault = (ObscuredInt)reader.ReadInt32(),

        Combo2X = reader.ReadInt32(),
        Combo3X = reader.ReadInt32(),
        Combo4X = reader.ReadInt32()
      };
    }
    #endregion //----------- Serialize ---------------
  }
}
