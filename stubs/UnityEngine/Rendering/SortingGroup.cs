// Stand-in for Unity's SortingGroup (UnityEngine.Rendering): named by typeof only.
namespace UnityEngine.Rendering
{
	public class SortingGroup : Behaviour
	{
	}
}
