// Stand-in for Unity's StandaloneInputModule (UnityEngine.EventSystems): base for the project's module.
namespace UnityEngine.EventSystems
{
	public class StandaloneInputModule : BaseInputModule
	{
	}
}
