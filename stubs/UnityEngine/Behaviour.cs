// Stand-in for Unity's Behaviour (UnityEngine): a component that can be disabled.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		[SerializeField] private bool _enabled = true;

		public bool enabled
		{
			get => _enabled;
			set
			{
				if (_enabled == value)
					return;
				_enabled = value;
				(this as MonoBehaviour)?.UpdateState();
			}
		}

		public bool isActiveAndEnabled => _enabled && gameObject.activeInHierarchy;
	}
}
