// Stand-in for Unity's Image (UnityEngine.UI): shows a sprite.
namespace UnityEngine.UI
{
	public class Image : Graphic
	{
		[field: SerializeField] public Sprite sprite { get; set; }
	}
}
