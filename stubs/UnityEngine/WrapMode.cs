// Stand-in for Unity's WrapMode (UnityEngine): curve wrapping, Unity's values.
namespace UnityEngine
{
	public enum WrapMode
	{
		Clamp = 1, ClampForever = 8
	}
}
