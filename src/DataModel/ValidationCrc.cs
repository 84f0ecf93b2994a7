/*
 * Records GameDatas CRCs before and after an operation and writes or reads them as two 32-bit ints
 * in that order. The public constructor fills only BeforeOperationCrc; AfterOperationCrc stays 0
 * until assigned.
 */
using System.IO;
using DataModel.DataSpace;
using ServerInit;

namespace DataModel
{
    public class ValidationCrc : BaseInit<ValidationCrc>
    {
        public int BeforeOperationCrc;

        public int AfterOperationCrc;

        public ValidationCrc(GameDatas gameDatas)
        {
            BeforeOperationCrc = gameDatas.GetCrc();
        }

        /// <summary>
        /// This parameterless constructor lets Load build an instance without a GameDatas.
        /// </summary>
        private ValidationCrc()
        {}
        
        public override void SaveBinary(BinaryWriter writer)
        {
            writer.Write(BeforeOperationCrc);
            writer.Write(AfterOperationCrc);
        }

        public static ValidationCrc Load(BinaryReader reader)
        {
            return new ValidationCrc
            {
                BeforeOperationCrc = reader.ReadInt32(),
                AfterOperationCrc = reader.ReadInt32(),
            };
        }
    }
}
