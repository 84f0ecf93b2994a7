/*
 * Bundles a client timestamp, a lag span and an opaque byte buffer. The two times are written as
 * 64-bit tick counts, followed by a length-prefixed buffer.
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
    public class MultiPurchase : BaseInit<MultiPurchase>
    {
        public DateTime ClientDateTime;
        public TimeSpan Lag;
        public byte[] Buffer;

        public override void SaveBinary(BinaryWriter writer)
        {
            writer.Write(ClientDateTime.Ticks);
            writer.Write(Lag.Ticks);
            // The length is always written, as 0 when Buffer is null, so Load can always read an
            // Int32 next.
            writer.Write(Buffer != null ? Buffer.Length : 0);
            if (Buffer != null && Buffer.Length > 0)
            {
                writer.Write(Buffer);
            }
        }

        public static MultiPurchase Load(BinaryReader reader)
        {
            var clientDateTime = new DateTime(reader.ReadInt64());
            var lag = new TimeSpan(reader.ReadInt64());
            var length = reader.ReadInt32();
            byte[] budder = null;
            // Data of zero length comes back as null, not an empty array. A saved empty Buffer and
            // a saved null Buffer therefore load the same way.
            if (length > 0)
            {
                budder = reader.ReadBytes(length);
            }

            return new MultiPurchase { ClientDateTime = clientDateTime, Lag = lag, Buffer = budder };
        }
    }
}
