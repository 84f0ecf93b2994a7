/*
 * Converts between strings and their raw UTF-16 memory at two bytes per char in machine byte
 * order, so "abc" becomes six bytes.
 */
using System.Security.Cryptography;
using System;

public static class StringsExt {
	public static byte[] GetBytes(this string str)
	{
		byte[] bytes = new byte[str.Length * sizeof(char)];
		System.Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length); 
		return bytes;
	}
	
	public static string GetString(this byte[] bytes)
	{
		// An odd byte count leaves the char array one byte short, and BlockCopy then throws.
		char[] chars = new char[bytes.Length / sizeof(char)];
		System.Buffer.BlockCopy(bytes, 0, chars, 0, bytes.Length);
		return new string(chars);
	}
}
