using System.IO;
using ICSharpCode.SharpZipLib.Zip;

/// <summary>
/// Packs bytes as a zip archive of one named entry, and reads that entry back.
/// </summary>
public static class Zip
{
	public static byte[] ZipIt(byte[] data, string entryName)
	{
		MemoryStream memoryStream = new MemoryStream();
		using (ZipOutputStream zipStream = new ZipOutputStream(memoryStream))
		{
			zipStream.IsStreamOwner = false;
			ZipEntry entry = new ZipEntry(entryName);
			entry.Size = data.Length;
			zipStream.PutNextEntry(entry);
			zipStream.Write(data, 0, data.Length);
			zipStream.CloseEntry();
			zipStream.Finish();
		}
		byte[] result = memoryStream.ToArray();
		memoryStream.Close();
		return result;
	}

	/// <summary>
	/// The bytes of the named entry, or null when the archive has no such entry.
	/// </summary>
	public static byte[] UnZipIt(byte[] data, string entryName)
	{
		using (ZipInputStream zipStream = new ZipInputStream(new MemoryStream(data)))
		{
			ZipEntry entry;
			while ((entry = zipStream.GetNextEntry()) != null)
			{
				if (entry.Name != entryName)
				{
					continue;
				}
				MemoryStream output = new MemoryStream();
				zipStream.CopyTo(output);
				return output.ToArray();
			}
		}
		return null;
	}
}
