// Stand-in for Unity's ScrollRect (UnityEngine.UI): scrolls content within its own rect.
namespace UnityEngine.UI
{
	public class ScrollRect : MonoBehaviour
	{
		[field: SerializeField] public RectTransform content { get; set; }

		public float horizontalNormalizedPosition
		{
			get
			{
				Measure(out var viewMin, out var contentMin, out _, out var hidden);
				return hidden > 0 ? (viewMin - contentMin) / hidden : viewMin > contentMin ? 1 : 0;
			}
			set
			{
				Measure(out var viewMin, out _, out var contentWidth, out var hidden);
				var p = content.position;
				content.position = new Vector3(viewMin - value * hidden + contentWidth / 2, p.y, p.z);
			}
		}

		private void Measure(out float viewMin, out float contentMin, out float contentWidth, out float hidden)
		{
			var view = (RectTransform)transform;
			var viewWidth = view.sizeDelta.x * view.lossyScale.x;
			contentWidth = content.sizeDelta.x * content.lossyScale.x;
			// The edges assume a centred pivot, whereas Unity measures the rects' actual bounds.
			viewMin = view.position.x - viewWidth / 2;
			contentMin = content.position.x - contentWidth / 2;
			hidden = contentWidth - viewWidth;
		}
	}
}
