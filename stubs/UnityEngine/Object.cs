// Stand-in for Unity's Object (UnityEngine): destroyed objects equal null; Destroy, Instantiate, FindObjectsOfType.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal string _name = "";
		internal bool _destroyed;

		public string name
		{
			get => this is Component c ? c.gameObject._name : _name;
			set
			{
				if (this is Component c)
					c.gameObject._name = value;
				else
					_name = value;
			}
		}

		public static implicit operator bool(Object o) => o is not null && !o._destroyed;

		public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;

		public static bool operator !=(Object a, Object b) => !(a == b);

		public override bool Equals(object other) => ReferenceEquals(this, other);

		public override int GetHashCode() => base.GetHashCode();

		/// <summary>
		/// Takes effect at once, unlike Unity, which finishes destroying after the current Update
		/// loop.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (!obj)
				return;
			if (obj is GameObject g)
				g.DestroyHierarchy();
			else if (obj is Component c)
			{
				// Unity logs an error for a Transform instead.
				if (c is not Transform)
					c._gameObject.RemoveComponent(c);
			}
			else
				obj._destroyed = true;
		}

		public static Object Instantiate(Object original, Transform parent)
		{
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			// Other objects throw here; Unity also clones assets such as a ScriptableObject.
			var clone = GameObject.Clone(original as GameObject ?? ((Component)original).gameObject, map);
			clone._name += "(Clone)";
			foreach (var pair in map)
				Serialized.Copy(pair.Key, pair.Value, map);
			clone._detached = false;
			if (parent is null)
			{
				Host._roots.Add(clone);
				clone.Refresh();
			}
			else
				clone.transform.SetParent(parent, false);
			return original is Component ? (Object)map[original] : clone;
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate((Object)original, parent);

		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (var g in Host.Scene())
				if (g.activeInHierarchy)
				{
					found.AddRange(g._components.FindAll(type.IsInstanceOfType));
				}
			var result = (Object[])Array.CreateInstance(type, found.Count);
			found.CopyTo(result);
			return result;
		}

		public static T[] FindObjectsOfType<T>() where T : Object => (T[])FindObjectsOfType(typeof(T));

		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
	}
}
