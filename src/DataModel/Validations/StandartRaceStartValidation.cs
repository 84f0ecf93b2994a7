/*
 * Holds the race start time and stores it in binary as its Ticks alone, so a loaded value has
 * DateTimeKind.Unspecified.
 */
using System;
using System.IO;
using MongoDB.Bson.Serialization.Attributes;
using ServerInit;

namespace DataModel.Validations
{
    public class StandartRaceStartValidation : BaseInit<StandartRaceStartValidation>
    {
        [BsonDateTimeOptions(Kind = DateTimeKind.Unspecified)] 
        public DateTime DateTime;

        public StandartRaceStartValidation(DateTime dateTime)
        {
            DateTime = dateTime;
        }

        public override void SaveBinary(BinaryWriter writer)
        {
            // Load rebuilds the value from this single Int64.
            writer.Write(DateTime.Ticks);
        }

        public static StandartRaceStartValidation Load(BinaryReader reader)
        {
            return new StandartRaceStartValidation(new DateTime(reader.ReadInt64()));
        }
    }
}
