using ServerDataAttribute;
using ServerInit;
using System.IO;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ServerActions;
using UnityEngine;


namespace DataModel.DataSpace
{
    /// <summary>
    /// Settings of one car, filled from the XML attributes named on each field.
    /// </summary>
    public class CarClass : BaseInit<CarClass>
    {
		/// <summary>
        /// ID машины
		/// </summary>
		[XmlAttribute("carId")]
		[DataIndex(0)]
		public CarId CarId;

		/// <summary>
        /// ID класса
		/// </summary>
		[XmlAttribute("classId")]
		[DataIndex(1)]
		public ClassId ClassId;

		/// <summary>
        /// ID сабкласса
		/// </summary>
		[XmlAttribute("subClassId")]
		[DataIndex(2)]
		public SubClassId SubClassId;

		/// <summary>
        /// Множитель дохода
		/// </summary>
		[XmlAttribute("incomeFactor")]
		[DataIndex(3)]
		public float IncomeFactor;

		[XmlAttribute("needLevel")]
		[DataIndex(9)]
		public int needLevel;

        [XmlAttribute("speed")]
        [DataIndex(4)]
        public float Speed;

        /// <summary>
        /// Кило-Метр Кого-Ча
        /// km/h
        /// </summary>
        [XmlAttribute("speedText")]
        [DataIndex(13)]
        public int SpeedText;

        /// <summary>
        /// Данные о весе машины переведенны в грамы
        /// из-за того что Unity обрабатывает данные в грамах 
        /// </summary>
		[XmlAttribute("weight")]
		[DataIndex(7)]
		public float Weight;

        [XmlAttribute("weightText")]
        [DataIndex(14)]
        public string WeightText;

        /// <summary>
        /// Дополнительный параметр сцепления с дорогой
        /// Влияет на движение машины по вертикали
        /// чем больше, тем машину меньше кидает
        /// </summary>
		[XmlAttribute("wheel")]
		[DataIndex(5)]
		public float Wheel;

        [XmlAttribute("wheelText")]
        [DataIndex(15)]
        public int WheelText;

        /// <summary>
        /// Множитель очков в бонусах
        /// </summary>
		[XmlAttribute("pointsFactor")]
		[DataIndex(6)]
		public float PointsFactor;

        /// <summary>
        /// Очки за бонусы
        /// </summary>
        [XmlAttribute("pointsFactorText")]
        [DataIndex(16)]
        public int PointsFactorText;
                
        /// <summary>
        /// новое на клиент - время действия установленного бонуса
        /// </summary>
        [XmlAttribute("nitroTime")]
		[DataIndex(10)]
		public int NitroTime;

        /// <summary>
        /// Нитро/бонус безобразия
        /// </summary>
        [XmlAttribute("nitro")]
        [DataIndex(17)]
        public float Nitro;

        /// <summary>
        /// Количество жизней у выбранной машины
        /// </summary>
        [XmlAttribute("lifes")]
		[DataIndex(11)]
		public int Lifes;
               
		[XmlAttribute("fuel")]
		[DataIndex(8)]
		public int Fuel;

        [XmlAttribute("maxFuel")]
        [DataIndex(12)]
        public int MaxFuel;


        public CarClass() : base()
        { }
        /// <summary>
        /// Deserialization constructor; hands the stored state to the base type.
        /// </summary>
        public CarClass(SerializationInfo info, StreamingContext context) : base(info, context)
        { }


        #region bin

        /// <summary>
        /// Writes an 11-byte record: three id bytes, then IncomeFactor and Weight as 4-byte floats.
        /// Load reads the same order, so any change must be made in both.
        /// </summary>
        public override void SaveBinary(BinaryWriter writer)
		{
                // Ids are narrowed to one byte, so only values 0 to 255 survive the round trip.
                writer.Write((byte)CarId);
                writer.Write((byte)ClassId);
                writer.Write((byte)SubClassId);

                writer.Write(IncomeFactor);
                writer.Write(Weight);
		}

        public override byte[] SaveBinary()
        {
            return ServerActions.ServerActions.Serialize(this);
        }

		/// <summary>
		/// Only the five written fields are read; the rest keep defaults, e.g. Speed 0 and
		/// WeightText null.
		/// </summary>
		public static CarClass Load(BinaryReader reader)
		{
            var item = new CarClass();
                item.CarId = (CarId)reader.ReadByte();
					item.ClassId = (ClassId)reader.ReadByte();
					item.SubClassId = (SubClassId)reader.ReadByte();

                item.IncomeFactor = reader.ReadSingle();
				item.Weight = reader.ReadSingle();

            return item;
		}

		#endregion
    }
}
