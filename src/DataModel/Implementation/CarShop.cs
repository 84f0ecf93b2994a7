/*
 * Runs the game's car store: it builds the per-item price lists, looks cars up, and grants or
 * sells cars and their colors, vinyls, disks and neons. Every award or purchase method follows the
 * same path. It builds a ValidationCrc over the shared GameDatas, then passes the request either
 * to the car collection or to a purchase object's Validate. Only when the result is
 * PurchaseResult.Success does it schedule a serialization task, save the data through
 * GameDatasFactory.Prefs, store the post-save CRC and report mission progress. The methods differ
 * in whether the car is refreshed only on success or on every call. The CarsCollection passed to
 * Create is read live, so cars the collection adds show up in GetCar and in Count.
 */
using DataModel.DataSpace;
using DataModel.Purchases;
using ServerActions;
using System;
using System.Collections.Generic;
using System.Linq;
using ThreadingMain;

namespace DataModel.Implementation
{
    /// <summary>
    /// The constructor is private, so Create is the only way to get an instance, and it always
    /// supplies all five price lists.
    /// </summary>
    sealed class CarShop : ICarShop
    {
        /// <summary>
        /// The player data that every award and purchase saves and checksums after a successful
        /// operation.
        /// </summary>
        readonly GameDatas _datas;
        readonly GameSettings _settings;
        readonly CarsCollection _cars;
        readonly ICarsPriceList _carsPriceList;
        readonly IColorsPriceList _colorsPriceList;
        readonly IVinylsPriceList _vinylsPriceList;
        readonly IDisksPriceList _disksPriceList;
        readonly INeonsPriceList _neonsPriceList;
        readonly IMissionManager _missionManager;
        /// <summary>
        /// Only stores its arguments; it does no validation or lookup, so null arguments surface
        /// later when a method uses them.
        /// </summary>
        CarShop(GameDatas datas, GameSettings settings, CarsCollection cars,
            ICarsPriceList carsPriceList, IColorsPriceList colorsPriceList, IVinylsPriceList vinylsPriceList,
            IDisksPriceList disksPriceList, INeonsPriceList neonsPriceList, IMissionManager missionManager)
        {
            _datas = datas;
            _settings = settings;
            _cars = cars;
            _carsPriceList = carsPriceList;
            _colorsPriceList = colorsPriceList;
            _vinylsPriceList = vinylsPriceList;
            _disksPriceList = disksPriceList;
            _neonsPriceList = neonsPriceList;
            _missionManager = missionManager;
        }

        /// <summary>
        /// Each price list is built from the same car collection plus the matching price table in
        /// settings, for example ColorsPriceList from settings.ColorsPrices, so the lists and the
        /// shop share one collection.
        /// </summary>
        internal static CarShop Create(GameDatas datas, GameSettings settings, CarsCollection cars, IMissionManager missionManager)
        {
            var carsPriceList = global::DataModel.Implementation.CarsPriceList.Create(cars, settings.CarPrices);
            var colorsPriceList = global::DataModel.Implementation.ColorsPriceList.Create(cars, settings.ColorsPrices);
            var vinylsPriceList = global::DataModel.Implementation.VinylsPriceList.Create(cars, settings.VinylsPrices);
            var disksPriceList = global::DataModel.Implementation.DisksPriceList.Create(cars, settings.DisksPrices);
            var neonsPriceList = global::DataModel.Implementation.NeonsPriceList.Create(cars, settings.NeonsPrices);
            return new CarShop(datas, settings, cars, carsPriceList, colorsPriceList, vinylsPriceList, disksPriceList, neonsPriceList, missionManager);
        }

        /// <summary>
        /// Matches CarClasses whose needLevel equals level exactly and keeps the settings order. A
        /// level with no classes yields an empty array. A class whose car is missing from the
        /// collection adds a null entry, because GetCar returns null for it.
        /// </summary>
        public ICar[] GetCarsByLevel(int level)
        {
            var result = new List<ICar>();
            foreach (var xCar in _settings.CarClasses.Where(xCar => xCar.needLevel == level))
                result.Add(GetCar(xCar.CarId));
            return result.ToArray();
        }

        public CarClass GetCarClass(CarId carId)
        {
            return _settings.GetCarClass(carId);
        }

        public ICarsPriceList CarsPriceList { get { return _carsPriceList; } }
        public IColorsPriceList ColorsPriceList { get { return _colorsPriceList; } }
        public IVinylsPriceList VinylsPriceList { get { return _vinylsPriceList; } }
        public IDisksPriceList DisksPriceList { get { return _disksPriceList; } }
        public INeonsPriceList NeonsPriceList { get { return _neonsPriceList; } }

        /// <summary>
        /// Writes every car id in the collection to the Unity log on each call before the lookup,
        /// so the cost grows with collection size.
        /// </summary>
        public ICar GetCar(CarId carId)
        {
            foreach (var xCar in _cars)
            {
                UnityEngine.Debug.Log(xCar.CarId);
            }
            // SingleOrDefault returns null when no car has this id and throws
            // InvalidOperationException if two cars share it, so ids in the collection must be
            // unique.
            return _cars.SingleOrDefault((car) => car.CarId == carId);
        }

