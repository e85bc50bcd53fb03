// Stand-in for PreviewLabs.PlayerPrefs, a saved key store: typed values kept in memory, written by
// Flush to a file in Application.persistentDataPath and read back from it on first use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace PreviewLabs
{
	public static class PlayerPrefs
	{
		private static Dictionary<string, object> values;
		private static string loadedFrom;

		private static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
		}

		/// <summary>
		/// Each line of the file holds a value's type, its key and the value, split by tabs.
		/// </summary>
		private static Dictionary<string, object> Values ()
		{
			if (loadedFrom != Application.persistentDataPath)
			{
				loadedFrom = Application.persistentDataPath;
				values = new Dictionary<string, object>();
				if (File.Exists(FilePath))
				{
					foreach (string line in File.ReadAllLines(FilePath))
					{
						string[] parts = line.Split('\t', 3);
						values[parts[1]] = Convert.ChangeType(parts[2], Type.GetType(parts[0]), CultureInfo.InvariantCulture);
					}
				}
			}
			return values;
		}

		private static T Get<T> (string key, T defaultValue)
		{
			object value;
			if (Values().TryGetValue(key, out value) && value is T)
			{
				return (T) value;
			}
			return defaultValue;
		}

		public static string GetString (string key, string defaultValue)
		{
			return Get(key, defaultValue);
		}

		public static int GetInt (string key, int defaultValue = 0)
		{
			return Get(key, defaultValue);
		}

		public static float GetFloat (string key, float defaultValue)
		{
			return Get(key, defaultValue);
		}

		public static bool GetBool (string key)
		{
			return Get(key, false);
		}

		public static void SetString (string key, string value)
		{
			Values()[key] = value;
		}

		public static void SetInt (string key, int value)
		{
			Values()[key] = value;
		}

		public static void SetFloat (string key, float value)
		{
			Values()[key] = value;
		}

		public static void SetBool (string key, bool value)
		{
			Values()[key] = value;
		}

		public static void DeleteAll ()
		{
			Values().Clear();
		}

		public static void Flush ()
		{
			File.WriteAllLines(FilePath, Values().Select(pair => pair.Value.GetType().FullName + "\t" + pair.Key + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture)));
		}
	}
}
