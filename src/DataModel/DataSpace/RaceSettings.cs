/*
 * Holds race balance settings: cost, rewards, traffic and combo values, pursuit, nitro and
 * level-up factors, and a cop list. There are three ways to store them. XML uses plain int wrapper
 * properties, MongoDB skips those wrappers, and SaveBinary and Load handle every field as a flat
 * binary record in one fixed order. Reward and combo values are kept in anti-cheat ObscuredInt
 * fields and converted to and from int at each of these boundaries.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;

using CodeStage.AntiCheat.ObscuredTypes;

using DataModel.ArcadeSpace;

using MongoDB.Bson.Serialization.Attributes;

using ServerInit;

using UnityEngine;

namespace DataModel.DataSpace
{
    public class RaceSettings: BaseInit<RaceSettings>
    {
        public int RaceCost;

        /// <summary>
        /// The XML serializer sees this plain int under the element name BaseReward, while the
        /// ObscuredInt field behind it is hidden from XML. BsonIgnore keeps this wrapper out of
        /// MongoDB documents.
        /// </summary>
        [XmlElement("BaseReward")]
        [BsonIgnore]
        public int XmlBaseReward
        {
            get
            {
                return BaseReward;
            }
            set
            {
                BaseReward = value;
            }
        }
        [XmlIgnore]
        public ObscuredInt BaseReward;

        public float TrafficFactorDefault;

        public float TrafficFactorTruck;
        public float TrafficFactorPolice;
        public float TrafficFactorTaxi;
        public float TrafficFactorFriend;

        /// <summary>
        /// Same wrapper pattern as XmlBaseReward, here for Combo2; Combo3 and Combo4 below follow
        /// it too.
        /// </summary>
        [XmlElement("Combo2")]
        [BsonIgnore]
        public int XmlCombo2
        {
            get { return Combo2; }
            set { Combo2 = value; }
        }
        [XmlIgnore]
        public ObscuredInt Combo2;

        [XmlElement("Combo3")]
        [BsonIgnore]
        public int XmlCombo3
        {
            get { return Combo3; }
            set { Combo3 = value; }
        }
        [XmlIgnore]
        public ObscuredInt Combo3;

        [XmlElement("Combo4")]
        [BsonIgnore]
        public int XmlCombo4
        {
            get { return Combo4; }
            set { Combo4 = value; }
        }
        [XmlIgnore]
        public ObscuredInt Combo4;

        public float PursuitLevelFactor;

        public int PursuitPoints;

        public float PursuitDecreaseFactor;

        public float DistanceBalanceFactor;

        public float NitroFactor;

        public float LevelUpFactor;
        public float LevelUpIncomeFactor;

        public CopSettings[] Cops;

        public float MirrorsFactor;
        public float NearmissFactor;

        /// <summary>
        /// The field order here is the binary format itself. Load reads the same sequence with no
        /// per-field tags or lengths, so adding, removing or reordering a field here must be
        /// mirrored in Load.
        /// </summary>
        public override void SaveBinary(BinaryWriter writer)
        {
            writer.Write( RaceCost );
            // The int cast turns the obscured value into a plain Int32, written as four bytes that
            // Load reads back with ReadInt32.
            writer.Write( ( int )BaseReward );
            writer.Write( TrafficFactorDefault );
            writer.Write( TrafficFactorTruck );
            writer.Write( TrafficFactorPolice );
            writer.Write( TrafficFactorTaxi );
            writer.Write( TrafficFactorFriend );
            writer.Write( ( int )Combo2 );
            writer.Write( ( int )Combo3 );
            writer.Write( ( int )Combo4 );
            writer.Write( PursuitLevelFactor );
            writer.Write( PursuitPoints );
            writer.Write( PursuitDecreaseFactor );
            writer.Write( DistanceBalanceFactor );
            writer.Write( NitroFactor );
            writer.Write( LevelUpFactor );
            writer.Write( LevelUpIncomeFactor );
            // The cop list sits between the level-up factors and MirrorsFactor, so Load must read
            // it at that same point using CopSettings.Load.
            writer.Write( Cops, ( item, binaryWriter ) => item.SaveBinary( binaryWriter ) );
            writer.Write( MirrorsFactor );
            writer.Write( NearmissFactor );
        }

        public static RaceSettings Load( BinaryReader reader )
        {
            return new RaceSettings
            {
                RaceCost = reader.ReadInt32(),
                BaseReward = reader.ReadInt32(),
                TrafficFactorDefault = reader.ReadSingle(),
                TrafficFactorTruck = reader.ReadSingle(),
                TrafficFactorPolice = reader.ReadSingle(),
                TrafficFactorTaxi = reader.ReadSingle(),
                TrafficFactorFriend = reader.ReadSingle(),
                Combo2 = reader.ReadInt32(),
                Combo3 = reader.ReadInt32(),
                Combo4 = reader.ReadInt32(),
                PursuitLevelFactor = reader.ReadSingle(),
                PursuitPoints = reader.ReadInt32(),
                PursuitDecreaseFactor = reader.ReadSingle(),
                DistanceBalanceFactor = reader.ReadSingle(),
                NitroFactor = reader.ReadSingle(),
                LevelUpFactor = reader.ReadSingle(),
                LevelUpIncomeFactor = reader.ReadSingle(),
                Cops = reader.ReadArray( CopSettings.Load ),
                MirrorsFactor = reader.ReadSingle(),
                NearmissFactor = reader.ReadSingle()
            };
        }
    }
}
