/*
 * Applies each kind of purchase, award or prize to a player's GameDatas, checking ownership and
 * prices against GameSettings. Most paid paths follow the same order: reject if already owned,
 * look up the price, charge through datas.Purchase or PurchaseByGold, and grant the item only when
 * the charge returns Success. A failed charge therefore leaves ownership unchanged. A price lookup
 * that returns a different id from the one requested is treated as missing and gives NotValid.
 * Every direct Gold increase here is followed by a queued serialization task; Cash changes are
 * not.
 */
using System;
using System.Linq;
using DataModel.DataSpace;
using MongoDB.Bson.Serialization.Attributes;
using MongoDB.Driver;
using ServerActions;
using ServerInit;
using ThreadingMain;
using UnityEngine;

namespace DataModel.Purchases
{
    internal static class PurchaseValidator
    {
        internal static PurchaseResult Validate(String packId, GameDatas datas, GameSettings settings)
        {
            // SingleOrDefault yields null for an unknown id and throws InvalidOperationException
            // if two packs share the same id.
            GoldPack pack = settings.GoldPacks.SingleOrDefault(item => item.Id == packId);

            if (pack == null)
            {
                return PurchaseResult.NotValid;
            }

            // A Gold pack raises both GoldPurchased and Gold by pack.Value and queues a
            // serialization task. Any other currency only raises Cash.
            if (pack.Currency == Currency.Gold)
            {
                datas.GoldPurchased += pack.Value;
                datas.Gold += pack.Value;
                ServerActions.ServerActions.AddSerializationTask(datas, ValidationCategory.AdvertisingFuel,
                    GenericTask.AdditionalKey.Default, true);
            }
            else
            {
                datas.Cash += pack.Value;
            }

            return PurchaseResult.Success;
        }

        /// <summary>
        /// Grants the car in the requested color with no price lookup and no charge. The only
        /// refusal is for a car the player already owns.
        /// </summary>
        internal static PurchaseResult ValidateAwardRenbemex(CarPurchase purchase, GameDatas datas, GameSettings settings)
        {
            if (datas.IsPurchased(purchase.CarId))
            {
                return PurchaseResult.AlreadyPurchased;
            }

            var car = new CarSpecification(purchase.CarId, purchase.ColorId);
            datas.Add(car);
            return PurchaseResult.Success;
        }

        /// <summary>
        /// Grants the car without charging. Unlike ValidateAwardRenbemex, it first requires
        /// settings to list a price for the car: if GetPrice returns a different CarId, the result
        /// is NotValid.
        /// </summary>
        internal static PurchaseResult ValidateAward(CarPurchase purchase, GameDatas datas, GameSettings settings)
        {
            if (datas.IsPurchased(purchase.CarId))
            {
                return PurchaseResult.AlreadyPurchased;
            }

            {
                var price = settings.GetPrice(purchase.CarId);

                if (price.CarId != purchase.CarId)
                {
                    return PurchaseResult.NotValid;
                }
            }

            {
                var car = new CarSpecification(purchase.CarId, purchase.ColorId);
                datas.Add(car);
            }

            return PurchaseResult.Success;
        }

        /// <summary>
        /// Adds a car with color, vinyl and disks all set. It does no ownership or price check and
        /// always returns Success.
        /// </summary>
        internal static PurchaseResult ValidateAward(CarId carId, ColorId colorId, VinylId vinylId, DisksId disksId,
            GameDatas datas, GameSettings settings)
        {
            var car = new CarSpecification(carId, colorId, vinylId, disksId);
            datas.Add(car);
            return PurchaseResult.Success;
        }

        /// <summary>
        /// Paid car purchase. datas.Purchase charges the listed price in the chosen currency, and
        /// its result is returned unchanged. The car is added only when that result is Success.
        /// </summary>
        internal static PurchaseResult Validate(CarPurchase purchase, GameDatas datas, GameSettings settings)
        {
            if (datas.IsPurchased(purchase.CarId))
            {
                return PurchaseResult.AlreadyPurchased;
            }

            CarPrice carPrice = settings.GetPrice(purchase.CarId);

            if (carPrice.CarId != purchase.CarId)
            {
                return PurchaseResult.NotValid;
            }

            Price price = carPrice.Price;
            PurchaseResult result = datas.Purchase(price, purchase.Currency);
            if (result == PurchaseResult.Success)
            {
                var car = new CarSpecification(purchase.CarId, purchase.ColorId);
                datas.Add(car);
            }

            return result;
        }

