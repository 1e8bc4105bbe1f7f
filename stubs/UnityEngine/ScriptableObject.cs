// Stand-in for Unity's ScriptableObject (UnityEngine): a data asset.
using System;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type)
		{
			var asset = (ScriptableObject)Activator.CreateInstance(type, true);
			Serialized.Fill(asset, 0);
			return asset;
		}
	}
}
