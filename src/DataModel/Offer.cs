/*
 * Holds an offer record with its category-specific parameters, plus binary save and load
 * extensions for offers and the prizes inside them. Save writes fields in a fixed order and Load
 * must read them back in exactly that order. The leading category byte decides which extra fields
 * follow. An offer's prize is written inside the offer record, after the parameters and before the
 * cost. Unknown offer or prize categories throw NotImplementedException on both the save and the
 * load side.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.IO;
using DataModel.DataSpace;

namespace DataModel
{
    public class Offer
    {
        public Offer( int id, OfferStatus status, OfferParams @params, Prize prize,
            ObscuredInt cost, string packagename, string appleId, string appleUrl, string text, string label)
        {
            Id = id;
            Status = status;
            Params = @params;
            Prize = prize;
            Cost = cost;
            Packagename = packagename;
            AppleId = appleId;
            AppleUrl = appleUrl;
            Text = text;
            Label = label;
        }

        public int Id { get; private set; }

        public OfferStatus Status { get; private set; }

        /// <summary>
        /// Category is read from Params, so a null Params throws here, and Save reads Category
        /// first.
        /// </summary>
        public OfferCategory Category {get { return Params.Category; }}

        public OfferParams Params { get; private set; }

        public Prize Prize { get; private set; }

        public ObscuredInt Cost { get; private set; }

        public string Packagename { get; private set; }
        public string AppleId { get; private set; }
        public string AppleUrl { get; private set; }
        public string Text { get; private set; }
        public string Label { get; private set; }
        public string AndroidDownloadUrl { get; private set; }
        public string AppleDownloadUrl { get; private set; }
    }

    /// <summary>
    /// Each subclass fixes its own category. Both Save and Load switch on that value to decide
    /// which extra fields to write or read.
    /// </summary>
    public abstract class OfferParams
    {
        public abstract OfferCategory Category { get; }
    }

    public class ZvuChatParams : OfferParams
    {
        public override OfferCategory Category
        {
            get { return OfferCategory.ZvuChat; }
        }
    }

    public class SoftInstallParams : OfferParams
    {
        public string Url;

        public override OfferCategory Category
        {
            get { return OfferCategory.SoftInstall; }
        }
    }

    public static class OfferFactory
    {
        /// <summary>
        /// Layout: category byte, Id as Int32, status byte, Url only for SoftInstall, then the
        /// prize, Cost as Int32 and five strings. For a ZvuChat offer, 6 bytes come before the
        /// prize. BinaryWriter.Write(string) throws on a null string, so none of the five strings
        /// may be null.
        /// </summary>
        public static void Save(this Offer offer, BinaryWriter writer)
        {
            writer.Write((byte) offer.Category);
            writer.Write( offer.Id );
            writer.Write( (byte) offer.Status );

            switch (offer.Category)
            {
                case OfferCategory.ZvuChat: 
                    break;
                case OfferCategory.SoftInstall:
                    // Category comes from Params itself, so for the two shown subclasses this cast
                    // matches the object that reported SoftInstall.
                    var url = ((SoftInstallParams) offer.Params).Url;
                    writer.Write(url);
                    break;
                default: 
                    throw new NotImplementedException("Category:" + offer.Category);
            }

            offer.Prize.Save(writer);
            // The obscured cost is written as a plain Int32, and Load turns it back into an
            // ObscuredInt.
            writer.Write( (int) offer.Cost );
            writer.Write(offer.Packagename);
            writer.Write(offer.AppleId);
            writer.Write(offer.AppleUrl);
            writer.Write(offer.Text);
            writer.Write(offer.Label);
        }

        /// <summary>
        /// Reads must mirror Save exactly, since one missing or extra field shifts every later
        /// read. The bytes are cast to the enums without a range check, so an unknown status value
        /// passes through unchecked.
        /// </summary>
        public static Offer Load( BinaryReader reader )
        {
            var category = (OfferCategory) reader.ReadByte();
            var id = reader.ReadInt32();
            var status = (OfferStatus) reader.ReadByte();

            OfferParams offerParams;
            switch (category)
            {
                case OfferCategory.ZvuChat: 
                    offerParams = new ZvuChatParams();
                    break;
                case OfferCategory.SoftInstall:
                    var url = reader.ReadString();
                    offerParams = new SoftInstallParams {Url = url};
                    break;
                default: 
                    throw new NotImplementedException("Category:" + category);
            }

            var prize = PrizeFactory.Load(reader);
            ObscuredInt cost = reader.ReadInt32();
            var packagename = reader.ReadString();
            var appleId = reader.ReadString();
            var appleUrl = reader.ReadString();
            var text = reader.ReadString();
            var label = reader.ReadString();

            // AndroidDownloadUrl and AppleDownloadUrl are not part of the stream and are left
            // null.
            return new Offer(id, status, offerParams, prize, cost, packagename, appleId, appleUrl, text, label );
        }
    }

    public static class PrizeFactory
    {
        /// <summary>
        /// Layout: Id as Int32, category byte, then an Int32 for Gold, Cash and Fuel, or the car
        /// specification's own binary form for Car.
        /// </summary>
        public static void Save( this Prize prize, BinaryWriter writer )
        {
            writer.Write( prize.Id );
            var category = prize.Category;
            writer.Write( (byte) category );
            switch( category )
            {
                case PrizeCategory.Gold:
                case PrizeCategory.Cash: 
                case PrizeCategory.Fuel: 
                    // Params must hold a boxed int for these categories, or the cast throws
                    // InvalidCastException.
                    writer.Write((int) prize.Params); 
                    break;

                case PrizeCategory.Car:
                    var params1 = (CarSpecification) prize.Params;
                    params1.SaveBinary(writer);
                    break;

                default: throw new NotImplementedException( "Category:" + category );
            }
        }

        public static Prize Load(BinaryReader reader)
        {
            // This is the Int32 that Save wrote from prize.Id, and it goes back into the Prize
            // constructor in the same position.
            var skinId = reader.ReadInt32();
            var category = (PrizeCategory) reader.ReadByte();

            switch (category)
            {
                case PrizeCategory.Gold:
                case PrizeCategory.Cash: 
                case PrizeCategory.Fuel: 
                    var value = reader.ReadInt32();
                    return new Prize( skinId, category, value );
                case PrizeCategory.Car: 
                    // CarSpecification.Load must consume exactly what SaveBinary wrote, because
                    // the offer's cost and strings follow it in the stream.
                    var car = CarSpecification.Load(reader);
                    return new Prize( skinId, category, car );
                default: throw new NotImplementedException( "Category:" + category );
            }
        }
    }
}
