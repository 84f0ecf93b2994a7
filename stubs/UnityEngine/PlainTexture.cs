// Stand-in for the Unity engine: textures. They hold their size, pixels and loaded bytes;
// EncodeToPNG writes a real PNG of the pixels.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class Texture : Object
	{
		internal int m_Width;
		internal int m_Height;
	}

	public sealed class Texture2D : Texture
	{
		private Color[] m_Pixels;
		private byte[] m_Image;

		public Texture2D(int width, int height)
		{
			this.m_Width = width;
			this.m_Height = height;
		}

		private Color[] Pixels()
		{
			if (this.m_Pixels == null || this.m_Pixels.Length != this.m_Width * this.m_Height)
			{
				this.m_Pixels = new Color[Math.Max(0, this.m_Width * this.m_Height)];
			}
			return this.m_Pixels;
		}

		// Keeps the bytes; a PNG's size is read from its header.
		public bool LoadImage(byte[] data)
		{
			// Unity decodes the image into pixels and gives false for bytes it cannot decode; here
			// any non-empty data gives true, no pixels are decoded and a non-PNG leaves the size
			// unchanged.
			if (data == null || data.Length == 0)
			{
				return false;
			}
			this.m_Image = (byte[])data.Clone();
			this.m_Pixels = null;
			if (data.Length >= 24 && data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G')
			{
				this.m_Width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
				this.m_Height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			}
			return true;
		}

		public byte[] EncodeToPNG()
		{
			// Unity encodes the current pixels, whereas loaded bytes come back here exactly as
			// they were given, whatever their format.
			if (this.m_Image != null)
			{
				return (byte[])this.m_Image.Clone();
			}
			return Png.Encode(this.Pixels(), this.m_Width, this.m_Height);
		}

		private static class Png
		{
			private static uint[] s_Crc;

			public static byte[] Encode(Color[] pixels, int width, int height)
			{
				width = Math.Max(width, 1);
				height = Math.Max(height, 1);
				byte[] raw = new byte[height * (width * 4 + 1)];
				int k = 0;
				for (int y = height - 1; y >= 0; y--)
				{
					raw[k++] = 0;
					for (int x = 0; x < width; x++)
					{
						int i = y * width + x;
						Color32 c = i < pixels.Length ? (Color32)pixels[i] : new Color32(0, 0, 0, 0);
						raw[k++] = c.r;
						raw[k++] = c.g;
						raw[k++] = c.b;
						raw[k++] = c.a;
					}
				}
				MemoryStream packed = new MemoryStream();
				using (ZLibStream z = new ZLibStream(packed, CompressionLevel.Optimal, true))
				{
					z.Write(raw, 0, raw.Length);
				}
				MemoryStream png = new MemoryStream();
				png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
				byte[] header = new byte[13];
				BigEndian(header, 0, (uint)width);
				BigEndian(header, 4, (uint)height);
				header[8] = 8;
				header[9] = 6;
				Chunk(png, "IHDR", header);
				Chunk(png, "IDAT", packed.ToArray());
				Chunk(png, "IEND", new byte[0]);
				return png.ToArray();
			}

			private static void Chunk(Stream s, string type, byte[] data)
			{
				byte[] len = new byte[4];
				BigEndian(len, 0, (uint)data.Length);
				s.Write(len, 0, 4);
				byte[] body = new byte[4 + data.Length];
				for (int i = 0; i < 4; i++)
				{
					body[i] = (byte)type[i];
				}
				Array.Copy(data, 0, body, 4, data.Length);
				s.Write(body, 0, body.Length);
				byte[] crc = new byte[4];
				BigEndian(crc, 0, Crc(body));
				s.Write(crc, 0, 4);
			}

			private static void BigEndian(byte[] b, int at, uint v)
			{
				b[at] = (byte)(v >> 24);
				b[at + 1] = (byte)(v >> 16);
				b[at + 2] = (byte)(v >> 8);
				b[at + 3] = (byte)v;
			}

			private static uint Crc(byte[] data)
			{
				if (s_Crc == null)
				{
					uint[] table = new uint[256];
					for (uint n = 0; n < 256; n++)
					{
						uint c = n;
						for (int k = 0; k < 8; k++)
						{
							c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
						}
						table[n] = c;
					}
					s_Crc = table;
				}
				uint crc = 0xFFFFFFFFu;
				foreach (byte b in data)
				{
					crc = s_Crc[(crc ^ b) & 0xFF] ^ (crc >> 8);
				}
				return crc ^ 0xFFFFFFFFu;
			}
		}
	}
}
