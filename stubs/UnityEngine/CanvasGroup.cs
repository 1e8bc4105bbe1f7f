// Stand-in for Unity's CanvasGroup (UnityEngine): a group alpha.
namespace UnityEngine
{
	public class CanvasGroup : Behaviour
	{
		[field: SerializeField] public float alpha { get; set; } = 1;
	}
}
