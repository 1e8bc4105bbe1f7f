// Stand-in for Unity's SpaceAttribute (UnityEngine): inspector spacing.
namespace UnityEngine
{
	public class SpaceAttribute : System.Attribute
	{
	}
}
