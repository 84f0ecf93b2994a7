using System.Collections;
using DataModel.DataSpace;
using DataModel.Purchases;
using UnityEngine;

namespace DataModel.Implementation
{
    /// <summary>
    /// The player's data model (IDataModel): the account, garage, shop and the managers over one
    /// profile.
    /// </summary>
    internal sealed class GameModel : IDataModel
    {
        private readonly GameSettings _settings;

        private GameDatas _datas;
        private Account _account;
        private Garage _garage;
        private CarShop _carShop;
        private RaceManager _raceManager;
        private MissionManager _missionManager;
        private MissionSet _missionSet;
        private FuelCan _fuelCan;
        private GoldPacks _goldPacks;
        private PersonalisationManager _personalisationManager;
        private OfferManager _offerManager;

        /// <summary>
        /// The owner's coroutine gives fuel back for as long as the owner runs.
        /// </summary>
        internal GameModel(MonoBehaviour owner, GameDatas datas, GameSettings settings)
        {
            _settings = settings;
            Init(datas);
            owner.StartCoroutine(RespawnFuel());
        }

        private void Init(GameDatas datas)
        {
            _datas = datas;
            _account = new Account(datas, _settings);
            var cars = new CarsCollection(datas, _settings);
            _garage = global::DataModel.Implementation.Garage.Create(datas, _settings, cars);
            _missionManager = new MissionManager(datas, _settings);
            _missionSet = new MissionSet(_missionManager);
            _carShop = global::DataModel.Implementation.CarShop.Create(datas, _settings, cars, _missionManager);
            _raceManager = new RaceManager(datas, _settings, _garage);
            _fuelCan = new FuelCan(datas, _settings);
            _goldPacks = new GoldPacks(_settings);
            _personalisationManager = new PersonalisationManager();
            _offerManager = new OfferManager(datas, _settings, cars);
        }

        /// <summary>
        /// Checks each second, the first once the owner holds this model. A model the owner has
        /// replaced (a login builds the model again) stops, so its old datas are never saved.
        /// </summary>
        private IEnumerator RespawnFuel()
        {
            while (true)
            {
                yield return new WaitForSeconds(1f);
                if (DataOwnerSample.DataModel != this)
                    yield break;
                _fuelCan.RespawnByTimer();
            }
        }

        public IAccount Account
        {
            get { return _account; }
        }

        public IGarage Garage
        {
            get { return _garage; }
        }

        public ICarShop CarShop
        {
            get { return _carShop; }
        }

        public IRaceManager RaceManager
        {
            get { return _raceManager; }
        }

        public IMissionManager MissionManager
        {
            get { return _missionManager; }
        }

        public IMissionSet MissionSet
        {
            get { return _missionSet; }
        }

        public IFuelCan FuelCan
        {
            get { return _fuelCan; }
        }

        public IGoldPacks GoldPacks
        {
            get { return _goldPacks; }
        }

        public IPersonalisationManager PersonalisationManager
        {
            get { return _personalisationManager; }
        }

        public IOfferManager OfferManager
        {
            get { return _offerManager; }
        }

        public GameDatas gamedatas
        {
            get { return _datas; }
        }

        public string UniqueId
        {
            get { return _datas.UniqueId; }
        }

        public bool isTutorialCompleted
        {
            get { return _datas.isTutorialCompleted; }
            set { _datas.isTutorialCompleted = value; }
        }

        public bool isFacebookAwardCompleted
        {
            get { return _datas.isFacebookAwardCompleted; }
            set { _datas.isFacebookAwardCompleted = value; }
        }

        public int GoldForLevelUp(int level)
        {
            return _missionManager.GoldForLevelUp(level);
        }

        public int FacebookLoginPrize
        {
            get { return _settings.CommonSettings.FacebookLoginPrize; }
        }

        public void AddAdvertisingFuel()
        {
            PurchaseValidator.Validate(new AdvertisingFuel { DateTime = System.DateTime.UtcNow }, _datas, _settings);
        }

        /// <summary>
        /// Wipes the progress: the profile starts again from the template, under the same id and
        /// registration date, and is saved and sent. Its listeners go on with the new values.
        /// </summary>
        public void Reset()
        {
            var datas = GameDatasFactory.Assets.LoadGameDatas("Datas/");
            datas.UniqueId = _datas.UniqueId;
            datas.RegistrationDateTime = _datas.RegistrationDateTime;
            GameDatasFactory.Prefs.SaveGameDatas(datas, true);
            var old = _datas;
            _missionManager.Release();
            Init(datas);
            datas.TakeListeners(old);
        }
    }
}
