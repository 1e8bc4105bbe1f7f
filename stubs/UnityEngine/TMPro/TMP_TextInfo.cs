// Stand-in for TextMesh Pro's TMP_TextInfo (TMPro): laid-out characters and mesh.
namespace TMPro
{
	public class TMP_TextInfo
	{
		public int characterCount;
		public TMP_CharacterInfo[] characterInfo = new TMP_CharacterInfo[0];
		public TMP_MeshInfo[] meshInfo = new TMP_MeshInfo[1];
	}
}
