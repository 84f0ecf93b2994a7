using System;
using CodeStage.AntiCheat.ObscuredTypes;
using DataModel.DataSpace;

namespace DataModel
{
    /// <summary>
    /// The fuel tank: fuel, tankage, refills and the unit that comes back each respawn period.
    /// </summary>
    public interface IFuelCan
    {
        ObscuredInt Fuel { get; }

        ObscuredInt Tankage { get; }

        ObscuredInt TankageUpgrade { get; }

        ObscuredInt RefillCost { get; }

        /// <summary>
        /// Time until the next unit of fuel comes back.
        /// </summary>
        TimeSpan Respawn { get; }

        /// <summary>
        /// Time until the tank is full.
        /// </summary>
        TimeSpan RespawnAll { get; }

        event Action<ObscuredInt> FuelChangedEvent;

        event Action<ObscuredInt> TankageChangedEvent;

        PurchaseResult Refill();

        void RefillFree();

        PurchaseResult Upgrade();

        int GetUpgradeCost();
    }
}
