/*
 * Stores a push-notification key string together with its BillingPlatform. The binary form is the
 * string first, then the platform cast to one byte.
 */
using System.IO;
using MongoDB.Bson.Serialization.Attributes;
using ServerInit;

namespace DataModel.DataSpace
{
    public class PushNotificationKey : BaseInit<PushNotificationKey>
    {
        public string Key;
        public BillingPlatform Platform;

        public override void SaveBinary(BinaryWriter writer)
        {
            writer.Write(Key);
            writer.Write((byte) this.Platform);
        }

        /// <summary>
        /// Reads the fields in the same order SaveBinary writes them. A platform value above 255
        /// would not survive the byte cast.
        /// </summary>
        public static PushNotificationKey Load(BinaryReader reader)
        {
            return new PushNotificationKey()
            {
                Key = reader.ReadString(),
                Platform = (BillingPlatform) reader.ReadByte()
            };
        }
    }
}
