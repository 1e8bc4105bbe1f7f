// Stand-in for Unity's Camera (UnityEngine): world units are screen units.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera main => FindObjectOfType<Camera>() ?? new GameObject("Main Camera").AddComponent<Camera>();

		public Vector3 WorldToScreenPoint(Vector3 position) => position;
	}
}
