// Stand-in for TextMesh Pro's TMP_CharacterInfo (TMPro): a laid-out character.
namespace TMPro
{
	public struct TMP_CharacterInfo
	{
		public char character;
		public bool isVisible;
		public int vertexIndex;
		public int materialReferenceIndex;
		public float baseLine;
	}
}
