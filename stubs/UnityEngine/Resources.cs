// Stand-in for Unity's Resources (UnityEngine): files under <output>/Resources and host-registered prefabs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
	public static class Resources
	{
		private static readonly Dictionary<string, GameObject> _prefabs = new();
		private static readonly Dictionary<string, Object> _assets = new();
		private static readonly JsonSerializerOptions _json = new()
		{
			IncludeFields = true,
			Converters = { new JsonStringEnumConverter() }
		};

		private static string Folder => Path.Combine(AppContext.BaseDirectory, "Resources");

		public static void AddPrefab(string path, GameObject template)
		{
			template.transform.Detach();
			template._detached = true;
			template.Refresh();
			template.SetActive(true);
			_prefabs[path] = template;
		}

		public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

		public static Object Load(string path, Type type)
		{
			if (_prefabs.TryGetValue(path, out var prefab))
				return type.IsInstanceOfType(prefab) ? prefab : prefab.GetComponent(type);
			if (typeof(ScriptableObject).IsAssignableFrom(type))
				return LoadAsset(path, type);
			if (type.IsAssignableFrom(typeof(TextAsset)))
				foreach (var extension in new[] { ".json", ".txt", ".bytes" })
				{
					var file = Path.Combine(Folder, path + extension);
					// Each call makes a new TextAsset, whereas Unity gives back the same loaded
					// asset.
					if (File.Exists(file))
						return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
				}
			return null;
		}

		internal static void Reset()
		{
			_prefabs.Clear();
			_assets.Clear();
		}

		private static Object LoadAsset(string path, Type type)
		{
			if (!_assets.TryGetValue(path, out var asset))
			{
				var file = Path.Combine(Folder, path + ".json");
				if (!File.Exists(file))
					return null;
				using var document = JsonDocument.Parse(File.ReadAllText(file));
				var root = document.RootElement;
				var script = root.TryGetProperty("m_Script", out var s) ? FindType(s.GetString()) : null;
				asset = _assets[path] = ScriptableObject.CreateInstance(script ?? type);
				asset.name = Path.GetFileName(path);
				FillJson(asset, root);
			}
			return type.IsInstanceOfType(asset) ? asset : null;
		}

		private static void FillJson(object target, JsonElement json)
		{
			foreach (var property in json.EnumerateObject())
			{
				var field = Array.Find(Serialized.Fields(target.GetType()), f => f.Name == property.Name);
				field?.SetValue(target, FromJson(property.Value, field.FieldType));
			}
		}

		private static object FromJson(JsonElement json, Type type)
		{
			if (json.ValueKind == JsonValueKind.Null)
				return null;
			if (typeof(Object).IsAssignableFrom(type))
				return json.ValueKind == JsonValueKind.String ? Load(json.GetString(), type) : null;
			if (type.IsArray)
			{
				var array = Array.CreateInstance(type.GetElementType(), json.GetArrayLength());
				var i = 0;
				foreach (var item in json.EnumerateArray())
					array.SetValue(FromJson(item, type.GetElementType()), i++);
				return array;
			}
			if (json.ValueKind == JsonValueKind.Object && type.Namespace?.StartsWith("System") != true)
			{
				var value = Serialized.New(type);
				Serialized.Fill(value, 0);
				FillJson(value, json);
				return value;
			}
			return JsonSerializer.Deserialize(json.GetRawText(), type, _json);
		}

		private static Type FindType(string name)
		{
			foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
				if (assembly.GetType(name) is Type loaded)
					return loaded;
			foreach (var file in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
				try
				{
					if (Assembly.Load(AssemblyName.GetAssemblyName(file)).GetType(name) is Type found)
						return found;
				}
				catch (BadImageFormatException)
				{
					// A native library, not an assembly.
				}
			return null;
		}
	}
}
