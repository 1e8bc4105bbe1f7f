// Stand-in for Unity's HeaderAttribute (UnityEngine): an inspector heading.
namespace UnityEngine
{
	public class HeaderAttribute : System.Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}
}
