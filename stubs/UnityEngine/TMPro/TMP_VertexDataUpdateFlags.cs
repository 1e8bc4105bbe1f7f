// Stand-in for TextMesh Pro's TMP_VertexDataUpdateFlags (TMPro): vertex data flags.
using System;

namespace TMPro
{
	[Flags]
	public enum TMP_VertexDataUpdateFlags
	{
		None = 0x0, Vertices = 0x1, Uv0 = 0x2, Uv2 = 0x4, Uv4 = 0x8, Colors32 = 0x10, All = 0xFF
	}
}
