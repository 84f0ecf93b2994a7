/*
 * Holds the game's configuration tables (gold packs, car prices and classes, color, vinyl, disk,
 * neon and skin prices, map parameters) plus four settings objects, and converts them to and from
 * a binary stream. SaveBinary(BinaryWriter) writes the fields in a fixed sequence, handing each
 * array element and settings object to that type's own SaveBinary, and Load reads them back
 * through each type's Load in the same sequence. The stream carries no field names, so the write
 * order and read order must match exactly. The DataIndex numbers on the fields follow that same
 * sequence.
 */
namespace DataModel.DataSpace
{
    using System.IO;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    using ServerInit;
    using ServerClientCommon;
    using ServerActions;

    public sealed class GameSettings : BaseInit<GameSettings>
    {
        [DataIndex(0)]
        public string Id;

        [DataIndex(1)]
        public GoldPack[] GoldPacks;

        [DataIndex(2)]
        public CarPrice[] CarPrices;

        [DataIndex(3)]
        public CarClass[] CarClasses;

        [DataIndex(4)]
        public ColorPrice[] ColorsPrices;

        [DataIndex(5)]
        public VinylPrice[] VinylsPrices;

        [DataIndex(6)]
        public DisksPrice[] DisksPrices;

        [DataIndex(7)]
        public NeonPrice[] NeonsPrices;

        [DataIndex(8)]
        public SkinPrice[] SkinsPrices;

        [DataIndex(9)] 
        public MapParams[] MapParams;

        [DataIndex(10)]
        public FuelSettings FuelSettings;

        [DataIndex(11)]
        public RaceSettings RaceSettings;

        [DataIndex(12)]
        public MissionParams MissionParams;

        [DataIndex(13)]
        public CommonSettings CommonSettings;

        public GameSettings()
        {

        }

        public GameSettings(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            
        }

        /// <summary>
        /// Returns the whole object as bytes through ServerActions.Serialize rather than through
        /// the writer-based overload below.
        /// </summary>
        public override byte[] SaveBinary()
        {
            return ServerActions.Serialize(this);
        }

        public override void SaveBinary(BinaryWriter writer)
        {
            // BinaryWriter.Write(string) rejects null, so Id must be set before saving.
            writer.Write(this.Id);
            // Each array goes through a Write extension that takes a per-item callback; Load reads
            // the arrays back with ReadArray in this same order.
            writer.Write(this.GoldPacks, (item, binaryWriter) => item.SaveBinary(binaryWriter));
            writer.Write(this.CarPrices, (item, binaryWriter) => item.SaveBinary(binaryWriter));
            writer.Write(this.CarClasses, (item, binaryWriter) => item.SaveBinary(binaryWriter));
            writer.Write(this.ColorsPrices, (item, binaryWriter) => item.SaveBinary(binaryWriter));
            writer.Write(this.VinylsPrices, (item, binaryWriter) => item.SaveBinary(binaryWriter));
            writer.Write(this.DisksPrices, (item, binaryWriter) => item.SaveBinary(binaryWriter));
            writer.Write(this.NeonsPrices, (item, binaryWriter) => item.SaveBinary(binaryWriter));
            writer.Write(this.SkinsPrices, (item, binaryWriter) => item.SaveBinary(binaryWriter));
            writer.Write(this.MapParams, (item, binaryWriter) => item.SaveBinary(binaryWriter));
            // The four settings objects are written with no presence marker, so none may be null
            // here, and Load reads each one unconditionally.
            this.FuelSettings.SaveBinary(writer);
            this.RaceSettings.SaveBinary(writer);
            this.MissionParams.SaveBinary(writer);
            this.CommonSettings.SaveBinary(writer);
        }

        public static GameSettings Load(BinaryReader reader)
        {
            // Object initializer assignments run in the order written, which keeps these reads in
            // stream order; moving a line would misread every field after it.
            return new GameSettings
                   {
                       Id = reader.ReadString(),
                       GoldPacks = reader.ReadArray(GoldPack.Load),
                       CarPrices = reader.ReadArray(CarPrice.Load),
                       CarClasses = reader.ReadArray(CarClass.Load),
                       ColorsPrices = reader.ReadArray(ColorPrice.Load),
                       VinylsPrices = reader.ReadArray(VinylPrice.Load),
                       DisksPrices = reader.ReadArray(DisksPrice.Load),
                       NeonsPrices = reader.ReadArray(NeonPrice.Load),
                       SkinsPrices = reader.ReadArray(SkinPrice.Load),
                       MapParams = reader.ReadArray(DataModel.DataSpace.MapParams.Load),
                       FuelSettings = FuelSettings.Load(reader),
                       RaceSettings = RaceSettings.Load(reader),
                       MissionParams = MissionParams.Load(reader),
                       CommonSettings = CommonSettings.Load(reader),
                   };

        }
    }
}
