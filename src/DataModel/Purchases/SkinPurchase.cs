/*
 * A request to buy one skin, stored as a single byte. It has no currency field, because
 * PurchaseValidator always charges skins in Gold.
 */
using System;
using System.IO;
using DataModel.DataSpace;
using MongoDB.Bson.Serialization.Attributes;
using MongoDB.Driver;
using ServerInit;
using ThreadingMain;

namespace DataModel.Purchases
{
    public class SkinPurchase : BaseInit<SkinPurchase>
    {
        public SkinId SkinId;

        public SkinPurchase(SkinId skinId)
        {
            SkinId = skinId;
        }
        
        public override void SaveBinary(BinaryWriter writer)
        {
            writer.Write((Byte) SkinId);
        }

        public static SkinPurchase Load(BinaryReader reader)
        {
            // Reads back the single byte. A SkinId above 255 would have been truncated when saved.
            return new SkinPurchase((SkinId) reader.ReadByte());
        }
    }
}
