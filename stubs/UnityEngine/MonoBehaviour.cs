// Stand-in for Unity's MonoBehaviour (UnityEngine): a script; its messages are sent by name.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool _awoken, _started, _running;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError($"Coroutine couldn't be started because the game object '{name}' is inactive!");
				return null;
			}
			var coroutine = new Coroutine(this, routine);
			if (!coroutine.Step())
				Host._coroutines.Add(coroutine);
			return coroutine;
		}

		public void StopAllCoroutines()
		{
			Host._coroutines.RemoveAll(c => c._owner == this);
		}

		internal void UpdateState()
		{
			if (_destroyed)
				return;
			if (!_awoken && gameObject.activeInHierarchy)
			{
				_awoken = true;
				Host.Send(this, "Awake");
			}
			if (!_destroyed && isActiveAndEnabled != _running)
			{
				_running = !_running;
				Host.Send(this, _running ? "OnEnable" : "OnDisable");
			}
		}

		internal void Disable()
		{
			if (!_running)
				return;
			_running = false;
			Host.Send(this, "OnDisable");
		}
	}
}
