/*
 * Exposes the skin part of the shared game data through ISkin. The current skin and the change
 * event pass straight through to GameDatas, so every Skin built over the same data sees the same
 * state. Create builds the price list from the same data and settings first, then constructs the
 * Skin. A purchase is checked by PurchaseValidator, and only a successful one queues a server
 * serialization task.
 */
using System;
using System.Linq;
using DataModel.DataSpace;
using DataModel.Purchases;
using ServerActions;
using ThreadingMain;

namespace DataModel.Implementation
{
    sealed class Skin : ISkin
    {
        readonly GameDatas _datas;
        readonly GameSettings _settings;
        readonly ISkinsPriceList _priceList;

        private Skin(GameDatas datas, GameSettings settings, ISkinsPriceList priceList)
        {
            _datas = datas;
            _settings = settings;
            _priceList = priceList;
        }

        /// <summary>
        /// Subscriptions are handed on to GameDatas.SkinChangedEvent, so no handler list is kept
        /// here and removing a handler works only on the data it was added to.
        /// </summary>
        event Action<SkinId> ISkin.SkinChangedEvent
            {
                add { _datas.SkinChangedEvent += value; }
                remove { _datas.SkinChangedEvent -= value; }
            }

        internal static Skin Create(GameDatas datas, GameSettings settings)
        {
            var skinsPrices = SkinsPriceList.Create(datas, settings);
            return new Skin(datas, settings, skinsPrices);
        }
        #region ISkin interface implementation

        /// <summary>
        /// Reads and writes go straight to GameDatas.CurrentSkin, with no check here against
        /// PurchasedSkins.
        /// </summary>
        public SkinId Current { get { return _datas.CurrentSkin; } set { _datas.CurrentSkin = value; } }

        public ISkinsPriceList PriceList { get {return _priceList; } }

        /// <summary>
        /// With purchased false, the result is every value Enum.GetValues returns for SkinId that
        /// is not in PurchasedSkins, in the order GetValues gives.
        /// </summary>
        public SkinId[] GetSkins(bool purchased)
        {
            return purchased 
                ? _datas.PurchasedSkins.ToArray()
                : Enum.GetValues(typeof(SkinId)).Cast<SkinId>().Where(skinId=>!_datas.PurchasedSkins.Contains(skinId)).ToArray();
        }

        public PurchaseResult PurchaseSkin(SkinId skinId)
        {
            // The crc object is created before validation runs. Its AfterOperationCrc is set only
            // on success, after the serialization task is queued.
            var crc = new ValidationCrc(_datas);
            var purchase = new SkinPurchase(skinId);
            var result = PurchaseValidator.Validate(purchase, _datas, _settings);
            if (result == PurchaseResult.Success)
            {
                ServerActions.ServerActions.AddSerializationTask(_datas, ValidationCategory.AdvertisingFuel, GenericTask.AdditionalKey.Default, false);
                crc.AfterOperationCrc = _datas.GetCrc();
            }
            
            // On any result other than Success nothing is queued, and the validator's result is
            // returned unchanged.
            return result;
        }

        #endregion
    }
}
