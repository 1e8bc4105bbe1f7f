// Stand-in for Unity's PlayerPrefs (UnityEngine): kept in memory.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, object> _values = new();

		public static string GetString(string key, string defaultValue = "") => _values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
		public static int GetInt(string key, int defaultValue = 0) => _values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) => _values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
		public static void SetString(string key, string value) => _values[key] = value;
		public static void SetInt(string key, int value) => _values[key] = value;
		public static void SetFloat(string key, float value) => _values[key] = value;
		public static bool HasKey(string key) => _values.ContainsKey(key);
		public static void DeleteKey(string key) => _values.Remove(key);
		public static void DeleteAll() => _values.Clear();

		public static void Save()
		{
			// Kept in memory only: there is no file to write.
		}
	}
}
