using System;
using System.Security.Cryptography;
using System.Text;
using CustomDataTypes;

namespace Crypto
{
	/// <summary>
	/// Signs a request: "sign" is the MD5 (lower-case hex) of the request's JSON text followed by
	/// the signing key. The key is a setting (environment variable GAME_SIGN_KEY, empty if unset).
	/// </summary>
	public static class Md5Calc
	{
		private const string signField = "sign";

		private static readonly string key = Environment.GetEnvironmentVariable("GAME_SIGN_KEY") ?? string.Empty;

		public static string GetSignedData(JSON data)
		{
			return GetSignedJSON(data).serialized;
		}

		public static JSON GetSignedJSON(JSON data)
		{
			data.fields.Remove(signField);
			data[signField] = Md5(data.serialized + key);
			return data;
		}

		private static string Md5(string text)
		{
			using (MD5 md5 = MD5.Create())
			{
				byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
				StringBuilder sb = new StringBuilder();
				foreach (byte b in hash)
				{
					sb.Append(b.ToString("x2"));
				}
				return sb.ToString();
			}
		}
	}
}
