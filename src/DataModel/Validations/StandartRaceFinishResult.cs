/*
 * Carries a finished race's map, car, result and time, and serializes them in a fixed order to a
 * binary stream. The public constructor also publishes the result to the race manager and to user
 * scores. The reader constructor used by Load sets fields only.
 */
using System;
using System.IO;
using DataModel.DataSpace;
using MongoDB.Bson.Serialization.Attributes;
using ServerInit;

namespace DataModel.Validations
{
    public class StandartRaceFinishResult : BaseInit<StandartRaceFinishResult>
    {
        public MapId MapId;

        public CarId CarId;

        public RaceResult RaceResult;

        [BsonDateTimeOptions(Kind = DateTimeKind.Unspecified)]
        public DateTime DateTime;

        public StandartRaceFinishResult(MapId mapId, CarId carId, RaceResult raceResult, DateTime dateTime)
        {
            MapId = mapId;
            CarId = carId;
            RaceResult = raceResult;
            DateTime = dateTime;

            // These side effects run on every construction: LastResults is replaced and this map's
            // score is set from TotalRaitingPoints.
            DataOwnerSample.DataModel.RaceManager.LastResults = raceResult;

            UsersScores.Set(StartRaceTrackOnClick.raceToStartLBType, mapId, raceResult.TotalRaitingPoints, false);
        }

        public override void SaveBinary(BinaryWriter writer)
        {
            writer.Write((byte)MapId);
            writer.Write((byte)CarId);
            RaceResult.SaveBinary(writer);
            // Only Ticks are written, so Kind is dropped and a loaded DateTime has Kind
            // Unspecified, matching the Bson option.
            writer.Write(DateTime.Ticks);
        }

        /// <summary>
        /// Reads fields in the order SaveBinary writes them, without the public constructor's side
        /// effects.
        /// </summary>
        private StandartRaceFinishResult(BinaryReader reader)
        {
            MapId = (MapId)reader.ReadByte();
            CarId = (CarId)reader.ReadByte();
            RaceResult = RaceResult.Load(reader);
            DateTime = new DateTime(reader.ReadInt64());
        }

        public static StandartRaceFinishResult Load(BinaryReader reader)
        {
            return new StandartRaceFinishResult(reader);
        }
    }
}
