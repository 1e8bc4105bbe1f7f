/*
 * Contract for the language service: it chooses and loads a language's strings from Resources, and
 * turns keys or LocalizableStrings into text, with an optional default string.
 */
using Framework.Common.Text;
using Framework.Text;

namespace Framework.Common
{
    public interface ILocalizationService
    {
        LocalizationModel Model { get; }
        string GetLanguage();
        void SetCurrentLocalizationFromResources();
        void SetLocalizationFromResources(string language);
        string Localize(LocalizableString ls);
        string Localize(string localizationKey, string defaultString = "");
        string ReplaceTokens(string s);
    }
}
