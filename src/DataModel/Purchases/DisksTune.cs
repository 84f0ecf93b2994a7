/*
 * Pairs a car with a disks part and is stored as two bytes. TuneValidator.Validate accepts it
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
    public class DisksTune : BaseInit<DisksTune>
    {
        public CarId CarId;
        public DisksId DisksId;

        public DisksTune(CarId carId, DisksId disksId)
        {
            CarId = carId;
            DisksId = disksId;
        }

        public override void SaveBinary(BinaryWriter writer)
        {
            writer.Write((byte) CarId);
            writer.Write((byte) DisksId);
        }

        public static DisksTune Load(BinaryReader reader)
        {
            // Reads the car byte first, then the disks byte, matching SaveBinary. Values above 255
            // would not round-trip.
            return new DisksTune((CarId) reader.ReadByte(), (DisksId) reader.ReadByte());
        }
    }
}