        /// <summary>
        /// Extension for color purchases. If GetCar returns a record whose CarId differs, the car
        /// is treated as not found and the result is NotValid. The color price uses a lookup that
        /// returns a bool instead of an id comparison, and a false result gives NotValid.
        /// </summary>
        internal static PurchaseResult Validate(this ColorPurchase purchase, GameDatas datas, GameSettings settings)
        {
            CarSpecification car = datas.GetCar(purchase.CarId);

            if (car.CarId != purchase.CarId)
            {
                return PurchaseResult.NotValid;
            }

            if (car.IsPurchased(purchase.ColorId))
            {
                return PurchaseResult.AlreadyPurchased;
            }

            ColorPrice colorPrice;
            if (!settings.GetPrice(purchase.ColorId, out colorPrice))
            {
                return PurchaseResult.NotValid;
            }

            Price price = colorPrice.Price;
            PurchaseResult result = datas.Purchase(price, purchase.Currency);
            if (result == PurchaseResult.Success)
            {
                car.Add(purchase.ColorId);
            }

            return result;
        }

        /// <summary>
        /// Follows the color path: car found, disks not yet on it, price listed with a matching
        /// DisksId, charge, then add the disks to the car record.
        /// </summary>
        internal static PurchaseResult Validate(this DisksPurchase purchase, GameDatas datas, GameSettings settings)
        {
            CarSpecification car = datas.GetCar(purchase.CarId);

            if (car.CarId != purchase.CarId)
            {
                return PurchaseResult.NotValid;
            }

            if (car.IsPurchased(purchase.DisksId))
            {
                return PurchaseResult.AlreadyPurchased;
            }

            DisksPrice disksPrice = settings.GetPrice(purchase.DisksId);

            if (disksPrice.DisksId != purchase.DisksId)
            {
                return PurchaseResult.NotValid;
            }

            Price price = disksPrice.Price;
            PurchaseResult result = datas.Purchase(price, purchase.Currency);
            if (result == PurchaseResult.Success)
            {
                car.Add(purchase.DisksId);
            }

            return result;
        }

        /// <summary>
        /// Same flow as the disks path, keyed by NeonId.
        /// </summary>
        internal static PurchaseResult Validate(this NeonPurchase purchase, GameDatas datas, GameSettings settings)
        {
            CarSpecification car = datas.GetCar(purchase.CarId);

            if (car.CarId != purchase.CarId)
            {
                return PurchaseResult.NotValid;
            }

            if (car.IsPurchased(purchase.NeonId))
            {
                return PurchaseResult.AlreadyPurchased;
            }

            NeonPrice neonPrice = settings.GetPrice(purchase.NeonId);

            if (neonPrice.NeonId != purchase.NeonId)
            {
                return PurchaseResult.NotValid;
            }

            Price price = neonPrice.Price;
            PurchaseResult result = datas.Purchase(price, purchase.Currency);
            if (result == PurchaseResult.Success)
            {
                car.Add(purchase.NeonId);
            }

            return result;
        }

        /// <summary>
        /// Same flow again, keyed by VinylId.
        /// </summary>
        internal static PurchaseResult Validate(this VinylPurchase purchase, GameDatas datas, GameSettings settings)
        {
            CarSpecification car = datas.GetCar(purchase.CarId);

            if (car.CarId != purchase.CarId)
            {
                return PurchaseResult.NotValid;
            }

            if (car.IsPurchased(purchase.VinylId))
            {
                return PurchaseResult.AlreadyPurchased;
            }

            VinylPrice vinylPrice = settings.GetPrice(purchase.VinylId);

            if (vinylPrice.VinylId != purchase.VinylId)
            {
                return PurchaseResult.NotValid;
            }

            Price price = vinylPrice.Price;
            PurchaseResult result = datas.Purchase(price, purchase.Currency);
            if (result == PurchaseResult.Success)
            {
                car.Add(purchase.VinylId);
            }

            return result;
        }

        /// <summary>
        /// Adds the advertising fuel from settings, clamped to Tankage. Example: Fuel 8,
        /// AdvertisingFuel 5 and Tankage 10 give 13, clamped to 10, so FuelSet(10) runs and the
        /// result is Success. With Fuel already at 10 the value does not change and the result is
        /// AlreadyPurchased.
        /// </summary>
        internal static PurchaseResult Validate(AdvertisingFuel purchase, GameDatas datas, GameSettings settings)
        {
            int newFuel = datas.Fuel + settings.CommonSettings.AdvertisingFuel;
            if (newFuel > datas.Tankage)
            {
                newFuel = datas.Tankage;
            }

            if (datas.Fuel != newFuel)
            {
                datas.FuelSet(newFuel, purchase.DateTime);
                return PurchaseResult.Success;
            }

            return PurchaseResult.AlreadyPurchased;
        }

