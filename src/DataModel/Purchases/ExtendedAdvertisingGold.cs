/*
 * Carries a gold amount as one 32-bit integer. PurchaseValidator adds exactly this amount to the
 * player's Gold.
 */
using System.IO;
using ServerInit;

namespace DataModel.Purchases
{
    public class ExtendedAdvertisingGold : BaseInit<ExtendedAdvertisingGold>
    {
        public int Gold;

        public override void SaveBinary(BinaryWriter writer)
        {
            writer.Write(Gold);
        }

        public static ExtendedAdvertisingGold Load(BinaryReader reader)
        {
            return new ExtendedAdvertisingGold() { Gold = reader.ReadInt32() };
        }
    }
}
