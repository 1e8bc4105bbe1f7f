// Stand-in for Unity's KeyCode (UnityEngine): key codes, Unity's values.
namespace UnityEngine
{
	public enum KeyCode
	{
		Tab = 9, Return = 13, Escape = 27, Space = 32, KeypadEnter = 271, RightShift = 303, LeftShift, Mouse0 = 323
	}
}