        internal static PurchaseResult Validate(TankagePurchase purchase, GameDatas datas, GameSettings settings)
        {
            int newTankage = datas.Tankage + settings.FuelSettings.TankageUpgrade;

            // The request must name the exact tankage after one upgrade. With Tankage 10 and
            // TankageUpgrade 5, only 15 is accepted. Repeating the same request after a success
            // then expects 20 and gets NotValid.
            if (purchase.Tankage != newTankage)
            {
                return PurchaseResult.NotValid;
            }

            // The cost is read before Tankage changes below, so it is based on the tankage before
            // the upgrade.
            int price = datas.GetTankageUpgradeCost(settings);

            PurchaseResult result = datas.PurchaseByGold(price);
            if (result == PurchaseResult.Success)
            {
                // The assignment raises Tankage, and its value (the new capacity) is passed to
                // FuelSet, so the upgrade also fills the tank.
                datas.FuelSet(datas.Tankage = purchase.Tankage, purchase.DateTime);
            }

            return result;
        }

        internal static PurchaseResult Validate(RefillPurchase purchase, GameDatas datas, GameSettings settings)
        {
            // A refill costs a fixed gold amount from FuelSettings and fills fuel to the current
            // Tankage.
            int price = settings.FuelSettings.RefillCost;

            PurchaseResult result = datas.PurchaseByGold(price);
            if (result == PurchaseResult.Success)
            {
                datas.FuelSet(datas.Tankage, purchase.DateTime);
            }

            return result;
        }

        internal static PurchaseResult Validate(RefillByTimerPurchase purchase, GameDatas datas, GameSettings settings)
        {
            TimeSpan respawnTimeSpan = settings.FuelSettings.GetRespawnTimeSpan();

            // The time needed is the respawn span per unit multiplied by Fuel. A 5-minute span and
            // Fuel 3 give 15 minutes, which is compared with the time from FuelRespawn to the
            // request's DateTime.
            var needtimeSpan = new TimeSpan(respawnTimeSpan.Ticks * purchase.Fuel);

            if (needtimeSpan < purchase.DateTime - datas.FuelRespawn)
            {
                return PurchaseResult.NotValid;
            }

            datas.FuelSet(datas.Fuel + purchase.Fuel, purchase.DateTime);
            return PurchaseResult.Success;
        }

        /// <summary>
        /// Skins are always charged in Gold, because the request carries no currency.
        /// </summary>
        internal static PurchaseResult Validate(SkinPurchase purchase, GameDatas datas, GameSettings settings)
        {
            if (datas.IsPurchased(purchase.SkinId))
            {
                return PurchaseResult.AlreadyPurchased;
            }

            var price = settings.GetPrice(purchase.SkinId);

            if (price.SkinId != purchase.SkinId)
            {
                return PurchaseResult.NotValid;
            }

            var result = datas.Purchase(price.Price, Currency.Gold);
            if (result == PurchaseResult.Success)
            {
                datas.Add(purchase.SkinId);
            }

            return result;
        }

        /// <summary>
        /// Adds the fixed AdvertisingGold amount from settings. Nothing in the request is read.
        /// </summary>
        internal static PurchaseResult Validate(AdvertisingGold prize,
            GameDatas datas, GameSettings settings)
        {
            datas.Gold += settings.CommonSettings.AdvertisingGold;
            ServerActions.ServerActions.AddSerializationTask(datas, ValidationCategory.AdvertisingFuel,
                GenericTask.AdditionalKey.Default, true);
            return PurchaseResult.Success;
        }

        /// <summary>
        /// Adds the amount carried by the request itself, not a value from settings.
        /// </summary>
        internal static PurchaseResult Validate(ExtendedAdvertisingGold prize,
            GameDatas datas, GameSettings settings)
        {
            datas.Gold += prize.Gold;
            ServerActions.ServerActions.AddSerializationTask(datas, ValidationCategory.AdvertisingFuel,
                GenericTask.AdditionalKey.Default, true);
            return PurchaseResult.Success;
        }

        /// <summary>
        /// The prize is passed in separately; only the operation's DateTime is read here.
        /// </summary>
        internal static PurchaseResult Validate(TakePrizeOperation operation, Prize prize, GameDatas datas,
            GameSettings settings)
        {
            // Params holds a payload that depends on the category: an Int32 for Gold and Cash, and
            // a CarSpecification for Car. A payload of the wrong type throws InvalidCastException.
            switch (prize.Category)
            {
                case PrizeCategory.Gold:
                    datas.Gold += (Int32)prize.Params;
                    ServerActions.ServerActions.AddSerializationTask(datas, ValidationCategory.AdvertisingFuel,
                        GenericTask.AdditionalKey.Default, true);
                    break;
                case PrizeCategory.Cash:
                    datas.Cash += (Int32)prize.Params;
                    break;
                case PrizeCategory.Fuel:
                    // A fuel prize fills the tank to Tankage at the operation's DateTime.
                    datas.FuelSet(datas.Tankage, operation.DateTime);
                    break;
                case PrizeCategory.Car:
                    var car = (CarSpecification)prize.Params;
                    datas.Add(car);
                    break;
                default:
                    // Any other category throws, so each new PrizeCategory value needs a case
                    // here.
                    throw new NotSupportedException("PrizeCategory:" + prize.Category);
            }

            return PurchaseResult.Success;
        }
    }
}
