// Stand-in for Unity's TooltipAttribute (UnityEngine): an inspector tooltip.
namespace UnityEngine
{
	public class TooltipAttribute : System.Attribute
	{
		public TooltipAttribute(string tooltip)
		{
		}
	}
}
