// Stand-in for Unity's PlayableDirector (UnityEngine.Playables): named by typeof only.
namespace UnityEngine.Playables
{
	public class PlayableDirector : Behaviour
	{
	}
}
