// Stand-in for Unity's PointerEventData (UnityEngine.EventSystems): a pointer's position and target.
namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public PointerEventData(EventSystem eventSystem)
		{
		}

		public Vector2 position { get; set; }
		public GameObject pointerEnter { get; set; }
	}
}
