using System;
using DataModel.DataSpace;

namespace DataModel.Implementation
{
    /// <summary>
    /// The player's data model (IDataModel): the account, garage, shop and the managers over one
    /// profile.
    /// </summary>
    internal sealed class GameModel : IDataModel
    {
        public IAccount Account
        {
            get { throw new NotImplementedException(); }
        }

        public IGarage Garage
        {
            get { throw new NotImplementedException(); }
        }

        public ICarShop CarShop
        {
            get { throw new NotImplementedException(); }
        }

        public IRaceManager RaceManager
        {
            get { throw new NotImplementedException(); }
        }

        public IMissionManager MissionManager
        {
            get { throw new NotImplementedException(); }
        }

        public IMissionSet MissionSet
        {
            get { throw new NotImplementedException(); }
        }

        public IFuelCan FuelCan
        {
            get { throw new NotImplementedException(); }
        }

        public IGoldPacks GoldPacks
        {
            get { throw new NotImplementedException(); }
        }

        public IPersonalisationManager PersonalisationManager
        {
            get { throw new NotImplementedException(); }
        }

        public IOfferManager OfferManager
        {
            get { throw new NotImplementedException(); }
        }

        public GameDatas gamedatas
        {
            get { throw new NotImplementedException(); }
        }

        public string UniqueId
        {
            get { throw new NotImplementedException(); }
        }

        public bool isTutorialCompleted
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public bool isFacebookAwardCompleted
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public int GoldForLevelUp(int level)
        {
            throw new NotImplementedException();
        }

        public int FacebookLoginPrize
        {
            get { throw new NotImplementedException(); }
        }

        public void AddAdvertisingFuel()
        {
            throw new NotImplementedException();
        }

        public void Reset()
        {
            throw new NotImplementedException();
        }
    }
}
