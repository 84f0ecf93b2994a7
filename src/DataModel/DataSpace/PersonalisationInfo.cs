/*
 * Holds a player's social network profile identifier, friend identifiers and nickname, and writes
 * and reads them in a fixed binary order. The profile identifier is written directly, the friends
 * through the array helpers with one string per item, and the nickname behind a boolean presence
 * flag so that a missing nickname loads back as null.
 */
namespace DataModel.DataSpace
{
    using System.IO;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    using ServerClientCommon;
    using ServerInit;

    using ServerActions;

    /// <summary>
    /// Информация о персонификации.
    /// Это информация о указателе на профайл в соц. сети, профайлы друзей, а так же ник игрока.
    /// </summary>
    public class PersonalisationInfo: BaseInit<PersonalisationInfo>
    {
        [DataIndex(0)]
        public string FacebookId;

        [DataIndex(1)]
        public string[] Friends;

        [DataIndex(2)]
        public string NickName;

        public PersonalisationInfo()
        {
            
        }

        public PersonalisationInfo(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }


        public override byte[] SaveBinary()
        {
            return ServerActions.Serialize(this);
        }

        public override void SaveBinary(BinaryWriter writer)
        {
            // Written without a presence flag, so FacebookId must not be null when saving.
            writer.Write(this.FacebookId);
            // Each friend identifier is written as a plain string and read back in Load with
            // ReadArray and ReadString.
            writer.Write(Friends, (s, binaryWriter) => binaryWriter.Write(s));
            // The flag lets a null nickname round-trip; Load reads the string only when the flag
            // is true.
            if (this.NickName != null)
            {
                writer.Write(true);
                writer.Write(this.NickName);
            }
            else
            {
                writer.Write(false);
            }
        }

        public static PersonalisationInfo Load(BinaryReader reader)
        {
            return new PersonalisationInfo
                   {
                       FacebookId = reader.ReadString(),
                       Friends = reader.ReadArray(binaryReader => binaryReader.ReadString()),
                       NickName = reader.ReadBoolean() ? reader.ReadString() : null,
                   };
        }
    }
}
