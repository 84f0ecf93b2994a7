/*
 * Holds the player's cars, one Car per specification in the game data, and acts as the owner that
 * applies and persists their tunes. The award and purchase methods validate through
 * PurchaseValidator, show the new-car window, look up the specification by id and append a new
 * Car. Each append replaces _items with a fresh array. Tune callbacks from cars write the new id
 * into GameDatas, save it through the prefs and queue a server serialization task before the car
 * updates itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataModel.DataSpace;
using DataModel.Purchases;
using ThreadingMain;

namespace DataModel.Implementation
{
    internal sealed class CarsCollection : ICars, Car.IOwner
    {
        private readonly GameDatas _datas;
        private readonly GameSettings _settings;

        /// <summary>
        /// Replaced rather than resized on each addition, so enumerators already handed out keep
        /// iterating the previous array.
        /// </summary>
        private Car[] _items;

        internal CarsCollection(GameDatas datas, GameSettings settings)
        {
            _datas = datas;
            _settings = settings;

            // Every car gets this collection as its owner, so all tune changes route back through
            // the Set methods below.
            _items = (from specification in datas.CarParams.Cars
                      select new Car(this, specification, settings.GetCarClass(specification.CarId))).ToArray();
        }

        public event Action<ICars> CarsChangedEvent;

        global::System.Collections.IEnumerator global::System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public int Count
        {
            get { return _items.Length; }
        }

        /// <summary>
        /// Throws for an index outside 0 to Count-1.
        /// </summary>
        public ICar this[int index]
        {
            get { return _items[index]; }
        }

        /// <summary>
        /// On any result other than Success, car is null and nothing is added or shown.
        /// </summary>
        public PurchaseResult AwardCarRenbemex(CarPurchase purchase, out ICar car)
        {
            var result = PurchaseValidator.ValidateAwardRenbemex(purchase, _datas, _settings);

            if (result == PurchaseResult.Success)
            {
                MENewItemUnlockedWindow.ShowNewCar(purchase.CarId);

                // Single throws if the data holds no specification, or more than one, for this id.
                var specification = _datas.CarParams.Cars.Single(item => item.CarId == purchase.CarId);

                var newOne = new Car(this, specification, _settings.GetCarClass(specification.CarId));
                // Appending copies the whole array: with 3 cars the result is a new 4-element
                // array.
                _items = _items.Concat(new[] { newOne }).ToArray();
                car = newOne;
            }
            else
            {
                car = null;
            }

            return result;
        }

        public PurchaseResult AwardCar(CarPurchase purchase, out ICar car)
        {
            var result = PurchaseValidator.ValidateAward(purchase, _datas, _settings);

            if (result == PurchaseResult.Success)
            {
                MENewItemUnlockedWindow.ShowNewCar(purchase.CarId);

                var specification = _datas.CarParams.Cars.Single(item => item.CarId == purchase.CarId);

                var newOne = new Car(this, specification, _settings.GetCarClass(specification.CarId));
                _items = _items.Concat(new[] { newOne }).ToArray();
                car = newOne;
            }
            else
            {
                car = null;
            }

            return result;
        }

        /// <summary>
        /// Validates the explicit ids rather than a CarPurchase, but the car is still built from
        /// the stored specification, not from these ids.
        /// </summary>
        public PurchaseResult AwardCar(CarId carId, ColorId colorId, VinylId vinylId, DisksId disksId, out ICar car)
        {
            var result = PurchaseValidator.ValidateAward(carId, colorId, vinylId, disksId, _datas, _settings);

            if (result == PurchaseResult.Success)
            {
                MENewItemUnlockedWindow.ShowNewCar(carId);

                var specification = _datas.CarParams.Cars.Single(item => item.CarId == carId);

                var newOne = new Car(this, specification, _settings.GetCarClass(specification.CarId));
                _items = _items.Concat(new[] { newOne }).ToArray();
                car = newOne;
            }
            else
            {
                car = null;
            }

            return result;
        }

        public PurchaseResult Purchase(CarPurchase purchase, out ICar car)
        {
            var result = PurchaseValidator.Validate(purchase, _datas, _settings);

            if (result == PurchaseResult.Success)
            {
                MENewItemUnlockedWindow.ShowNewCar(purchase.CarId);

                var specification = _datas.CarParams.Cars.Single(item => item.CarId == purchase.CarId);

                var newOne = new Car(this, specification, _settings.GetCarClass(specification.CarId));
                _items = _items.Concat(new[] { newOne }).ToArray();
                car = newOne;
            }
            else
            {
                car = null;
            }

            return result;
        }

        /// <summary>
        /// Adds the car without validation, the unlock window or saving; the caller supplies the
        /// specification directly.
        /// </summary>
        public void AddPrizeCar(CarSpecification specification)
        {
            var newOne = new Car(this, specification, _settings.GetCarClass(specification.CarId));
            _items = _items.Concat(new[] { newOne }).ToArray();
        }

        /// <summary>
        /// SingleOrDefault returns null when the id isn't owned but throws if two cars share it, so
        /// additions must keep CarIds unique.
        /// </summary>
        public ICar GetCar(CarId carId)
        {
            return (from car in _items
                    where (car.CarId == carId)
                    select car).SingleOrDefault();
        }

        public IEnumerator<ICar> GetEnumerator()
        {
            // Enumerates the array that is current at this call.
            return new Car.Enumerator(_items);
        }

        /// <summary>
        /// Only color tunes are validated; a rejected tune returns false and changes nothing, so
        /// the Car keeps its old color.
        /// </summary>
        public bool Set(ColorTune tune)
        {
            var result = TuneValidator.Validate(tune, _datas);

            if (result == PurchaseResult.Success)
            {
                _datas.GetCar(tune.CarId).ColorId = tune.ColorId;
                // Here the data is saved locally before the server task is queued; the other Set
                // methods queue first, then save.
                GameDatasFactory.Prefs.SaveGameDatas(_datas, false);
                ServerActions.ServerActions.AddSerializationTask(_datas, ValidationCategory.AdvertisingFuel, GenericTask.AdditionalKey.Default, false);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Applied without validation and always reports success, so the Car always accepts vinyl
        /// changes; disks and neon below behave the same way.
        /// </summary>
        public bool Set(VinylTune tune)
        {
            _datas.GetCar(tune.CarId).VinylId = tune.VinylId;
            ServerActions.ServerActions.AddSerializationTask(_datas, ValidationCategory.AdvertisingFuel, GenericTask.AdditionalKey.Default, false);
            GameDatasFactory.Prefs.SaveGameDatas(_datas, false);
            return true;
        }

        public bool Set(DisksTune tune)
        {
            _datas.GetCar(tune.CarId).DisksId = tune.DisksId;
            ServerActions.ServerActions.AddSerializationTask(_datas, ValidationCategory.AdvertisingFuel, GenericTask.AdditionalKey.Default, false);
            GameDatasFactory.Prefs.SaveGameDatas(_datas, false);
            return true;
        }

        public bool Set(NeonTune tune)
        {
            _datas.GetCar(tune.CarId).NeonId = tune.NeonId;
            ServerActions.ServerActions.AddSerializationTask(_datas, ValidationCategory.AdvertisingFuel, GenericTask.AdditionalKey.Default, false);
            GameDatasFactory.Prefs.SaveGameDatas(_datas, false);
            return true;
        }
    }
}
