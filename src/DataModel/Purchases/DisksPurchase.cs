/*
 * A request to buy a disks part for a car the player already has, paid in the given currency. It
 * is stored as three bytes in field order. The PurchaseValidator.Validate extension checks the
 * price and adds the disks to the car.
 */
using System.IO;
using DataModel.DataSpace;
using MongoDB.Bson.Serialization.Attributes;
using MongoDB.Driver;
using ServerInit;
using ThreadingMain;

namespace DataModel.Purchases
{
    public class DisksPurchase : BaseInit<DisksPurchase>
    {
        public CarId CarId;
        public DisksId DisksId;
        public Currency Currency;

        public DisksPurchase(CarId carId, DisksId disksId, Currency currency)
        {
            CarId = carId;
            DisksId = disksId;
            Currency = currency;
        }

        public override void SaveBinary(BinaryWriter writer)
        {
            // The byte order written here (car, disks, currency) is the order Load reads back.
            // Each enum must fit in a byte.
            writer.Write((byte) CarId);
            writer.Write((byte) DisksId);
            writer.Write((byte) Currency);
        }

        public static DisksPurchase Load(BinaryReader reader)
        {
            return new DisksPurchase((CarId) reader.ReadByte(), (DisksId) reader.ReadByte(),
                (Currency) reader.ReadByte());
        }
    }
}
