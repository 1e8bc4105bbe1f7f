// Stand-in for Unity's TouchPhase (UnityEngine): a touch's state.
namespace UnityEngine
{
	public enum TouchPhase
	{
		Began, Moved, Stationary, Ended, Canceled
	}
}
