/*
 * Serializable prefab address; AssetService loads it from Resources at Bundle + "/" + Name, for
 * example "Units/Hero".
 */
using System;

namespace Framework.Assets
{
    [Serializable]
    public class AssetSource
    {
        public string Name;
        public string Bundle;


        public AssetSource()
        {
        }


        public AssetSource(string name, string bundle)
        {
            Name = name;
            Bundle = bundle;
        }
    }
}
