// Stand-in for Unity's RawImage (UnityEngine.UI): shows a texture.
namespace UnityEngine.UI
{
	public class RawImage : Graphic
	{
		[field: SerializeField] public Texture texture { get; set; }
	}
}
