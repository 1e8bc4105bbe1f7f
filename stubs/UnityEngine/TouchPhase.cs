// Stand-in for Unity's TouchPhase (UnityEngine): a touch's state.
namespace UnityEngine
{
	public enum TouchPhase
	{
		Began, Ended = 3
	}
}
