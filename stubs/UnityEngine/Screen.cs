// Stand-in for Unity's Screen (UnityEngine): 1080 high unless the host sets it.
namespace UnityEngine
{
	public static class Screen
	{
		public static int height { get; set; } = 1080;
	}
}
