/*
 * Holds a country leaderboard: a country string, an array of LeaderInfo entries and a place. It
 * writes these to a binary stream and reads them back in one fixed field order.
 */
using System;
using System.IO;

using ServerInit;

namespace DataModel.DataSpace
{
    public sealed class LeaderBoard: BaseInit<LeaderBoard>
    {
        public String Country;
        public LeaderInfo[] Leaders;
        public Int32 Place;
        public LeaderInfo MyInfo;

        public override void SaveBinary(BinaryWriter writer)
        {
            writer.Write(Country);
            writer.Write(Leaders, (result, binaryWriter) => result.SaveBinary(binaryWriter));
            writer.Write(Place);
        }

        /// <summary>
        /// Reads fields in the same order SaveBinary writes them, so the two must change together.
        /// </summary>
        public static LeaderBoard Load(BinaryReader reader)
        {
            return new LeaderBoard
            {
                Country = reader.ReadString(),
                Leaders = reader.ReadArray(LeaderInfo.Load),
                Place = reader.ReadInt32()
            };
        }
    }
}
