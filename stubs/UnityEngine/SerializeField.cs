// Stand-in for Unity's SerializeField (UnityEngine): marks a serialised field.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}
}
