// Stand-in for Unity's PointerEventData (UnityEngine.EventSystems): a pointer's position and target.
namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		private readonly EventSystem _eventSystem;

		public PointerEventData(EventSystem eventSystem)
		{
			_eventSystem = eventSystem;
		}

		public Vector2 position { get; set; }
		public GameObject pointerEnter { get; set; }
		public int pointerId { get; set; }
	}
}
