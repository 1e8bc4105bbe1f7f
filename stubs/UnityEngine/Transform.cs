// Stand-in for Unity's Transform (UnityEngine): hierarchy, local position, scale and z rotation.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform _parent;
		internal readonly List<Transform> _children = new();

		[field: SerializeField] public Vector3 localPosition { get; set; }

		[field: SerializeField] public Vector3 localScale { get; set; } = Vector3.one;

		[field: SerializeField] public Vector3 localEulerAngles { get; set; }

		public Transform parent
		{
			get => _parent;
			set => SetParent(value);
		}

		public int childCount => _children.Count;

		public Vector3 position
		{
			get => _parent is null ? localPosition : _parent.TransformPoint(localPosition);
			set => localPosition = _parent is null ? value : _parent.InverseTransformPoint(value);
		}

		public Vector3 lossyScale => _parent is null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);

		public void SetParent(Transform parent, bool worldPositionStays = true)
		{
			if (ReferenceEquals(parent, _parent))
				return;
			Vector3 worldPosition = position, worldScale = lossyScale;
			var worldAngle = WorldAngle();
			Detach();
			_parent = parent;
			if (parent is not null)
				parent._children.Add(this);
			else if (!_gameObject._detached)
				Host._roots.Add(_gameObject);
			if (worldPositionStays)
			{
				position = worldPosition;
				localScale = parent is null ? worldScale : Divide(worldScale, parent.lossyScale);
				localEulerAngles = new Vector3(localEulerAngles.x, localEulerAngles.y, worldAngle - (parent is null ? 0 : parent.WorldAngle()));
			}
			_gameObject.Refresh();
		}

		public Transform GetChild(int index) => _children[index];

		public bool IsChildOf(Transform parent)
		{
			for (var t = this; t is not null; t = t._parent)
				if (ReferenceEquals(t, parent))
					return true;
			return false;
		}

		public int GetSiblingIndex() => _parent is null ? Host._roots.IndexOf(_gameObject) : _parent._children.IndexOf(this);

		public void SetAsLastSibling()
		{
			if (_parent is not null)
			{
				_parent._children.Remove(this);
				_parent._children.Add(this);
			}
			else if (Host._roots.Remove(_gameObject))
				Host._roots.Add(_gameObject);
		}

		public Vector3 TransformPoint(Vector3 position)
		{
			// Only the z Euler angle rotates the point; x and y are stored but ignored. Unity
			// applies the full 3D rotation.
			var p = Rotate(Vector3.Scale(position, localScale), localEulerAngles.z) + localPosition;
			return _parent is null ? p : _parent.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 position)
		{
			var p = (_parent is null ? position : _parent.InverseTransformPoint(position)) - localPosition;
			return Divide(Rotate(p, -localEulerAngles.z), localScale);
		}

		internal float WorldAngle() => localEulerAngles.z + (_parent is null ? 0 : _parent.WorldAngle());

		internal void Detach()
		{
			if (_parent is null)
				Host._roots.Remove(_gameObject);
			else
				_parent._children.Remove(this);
			_parent = null;
		}

		internal void MoveTo(Transform replacement)
		{
			replacement.localPosition = localPosition;
			replacement.localScale = localScale;
			replacement.localEulerAngles = localEulerAngles;
			replacement._parent = _parent;
			if (_parent is not null)
				_parent._children[_parent._children.IndexOf(this)] = replacement;
			foreach (var child in _children)
				child._parent = replacement;
			replacement._children.AddRange(_children);
		}

		private static Vector3 Rotate(Vector3 v, float degrees)
		{
			float r = degrees * Mathf.Deg2Rad, cos = Mathf.Cos(r), sin = Mathf.Sin(r);
			return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
		}

		private static Vector3 Divide(Vector3 a, Vector3 b) => new(a.x / b.x, a.y / b.y, a.z / b.z);
	}
}
