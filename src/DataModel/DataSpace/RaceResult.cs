/*
 * Full result of one race, with anti-cheat obscured values and an embedded Accidents tally.
 * Setting TotalRaitingPoints also reports the value to MEMissions for the points task. That
 * happens on every assignment, including the one inside Load, so every assignment feeds mission
 * progress.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using ServerInit;
using TrafficEditor.CarTypes;
using UnityEngine;

namespace DataModel.DataSpace
{
  public class RaceResult : BaseInit<RaceResult>
  {
    public ObscuredInt TotalCash;
    ObscuredInt _totalRaitingPoints;
    public ObscuredInt DoubleBump;

    public ObscuredFloat NitroTime;
    public ObscuredInt NitroPoints;

    public ObscuredFloat Distance;
    public ObscuredInt DistancePoints;

    public ObscuredFloat AllTime;
    public ObscuredInt MirrorsBroken;
    public ObscuredInt Nearmisses;
    public ObscuredFloat RailsTime;
    public ObscuredFloat SideTime;
    public ObscuredInt Springboards;
    public ObscuredFloat ReverseTime;

    public Accidents Accidents = new Accidents();

    public ObscuredInt TotalRaitingPoints
    {
      get
      {
        return _totalRaitingPoints;
      }
      set
      {
        _totalRaitingPoints = value;
        // Runs on every set and registers the new total as an absolute value for the mission
        // points task id.
        MEMissions.StartRegisterAbsolute(MEMapInfo.Mission.Complexity.Task.Id.Points, value);
      }
    }

    #region --------------- Serialize ---------------

    /// <summary>
    /// Only cash, rating points, nitro and distance values plus the Accidents block are written.
    /// DoubleBump, AllTime, mirrors, near misses, rails, side, springboards and reverse time come
    /// back as defaults after Load.
    /// </summary>
    public override void SaveBinary(System.IO.BinaryWriter writer)
    {
      //---------------------------------------
      writer.Write((int)TotalCash);
      writer.Write((int)TotalRaitingPoints);

      writer.Write((float)NitroTime);
      writer.Write((int)NitroPoints);

      writer.Write((float)Distance);
      writer.Write((int)DistancePoints);
      //---------------------------------------
      Accidents.SaveBinary(writer);
    }

    public static RaceResult Load(System.IO.BinaryReader reader)
    {
      // Read order must mirror SaveBinary, with the Accidents block last.
      return new RaceResult()
      {
        TotalCash = (ObscuredInt)reader.ReadInt32(),
        TotalRaitingPoints = (ObscuredInt)reader.ReadInt32(),

        NitroTime = (ObscuredFloat)reader.ReadSingle(),

        NitroPoints = (ObscuredInt)reader.ReadInt32(),

        Distance = (ObscuredFloat)reader.ReadSingle(),
        DistancePoints = (ObscuredInt)reader.ReadInt32(),
        Accidents = Accidents.Load(reader)
      };
    }
    #endregion //----------- Serialize ---------------

  }
}
