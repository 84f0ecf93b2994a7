using System.IO;

namespace ServerInit
{
	/// <summary>
	/// A record that can write itself for the server as a binary stream.
	/// </summary>
	public interface IBaseInit
	{
		void SaveBinary(BinaryWriter writer);
	}
}
