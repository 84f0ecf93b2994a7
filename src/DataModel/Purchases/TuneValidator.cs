/*
 * Validates the tune requests (car select, color, vinyl, disks, neon) against the player's data.
 * Each method returns Success without reading either argument, so no ownership check happens here.
 */
using DataModel.DataSpace;
using MongoDB.Bson.Serialization.Attributes;
using MongoDB.Driver;
using ServerActions;
using ServerInit;
using ThreadingMain;
using UnityEngine;

namespace DataModel.Purchases
{
    public static class TuneValidator
    {
        internal static PurchaseResult Validate(CarSelect tune, GameDatas datas)
        {
            return PurchaseResult.Success;
        }

        internal static PurchaseResult Validate(ColorTune tune, GameDatas datas)
        {
            return PurchaseResult.Success;
        }

        internal static PurchaseResult Validate(VinylTune tune, GameDatas datas)
        {
            return PurchaseResult.Success;
        }

        internal static PurchaseResult Validate(DisksTune tune, GameDatas datas)
        {
            return PurchaseResult.Success;
        }

        internal static PurchaseResult Validate(NeonTune tune, GameDatas datas)
        {
            return PurchaseResult.Success;
        }
    }
}
