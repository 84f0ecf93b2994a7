/*
 * A request to enlarge the fuel tank to a stated capacity at a given time, stored as an Int32
 * followed by ticks. PurchaseValidator accepts it only when Tankage equals the current capacity
 * plus one upgrade step.
 */
using System;
using System.IO;
using DataModel.DataSpace;
using MongoDB.Bson.Serialization.Attributes;
using ServerInit;

namespace DataModel.Purchases
{
    public class TankagePurchase : BaseInit<TankagePurchase>
    {
        public int Tankage;
        [BsonDateTimeOptions(Kind = DateTimeKind.Unspecified)]
        public DateTime DateTime;

        public TankagePurchase(int tankage, DateTime dateTime)
        {
            Tankage = tankage;
            DateTime = dateTime;
        }

        public override void SaveBinary(BinaryWriter writer)
        {
            writer.Write(Tankage);
            writer.Write(DateTime.Ticks);
        }

        public static TankagePurchase Load(BinaryReader reader)
        {
            // Reads the capacity first, then the ticks. The rebuilt DateTime has Kind Unspecified.
            return new TankagePurchase(reader.ReadInt32(), new DateTime(reader.ReadInt64()));
        }
    }
}
