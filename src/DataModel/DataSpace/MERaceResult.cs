/*
 * Compact race summary that can be summed and is kept in player prefs, one entry per map. It is
 * built from a live RaceResult and can be summed with Add. For storage it is turned into Base64
 * text through ServerActions' byte serializer. The DataIndex numbers give each field a fixed index
 * for that serializer.
 */
using System;
using System.Runtime.Serialization;
using CodeStage.AntiCheat.ObscuredTypes;
using ServerActions;
using ServerInit;
using TrafficEditor.CarTypes;
using UnityEngine;

namespace DataModel.DataSpace
{
  [Serializable]
  public class MERaceResult : BaseInit<MERaceResult>
  {
    [DataIndex(0)]
    public int totalCash;
    [DataIndex(1)]
    public int totalPoints;
    [DataIndex(2)]
    public float nitroTime;
    [DataIndex(3)]
    public int nitroPoints;
    [DataIndex(4)]
    public float distance;
    [DataIndex(5)]
    public int distancePoints;
    [DataIndex(6)]
    public float allTime;
    [DataIndex(7)]
    public int mirrors;
    [DataIndex(8)]
    public int nearmiss;
    [DataIndex(9)]
    public float railsTime;
    [DataIndex(10)]
    public float sideTime;
    [DataIndex(11)]
    public int springboards;
    [DataIndex(12)]
    public float reverseTime;
    [DataIndex(13)]
    public int accidentsCount;
    [DataIndex(14)]
    public int doubleBump;

    public MERaceResult()
    {
    }

    /// <summary>
    /// Deserialization constructor that passes SerializationInfo and the context through to the
    /// base class.
    /// </summary>
    public MERaceResult(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }

    public MERaceResult(RaceResult results)
    {
      // A null result leaves every field at zero.
      if (results == null)
        return;

      // Side effect: this overwrites TotalCash on the passed RaceResult with the rating points
      // divided by ten and rounded. For example, 1234 points give 123.4 and a cash value of 123.
      results.TotalCash = Mathf.RoundToInt((int)results.TotalRaitingPoints / 10f);

      totalCash = results.TotalCash;
      totalPoints = results.TotalRaitingPoints;
      nitroTime = results.NitroTime;
      nitroPoints = results.NitroPoints;
      distance = results.Distance;
      distancePoints = results.DistancePoints;
      allTime = results.AllTime;
      mirrors = results.MirrorsBroken;
      nearmiss = results.Nearmisses;
      railsTime = results.RailsTime;
      sideTime = results.SideTime;
      springboards = results.Springboards;
      reverseTime = results.ReverseTime;
      accidentsCount = results.Accidents.Count;
      doubleBump = results.DoubleBump;
    }

    /// <summary>
    /// Adds every field of the argument into this instance, so repeated calls give running totals
    /// across races; the argument must not be null.
    /// </summary>
    public void Add(MERaceResult results)
    {
      totalCash += results.totalCash;
      totalPoints += results.totalPoints;
      nitroTime += results.nitroTime;
      nitroPoints += results.nitroPoints;
      distance += results.distance;
      distancePoints += results.distancePoints;
      allTime += results.allTime;
      mirrors += results.mirrors;
      nearmiss += results.nearmiss;
      railsTime += results.railsTime;
      sideTime += results.sideTime;
      springboards += results.springboards;
      reverseTime += results.reverseTime;
      accidentsCount += results.accidentsCount;
      doubleBump += results.doubleBump;
    }

    public static string Serialize(MERaceResult instance)
    {
      return Convert.ToBase64String(ServerActions.ServerActions.Serialize(instance));
    }

    public static MERaceResult Deserialize(String inputData)
    {
      return ServerActions.ServerActions.Deserialize(Convert.FromBase64String(inputData)) as MERaceResult;
    }

    public static void SaveToPrefs(MapId mapId, MERaceResult instance)
    {
      // The key is the prefix followed by the MapId name, which gives each map its own key.
      CheatToolkit.SetString("MERaceResult_" + mapId, Serialize(instance));
    }

    public static MERaceResult LoadFromPrefs(MapId mapId)
    {
      var meRaceResult = CheatToolkit.GetString("MERaceResult_" + mapId, string.Empty);

      // Returns null when nothing is stored for the map, and also when Deserialize's "as" cast
      // fails, so callers must handle a missing history.
      return !string.IsNullOrEmpty(meRaceResult) ? Deserialize(meRaceResult) : null;
    }
  }
}
