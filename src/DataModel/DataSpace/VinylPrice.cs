/*
 * Describes the gold and cash price of one vinyl, read from XML attributes and written to or read
 * from a binary stream. The XML string properties feed the nullable obscured Gold and Cash, and
 * Price combines them on each read. Load must read the fields in the same order SaveBinary writes
 * them.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using CodeStage.AntiCheat.ObscuredTypes;
using ServerInit;

namespace DataModel.DataSpace
{
    public class VinylPrice : BaseInit<VinylPrice>
    {
        [XmlAttribute("id")]
        public VinylId VinylId;

        [XmlIgnore]
        public ObscuredInt? Gold { get; set; }

        [XmlIgnore]
        public ObscuredInt? Cash { get; set; }

        [XmlIgnore]
        public Price Price
        {
            // A new Price is built on every read, so it always reflects the current Gold and Cash.
            get { return new Price(Gold, Cash); }
        }

        [XmlAttribute("gold")]
        public string XmlGold
        {
            get { return Gold != null ? Gold.ToString() : null; }
            // When the attribute is absent the setter is not called and Gold stays null; a
            // non-numeric string makes Convert.ToInt32 throw FormatException.
            set { Gold = Convert.ToInt32(value); }
        }

        [XmlAttribute("cash")]
        public string XmlCash
        {
            get { return Cash != null ? Cash.ToString() : null; }
            set { Cash = Convert.ToInt32(value); }
        }
        
        public override void SaveBinary(BinaryWriter writer)
        {
            // The field order here must match Load: the id narrowed to one byte, then Gold, then
            // Cash.
            writer.Write((byte) VinylId);
            writer.Write(Gold);
            writer.Write(Cash);
        }

        public static VinylPrice Load(BinaryReader reader)
        {
            return new VinylPrice
            {
                VinylId = (VinylId) reader.ReadByte(),
                Gold = reader.ReadInt32Nullable(),
                Cash = reader.ReadInt32Nullable(),
            };
        }
    }
}
