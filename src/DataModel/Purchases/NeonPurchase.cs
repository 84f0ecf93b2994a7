/*
 * A request to buy a neon part for a car the player already has, paid in the given currency. It is
 * stored as three bytes in field order. The PurchaseValidator.Validate extension checks and
 * charges for it.
 */
using System.IO;
using DataModel.DataSpace;
using MongoDB.Bson.Serialization.Attributes;
using MongoDB.Driver;
using ServerInit;
using ThreadingMain;

namespace DataModel.Purchases
{
    public class NeonPurchase : BaseInit<NeonPurchase>
    {
        public CarId CarId;
        public NeonId NeonId;
        public Currency Currency;

        public NeonPurchase(CarId carId, NeonId neonId, Currency currency)
        {
            CarId = carId;
            NeonId = neonId;
            Currency = currency;
        }

        public override void SaveBinary(BinaryWriter writer)
        {
            // The write order (car, neon, currency) must match the read order in Load. Each enum
            // must fit in a byte.
            writer.Write((byte) CarId);
            writer.Write((byte) NeonId);
            writer.Write((byte) Currency);
        }

        public static NeonPurchase Load(BinaryReader reader)
        {
            return new NeonPurchase((CarId) reader.ReadByte(), (NeonId) reader.ReadByte(),
                (Currency) reader.ReadByte());
        }
    }
}
