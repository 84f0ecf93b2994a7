using System;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using DataModel.DataSpace;
using DataModel.Validations;
using UnityEngine;

namespace DataModel.Implementation
{
    /// <summary>
    /// One race: cash, rating points and pursuit from the race settings, and the counters of its
    /// RaceResult.
    /// </summary>
    internal sealed class Race : IRace
    {
        /// <summary>
        /// Seconds of race time (SetAllTime) the car is shielded after a bought continuation.
        /// </summary>
        private const float ShieldTime = 3f;

        private readonly RaceManager _owner;

        private readonly GameDatas _datas;

        private readonly GameSettings _settings;

        private readonly IGarage _garage;

        private readonly ICar _car;

        private readonly MapId _mapId;

        private readonly RaceResult _result = new RaceResult();

        private RaceStatus _status = RaceStatus.InProgress;

        private ObscuredInt _cash;

        private int _pursuitPoints;

        private int _pursuitLevel;

        private int _fatalAccidents;

        private int _continuations;

        private float _shieldEnd;

        internal Race(RaceManager owner, GameDatas datas, GameSettings settings, IGarage garage, MapId mapId, ICar car)
        {
            _owner = owner;
            _datas = datas;
            _settings = settings;
            _garage = garage;
            _mapId = mapId;
            _car = car;
        }

        public event Action<ObscuredInt, int> CashChangedEvent;

        public event Action<int, int> RatingPointsChangedEvent;

        public event Action<int, int, bool> RatingPointsAbsoluteChangedEvent;

        public event Action<int> PursuitLevelChangedEvent;

        public event Action<int> PursuitPointsChangedEvent;

        public MapId MapId
        {
            get { return _mapId; }
        }

        public RaceStatus Status
        {
            get { return _status; }
        }

        public bool Paused { get; set; }

        public ObscuredInt Cash
        {
            get { return _cash; }
        }

        public int RaitingPoints
        {
            get { return _result.TotalRaitingPoints; }
        }

        /// <summary>
        /// Setting a level moves the pursuit points to that level's threshold.
        /// </summary>
        public int PursuitLevel
        {
            get { return _pursuitLevel; }
            set { SetPursuitPoints(GetPursuitPoint(value)); }
        }

        public int PursuitPoints
        {
            get { return _pursuitPoints; }
        }

        /// <summary>
        /// The distance driven so far (an absolute value); its points are distance × DistanceBalanceFactor.
        /// </summary>
        public float Distance
        {
            get { return _result.Distance; }
            set
            {
                _result.Distance = value;
                _result.DistancePoints = (int)(value * _settings.RaceSettings.DistanceBalanceFactor);
                UpdateRatingPoints(true);
            }
        }

        public bool ShieldActivity
        {
            get { return ShieldActivityTime > 0f; }
        }

        /// <summary>
        /// Seconds of shield left.
        /// </summary>
        public float ShieldActivityTime
        {
            get { return Mathf.Max(0f, _shieldEnd - _result.AllTime); }
        }

        public int GetPursuitPoint(int level)
        {
            return _settings.PursuitLevel2Points(level);
        }

        /// <summary>
        /// Pays BaseReward × traffic factor × combo factor × the car's factor × the map's factor,
        /// and raises the pursuit by RaceSettings.PursuitPoints.
        /// </summary>
        public void RegisterAccident(Opponent opponent, int combo)
        {
            var raceSettings = _settings.RaceSettings;
            int cash = GetReward(raceSettings.GetTrafficFactor(opponent) * raceSettings.GetComboFactor(combo));

            var accidents = _result.Accidents;
            accidents.Count++;
            accidents.Cash += cash;
            switch (opponent)
            {
                case Opponent.Police:
                    accidents.Polices++;
                    accidents.CashByPolices += cash;
                    break;
                case Opponent.Taxi:
                    accidents.Taxis++;
                    accidents.CashByTaxis += cash;
                    break;
                case Opponent.Truck:
                    accidents.Trucks++;
                    accidents.CashByTrucks += cash;
                    break;
                case Opponent.Friend:
                    accidents.Friends++;
                    accidents.CashByFriends += cash;
                    break;
                default:
                    accidents.Default++;
                    accidents.CashByDefault += cash;
                    break;
            }
            if (combo == 2)
                accidents.Combo2X++;
            else if (combo == 3)
                accidents.Combo3X++;
            else if (combo >= 4)
                accidents.Combo4X++;

            AddCash(cash);
            SetPursuitPoints(_pursuitPoints + raceSettings.PursuitPoints);
        }

