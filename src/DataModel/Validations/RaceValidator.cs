/*
 * Applies the effect of each race-related request to GameDatas and returns a PurchaseResult, one
 * Validate overload per request type. Most overloads only add cash or record progress and return
 * Success; the race-start fuel check, the mission purchase and the accident purchase can return
 * other results. The level-up overload also queues a forced server serialization task.
 */
using System;
using System.Linq;
using DataModel.DataSpace;
using DataModel.Purchases;
using ThreadingMain;
using Utils;

namespace DataModel.Validations
{
    internal static class RaceValidator
    {
        internal static PurchaseResult Validate(StandartRaceStartValidation validation, MapId mapId, GameDatas datas, GameSettings settings)
        {
            // The tutorial map neither needs nor spends fuel; other maps need Fuel above 0, not at
            // least RaceCost, so 2 fuel with a cost of 5 passes and FuelSet receives -3.
            var isTraining = mapId == MapId.Tutorial;
            if (datas.Fuel <= 0 && !isTraining)
            {
                return PurchaseResult.FailNotEnoughFuel;
            }

            if (!isTraining)
            {
                // The request's DateTime is passed along with the new amount, so the start time
                // comes from the request, not the clock.
                datas.FuelSet(datas.Fuel - settings.RaceSettings.RaceCost, validation.DateTime);
            }

            return PurchaseResult.Success;
        }

        internal static PurchaseResult Validate(StandartRaceFinishResult validation, GameDatas datas, GameSettings settings)
        {
            // Cash and the race counter change for every finish result.
            datas.Cash += validation.RaceResult.TotalCash;
            datas.RacesCounter++;

            // Points only rises: it takes TotalRaitingPoints when that is larger, so a
            // lower-scoring race keeps the earlier best.
            if (datas.Points < validation.RaceResult.TotalRaitingPoints && datas.Points < validation.RaceResult.TotalRaitingPoints)
            {
                datas.Points = validation.RaceResult.TotalRaitingPoints;
            }

            return PurchaseResult.Success;
        }

        internal static PurchaseResult Validate(MissionPurchase validation, GameDatas datas, GameSettings settings)
        {
            // Single throws when no mission, or more than one, has this id, so an unknown id ends
            // in an exception instead of a failure result.
            var cost = settings.MissionParams.MissionDatas.Single(item => item.Id == validation.MissionId).Cost;
            return datas.PurchaseByGold(cost);
        }

        internal static PurchaseResult Validate(MissionCompleteValidation validation, GameDatas datas, GameSettings settings)
        {
            // The mission id is appended, creating the array when Missions is null; a repeated id
            // is added again.
            datas.Missions = datas.Missions != null
                ? datas.Missions.Concat(new[] { validation.MissionId }).ToArray()
                : new[] { validation.MissionId };
            return PurchaseResult.Success;
        }

        internal static PurchaseResult Validate(LevelUpValidation validation, GameDatas datas, GameSettings settings)
        {
            datas.Level++;

            // The cast truncates toward zero, so a factor of 2.9 would add 2 gold as a flat
            // amount.
            var incomeFactor = (int) settings.RaceSettings.LevelUpIncomeFactor;

            datas.Gold += incomeFactor;
            // Level-up refills fuel to Tankage, timed by the request's DateTime.
            datas.FuelSet(datas.Tankage, validation.DateTime);
            ServerActions.ServerActions.AddSerializationTask(datas, ValidationCategory.AdvertisingFuel, GenericTask.AdditionalKey.Default, true);

            return PurchaseResult.Success;
        }

        internal static PurchaseResult Validate(RaceAccidentPurchase purchase, GameDatas datas, GameSettings settings)
        {
            return datas.Purchase(purchase.Price, purchase.Currency);
        }

        internal static PurchaseResult Validate(DailyRaceValidation validation, GameDatas datas, GameSettings settings)
        {
            datas.Cash += validation.Cash;
            return PurchaseResult.Success;
        }

        internal static PurchaseResult Validate(GroupRaceValidation validation, GameDatas datas, GameSettings settings)
        {
            datas.Cash += validation.Cash;
            return PurchaseResult.Success;
        }

        internal static PurchaseResult Validate(TakeLeaderPrizeValidation validation, GameDatas datas, GameSettings settings)
        {
            datas.Cash += validation.Prize;
            return PurchaseResult.Success;
        }
    }
}
