/*
 * Base for the game's startup loader. A subclass implements Load and reports progress through the
 * Set helpers, which update the shared model and notify its listeners. It may also call
 * LoadManifest, whose result arrives in OnAssetManifestLoaded.
 */
using Framework.Assets;
using Framework.Mvvm;

namespace Framework.Common
{
    public abstract class InitialLoaderService : ModelService<InitialLoaderModel>, IInitialLoaderService
    {
        public abstract void Load();

        protected void SetStepId(int stepId)
        {
            Model.StepId = stepId;
            Model.RaiseChange();
        }

        protected void SetIsError()
        {
            Model.IsError = true;
            Model.RaiseChange();
        }

        protected void SetIsDone()
        {
            Model.IsDone = true;
            Model.RaiseChange();
        }

        protected void LoadManifest()
        {
            Locator.Get<IAssetService>().LoadManifest(OnAssetManifestLoaded);
        }

        protected abstract void OnAssetManifestLoaded(bool success);
    }
}
