// Stand-in for Unity's Animation (UnityEngine): named by typeof only.
namespace UnityEngine
{
	public class Animation : Behaviour
	{
	}
}
