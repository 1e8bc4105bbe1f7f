// Stand-in for Unity's Coroutine (UnityEngine): an iterator resumed once a frame.
using System;
using System.Collections;

namespace UnityEngine
{
	public sealed class Coroutine
	{
		internal readonly MonoBehaviour _owner;
		private readonly IEnumerator _routine;
		private int _frame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			_owner = owner;
			_routine = routine;
		}

		internal bool Step()
		{
			if (!_owner || !_owner.gameObject.activeInHierarchy)
				return true;
			// A yielded coroutine waits one frame, not until it ends as in Unity.
			if (_frame > Host._frame || _routine.Current is AsyncOperation { isDone: false })
				return false;
			try
			{
				if (!_routine.MoveNext())
					return true;
			}
			catch (Exception e)
			{
				Debug.LogError(e);
				return true;
			}
			_frame = Host._frame + 1;
			return false;
		}
	}
}
