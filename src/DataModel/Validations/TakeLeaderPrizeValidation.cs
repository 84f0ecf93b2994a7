/*
 * Carries a leader prize claim: when it was made, the map, the cash prize and a week timestamp,
 * written to binary as ticks, one byte, an int and ticks in that order.
 */
using System;
using System.IO;
using DataModel.DataSpace;
using MongoDB.Bson.Serialization.Attributes;
using ServerInit;

namespace DataModel.Validations
{
    public class TakeLeaderPrizeValidation : BaseInit<TakeLeaderPrizeValidation>
    {
        [BsonDateTimeOptions(Kind = DateTimeKind.Unspecified)]
        public DateTime DateTime;

        public MapId MapId;

        public int Prize;

        /// <summary>
        /// Unlike DateTime, this field has no Bson option attribute; both are saved as ticks only,
        /// so Kind is not kept.
        /// </summary>
        public DateTime WeekDateTime;

        public override void SaveBinary(BinaryWriter writer)
        {
            writer.Write(DateTime.Ticks);
            writer.Write((byte)MapId);
            writer.Write(Prize);
            writer.Write(WeekDateTime.Ticks);
        }

        public static TakeLeaderPrizeValidation Load(BinaryReader reader)
        {
            // Load reads in the same order SaveBinary writes; any mismatch would shift every later
            // field.
            return new TakeLeaderPrizeValidation
            {
                DateTime = new DateTime(reader.ReadInt64()),
                MapId = (MapId)reader.ReadByte(),
                Prize = reader.ReadInt32(),
                WeekDateTime = new DateTime(reader.ReadInt64()),
            };
        }
    }
}
