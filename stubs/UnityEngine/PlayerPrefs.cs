// Stand-in for Unity's PlayerPrefs (UnityEngine): kept in memory.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, object> _values = new();

		public static string GetString(string key, string defaultValue = "") => _values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
		public static int GetInt(string key, int defaultValue = 0) => _values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static void SetString(string key, string value) => _values[key] = value;
		public static void SetInt(string key, int value) => _values[key] = value;
		public static void DeleteAll() => _values.Clear();
	}
}
