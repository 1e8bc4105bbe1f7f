/*
 * Caches LocalizableString objects by key and fills their text from a remote endpoint. LoadKeys
 * filters out keys that are already cached or in flight, marks the rest as loading and requests
 * them in one call. The response updates existing entries in place, raising a change so bound
 * views refresh, or creates new ones. GetLocalization can hand out a placeholder before the text
 * arrives, which a later load then overwrites.
 */
using System.Collections.Generic;
using Framework.Common;
using Framework.Common.Text;
using Framework.Data;
using Framework.Mvvm;
using UnityEngine;

namespace Framework.Text
{
    public class DynamicLocalizationService
    {
        public const string DynamicLocalizationEndpoint = "DynamicLocalizationEndpoint";

        private Dictionary<string, LocalizableString> _dictionary = new();
        private List<string> _loading = new();

        
        public void LoadKeys(List<string> keys, bool reload = false)
        {
            if (keys.Count > 0)
            {
                // The caller's list is edited in place. Example: keys [a, b] with a cached and b
                // loading, and no reload, leave the list empty and make no call.
                if (!reload)
                    keys.RemoveAll(key => _dictionary.ContainsKey(key));
                keys.RemoveAll(key => _loading.Contains(key));
                if (keys.Count > 0)
                {
                    foreach (var k in keys)
                        _loading.Add(k);
                    Locator.Get<IRemoteCaller>().Call<Dictionary<string, string>>(DynamicLocalizationEndpoint, keys, loadedKeys =>
                    {
                        if (loadedKeys != null)
                        {
                            foreach (var kvp in loadedKeys)
                            {
                                if (_dictionary.TryGetValue(kvp.Key, out var ls))
                                {
                                    ls.DefaultString = kvp.Value;
                                    ObservableRegistry.RaiseChange<LocalizableString>(ls);
                                }
                                else
                                    _dictionary[kvp.Key] = new LocalizableString(kvp.Key, kvp.Value);
                            }
                        }
                        
                        // Keys leave the loading set whether or not the call returned data; a null
                        // response adds nothing.
                        foreach (var k in keys)
                            _loading.Remove(k);

                    }, null, false);
                }
            }
        }


        public void ReloadKnownLocalizationKeys()
        {
            if (_dictionary.Count > 0)
            {
                // Clearing the loading set first lets keys already in flight be requested again,
                // since LoadKeys skips loading keys.
                _loading.Clear();
                var keys = new List<string>(_dictionary.Keys);
                LoadKeys(keys, true);
            }
        }

        
        public bool IsKeyLoading(string key)
        {
            return _loading.Contains(key);
        }


        public bool HasKey(string key)
        {
            return _dictionary.ContainsKey(key);
        }

        
        public LocalizableString GetLocalization(string key, string defaultValue)
        {
            if (!_dictionary.ContainsKey(key))
                _dictionary[key] = new LocalizableString(key, defaultValue);
            return _dictionary[key];
        }

        
        public bool IsLoading()
        {
            return _loading.Count > 0;
        }
    }
}
