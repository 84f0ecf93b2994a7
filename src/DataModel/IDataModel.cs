using DataModel.DataSpace;

namespace DataModel
{
    /// <summary>
    /// The player's data model: the account, garage, shop, races, missions, fuel and the rest.
    /// </summary>
    public interface IDataModel
    {
        IAccount Account { get; }

        IGarage Garage { get; }

        ICarShop CarShop { get; }

        IRaceManager RaceManager { get; }

        IMissionManager MissionManager { get; }

        IMissionSet MissionSet { get; }

        IFuelCan FuelCan { get; }

        IGoldPacks GoldPacks { get; }

        IPersonalisationManager PersonalisationManager { get; }

        IOfferManager OfferManager { get; }

        GameDatas gamedatas { get; }

        string UniqueId { get; }

        bool isTutorialCompleted { get; set; }

        bool isFacebookAwardCompleted { get; set; }

        /// <summary>
        /// Gold given when the player claims the next level.
        /// </summary>
        int GoldForLevelUp(int level);

        int FacebookLoginPrize { get; }

        void AddAdvertisingFuel();

        void Reset();
    }
}
