// Stand-in for Unity's DisallowMultipleComponent (UnityEngine): an editor marker.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class DisallowMultipleComponent : Attribute
	{
	}
}
