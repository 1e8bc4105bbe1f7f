using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Framework.Assets
{
    public interface IAssetService
    {
        /// <summary>
        /// Instantiates the source's prefab under parent; onLoaded gets the object, or the
        /// component T of it.
        /// </summary>
        void CreateAssetAsync<T>(AssetSource source, Action<T> onLoaded, Transform parent = null) where T : Object;
        void LoadManifest(Action<bool> onLoaded);
    }
}
