// Stand-in for Unity's SpriteRenderer (UnityEngine): a sprite's size.
namespace UnityEngine
{
	public class SpriteRenderer : Component
	{
		[field: SerializeField] public Vector2 size { get; set; }
	}
}
