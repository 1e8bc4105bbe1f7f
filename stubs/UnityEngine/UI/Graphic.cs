// Stand-in for Unity's Graphic (UnityEngine.UI): a coloured UI element.
namespace UnityEngine.UI
{
	public abstract class Graphic : MonoBehaviour
	{
		[field: SerializeField] public Color color { get; set; } = Color.white;

		public RectTransform rectTransform => transform as RectTransform ?? (RectTransform)gameObject.AddComponent(typeof(RectTransform));
	}
}
