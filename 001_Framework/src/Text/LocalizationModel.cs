/*
 * Observable model holding the current language code, starting at the service's default.
 */
using Framework.Common.Mvvm;

namespace Framework.Text
{
    public class LocalizationModel: ObservableModel
    {
        public string Language = LocalizationService.DefaultLanguage;
    }
}
