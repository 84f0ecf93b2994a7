/*
 * Pairs a car with a neon part and is stored as two bytes. TuneValidator.Validate accepts it
 * without reading its fields.
 */
using System.IO;
using DataModel.DataSpace;
using MongoDB.Bson.Serialization.Attributes;
using MongoDB.Driver;
using ServerInit;
using ThreadingMain;

namespace DataModel.Purchases
{
    public class NeonTune : BaseInit<NeonTune>
    {
        public CarId CarId;
        public NeonId NeonId;

        public NeonTune(CarId carId, NeonId neonId)
        {
            CarId = carId;
            NeonId = neonId;
        }

        public override void SaveBinary(BinaryWriter writer)
        {
            writer.Write((byte) CarId);
            writer.Write((byte) NeonId);
        }

        public static NeonTune Load(BinaryReader reader)
        {
            // Reads the car byte first, then the neon byte, matching SaveBinary.
            return new NeonTune((CarId) reader.ReadByte(), (NeonId) reader.ReadByte());
        }
    }
}
