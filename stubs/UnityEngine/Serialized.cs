// Stand-in for Unity's serialisation (UnityEngine): which fields Unity serialises; filled and copied as Unity does.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Serialized
	{
		private const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		private static readonly Dictionary<Type, FieldInfo[]> _fields = new();

		internal static FieldInfo[] Fields(Type type)
		{
			if (_fields.TryGetValue(type, out var fields))
				return fields;
			var list = new List<FieldInfo>();
			for (var t = type; t != null && t != typeof(Object); t = t.BaseType)
				foreach (var f in t.GetFields(All | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute))
						&& (f.IsPublic || f.IsDefined(typeof(SerializeField))) && IsSerializable(f.FieldType))
						list.Add(f);
			return _fields[type] = list.ToArray();
		}

		private static bool IsSerializable(Type t)
		{
			if (t.IsArray)
				return IsSerializable(t.GetElementType());
			// List<T> lives in a System namespace and fails this test, so this stub neither fills
			// nor copies List fields. Unity does serialise a List<T> of serialisable elements.
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| !t.IsAbstract && !t.IsInterface && !typeof(Delegate).IsAssignableFrom(t) && t.Namespace?.StartsWith("System") != true
				&& (t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false));
		}

		internal static object New(Type t) => t.IsValueType || t.GetConstructor(All, Type.EmptyTypes) != null
			? Activator.CreateInstance(t, true)
			: RuntimeHelpers.GetUninitializedObject(t);

		internal static void Fill(object target, int depth)
		{
			foreach (var f in Fields(target.GetType()))
			{
				var t = f.FieldType;
				if (t.IsValueType || typeof(Object).IsAssignableFrom(t))
					continue;
				var value = f.GetValue(target);
				if (value == null)
					f.SetValue(target, value = t == typeof(string) ? "" : t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) : New(t));
				if (depth < 8 && value is not string && !t.IsArray)
					Fill(value, depth + 1);
			}
		}

		internal static void Copy(object from, object to, Dictionary<object, object> map)
		{
			foreach (var f in Fields(from.GetType()))
				f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		private static object CopyValue(object value, Dictionary<object, object> map)
		{
			switch (value)
			{
				case null:
				case string:
					return value;
				case Object o:
					return map.TryGetValue(o, out var mapped) ? mapped : o;
				case Array array:
					var arrayCopy = (Array)array.Clone();
					for (var i = 0; i < array.Length; i++)
						arrayCopy.SetValue(CopyValue(array.GetValue(i), map), i);
					return arrayCopy;
				default:
					if (value.GetType().IsValueType)
						return value;
					// Copies use the value's runtime type, whereas Unity, without
					// SerializeReference, uses the field's declared type.
					var copy = New(value.GetType());
					Copy(value, copy, map);
					return copy;
			}
		}
	}
}
