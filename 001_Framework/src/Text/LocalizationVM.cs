/*
 * Exposes the located localization service to view bindings: its model's Language is published as
 * an observable value, and GetLanguage, both resource loaders and Localize become named actions.
 */
using Framework.Common;
using Framework.Common.Text;
using Framework.Mvvm;

namespace Framework.Text
{
    public class LocalizationVM: ViewModelService<LocalizationModel, ILocalizationService>
    {
        protected override void LocateServiceModel()
        {
            // The service's own model object is used here, not a new one.
            Model = Locator.Get<ILocalizationService>().Model;
        }
        
        protected override void SetObservables()
        {
            Set(nameof(Model.Language), M?.Language);
        }


        protected override void OnServiceInitialized()
        {
            SetAction(nameof(S.GetLanguage), () => S.GetLanguage());
            SetAction(nameof(S.SetCurrentLocalizationFromResources), () => S.SetCurrentLocalizationFromResources());
            SetAction<string>(nameof(S.SetLocalizationFromResources), s => S.SetLocalizationFromResources(s));
            SetAction<LocalizableString>(nameof(S.Localize), l => S.Localize(l));
        }
    }
}
