/*
 * Holds the selected car id and the list of car specifications, and raises events when the
 * selection changes or a car is added. Two property pairs expose the same fields: the plain ones
 * raise events, while the Xml-prefixed ones set the fields directly for serializers. SaveBinary
 * and Load must use the same order, writing the selected id as one byte and then the
 * specifications array.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using ServerActions;
using ServerInit;

namespace DataModel.DataSpace
{
	[Serializable]
	public class CarParams : BaseInit<CarParams>
	{
		private CarId _currentCar;
		private CarSpecification[] _cars;

		public event Action<CarId> CurrentCarChangedEvent;
		public event Action<CarSpecification[]> CarsChangedEvent;

		public CarParams(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		public CarParams()
		{

		}

		public CarParams(CarId currentCar, CarSpecification[] cars)
		{
			_currentCar = currentCar;
			_cars = cars;
		}

		/// <summary>
		/// Each specification is cloned one by one, so edits to the copy's cars leave this instance
		/// alone. Event subscribers are not carried over, and _cars must not be null.
		/// </summary>
		public CarParams Clone()
		{
			return new CarParams
			{
				_currentCar = _currentCar,
				_cars = _cars.Select(specification => specification.Clone()).ToArray()
			};
		}

		[XmlIgnore]
		public CarId CurrentCar
		{
			get { return _currentCar; }
			set
			{
				// Assigning the id that is already selected raises no event.
				if (_currentCar != value)
				{
					_currentCar = value;

					if (CurrentCarChangedEvent != null)
					{
						CurrentCarChangedEvent(_currentCar);
					}
				}
			}
		}

		[DataIndex(0)]
		[XmlElement("CurrentCar")]
		[BsonIgnore]
		public CarId XmlCurrentCar
		{
			get { return _currentCar; }
			set { _currentCar = value; }
		}

		[XmlIgnore]
		public CarSpecification[] Cars
		{
			get { return _cars; }
		}

		[DataIndex(1)]
		[XmlElement("Car")]
		public CarSpecification[] XmlCars
		{
			get { return _cars; }
			set { _cars = value; }
		}

		public void Add(CarSpecification car)
		{
			// Builds a new array instead of changing the old one, so arrays handed out earlier
			// through Cars stay as they were.
			_cars = _cars.Concat(new[]
			{
				car
			}).ToArray();

			if (CarsChangedEvent != null)
			{
				CarsChangedEvent(_cars);
			}
		}

		public override byte[] SaveBinary()
		{
			return ServerActions.ServerActions.Serialize(this);
		}

		public override void SaveBinary(BinaryWriter writer)
		{
			writer.Write((byte) _currentCar);
			writer.Write(_cars, (specification, binaryWriter) => specification.SaveBinary(binaryWriter));
		}

		public new static CarParams Load(BinaryReader reader)
		{
			return new CarParams((CarId) reader.ReadByte(),
				reader.ReadArray(CarSpecification.Load));
		}
	}
}
