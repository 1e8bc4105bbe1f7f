// Stand-in for Unity's SpriteRenderer (UnityEngine): a sprite's size and colour.
namespace UnityEngine
{
	public class SpriteRenderer : Component
	{
		[field: SerializeField] public Vector2 size { get; set; }
		[field: SerializeField] public Color color { get; set; } = Color.white;
		[field: SerializeField] public Sprite sprite { get; set; }
	}
}
