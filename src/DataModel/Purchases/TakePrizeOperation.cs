/*
 * Names a prize by integer id together with a reason and the time of the request. It is stored as
 * ticks, then the id, then the reason as a byte. PurchaseValidator reads only DateTime from it.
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
    public class TakePrizeOperation : BaseInit<TakePrizeOperation>
    {
        public DateTime DateTime;
        public Int32 PrizeId;
        public PrizeReason Reason;

        public override void SaveBinary(BinaryWriter writer)
        {
            writer.Write(DateTime.Ticks);
            writer.Write(PrizeId);
            writer.Write((Byte) Reason);
        }

        public static TakePrizeOperation Load(BinaryReader reader)
        {
            // Reads in the same order SaveBinary writes: ticks, Int32 id, reason byte.
            return new TakePrizeOperation()
            {
                DateTime = new DateTime(reader.ReadInt64()),
                PrizeId = reader.ReadInt32(),
                Reason = (PrizeReason)reader.ReadByte()
            };
        }
    }
}
