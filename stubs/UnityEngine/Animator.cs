// Stand-in for Unity's Animator (UnityEngine): named by typeof only.
namespace UnityEngine
{
	public class Animator : Behaviour
	{
	}
}
