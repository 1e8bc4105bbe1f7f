// Stand-in for Unity's Rect (UnityEngine): a rectangle.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public float xMin => x;
		public float xMax => x + width;
		public float yMax => y + height;
		public Vector2 min => new(x, y);
		public Vector2 max => new(xMax, yMax);
	}
}
