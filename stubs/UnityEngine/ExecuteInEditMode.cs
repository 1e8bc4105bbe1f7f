// Stand-in for Unity's ExecuteInEditMode (UnityEngine): an editor marker.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}
}
