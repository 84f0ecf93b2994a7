/*
 * Extension helpers over GameDatas and Hashtable. They cover key lookup, a checksum, ownership
 * checks, adding cars and skins, the tankage upgrade price, and purchases. Purchase picks the
 * currency. The nullable overloads turn a missing price into FailUnavailable, and the non-null
 * overloads check the balance before deducting. Of these helpers, only adding a car and buying
 * with gold trigger persistence: the first through the prefs save, the second through a queued
 * serialization task.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using DataModel.DataSpace;
using ServerActions;
using ThreadingMain;
using UnityEngine;

namespace DataModel.DataSpace
{
    public static class GameDatasExtension
    {
        /// <summary>
        /// Returns false with val null when the key is absent. A key that is present but holds null
        /// returns true with val null.
        /// </summary>
        public static bool TryGetValue(this Hashtable data, string id, out object val)
        {
            var contains = data.ContainsKey(id);
            val = contains ? data[id] : null;
            return contains;
        }

        /// <summary>
        /// Computes the checksum over whatever gameDatas.SaveBinary writes, by passing that method
        /// as a writer delegate to GetCrc.
        /// </summary>
        public static int GetCrc(this GameDatas gameDatas)
        {
            return new
                Action<BinaryWriter>(gameDatas.SaveBinary).GetCrc();
        }

        /// <summary>
        /// A car counts as owned when any specification in CarParams.Cars has that id.
        /// </summary>
        public static bool IsPurchased(this GameDatas datas, CarId id)
        {
            return datas.CarParams.Cars
                .Any(specification => specification.CarId == id);
        }

        public static bool IsPurchased(this GameDatas datas, SkinId id)
        {
            return datas.PurchasedSkins.Contains(id);
        }

        /// <summary>
        /// The car is added and then the whole GameDatas is saved to prefs at once.
        /// </summary>
        public static void Add(this GameDatas datas, CarSpecification specification)
        {
            datas.CarParams.Add(specification);
            GameDatasFactory.Prefs.SaveGameDatas(datas, false);
        }

        /// <summary>
        /// Builds a new array each time and does not check for duplicates, so adding an owned skin
        /// lists it twice.
        /// </summary>
        public static void Add(this GameDatas datas, SkinId id)
        {
            var skins = datas.PurchasedSkins.Concat(new[] { id }).ToArray();
            datas.PurchasedSkins = skins;
        }

        public static CarSpecification GetCar(this GameDatas datas, CarId carId)
        {
            // Returns default when the car is not owned, and throws if more than one specification
            // shares the id.
            return datas.CarParams.Cars.SingleOrDefault(specification => specification.CarId == carId);
        }

        /// <summary>
        /// Example: tankage 140, base 100, step 20 gives level 1 + 40/20 = 3. A factor of 50 then
        /// gives 50 * sqrt(3) ≈ 86.6, which becomes 86. Integer division drops partial steps, and a
        /// step of 0 throws DivideByZeroException.
        /// </summary>
        public static ObscuredInt GetTankageUpgradeCost(this GameDatas gameDatas, GameSettings settings)
        {
            int priceLevel = 1 + (gameDatas.XmlTankage - settings.FuelSettings.TankageBase) /
                             settings.FuelSettings.TankageUpgrade;
            double price = settings.FuelSettings.TankageUpgradePriceFactor * Math.Sqrt(priceLevel);
            return (int) price;
        }

        public static PurchaseResult Purchase(this GameDatas datas, Price price, Currency currency)
        {
            // Any currency other than Gold is charged in cash.
            return currency == Currency.Gold ? datas.PurchaseByGold(price.Gold) : datas.PurchaseByCash(price.Cash);
        }

        public static PurchaseResult PurchaseByGold(this GameDatas datas, ObscuredInt? goldPrice)
        {
            // A null price means the item cannot be bought with this currency.
            if (goldPrice == null)
                return PurchaseResult.FailUnavailable;
            return datas.PurchaseByGold(goldPrice.Value);
        }

        public static PurchaseResult PurchaseByCash(this GameDatas datas, ObscuredInt? cashPrice)
        {
            if (cashPrice == null)
                return PurchaseResult.FailUnavailable;
            return datas.PurchaseByCash(cashPrice.Value);
        }

        public static PurchaseResult PurchaseByGold(this GameDatas datas, ObscuredInt goldPrice)
        {
            // The new balance is checked before anything changes. Gold 30 against a price of 50
            // gives -20, so it fails and the gold is left untouched.
            int gold = datas.Gold - goldPrice;
            if (gold < 0)
            {
                return PurchaseResult.FailNotEnoughGold;
            }
            datas.Gold = gold;
            // Only the gold path queues a serialization task, under the AdvertisingFuel category.
            ServerActions.ServerActions.AddSerializationTask(datas, ValidationCategory.AdvertisingFuel, GenericTask.AdditionalKey.Default, true);
            return PurchaseResult.Success;
        }

        public static PurchaseResult PurchaseByCash(this GameDatas datas, ObscuredInt cashPrice)
        {
            // Same balance check as gold, but nothing is queued for persistence after the
            // deduction.
            int cash = datas.Cash - cashPrice;
            if (cash < 0)
            {
                return PurchaseResult.FailNotEnoughCash;
            }
            datas.Cash = cash;
            return PurchaseResult.Success;
        }
    }
}
