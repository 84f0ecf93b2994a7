/*
 * Wraps the list of missions so the list can travel inside GameSettings; saving and loading just
 * pass each MissionData through its own SaveBinary and Load.
 */
namespace DataModel.DataSpace
{
    using System.IO;
    using System.Runtime.Serialization;

    using ServerInit;
    using ServerActions;

    public class MissionParams : BaseInit<MissionParams>
    {
        [DataIndex(0)]
        public MissionData[] MissionDatas;

        public MissionParams()
        {
            
        }

        public MissionParams(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
       
        public override byte[] SaveBinary()
        {
            return ServerActions.Serialize(this);
        }

        public override void SaveBinary(BinaryWriter writer)
        {
            // Each mission is written by its own SaveBinary, and Load below reads the list back
            // with ReadArray and MissionData.Load.
            writer.Write(this.MissionDatas, (item, binaryWriter) => item.SaveBinary(binaryWriter));
        }

        public static MissionParams Load(BinaryReader reader)
        {
            return new MissionParams
            {
                MissionDatas = reader.ReadArray(MissionData.Load),
            };
        }
    }
}
