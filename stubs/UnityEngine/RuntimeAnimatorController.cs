// Stand-in for Unity's RuntimeAnimatorController (UnityEngine): named by typeof only.
namespace UnityEngine
{
	public class RuntimeAnimatorController : Object
	{
	}
}
