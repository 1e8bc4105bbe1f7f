// Stand-in for Unity's UnityWebRequestAsyncOperation (UnityEngine.Networking): a request completed by Host.Frame.
namespace UnityEngine.Networking
{
	public class UnityWebRequestAsyncOperation : AsyncOperation
	{
		internal UnityWebRequestAsyncOperation(UnityWebRequest request)
		{
			webRequest = request;
		}

		public UnityWebRequest webRequest { get; }

		internal bool Poll()
		{
			if (!webRequest._task.IsCompleted)
				return false;
			if (!webRequest._disposed)
			{
				webRequest.Finish();
				SetDone();
			}
			return true;
		}
	}
}
