/*
 * A request to buy a car in a given color with a given currency. It is packed as three bytes: car,
 * color, currency. PurchaseValidator reads it in Validate, ValidateAward and
 * ValidateAwardRenbemex.
 */
using System.IO;
using DataModel.DataSpace;
using MongoDB.Bson.Serialization.Attributes;
using MongoDB.Driver;
using ServerInit;
using ThreadingMain;

namespace DataModel.Purchases
{
    public class CarPurchase : BaseInit<CarPurchase>
    {
        public CarId CarId;
        public ColorId ColorId;
        public Currency Currency;

        public CarPurchase(CarId carId, ColorId colorId, Currency currency)
        {
            CarId = carId;
            ColorId = colorId;
            Currency = currency;
        }

        public override void SaveBinary(BinaryWriter writer)
        {
            // Each enum is cast to a byte, so only values 0 to 255 round-trip. Load must read the
            // same three bytes in the same order.
            writer.Write((byte) CarId);
            writer.Write((byte) ColorId);
            writer.Write((byte) Currency);
        }

        public static CarPurchase Load(BinaryReader reader)
        {
            return new CarPurchase((CarId) reader.ReadByte(), (ColorId) reader.ReadByte(), (Currency) reader.ReadByte());
        }

    }
}
