// Stand-in for Unity's BaseInputModule (UnityEngine.EventSystems): input module base.
namespace UnityEngine.EventSystems
{
	public abstract class BaseInputModule : MonoBehaviour
	{
	}
}
