// Stand-in for Unity's Color (UnityEngine): an RGBA colour.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white => new(1, 1, 1);
		public static Color gray => new(0.5f, 0.5f, 0.5f);
		public static Color red => new(1, 0, 0);
		public static Color green => new(0, 1, 0);

		/// <summary>
		/// Exact comparison, unlike Unity, where nearly equal colours also compare equal.
		/// </summary>
		public static bool operator ==(Color x, Color y) => x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;
		public static bool operator !=(Color x, Color y) => !(x == y);

		public override bool Equals(object other) => other is Color c && this == c;
		public override int GetHashCode() => HashCode.Combine(r, g, b, a);
	}
}
