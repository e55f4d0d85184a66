// Stand-in for the game engine's PlayerPrefs: key/value pairs kept in a file under persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	/// <summary>Read lazily from persistentDataPath/playerprefs.txt; written on every change. The
	/// scripts keep whole numbers only.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, int> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null) Load();
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) { int v; return Values.TryGetValue(key, out v) ? v : defaultValue; }

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			Save();
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}

		/// <summary>Lines of "key TAB value".</summary>
		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, int> kv in Values)
				sb.Append(kv.Key).Append('\t').Append(kv.Value.ToString(CultureInfo.InvariantCulture)).Append('\n');
			File.WriteAllText(FilePath, sb.ToString());
		}

		/// <summary>Forgets the cache so the next access reads the file again (EngineHost.Reset).</summary>
		internal static void Drop() { values = null; }

		static void Load()
		{
			values = new Dictionary<string, int>();
			if (!File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] parts = line.Split('\t');
				int v;
				if (parts.Length == 2 && int.TryParse(parts[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out v))
					values[parts[0]] = v;
			}
		}
	}
}
