// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredPrefs (library not present): saved
// settings by key, handed on to UnityEngine.PlayerPrefs (bools kept as int 1/0). No device lock.
using UnityEngine;

namespace CodeStage.AntiCheat.Storage
{
	public static class ObscuredPrefs
	{
		public static void SetInt(string key, int value)
		{
			// Saved as a plain PlayerPrefs entry under the given key, unlike ObscuredPrefs, which
			// encrypts the key and the value before storing them.
			PlayerPrefs.SetInt(key, value);
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			return PlayerPrefs.GetInt(key, defaultValue);
		}

		public static void SetBool(string key, bool value)
		{
			PlayerPrefs.SetInt(key, value ? 1 : 0);
		}

		public static bool GetBool(string key)
		{
			return GetBool(key, false);
		}

		public static bool GetBool(string key, bool defaultValue)
		{
			return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
		}

		public static void SetString(string key, string value)
		{
			PlayerPrefs.SetString(key, value);
		}

		public static string GetString(string key)
		{
			return GetString(key, string.Empty);
		}

		public static string GetString(string key, string defaultValue)
		{
			return PlayerPrefs.GetString(key, defaultValue);
		}

		public static bool HasKey(string key)
		{
			return PlayerPrefs.HasKey(key);
		}

		public static void DeleteKey(string key)
		{
			PlayerPrefs.DeleteKey(key);
		}
	}
}
