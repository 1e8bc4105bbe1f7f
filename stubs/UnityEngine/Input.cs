// Stand-in for Unity's Input (UnityEngine): input set by the host; Down/Up last one frame.
namespace UnityEngine
{
	public static class Input
	{
		private static readonly System.Collections.Generic.HashSet<KeyCode> _held = new(), _down = new(), _up = new();

		public static Vector3 mousePosition { get; set; }
		public static Touch[] touches { get; private set; } = new Touch[0];
		public static int touchCount => touches.Length;

		public static bool GetKey(KeyCode key) => _held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => _down.Contains(key);
		public static bool GetKeyUp(KeyCode key) => _up.Contains(key);
		public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
		public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
		public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);

		public static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed ? _held.Add(key) : _held.Remove(key))
				(pressed ? _down : _up).Add(key);
		}

		public static void SetMouseButton(int button, bool pressed) => SetKey(KeyCode.Mouse0 + button, pressed);

		public static void SetTouches(params Touch[] value) => touches = value;

		internal static void EndFrame()
		{
			_down.Clear();
			_up.Clear();
		}

		internal static void Reset()
		{
			_held.Clear();
			EndFrame();
			mousePosition = Vector3.zero;
			touches = new Touch[0];
		}
	}
}
