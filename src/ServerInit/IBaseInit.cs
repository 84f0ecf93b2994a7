using System.IO;

namespace ServerInit
{
	/// <summary>
	/// A record that can write itself for the server: as a binary stream or as one byte buffer.
	/// </summary>
	public interface IBaseInit
	{
		void SaveBinary(BinaryWriter writer);

		byte[] SaveBinary();
	}
}