        /// <summary>
        /// Each fatal accident takes a life: the car's own one, then the bonus lives of the garage's
        /// cars (Garage.GetCarsLifes); with none left the race is over (null). The first bought
        /// continuation costs the map's price 1, any later one price 2; a crash into the police
        /// takes the special prices. A map without params (NoMap) gives none: the race is over.
        /// </summary>
        public IRaceContinuation RegisterAccidentFatal(Opponent opponent, int combo = 0)
        {
            _fatalAccidents++;
            if (_fatalAccidents > 1 + _garage.GetCarsLifes())
            {
                return null;
            }

            var mapParams = _settings.MapParams.FirstOrDefault(item => item.MapId == _mapId);
            if (mapParams == null)
                return null;
            bool special = opponent == Opponent.Police;
            Price price;
            if (_continuations == 0)
                price = special ? mapParams.SpecialContinuationPrice1 : mapParams.ContinuationPrice1;
            else
                price = special ? mapParams.SpecialContinuationPrice2 : mapParams.ContinuationPrice2;

            return new RaceContinuation(this, special, price);
        }

        /// <summary>
        /// A continuation was bought: the car is shielded for ShieldTime seconds.
        /// </summary>
        internal void Continue()
        {
            _continuations++;
            _shieldEnd = _result.AllTime + ShieldTime;
        }

        internal PurchaseResult Validate(RaceAccidentPurchase purchase)
        {
            return RaceValidator.Validate(purchase, _datas, _settings);
        }

        /// <summary>
        /// A broken mirror pays the reward × MirrorsFactor.
        /// </summary>
        public void RegisterMirrors()
        {
            _result.MirrorsBroken++;
            AddCash(GetReward(_settings.RaceSettings.MirrorsFactor));
        }

        /// <summary>
        /// A near miss pays the reward × NearmissFactor.
        /// </summary>
        public void RegisterNiarmiss()
        {
            _result.Nearmisses++;
            AddCash(GetReward(_settings.RaceSettings.NearmissFactor));
        }

        /// <summary>
        /// Nitro time gives time × NitroFactor rating points.
        /// </summary>
        public void RegisterNitroActivation(float time)
        {
            _result.NitroTime += time;
            _result.NitroPoints += (int)(time * _settings.RaceSettings.NitroFactor);
            UpdateRatingPoints(false);
        }

        public void RegisterDoubleBump()
        {
            _result.DoubleBump++;
        }

        public void RegisterRailsTime(int time)
        {
            _result.RailsTime += time;
        }

        public void RegisterSideTime(int time)
        {
            _result.SideTime += time;
        }

        public void RegisterReverseTime(float time)
        {
            _result.ReverseTime += time;
        }

        public void RegisterSpringboard(float time)
        {
            _result.Springboards++;
        }

        public void SetAllTime(float time)
        {
            _result.AllTime = time;
        }

        /// <summary>
        /// Finishes the race: the result goes through StandartRaceFinishResult (cash to the account,
        /// race counter, best points) and the manager lets the race go. Returns false, with no
        /// result, when the race was already over; completed tells whether the result was taken.
        /// </summary>
        public bool Stop(out bool completed, out RaceResult result)
        {
            completed = false;
            result = null;
            if (_status != RaceStatus.InProgress)
            {
                return false;
            }

            _status = RaceStatus.Finished;
            result = _result;
            var finish = new StandartRaceFinishResult(_mapId, _car.CarId, _result, DateTime.UtcNow);
            completed = RaceValidator.Validate(finish, _datas, _settings) == PurchaseResult.Success;
            _owner.Release(this);
            return true;
        }

        public void Stop()
        {
            bool completed;
            RaceResult result;
            Stop(out completed, out result);
        }

        /// <summary>
        /// The race is dropped unfinished (RaceManager.StopRace): no result.
        /// </summary>
        internal void Dispose()
        {
            _status = RaceStatus.Disposed;
        }

        /// <summary>
        /// BaseReward × factor × the car's factor × the map's factor.
        /// </summary>
        private int GetReward(float factor)
        {
            return Mathf.RoundToInt(_settings.RaceSettings.BaseReward * factor * _car.GetAf() * _owner.GetFactor(_mapId));
        }

        private void AddCash(int cash)
        {
            _cash += cash;
            _result.TotalCash = _cash;
            if (CashChangedEvent != null) CashChangedEvent(_cash, cash);
        }

        /// <summary>
        /// Rating points are the distance points plus the nitro points. absolute: the change came
        /// from an absolute value (the distance).
        /// </summary>
        private void UpdateRatingPoints(bool absolute)
        {
            int points = _result.DistancePoints + _result.NitroPoints;
            int diff = points - _result.TotalRaitingPoints;
            if (diff == 0)
            {
                return;
            }
            _result.TotalRaitingPoints = points;
            if (RatingPointsChangedEvent != null) RatingPointsChangedEvent(points, diff);
            if (absolute && RatingPointsAbsoluteChangedEvent != null) RatingPointsAbsoluteChangedEvent(points, diff, true);
        }

        private void SetPursuitPoints(int points)
        {
            _pursuitPoints = points;
            if (PursuitPointsChangedEvent != null) PursuitPointsChangedEvent(points);

            int level = _settings.PursuitPoints2Level(points);
            if (level != _pursuitLevel)
            {
                _pursuitLevel = level;
                if (PursuitLevelChangedEvent != null) PursuitLevelChangedEvent(level);
            }
        }
    }
}
