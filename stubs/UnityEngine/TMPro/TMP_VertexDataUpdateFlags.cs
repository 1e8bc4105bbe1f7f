// Stand-in for TextMesh Pro's TMP_VertexDataUpdateFlags (TMPro): vertex data flags.
using System;

namespace TMPro
{
	[Flags]
	public enum TMP_VertexDataUpdateFlags
	{
		Vertices = 0x1, All = 0xFF
	}
}
