// Stand-in for Unity's WrapMode (UnityEngine): curve wrapping, Unity's values.
namespace UnityEngine
{
	public enum WrapMode
	{
		Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8
	}
}
