/*
 * Serializable localization key with a default text, passed to ILocalizationService.Localize to
 * get the displayed string.
 */
using System;

namespace Framework.Common.Text
{
    [Serializable]
    public class LocalizableString
    {
        public string LocalizationKey;
        public string DefaultString;


        public LocalizableString()
        {
        }


        public LocalizableString(string localizationKey, string defaultString = "")
        {
            LocalizationKey = localizationKey;
            DefaultString = defaultString;
        }
    }
}
