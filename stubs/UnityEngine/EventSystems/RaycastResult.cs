// Stand-in for Unity's RaycastResult (UnityEngine.EventSystems): an object under a point.
namespace UnityEngine.EventSystems
{
	public struct RaycastResult
	{
		public GameObject gameObject { get; set; }
	}
}
