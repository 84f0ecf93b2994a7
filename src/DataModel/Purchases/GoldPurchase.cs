/*
 * A gold pack purchase made up of a pack id and two receipt strings. The three are stored as
 * length-prefixed strings in field order. PurchaseValidator.Validate finds the pack by PackId.
 */
using System;
using System.IO;
using DataModel.DataSpace;
using MongoDB.Bson.Serialization.Attributes;
using MongoDB.Driver;
using ServerInit;
using ThreadingMain;

namespace DataModel.Purchases
{
    public class GoldPurchase : BaseInit<GoldPurchase>
    {
        public String PackId;
        public String Receipt;
        public String CodedReceipt;

        /// <summary>
        /// BinaryWriter.Write(string) throws on null, so all three strings must be set before
        /// saving.
        /// </summary>
        public override void SaveBinary(BinaryWriter writer)
        {
            writer.Write(PackId);
            writer.Write(Receipt);
            writer.Write(CodedReceipt);
        }

        public static GoldPurchase Load(BinaryReader reader)
        {
            return new GoldPurchase { PackId = reader.ReadString(), Receipt = reader.ReadString(), CodedReceipt = reader.ReadString() };
        }
    }
}
