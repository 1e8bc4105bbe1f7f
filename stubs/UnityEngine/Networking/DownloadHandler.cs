// Stand-in for Unity's DownloadHandler (UnityEngine.Networking): the body as text.
namespace UnityEngine.Networking
{
	public class DownloadHandler
	{
		public string text { get; internal set; }
	}
}
