using System;
using System.IO;
using System.Runtime.Serialization;
using CustomDataTypes;
using DataModel;

namespace ServerInit
{
	/// <summary>
	/// Base of every saved record: the DataIndex members go through BinaryFormatter, and each record
	/// writes its own binary layout in SaveBinary(BinaryWriter).
	/// </summary>
	[Serializable]
	public abstract class BaseInit<T> : DataSerializer<T>, IBaseInit
	{
		public BaseInit()
		{
		}

		public BaseInit(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// A record with no binary layout of its own writes nothing.
		/// </summary>
		public virtual void SaveBinary(BinaryWriter writer)
		{
		}

		public virtual byte[] SaveBinary()
		{
			return ServerActions.ServerActions.Serialize(this);
		}

		public virtual JSON SaveToJson()
		{
			return new JSON();
		}

		public void Save(BinaryWriter writer)
		{
			this.SaveBinary(writer);
		}

		public void AddSerializationTask(ValidationCategory vc, ThreadingMain.GenericTask.AdditionalKey ak, bool forced = false)
		{
			ServerActions.ServerActions.AddSerializationTask(this, vc, ak, forced);
		}
	}
}
