/*
 * Loads the latest models for a lobby activity panel. The view model's Load action asks the
 * service to call the model endpoint with the "getLatestModels" event. A non-null result is stored
 * and a change is raised, and the bindings expose the models and whether any exist. A null
 * response leaves the previous list and raises nothing.
 */
using Framework.Common;
using Framework.Common.Data;
using Framework.Common.Mvvm;
using Framework.Mvvm;
using Framework.Popups.Message;
using Framework.Text;
using Game.Data;
using Game.Server;
using System;
using System.Collections.Generic;

namespace Game.Lobby
{
    public class LatestModelsActivityVM : ViewModelService<LatestModelsActivityModel, LatestModelsActivityService>
    {
        protected override void OnServiceInitialized()
        {
            SetAction("Load", () =>
            {
                S.Load();
            });
        }

        protected override void SetObservables()
        {
            SetList("Models", M?.Models);
            Set("HasModels", M?.HasModels);
        }
    }

    public class LatestModelsActivityService : ModelService<LatestModelsActivityModel>
    {
        public void Load()
        {
            Dictionary<string, object> request = EndPoints.GetRequestBase("event", "getLatestModels");
            
            Locator.Get<IRemoteCaller>().Call<ModelDataModel[]>(EndPoints.Model, request, OnLoadLatestModels);
        }

        private void OnLoadLatestModels(ModelDataModel[] models)
        {
            // A null result leaves the current list and bindings untouched.
            if(models != null)
            {
                Model.Models = models;
                Model.RaiseChange();
            }
        }
    }

    [Serializable]
    public class LatestModelsActivityModel : ObservableModel
    {
        public ModelDataModel[] Models;
        /// <summary>
        /// False both when nothing has loaded yet (null) and when the server returned an empty
        /// array.
        /// </summary>
        public bool HasModels { get => Models != null && Models.Length > 0; }
    }
}
