/*
 * A paid refill request that holds only the request time, stored as a 64-bit tick count.
 * PurchaseValidator charges a fixed gold cost for it.
 */
using System;
using System.IO;
using DataModel.DataSpace;
using MongoDB.Bson.Serialization.Attributes;
using ServerInit;

namespace DataModel.Purchases
{
    public class RefillPurchase : BaseInit<RefillPurchase>
    {
        [BsonDateTimeOptions(Kind = DateTimeKind.Unspecified)]
        public DateTime DateTime;

        public RefillPurchase(DateTime dateTime)
        {
            DateTime = dateTime;
        }

        public override void SaveBinary(BinaryWriter writer)
        {
            writer.Write(DateTime.Ticks);
        }

        public static RefillPurchase Load(BinaryReader reader)
        {
            // new DateTime(ticks) gives Kind Unspecified, matching the BsonDateTimeOptions setting
            // on DateTime.
            return new RefillPurchase(new DateTime(reader.ReadInt64()));
        }
    }
}