        /// <summary>
        /// Grants a car without charge. Cash is only the currency recorded on the CarPurchase; the
        /// collection's AwardCarRenbemex decides what happens to it.
        /// </summary>
        public PurchaseResult AwardCarRenbemex(CarId carId, ColorId colorId, out ICar car)
        {
            // The currency is fixed to Cash because the caller does not choose how the award is
            // paid.
            const Currency currency = Currency.Cash;
            var validationCrc = new ValidationCrc(_datas);

            var purchase = new CarPurchase(carId, colorId, currency);
            PurchaseResult purchaseResult = _cars.AwardCarRenbemex(purchase, out car);
            if (purchaseResult == PurchaseResult.Success)
            {
                Price price;
                DataOwnerSample.DataModel.CarShop.CarsPriceList.GetPrice(carId, out price);


                // Scheduling the task and saving come before reading the CRC, so AfterOperationCrc
                // reflects the data as saved rather than the state before the save.
                _datas.AddSerializationTask(ValidationCategory.AdvertisingFuel, GenericTask.AdditionalKey.Default, false);
                GameDatasFactory.Prefs.SaveGameDatas(_datas, false);

                validationCrc.AfterOperationCrc = _datas.GetCrc();

                // This relies on the collection setting car to a non-null instance whenever it
                // reports Success; a failed award skips this block and leaves car as the
                // collection returned it.
                car.Refresh();
                _missionManager.RegisterEvent(MissionCategory.BuyCar, 1);
                // Reports the collection size as it stands after the award. For example, an award
                // that takes the player from three cars to four reports 4, while BuyCar always
                // adds 1.
                _missionManager.RegisterEvent(MissionCategory.CarCollection, _cars.Count);
            }

            return purchaseResult;
        }

        /// <summary>
        /// This overload builds no CarPurchase and carries no currency; the color, vinyl and disks
        /// ids go straight to the collection's AwardCar, and the success path is the same as in the
        /// other awards.
        /// </summary>
        public PurchaseResult AwardCar(CarId carId, ColorId colorId, VinylId vinylId, DisksId disksId, out ICar car)
        {
            var validationCrc = new ValidationCrc(_datas);

            PurchaseResult purchaseResult = _cars.AwardCar(carId, colorId, vinylId, disksId, out car);
            if (purchaseResult == PurchaseResult.Success)
            {
                Price price;
                DataOwnerSample.DataModel.CarShop.CarsPriceList.GetPrice(carId, out price);
                
                _datas.AddSerializationTask(ValidationCategory.AdvertisingFuel, GenericTask.AdditionalKey.Default, false);
                GameDatasFactory.Prefs.SaveGameDatas(_datas, false);

                validationCrc.AfterOperationCrc = _datas.GetCrc();

                car.Refresh();
                _missionManager.RegisterEvent(MissionCategory.BuyCar, 1);
                _missionManager.RegisterEvent(MissionCategory.CarCollection, _cars.Count);
            }

            return purchaseResult;
        }

        /// <summary>
        /// Same flow as AwardCarRenbemex, but the award goes through the collection's AwardCar.
        /// </summary>
        public PurchaseResult AwardCar(CarId carId, ColorId colorId, out ICar car)
        {
            const Currency currency = Currency.Cash;
            var validationCrc = new ValidationCrc(_datas);

            var purchase = new CarPurchase(carId, colorId, currency);
            PurchaseResult purchaseResult = _cars.AwardCar(purchase, out car);
            if (purchaseResult == PurchaseResult.Success)
            {
                Price price;
                DataOwnerSample.DataModel.CarShop.CarsPriceList.GetPrice(carId, out price);

                _datas.AddSerializationTask(ValidationCategory.AdvertisingFuel, GenericTask.AdditionalKey.Default, false);
                GameDatasFactory.Prefs.SaveGameDatas(_datas, false);

                validationCrc.AfterOperationCrc = _datas.GetCrc();

                car.Refresh();
                _missionManager.RegisterEvent(MissionCategory.BuyCar, 1);
                _missionManager.RegisterEvent(MissionCategory.CarCollection, _cars.Count);
            }

            return purchaseResult;
        }

        /// <summary>
        /// The purchase uses the currency chosen by the caller and goes through the collection's
        /// Purchase, so the collection decides whether the player can pay. The success path matches
        /// the awards, including both mission events.
        /// </summary>
        public PurchaseResult Purchase(CarId carId, ColorId colorId, Currency currency, out ICar car)
        {
            var validationCrc = new ValidationCrc(_datas);

            var purchase = new CarPurchase(carId, colorId, currency);
            PurchaseResult purchaseResult = _cars.Purchase(purchase, out car);
            if (purchaseResult == PurchaseResult.Success)
            {
                Price price;
                DataOwnerSample.DataModel.CarShop.CarsPriceList.GetPrice(carId, out price);

                _datas.AddSerializationTask(ValidationCategory.AdvertisingFuel, GenericTask.AdditionalKey.Default, false);
                GameDatasFactory.Prefs.SaveGameDatas(_datas, false);

                validationCrc.AfterOperationCrc = _datas.GetCrc();

                car.Refresh();
                _missionManager.RegisterEvent(MissionCategory.BuyCar, 1);
                _missionManager.RegisterEvent(MissionCategory.CarCollection, _cars.Count);
            }
            return purchaseResult;
        }

