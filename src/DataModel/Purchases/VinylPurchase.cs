/*
 * A request to buy a vinyl for a car the player already has, paid in the given currency. It is
 * stored as three bytes. The PurchaseValidator.Validate extension checks the price, charges, and
 * adds the vinyl to that car.
 */
using System.IO;
using DataModel.DataSpace;
using MongoDB.Bson.Serialization.Attributes;
using MongoDB.Driver;
using ServerInit;
using ThreadingMain;

namespace DataModel.Purchases
{
    public class VinylPurchase : BaseInit<VinylPurchase>
    {
        public CarId CarId;
        public VinylId VinylId;
        public Currency Currency;

        public VinylPurchase(CarId carId, VinylId vinylId, Currency currency)
        {
            CarId = carId;
            VinylId = vinylId;
            Currency = currency;
        }

        public override void SaveBinary(BinaryWriter writer)
        {
            writer.Write((byte) CarId);
            writer.Write((byte) VinylId);
            writer.Write((byte) Currency);
        }

        /// <summary>
        /// Reads car, vinyl, then currency, the same order SaveBinary writes them.
        /// </summary>
        public static VinylPurchase Load(BinaryReader reader)
        {
            return new VinylPurchase((CarId) reader.ReadByte(), (VinylId) reader.ReadByte(),
                (Currency) reader.ReadByte());
        }
    }
}
