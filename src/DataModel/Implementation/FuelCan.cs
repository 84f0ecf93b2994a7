using System;
using CodeStage.AntiCheat.ObscuredTypes;
using DataModel.DataSpace;

namespace DataModel.Implementation
{
    /// <summary>
    /// The fuel tank over GameDatas: refills, upgrades and the unit that comes back each respawn
    /// period.
    /// </summary>
    internal sealed class FuelCan : IFuelCan
    {
        public event Action<ObscuredInt> FuelChangedEvent;

        public event Action<ObscuredInt> TankageChangedEvent;

        public ObscuredInt Fuel
        {
            get { throw new NotImplementedException(); }
        }

        public ObscuredInt Tankage
        {
            get { throw new NotImplementedException(); }
        }

        public ObscuredInt TankageUpgrade
        {
            get { throw new NotImplementedException(); }
        }

        public ObscuredInt RefillCost
        {
            get { throw new NotImplementedException(); }
        }

        public TimeSpan Respawn
        {
            get { throw new NotImplementedException(); }
        }

        public TimeSpan RespawnAll
        {
            get { throw new NotImplementedException(); }
        }

        public PurchaseResult Refill()
        {
            throw new NotImplementedException();
        }

        public void RefillFree()
        {
            throw new NotImplementedException();
        }

        public PurchaseResult Upgrade()
        {
            throw new NotImplementedException();
        }

        public int GetUpgradeCost()
        {
            throw new NotImplementedException();
        }
    }
}
