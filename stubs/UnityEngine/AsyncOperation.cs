// Stand-in for Unity's AsyncOperation (UnityEngine): completed in the frame loop.
using System;

namespace UnityEngine
{
	public class AsyncOperation
	{
		private Action<AsyncOperation> _completed;

		public bool isDone { get; private set; }

		public event Action<AsyncOperation> completed
		{
			add
			{
				if (isDone)
					value(this);
				else
					_completed += value;
			}
			remove => _completed -= value;
		}

		internal void SetDone()
		{
			isDone = true;
			_completed?.Invoke(this);
		}
	}
}
