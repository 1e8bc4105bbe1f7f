// Stand-in for Unity's Texture (UnityEngine): an image size.
namespace UnityEngine
{
	public class Texture : Object
	{
		[field: SerializeField] public int width { get; set; }
		[field: SerializeField] public int height { get; set; }
	}
}
