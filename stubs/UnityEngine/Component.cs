// Stand-in for Unity's Component (UnityEngine): a part of a GameObject.
namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject _gameObject;

		public GameObject gameObject => _gameObject;

		public Transform transform => _gameObject._transform;

		public T GetComponent<T>() => _gameObject.GetComponent<T>();

		public T GetComponentInChildren<T>() => _gameObject.GetComponentInChildren<T>();
	}
}
