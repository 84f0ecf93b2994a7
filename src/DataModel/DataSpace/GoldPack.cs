/*
 * Describes one purchasable gold pack (an identifier, a currency and an integer value) and reads
 * and writes it as part of the GameSettings binary stream, with Load reading fields in the order
 * SaveBinary writes them.
 */
namespace DataModel.DataSpace
{
    using System.IO;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    using ServerInit;
    using ServerClientCommon;

    using ServerActions;

    public class GoldPack : BaseInit<GoldPack>
    {
        [DataIndex(0)]
        [XmlAttribute("id")]
        public string Id;

        [DataIndex(1)]
        [XmlAttribute("currency")]
        public DataModel.DataSpace.Currency Currency;

        [DataIndex(2)]
        [XmlAttribute("value")]
        public int Value;

        public GoldPack()
        {

        }

        public GoldPack(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public override byte[] SaveBinary()
        {
            return ServerActions.Serialize(this);
        }

        public override void SaveBinary(BinaryWriter writer)
        {
            writer.Write(this.Id);
            // The currency is stored as a single byte, so only enum values from 0 to 255
            // round-trip unchanged.
            writer.Write((byte)this.Currency);
            writer.Write(this.Value);
        }

        public static GoldPack Load(BinaryReader reader)
        {
            // Reads Id, currency byte and four-byte Value in the order SaveBinary wrote them.
            return new GoldPack
                   {
                       Id = reader.ReadString(),
                       Currency = (DataModel.DataSpace.Currency)reader.ReadByte(),
                       Value = reader.ReadInt32()
                   };
        }
    }
}
