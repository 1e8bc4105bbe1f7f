// Stand-in for Unity's WaitForEndOfFrame (UnityEngine): resumes the coroutine next frame.
namespace UnityEngine
{
	public sealed class WaitForEndOfFrame
	{
	}
}
