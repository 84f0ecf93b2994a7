/*
 * Holds the gold and cash price of a colour category, each amount optional, so every colour in the
 * category costs the same. The record moves between XML attributes through the string properties,
 * a binary record of the category byte, gold and cash through SaveBinary and Load, and a Price
 * value made from the two amounts.
 */
namespace DataModel.DataSpace
{
    using System;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    using CodeStage.AntiCheat.ObscuredTypes;

    using ServerClientCommon;
    using ServerInit;

    using DataModel.DataSpace.Extensions;

    /// <summary>
    /// Price of the colours of one category. Gold and Cash are independently optional.
    /// </summary>
    public class ColorPrice : BaseInit<ColorPrice>
    {
        #region Fields

        [XmlAttribute("category")]
        [DataIndex(0)]
        public ColorCategory Category;

        [XmlIgnore]
        [DataIndex(1)]
        public ObscuredInt? Gold { get; set; }

        [XmlIgnore]
        [DataIndex(2)]
        public ObscuredInt? Cash { get; set; }

        /// <summary>
        /// Made afresh on each read from the current Gold and Cash; it has no setter.
        /// </summary>
        [XmlIgnore]
        [DataIndex(3)]
        public Price Price
        {
            get { return new Price(this.Gold, this.Cash); }
        }


        /// <summary>
        /// Null while Gold is unset, so the serializer writes no attribute and Gold stays unset
        /// when the XML is read back.
        /// </summary>
        [XmlAttribute("gold")]
        [DataIndex(4)]
        public string XmlGold
        {
            get
            {
                return this.Gold.HasValue ? this.Gold.ToString() : null;
            }

            set
            {
                // Text that is not a whole number makes Convert.ToInt32 throw.
                this.Gold = Convert.ToInt32(value);
            }
        }

        /// <summary>
        /// Like XmlGold, for Cash: null when unset, so no attribute is written.
        /// </summary>
        [XmlAttribute("cash")]
        [DataIndex(5)]
        public string XmlCash
        {
            get
            {
                return this.Cash.HasValue ? this.Cash.ToString() : null;
            }

            set
            {
                this.Cash = Convert.ToInt32(value);
            }
        }

        #endregion

        /// <summary>
        /// The XML serializer and the initializer in Load need this constructor.
        /// </summary>
        public ColorPrice()
        {
            
        }

        public ColorPrice(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public override byte[] SaveBinary()
        {
            return ServerActions.ServerActions.Serialize(this);
        }

        public override void SaveBinary(BinaryWriter writer)
        {
            // Category is one byte, so its values must fit in 0..255.
            writer.Write((byte)this.Category);
            // Load reads these with ReadInt32Nullable in this order, gold first; the two writes
            // must stay in step with it.
            writer.Write(this.Gold);
            writer.Write(this.Cash);
        }

        public static ColorPrice Load(BinaryReader reader)
        {
            // The byte becomes a ColorCategory without a check that it names a category.
            var result = new ColorPrice
                         {
                             Category = (ColorCategory)reader.ReadByte(),
                             Gold =  reader.ReadInt32Nullable(),
                             Cash = reader.ReadInt32Nullable()
                         };
            return result;
        }
    }
}
