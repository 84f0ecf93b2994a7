/*
 * Extension lookups on RaceSettings that pick the traffic factor for an opponent type and the
 * multiplier for a combo length.
 */
using System.Xml.Serialization;
using CodeStage.AntiCheat.ObscuredTypes;
using DataModel.Weights;
using ServerInit;
using TrafficEditor.CarTypes;

namespace DataModel.DataSpace
{
  public static class RaceSettingsExtension
  {
    public static float GetTrafficFactor(this RaceSettings settings, Opponent opponent)
    {
      switch (opponent)
      {
        case Opponent.Police:
          return settings.TrafficFactorPolice;

        case Opponent.Taxi:
          return settings.TrafficFactorTaxi;

        case Opponent.Truck:
          return settings.TrafficFactorTruck;

        case Opponent.Friend:
          return settings.TrafficFactorFriend;

        default:
          // Any opponent not listed above, including enum values added later, falls back to the
          // default factor.
          return settings.TrafficFactorDefault;
      }
    }

    public static ObscuredInt GetComboFactor(this RaceSettings settings, int combo)
    {
      // Combos below 2, including 0 and negatives, multiply by 1. Lengths 2 and 3 have their own
      // factors, and 4 or more, for example 7, all use Combo4.
      if (combo < 2)
        return 1;

      if (combo == 2)
        return settings.Combo2;

      return combo == 3 ? settings.Combo3 : settings.Combo4;
    }
  }
}
