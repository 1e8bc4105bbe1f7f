// Stand-in for Unity's Application (UnityEngine): Quit goes through Host.Quit.
namespace UnityEngine
{
	public static class Application
	{
		public static void Quit() => Host.Quit();
	}
}
