using System;
using System.Linq;
using DataModel.DataSpace;
using DataModel.Validations;
using ThreadingMain;

namespace DataModel.Implementation
{
    /// <summary>
    /// Starts and stops races, keeps the last and best results and the race leaderboards.
    /// </summary>
    internal sealed class RaceManager : IRaceManager
    {
        private readonly GameDatas _datas;

        private readonly GameSettings _settings;

        private readonly IGarage _garage;

        private readonly StandartRaceLeaderBoard _standartRaceLeaderBoard;

        private readonly GlobalLeaderBoard _globalLeaderBoard;

        private Race _currentRace;

        internal RaceManager(GameDatas datas, GameSettings settings, IGarage garage)
        {
            _datas = datas;
            _settings = settings;
            _garage = garage;
            _standartRaceLeaderBoard = new StandartRaceLeaderBoard(datas, settings);
            _globalLeaderBoard = new GlobalLeaderBoard(datas);
        }

        public event Action<IRace> RaceStartEvent;

        public IRace CurrentRace
        {
            get { return _currentRace; }
        }

        /// <summary>
        /// Set by StandartRaceFinishResult when a race finishes.
        /// </summary>
        public RaceResult LastResults { get; set; }

        /// <summary>
        /// The best rating points of a race (GameDatas.Points).
        /// </summary>
        public int BestResult
        {
            get { return _datas.Points; }
        }

        public int RaceCounter
        {
            get { return _datas.RacesCounter; }
        }

        public IStandartRaceLeaderBoard StandartRaceLeaderBoard
        {
            get { return _standartRaceLeaderBoard; }
        }

        public IGlobalLeaderBoard GlobalLeaderBoard
        {
            get { return _globalLeaderBoard; }
        }

        /// <summary>
        /// Takes the race's fuel (StandartRaceStartValidation) and starts the race; a race still
        /// current is dropped first. race is null when the start is refused.
        /// </summary>
        public PurchaseResult StartRace(MapId mapId, RaceMode mode, ICar car, out IRace race)
        {
            race = null;
            var result = RaceValidator.Validate(new StandartRaceStartValidation(DateTime.UtcNow), mapId, _datas, _settings);
            if (result != PurchaseResult.Success)
            {
                return result;
            }

            StopRace();
            _currentRace = new Race(this, _datas, _settings, _garage, mapId, car);
            race = _currentRace;
            if (RaceStartEvent != null) RaceStartEvent(race);
            return result;
        }

        /// <summary>
        /// Lets the current race go; one not finished is dropped without a result.
        /// </summary>
        public void StopRace()
        {
            if (_currentRace == null)
            {
                return;
            }
            _currentRace.Dispose();
            Release(_currentRace);
        }

        /// <summary>
        /// The map's cash factor (MapParams.Factor), 1 for a map without params.
        /// </summary>
        public float GetFactor(MapId mapId)
        {
            var mapParams = _settings.MapParams.FirstOrDefault(item => item.MapId == mapId);
            return mapParams != null ? mapParams.Factor : 1f;
        }

        /// <summary>
        /// The race is over: it is no longer current, and the datas it changed go to the server.
        /// </summary>
        internal void Release(Race race)
        {
            if (_currentRace != race)
            {
                return;
            }
            _currentRace = null;
            ServerActions.ServerActions.AddSerializationTask(_datas, ValidationCategory.AdvertisingFuel, GenericTask.AdditionalKey.Default, false);
        }
    }
}
