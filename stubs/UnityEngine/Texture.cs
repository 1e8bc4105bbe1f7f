// Stand-in for Unity's Texture (UnityEngine): an image.
namespace UnityEngine
{
	public class Texture : Object
	{
	}
}
