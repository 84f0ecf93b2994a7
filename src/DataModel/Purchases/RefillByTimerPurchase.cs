/*
 * A request for a number of fuel units, earned by waiting, made at a given time. It is stored as a
 * 32-bit fuel count followed by the time's ticks.
 */
using System;
using System.IO;
using DataModel.DataSpace;
using MongoDB.Bson.Serialization.Attributes;
using ServerInit;

namespace DataModel.Purchases
{
    public class RefillByTimerPurchase : BaseInit<RefillByTimerPurchase>
    {
        public int Fuel;
        [BsonDateTimeOptions(Kind = DateTimeKind.Unspecified)]
        public DateTime DateTime;

        public RefillByTimerPurchase(int fuel, DateTime dateTime)
        {
            Fuel = fuel;
            DateTime = dateTime;
        }

        public override void SaveBinary(BinaryWriter writer)
        {
            writer.Write(Fuel);
            // Only Ticks are stored, so the DateTime's Kind is lost. Load rebuilds the time as
            // Unspecified, which matches the Bson option on the field.
            writer.Write(DateTime.Ticks);
        }

        public static RefillByTimerPurchase Load(BinaryReader reader)
        {
            return new RefillByTimerPurchase(reader.ReadInt32(), new DateTime(reader.ReadInt64()));
        }
    }
}
