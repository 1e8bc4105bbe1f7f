/*
 * Resolves localization keys from a flat key-to-text dictionary and replaces registered tokens in
 * the results. The language lives in LocalizationModel and is persisted under the language
 * preference key. SetLocalizationFromResources loads Resources/Localization/<language> as JSON,
 * falling back to the default language. SetLocalization installs the dictionary, saves the
 * language, asks DynamicLocalizationService to reload its keys and raises the model change.
 * Lookups fall back to the supplied default text.
 */
using System;
using System.Collections.Generic;
using Framework.Common;
using Framework.Common.Text;
using Framework.Console;
using Framework.Data;
using UnityEngine;

namespace Framework.Text
{
    public class LocalizationService : ILocalizationService
    {
        public const string DefaultLanguage = "en";

        public LocalizationModel Model { get; }
        
        private Dictionary<string, string> _dictionary = new();
        private Dictionary<string, Func<string>> _tokens = new();

        public LocalizationService()
        {
            Model = new LocalizationModel
            {
	            Language = PlayerPrefsProxy.GetString("language", DefaultLanguage) 
            };

            if (GameConsole.IsInitialized)
            {
	            GameConsole.AddCallback("Localization", "Set Language", SetLocalizationFromResources, "Set the localization string locale, for example: en. Requires restart!");
            }
        }


        public string GetLanguage()
        {
            return Model.Language;
        }
        
        
        public void SetCurrentLocalizationFromResources()
        {
            SetLocalizationFromResources(Model.Language);
        }


        public void SetLocalizationFromResources(string language)
        {
            var json = Resources.Load<TextAsset>($"Localization/{language}");
            // A missing language other than the default falls back to en and records en as the
            // language; for example, fr without a resource ends up stored as en.
            if (!json && language != DefaultLanguage)
            {
                Debug.LogWarning($"[Localization] Language '{language}' was not found, downloading 'en' instead!");
                json = Resources.Load<TextAsset>($"Localization/{DefaultLanguage}");
                language = DefaultLanguage;
            }
            SetLocalization(language, JSONParser.FromJsonString<Dictionary<string, string>>(json.text, false));
        }


        public void SetLocalization(string language, Dictionary<string, string> d)
        {
            _dictionary = d;
            Debug.Log($"[Localization] Setting Language to '{language}'");
            Model.Language = language;
            PlayerPrefsProxy.SetString("language", language);
            Locator.Get<DynamicLocalizationService>().ReloadKnownLocalizationKeys();
            // The change is raised last, after the dictionary and language are set, so listeners
            // read the new values.
            Model.RaiseChange();
        }


        public string Localize(LocalizableString ls)
        {
	        return Localize(ls.LocalizationKey, ls.DefaultString);
        }


        public void AddToDictionary(string key, string text)
        {
	        // Empty keys or texts are ignored, and an existing key is overwritten.
	        if (_dictionary != null && !string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(text))
		        _dictionary[key] = text;
        }
        
        public string Localize(string localizationKey, string defaultString = "")
        {
	        if (_dictionary == null || localizationKey == null)
		        return defaultString;

	        return _dictionary.TryGetValue(localizationKey, out var result) ? result : defaultString;
        }


        public void RegisterToken(string key, Func<string> value)
        {
	        _tokens[key] = value;
        }


        public string ReplaceTokens(string s)
        {
	        if (s != null)
	        {
		        // Each token's function runs at replacement time and only when its key occurs;
		        // with a token {name} returning Player, Hello {name} becomes Hello Player.
		        foreach (var kvp in _tokens)
		        {
			        if (s.Contains(kvp.Key))
				        s = s.Replace(kvp.Key, kvp.Value());
		        }   
	        }

	        return s;
        }
    }
}
