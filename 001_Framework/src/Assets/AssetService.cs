/*
 * Loads prefabs and the asset manifest from Resources synchronously, but passes each result to its
 * callback through TickerController.AddFunctionCoroutine rather than calling the callback inline.
 * CreateAssetAsync instantiates the prefab at "Bundle/Name" and passes either the instance or its
 * T component, or null when the prefab is missing. LoadManifest only checks that the manifest text
 * parses as JSON, and reports true or false.
 */
using System;
using Framework.Ticker;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Framework.Assets
{
    public class AssetService : IAssetService
    {
        public void CreateAssetAsync<T>(AssetSource source, Action<T> onLoaded, Transform parent = null) where T : Object
        {
            var path = source.Bundle + "/" + source.Name;
            var template = Resources.Load<GameObject>(path);
            T asset = null;
            if (template != null)
            {
                var instance = Object.Instantiate(template, parent);
                // If T is GameObject or Object the instance itself passes; otherwise it looks up a
                // T component, giving null when there is none.
                asset = instance as T ?? instance.GetComponent(typeof(T)) as T;
            }
            else
            {
                Debug.LogWarning($"[AssetService] Asset '{path}' not found");
            }

            TickerController.AddFunctionCoroutine(() =>
            {
                onLoaded?.Invoke(asset);
                return true;
            });
        }

        public void LoadManifest(Action<bool> onLoaded)
        {
            var manifest = Resources.Load<TextAsset>("AssetManifest");
            var success = false;
            if (manifest != null)
            {
                try
                {
                    JToken.Parse(manifest.text);
                    success = true;
                }
                catch (Exception)
                {
                    Debug.LogWarning("[AssetService] AssetManifest is not valid JSON");
                }
            }

            TickerController.AddFunctionCoroutine(() =>
            {
                onLoaded?.Invoke(success);
                return true;
            });
        }
    }
}
