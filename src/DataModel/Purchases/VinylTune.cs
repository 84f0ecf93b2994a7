/*
 * Pairs a car with a vinyl and is stored as two bytes. TuneValidator.Validate returns Success for
 * it without looking at either field.
 */
using System.IO;
using DataModel.DataSpace;
using MongoDB.Bson.Serialization.Attributes;
using MongoDB.Driver;
using ServerInit;
using ThreadingMain;

namespace DataModel.Purchases
{
    public class VinylTune : BaseInit<VinylTune>
    {
        public CarId CarId;
        public VinylId VinylId;

        public VinylTune(CarId carId, VinylId vinylId)
        {
            CarId = carId;
            VinylId = vinylId;
        }

        public override void SaveBinary(BinaryWriter writer)
        {
            writer.Write((byte) CarId);
            writer.Write((byte) VinylId);
        }

        public static VinylTune Load(BinaryReader reader)
        {
            // Reads the car byte first, then the vinyl byte, matching SaveBinary. Values above 255
            // would not round-trip.
            return new VinylTune((CarId) reader.ReadByte(), (VinylId) reader.ReadByte());
        }
    }
}
