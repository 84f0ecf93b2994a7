/*
 * Describes a single mission (identifier, level, category, requirement, cost and two optional
 * achievement keys) with both XML and binary forms. The cost is held in an obscured integer, with
 * a plain int property standing in for it in XML. In binary each optional key is preceded by a
 * boolean flag, so a null key survives a save and load; Load reads the flags in the same places
 * SaveBinary writes them.
 */
namespace DataModel.DataSpace
{
    using System.IO;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    using CodeStage.AntiCheat.ObscuredTypes;

    using ServerClientCommon;
    using ServerInit;
    using ServerActions;

    public class MissionData : BaseInit<MissionData>
    {
        [DataIndex(0)]
        [XmlAttribute (AttributeName = "id")]
        public int Id;

        [DataIndex(1)]
        [XmlAttribute(AttributeName = "level")]
        public int Level;

        [DataIndex(2)]
        [XmlAttribute(AttributeName = "category")]
        public MissionCategory Category;

        [DataIndex(3)]
        [XmlAttribute(AttributeName = "requirement")]
        public int Requirement;
        
        /// <summary>
        /// The real cost is an ObscuredInt, so it is excluded from XML and reached there through
        /// XmlCost.
        /// </summary>
        [DataIndex(4)]
        [XmlIgnore]
        public ObscuredInt Cost;

        [DataIndex(5)]
        [XmlAttribute(AttributeName = "cost")]              
        public int XmlCost
        {
            // Both accessors rely on the implicit conversions between ObscuredInt and int.
            get { return Cost; }
            set { Cost = value; }
        }

        [DataIndex(6)]
        [XmlAttribute]
        public string AchieveKeyGoogle;

        [DataIndex(7)]
        [XmlAttribute]
        public string AchieveKeyIos;

        [DataIndex(8)]
        [XmlIgnore]
        public string LocalizationKey
        {
            // Derived on each read and never stored; for example Id 12 gives "Mission12".
            get { return "Mission" + this.Id; }
        }

        public MissionData()
        {

        }

        public MissionData(SerializationInfo info, StreamingContext context)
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
            writer.Write(this.Level);
            writer.Write((byte)this.Category);
            writer.Write(this.Requirement);
            // Cast to int so the cost is written as a plain four-byte integer, matching the
            // ReadInt32 in Load.
            writer.Write((int)this.Cost);
            // A true flag followed by the string marks a present key; a lone false marks null,
            // which Write(string) could not accept directly.
            if (this.AchieveKeyGoogle != null)
            {
                writer.Write(true);
                writer.Write(this.AchieveKeyGoogle);
            }
            else
            {
                writer.Write(false);
            }

            if (this.AchieveKeyIos != null)
            {
                writer.Write(true);
                writer.Write(this.AchieveKeyIos);
            }
            else
            {
                writer.Write(false);
            }
        }

        public static MissionData Load(BinaryReader reader)
        {
            var missionData = new MissionData
                              {
                                  Id = reader.ReadInt32(),
                                  Level = reader.ReadInt32(),
                                  Category = (MissionCategory)reader.ReadByte(),
                                  Requirement = reader.ReadInt32(),
                                  Cost = reader.ReadInt32(),
                              };

            // Each flag decides whether a string follows; when it is false the key stays null.
            if (reader.ReadBoolean())
            {
                missionData.AchieveKeyGoogle = reader.ReadString();
            }

            if (reader.ReadBoolean())
            {
                missionData.AchieveKeyIos = reader.ReadString();
            }

            return missionData;
        }
    }
}
