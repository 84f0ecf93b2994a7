/*
 * A request to buy a color for a car the player already has, paid in the given currency. It is
 * stored as three bytes in field order. The PurchaseValidator.Validate extension charges for it
 * and adds the color to that car.
 */
using System.IO;
using DataModel.DataSpace;
using MongoDB.Bson.Serialization.Attributes;
using MongoDB.Driver;
using ServerInit;
using ThreadingMain;

namespace DataModel.Purchases
{
    public class ColorPurchase : BaseInit<ColorPurchase>
    {
        public CarId CarId;
        public ColorId ColorId;
        public Currency Currency;

        public ColorPurchase(CarId carId, ColorId colorId, Currency currency)
        {
            CarId = carId;
            ColorId = colorId;
            Currency = currency;
        }

        public override void SaveBinary(BinaryWriter writer)
        {
            // The write order here (car, color, currency) must match the read order in Load. Each
            // value must fit in a byte.
            writer.Write((byte) CarId);
            writer.Write((byte) ColorId);
            writer.Write((byte) Currency);
        }

        public static ColorPurchase Load(BinaryReader reader)
        {
            return new ColorPurchase((CarId) reader.ReadByte(), (ColorId) reader.ReadByte(),
                (Currency) reader.ReadByte());
        }
    }
}
