/*
 * Keeps the player's set of cars and tracks two separate selections: the active current car and
 * the car id currently shown. Construction pulls the current car from the saved game data, and the
 * skin is built from the same data and settings in Create. Changing CurrentCar validates the
 * choice, then writes it to the game data, saves it and queues a server task before updating local
 * state and raising CurrentCarChangedEvent. The aggregate methods scan every car in the collection
 * and sum or compare values taken from each car's class.
 */
namespace DataModel.Implementation
{
    using System;
    using System.Linq;
    using DataModel.DataSpace;
    using DataModel.Purchases;

    /// <summary>
    /// Garage.
    /// </summary>
    internal sealed class Garage : IGarage
    {
        #region Fields

        private readonly ISkin _skin;

        private readonly CarsCollection _cars;

        private readonly GameDatas _datas;

        private readonly GameSettings _settings;

        private ICar _current;

        private CarId _currentVisibleCarId;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="Garage"/> class.
        /// </summary>
        /// <param name="datas">Datas.</param>
        /// <param name="settings">Settings.</param>
        /// <param name="skin">Skin.</param>
        /// <param name="cars">CarsCollection.</param>
        private Garage(
            GameDatas datas,
            GameSettings settings,
            CarsCollection cars,
            ISkin skin)
        {
            _datas = datas;
            _settings = settings;
            _cars = cars;
            // The saved current car id must match exactly one car: no match leaves _current null,
            // so the next line throws, and several matches make SingleOrDefault throw.
            _current = _cars.SingleOrDefault(car => car.CarId == datas.CarParams.CurrentCar);
            _currentVisibleCarId = _current.CarId;
            _skin = skin;
        }

        #endregion

        #region Events

        /// <summary>
        /// Occurs when current car changed event.
        /// </summary>
        public event Action<ICar> CurrentCarChangedEvent;

        /// <summary>
        /// Occurs when current visible car identifier changed event.
        /// </summary>
        public event Action<CarId> CurrentVisibleCarIdChangedEvent;

        #endregion

        #region Public Methods

        /// <summary>
        /// Creates a garage for the specified datas and settings.
        /// </summary>
        /// <returns>The garage.</returns>
        /// <param name="datas">Datas.</param>
        /// <param name="settings">Settings.</param>
        /// <param name="cars">CarsCollection.</param>
        internal static Garage Create(GameDatas datas, GameSettings settings, CarsCollection cars)
        {
            var skin = global::DataModel.Implementation.Skin.Create(datas, settings);

            return new Garage(datas, settings, cars, skin);
        }

        #endregion

        #region IGarage implementation

        public ISkin Skin
        {
            get { return _skin; }
        }

        public ICars Cars
        {
            get { return _cars; }
        }

        /// <summary>
        /// Sums Lifes over every car's class, so two cars with 2 and 3 lifes give 5; an empty
        /// garage gives 0.
        /// </summary>
        public int GetCarsLifes()
        {
            int totalBonus = 0;

            foreach (var car in Cars)
            {
                totalBonus += car.Class.Lifes;
            }

            return totalBonus; 
        }

        public int GetCarsFuelBonus()
        {
            int totalBonus = 0;

            foreach (var car in Cars)
            {
                totalBonus += car.Class.Fuel;
            }

            return totalBonus;
        }

        public int GetCarsMaxFuelBonus()
        {
            int totalBonus = 0;

            foreach (var car in Cars)
            {
                totalBonus += car.Class.MaxFuel;
            }

            return totalBonus;
        }

        public bool isCarClassInGarage(ClassId carClass)
        {
            foreach (var car in Cars)
            {
                if (car.Class.ClassId == carClass)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Starts from Class1 and keeps the largest ClassId by enum order, so an empty garage, or
        /// one with only lower values, returns Class1.
        /// </summary>
        public ClassId GetCarsMaxClassId()
        {
            ClassId maxClassId = ClassId.Class1;

            foreach (var car in Cars)
            {
                if (car.Class.ClassId > maxClassId)
                    maxClassId = car.Class.ClassId;
            }
            return maxClassId; 
        }

        public CarClass GetCarClass(CarId carId)
        {
            return _settings.GetCarClass(carId); 
        }

        public ICar GetCar(CarId carId)
        {
            return _cars.GetCar(carId);
        }

        public ICar CurrentCar
        {
            get
            {
                return _current;
            }
            set
            {
                // Null, or the same car instance that is already current, is ignored; a failed
                // validation also leaves every field unchanged and raises no event.
                if (!SetCurrentCar(value))
                {
                    return;
                }

                _current = value;
                // The visible id is moved to the new car here without raising
                // CurrentVisibleCarIdChangedEvent.
                _currentVisibleCarId = value.CarId;

                // Copying the delegate to a local first means a subscriber that detaches after the
                // null check cannot cause a null call.
                var handler = CurrentCarChangedEvent;

                if (handler != null)
                {
                    handler(_current);
                }
            }
        }

        public CarId CurrentVisibleCarId
        {
            get
            {
                return _currentVisibleCarId;
            }
            set
            {
                // Setting the same id again raises no event.
                if (value == _currentVisibleCarId)
                {
                    return;
                }

                _currentVisibleCarId = value;

                var handler = CurrentVisibleCarIdChangedEvent;

                if (handler != null)
                {
                    handler(value);
                }
            }
        }

        #endregion

        bool SetCurrentCar(ICar car)
        {
            if (car == null || ReferenceEquals(_current, car))
            {
                return false;
            }
            // Selecting a car goes through the same validator as purchases, checked against the
            // current game data.
            var tuneChoice = new CarSelect(car.CarId);
            var validationResult = TuneValidator.Validate(tuneChoice, _datas);

            if (validationResult == PurchaseResult.Success)
            {
                // The id is written into the game data before saving, so the saved data and the
                // queued server task both carry the new selection.
                _datas.CarParams.CurrentCar = car.CarId;
                GameDatasFactory.Prefs.SaveGameDatas(_datas, false);
                ServerActions.ServerActions.AddSerializationTask(
                    _datas,
                    ValidationCategory.AdvertisingFuel,
                    ThreadingMain.GenericTask.AdditionalKey.Default,
                    false);
                return true;
            }

            return false;
        }
    }
}
