// Stand-in for Unity's Screen (UnityEngine): 1920x1080 unless the host sets it.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; set; } = 1920;
		public static int height { get; set; } = 1080;
	}
}
