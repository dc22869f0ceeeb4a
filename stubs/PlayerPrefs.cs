// Stand-in for the Unity engine's PlayerPrefs: held in memory; where the host names a store file, it
// is read at the start and Save() writes it, KEY=VALUE a line.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs = new Dictionary<string, object>();
		static string store;

		public static void Load(string file)
		{
			store = file;
			if (!File.Exists(file)) return;
			foreach (string line in File.ReadAllLines(file).Where(l => l.Contains('=')))
			{
				string key = line.Substring(0, line.IndexOf('=')), value = line.Substring(key.Length + 1);
				prefs[key] = int.TryParse(value, out int number) ? number : value;
			}
		}

		public static IEnumerable<string> Lines() { return prefs.OrderBy(p => p.Key).Select(p => p.Key + "=" + p.Value); }

		public static int GetInt(string key) { return prefs.TryGetValue(key, out object v) && v is int i ? i : 0; }

		public static string GetString(string key) { return prefs.TryGetValue(key, out object v) && v is string s ? s : ""; }

		public static void SetInt(string key, int value) { prefs[key] = value; }

		public static void SetString(string key, string value) { prefs[key] = value; }

		public static bool HasKey(string key) { return prefs.ContainsKey(key); }

		public static void DeleteKey(string key) { prefs.Remove(key); }

		public static void DeleteAll() { prefs.Clear(); }

		public static void Save()
		{
			if (store != null) File.WriteAllLines(store, Lines());
		}
	}
}
