/*
 * Extension methods that localize a LocalizableString through the located ILocalizationService,
 * returning an empty string for null.
 */
using Framework.Common;
using Framework.Common.Text;

namespace Framework.Text
{
    public static class LocalizableStringExtension
    {
        public static string Localize(this LocalizableString ls)
        {
            return ls != null ? Locator.Get<ILocalizationService>().Localize(ls.LocalizationKey, ls.DefaultString) : string.Empty;
        }

        
        public static string LocalizeWithTokens(this LocalizableString ls)
        {
            // The service is located before the null check, and tokens are replaced after the key
            // lookup.
            var s = Locator.Get<ILocalizationService>();
            return ls != null ? s.ReplaceTokens(s.Localize(ls.LocalizationKey, ls.DefaultString)) : string.Empty;
        }
    }
}
