// Stand-in for Anti-Cheat Toolkit's ObscuredPrefs: prefs kept through UnityEngine.PlayerPrefs,
// the key and value stored XOR-ed with the crypto key (and Base64), so the prefs file holds no
// plain text. SetNewCryptoKey changes the key for later reads and writes.
using System;
using System.Text;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public static class ObscuredPrefs
	{
		static string cryptoKey = "ObscuredPrefs";

		public static void SetNewCryptoKey(string newKey)
		{
			cryptoKey = newKey;
		}

		public static void SetInt(string key, int value)
		{
			SetString(key, value.ToString());
		}

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return int.TryParse(GetString(key, null), out value) ? value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			PlayerPrefs.SetString(Encrypt(key), Encrypt(value));
		}

		public static string GetString(string key, string defaultValue)
		{
			string stored = PlayerPrefs.GetString(Encrypt(key), null);
			return stored == null ? defaultValue : Decrypt(stored);
		}

		public static bool HasKey(string key)
		{
			return PlayerPrefs.HasKey(Encrypt(key));
		}

		public static void DeleteKey(string key)
		{
			PlayerPrefs.DeleteKey(Encrypt(key));
		}

		static byte[] Xor(byte[] data)
		{
			byte[] keyBytes = Encoding.UTF8.GetBytes(cryptoKey);
			for (int i = 0; i < data.Length; i++)
				data[i] ^= keyBytes[i % keyBytes.Length];
			return data;
		}

		static string Encrypt(string text)
		{
			return Convert.ToBase64String(Xor(Encoding.UTF8.GetBytes(text)));
		}

		static string Decrypt(string text)
		{
			return Encoding.UTF8.GetString(Xor(Convert.FromBase64String(text)));
		}
	}
}

namespace CodeStage.AntiCheat.Storage
{
	// The game imports this namespace and takes nothing from it.
	internal static class StorageMarker
	{
	}
}