        /// <summary>
        /// The outcome comes entirely from ColorPurchase.Validate against the current data and
        /// settings. The car's CarId is read before anything else, so car must not be null.
        /// </summary>
        public PurchaseResult Purchase(ICar car, ColorId colorId, Currency currency)
        {
            var validationCrc = new ValidationCrc(_datas);

            var purchase = new ColorPurchase(car.CarId, colorId, currency);
            PurchaseResult purchaseResult = purchase.Validate(_datas, _settings);
            if (purchaseResult == PurchaseResult.Success)
            {
                Price price;
                DataOwnerSample.DataModel.CarShop.ColorsPriceList.GetPrice(colorId, out price);

                _datas.AddSerializationTask(ValidationCategory.AdvertisingFuel, GenericTask.AdditionalKey.Default, false);
                GameDatasFactory.Prefs.SaveGameDatas(_datas, false);

                validationCrc.AfterOperationCrc = _datas.GetCrc();

                // Here the car is refreshed only on success, whereas the vinyl, disks and neon
                // purchases refresh it on every call.
                car.Refresh();
                _missionManager.RegisterEvent(MissionCategory.BuyColor, 1);
            }

            return purchaseResult;
        }

        /// <summary>
        /// Same flow as the color purchase, with a VinylPurchase and the BuyVynils mission
        /// category.
        /// </summary>
        public PurchaseResult Purchase(ICar car, VinylId vinylId, Currency currency)
        {
            var validationCrc = new ValidationCrc(_datas);

            var purchase = new VinylPurchase(car.CarId, vinylId, currency);
            PurchaseResult purchaseResult = purchase.Validate(_datas, _settings);
            if (purchaseResult == PurchaseResult.Success)
            {
                Price price;
                DataOwnerSample.DataModel.CarShop.VinylsPriceList.GetPrice(vinylId, out price);

                _datas.AddSerializationTask(ValidationCategory.AdvertisingFuel, GenericTask.AdditionalKey.Default, false);
                GameDatasFactory.Prefs.SaveGameDatas(_datas, false);

                validationCrc.AfterOperationCrc = _datas.GetCrc();

                _missionManager.RegisterEvent(MissionCategory.BuyVynils, 1);
            }
            // Refresh runs whether or not validation succeeded, so the car is re-read even after a
            // rejected purchase.
            car.Refresh();
            return purchaseResult;
        }

        /// <summary>
        /// Same flow as the vinyl purchase, with a DisksPurchase and the BuyDisks mission category.
        /// </summary>
        public PurchaseResult Purchase(ICar car, DisksId disksId, Currency currency)
        {
            var validationCrc = new ValidationCrc(_datas);

            var purchase = new DisksPurchase(car.CarId, disksId, currency);
            PurchaseResult purchaseResult = purchase.Validate(_datas, _settings);
            if (purchaseResult == PurchaseResult.Success)
            {
                Price price;
                DataOwnerSample.DataModel.CarShop.DisksPriceList.GetPrice(disksId, out price);

                _datas.AddSerializationTask(ValidationCategory.AdvertisingFuel, GenericTask.AdditionalKey.Default, false);
                GameDatasFactory.Prefs.SaveGameDatas(_datas, false);

                validationCrc.AfterOperationCrc = _datas.GetCrc();

                _missionManager.RegisterEvent(MissionCategory.BuyDisks, 1);
            }
            car.Refresh();
            return purchaseResult;
        }

        /// <summary>
        /// The success path saves the data and stores the CRC like the other upgrades, but it
        /// registers no mission event; the car is refreshed on every call.
        /// </summary>
        public PurchaseResult Purchase(ICar car, NeonId neonId, Currency currency)
        {
            var validationCrc = new ValidationCrc(_datas);

            var purchase = new NeonPurchase(car.CarId, neonId, currency);
            PurchaseResult purchaseResult = purchase.Validate(_datas, _settings);
            if (purchaseResult == PurchaseResult.Success)
            {
                Price price;
                DataOwnerSample.DataModel.CarShop.NeonsPriceList.GetPrice(neonId, out price);

                _datas.AddSerializationTask(ValidationCategory.AdvertisingFuel, GenericTask.AdditionalKey.Default, false);
                GameDatasFactory.Prefs.SaveGameDatas(_datas, false);

                validationCrc.AfterOperationCrc = _datas.GetCrc();
            }

            car.Refresh();
            return purchaseResult;
        }
    }
}
