// Stand-in for Unity's UnityEvent<T0> (UnityEngine.Events): runtime listeners.
using System;

namespace UnityEngine.Events
{
	public class UnityEvent<T0>
	{
		private Action<T0> _calls;

		public void AddListener(Action<T0> call) => _calls += call;

		public void Invoke(T0 arg0) => _calls?.Invoke(arg0);
	}
}
