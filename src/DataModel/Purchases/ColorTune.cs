/*
 * Pairs a car with a color and is stored as two bytes. TuneValidator.Validate returns Success for
 * it without reading either field.
 */
using System.IO;
using DataModel.DataSpace;
using MongoDB.Bson.Serialization.Attributes;
using MongoDB.Driver;
using ServerInit;
using ThreadingMain;

namespace DataModel.Purchases
{
    public class ColorTune : BaseInit<ColorTune>
    {
        public CarId CarId;
        public ColorId ColorId;

        public ColorTune(CarId carId, ColorId colorId)
        {
            CarId = carId;
            ColorId = colorId;
        }

        public override void SaveBinary(BinaryWriter writer)
        {
            writer.Write((byte) CarId);
            writer.Write((byte) ColorId);
        }

        public static ColorTune Load(BinaryReader reader)
        {
            // Reads the car byte first, then the color byte, mirroring SaveBinary. Values above
            // 255 do not round-trip.
            return new ColorTune((CarId) reader.ReadByte(), (ColorId) reader.ReadByte());
        }
    }
}
