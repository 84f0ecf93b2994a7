using System;
using CodeStage.AntiCheat.ObscuredTypes;
using DataModel.DataSpace;
using DataModel.Purchases;

namespace DataModel.Implementation
{
    /// <summary>
    /// The fuel tank over GameDatas: refills, upgrades and the unit that comes back each respawn
    /// period.
    /// </summary>
    internal sealed class FuelCan : IFuelCan
    {
        private readonly GameDatas _datas;

        private readonly GameSettings _settings;

        internal FuelCan(GameDatas datas, GameSettings settings)
        {
            _datas = datas;
            _settings = settings;
        }

        public event Action<ObscuredInt> FuelChangedEvent
        {
            add { _datas.FuelChangedEvent += value; }
            remove { _datas.FuelChangedEvent -= value; }
        }

        public event Action<ObscuredInt> TankageChangedEvent
        {
            add { _datas.TankageChangedEvent += value; }
            remove { _datas.TankageChangedEvent -= value; }
        }

        public ObscuredInt Fuel
        {
            get { return _datas.Fuel; }
        }

        public ObscuredInt Tankage
        {
            get { return _datas.Tankage; }
        }

        public ObscuredInt TankageUpgrade
        {
            get { return _settings.FuelSettings.TankageUpgrade; }
        }

        public ObscuredInt RefillCost
        {
            get { return _settings.FuelSettings.RefillCost; }
        }

        /// <summary>
        /// The period runs from FuelRespawn, the time of the last fuel change; a full tank gives 0.
        /// </summary>
        public TimeSpan Respawn
        {
            get
            {
                if (_datas.Fuel >= _datas.Tankage)
                    return TimeSpan.Zero;
                var left = _datas.FuelRespawn + _settings.FuelSettings.GetRespawnTimeSpan() - DateTime.UtcNow;
                return left > TimeSpan.Zero ? left : TimeSpan.Zero;
            }
        }

        public TimeSpan RespawnAll
        {
            get
            {
                if (_datas.Fuel >= _datas.Tankage)
                    return TimeSpan.Zero;
                return Respawn + new TimeSpan(_settings.FuelSettings.GetRespawnTimeSpan().Ticks * (_datas.Tankage - _datas.Fuel - 1));
            }
        }

        public PurchaseResult Refill()
        {
            return PurchaseValidator.Validate(new RefillPurchase(DateTime.UtcNow), _datas, _settings);
        }

        public void RefillFree()
        {
            _datas.FuelSet(_datas.Tankage, DateTime.UtcNow);
        }

        public PurchaseResult Upgrade()
        {
            return PurchaseValidator.Validate(new TankagePurchase(Tankage + TankageUpgrade, DateTime.UtcNow), _datas, _settings);
        }

        public int GetUpgradeCost()
        {
            return _datas.GetTankageUpgradeCost(_settings);
        }

        /// <summary>
        /// Gives back every whole period passed since FuelRespawn, up to a full tank, so time spent
        /// while the game was closed counts too. The new FuelRespawn is the end of the last whole
        /// period, so the part of a period already run is kept.
        /// </summary>
        internal void RespawnByTimer()
        {
            int missing = _datas.Tankage - _datas.Fuel;
            if (missing <= 0)
                return;

            var period = _settings.FuelSettings.GetRespawnTimeSpan();
            int fuel = Math.Min((int)((DateTime.UtcNow - _datas.FuelRespawn).Ticks / period.Ticks), missing);
            if (fuel <= 0)
                return;

            PurchaseValidator.Validate(new RefillByTimerPurchase(fuel, _datas.FuelRespawn + new TimeSpan(period.Ticks * fuel)), _datas, _settings);
        }
    }
}
