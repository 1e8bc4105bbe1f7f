// Stand-in for TextMesh Pro's TMP_MeshInfo (TMPro): the text's quad vertices.
using UnityEngine;

namespace TMPro
{
	public struct TMP_MeshInfo
	{
		public Vector3[] vertices;
	}
}
