// Stand-in for Unity's ExecuteAlways (UnityEngine): an editor marker.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteAlways : Attribute
	{
	}
}
