// Stand-in for Unity's RectTransform (UnityEngine): a size; the rect is centred on the position.
namespace UnityEngine
{
	public sealed class RectTransform : Transform
	{
		internal RectTransform _match;

		[field: SerializeField] public Vector2 sizeDelta { get; set; }

		public Rect rect => new(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);

		internal bool Contains(Vector2 point)
		{
			if (_match)
				return _match.Contains(point);
			Vector2 size = Vector3.Scale(sizeDelta, lossyScale), centre = position;
			return Mathf.Abs(point.x - centre.x) < Mathf.Abs(size.x) / 2 && Mathf.Abs(point.y - centre.y) < Mathf.Abs(size.y) / 2;
		}
	}
}
