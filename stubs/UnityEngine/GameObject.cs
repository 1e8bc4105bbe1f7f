// Stand-in for Unity's GameObject (UnityEngine): a scene object with components and activation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> _components = new();
		internal Transform _transform;
		internal bool _detached;
		private bool _activeSelf = true;
		private bool _destroying;

		public GameObject(string name, params Type[] components) : this(name, false)
		{
			foreach (var type in components)
				AddComponent(type);
		}

		internal GameObject(string name, bool detached)
		{
			_name = name;
			_detached = detached;
			Attach(_transform = new Transform());
			if (!detached)
				Host._roots.Add(this);
		}

		public Transform transform => _transform;

		public bool activeSelf => _activeSelf;

		public bool activeInHierarchy => _activeSelf && !_destroying
			&& (_transform._parent is null ? !_detached : _transform._parent._gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (_activeSelf == value)
				return;
			_activeSelf = value;
			if (!value)
				Host._coroutines.RemoveAll(c => c._owner && c._owner.transform.IsChildOf(transform));
			Refresh();
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type componentType)
		{
			if (typeof(Transform).IsAssignableFrom(componentType))
			{
				if (componentType == typeof(RectTransform) && _transform is not RectTransform)
					ReplaceTransform(new RectTransform());
				return _transform;
			}
			var component = (Component)Activator.CreateInstance(componentType, true);
			Attach(component);
			Serialized.Fill(component, 0);
			Refresh();
			return component;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

		public Component GetComponent(Type type) => _components.Find(type.IsInstanceOfType);

		public T[] GetComponents<T>() => _components.OfType<T>().ToArray();

		public T GetComponentInChildren<T>()
		{
			foreach (var g in Walk(new()))
				if (g.activeInHierarchy && g.GetComponent(typeof(T)) is T found)
					return found;
			return default;
		}

		internal void Attach(Component component)
		{
			component._gameObject = this;
			_components.Add(component);
		}

		internal void ReplaceTransform(Transform replacement)
		{
			_transform.MoveTo(replacement);
			_transform._destroyed = true;
			_components[0] = _transform = replacement;
			replacement._gameObject = this;
		}

		internal List<GameObject> Walk(List<GameObject> into)
		{
			into.Add(this);
			foreach (var child in _transform._children.ToArray())
				child._gameObject.Walk(into);
			return into;
		}

		internal void Refresh()
		{
			foreach (var g in Walk(new()))
				foreach (var c in g._components.ToArray())
					(c as MonoBehaviour)?.UpdateState();
		}

		internal void DestroyHierarchy()
		{
			if (_destroying)
				return;
			_destroying = true;
			var all = Walk(new());
			var behaviours = all.SelectMany(g => g._components).OfType<MonoBehaviour>().ToList();
			behaviours.ForEach(m => m.Disable());
			foreach (var m in behaviours)
				if (m._awoken)
					Host.Send(m, "OnDestroy");
			_transform.Detach();
			foreach (var g in all)
			{
				g._destroyed = true;
				g._components.ForEach(c => c._destroyed = true);
			}
		}

		internal void RemoveComponent(Component component)
		{
			if (component is MonoBehaviour m)
			{
				m.Disable();
				if (m._awoken)
					Host.Send(m, "OnDestroy");
			}
			_components.Remove(component);
			component._destroyed = true;
		}

		internal static GameObject Clone(GameObject source, Dictionary<object, object> map)
		{
			var clone = new GameObject(source._name, true) { _activeSelf = source._activeSelf };
			map[source] = clone;
			foreach (var c in source._components)
			{
				Component copy;
				if (c is Transform)
				{
					if (c is RectTransform)
						clone.ReplaceTransform(new RectTransform());
					copy = clone._transform;
				}
				else
					clone.Attach(copy = (Component)Activator.CreateInstance(c.GetType(), true));
				map[c] = copy;
			}
			foreach (var child in source._transform._children)
			{
				var g = Clone(child._gameObject, map);
				g._detached = false;
				g._transform._parent = clone._transform;
				clone._transform._children.Add(g._transform);
			}
			return clone;
		}
	}
}
