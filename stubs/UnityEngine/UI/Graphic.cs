// Stand-in for Unity's Graphic (UnityEngine.UI): a coloured UI element.
namespace UnityEngine.UI
{
	public abstract class Graphic : MonoBehaviour
	{
		[field: SerializeField] public Color color { get; set; } = Color.white;
		[field: SerializeField] public bool raycastTarget { get; set; } = true;

		public RectTransform rectTransform => transform as RectTransform ?? (RectTransform)gameObject.AddComponent(typeof(RectTransform));
	}
}
