// Stand-in for Unity's Sprite (UnityEngine): an image asset.
namespace UnityEngine
{
	public class Sprite : Object
	{
	}
}
