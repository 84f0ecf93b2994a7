/*
 * Names a single car, stored as one byte. TuneValidator.Validate accepts it without any check.
 */
using System.IO;
using DataModel.DataSpace;
using MongoDB.Bson.Serialization.Attributes;
using MongoDB.Driver;
using ServerInit;
using ThreadingMain;

namespace DataModel.Purchases
{
    public class CarSelect : BaseInit<CarSelect>
    {
        public CarId CarId;

        public CarSelect(CarId carId)
        {
            CarId = carId;
        }

        public override void SaveBinary(BinaryWriter writer)
        {
            writer.Write((byte) CarId);
        }

        /// <summary>
        /// Reads back the one byte SaveBinary wrote. A CarId above 255 would be truncated by the
        /// cast.
        /// </summary>
        public static CarSelect Load(BinaryReader reader)
        {
            return new CarSelect((CarId) reader.ReadByte());
        }

    }
}
