/*
 * Loads a popup prefab through the asset service, passes the model to it, then records the popup
 * on the stack model and raises a change. The model is passed by reflection: on each MonoBehaviour
 * of the popup's root object, the first writable public property named Model whose type accepts
 * the model receives it. ViewModel<T> components therefore get it through their setter.
 */
using Framework.Assets;
using Framework.Common;
using Framework.Mvvm;
using UnityEngine;

namespace Framework.Popups
{
    public class PopupsStackService : ModelService<PopupsStackModel>, IPopupsStackService
    {
        public void AddPopup(AssetSource source, object model)
        {
            Locator.Get<IAssetService>().CreateAssetAsync<GameObject>(source, popup =>
            {
                // A failed load adds nothing to the stack and raises no change.
                if (popup == null)
                {
                    return;
                }

                // With a null model no component is touched, but the popup is still recorded.
                if (model != null)
                {
                    foreach (var component in popup.GetComponents<MonoBehaviour>())
                    {
                        foreach (var property in component.GetType().GetProperties())
                        {
                            if (property.Name == "Model" && property.CanWrite && property.PropertyType.IsInstanceOfType(model))
                            {
                                property.SetValue(component, model);
                                break;
                            }
                        }
                    }
                }

                Model.Popups.Add(new PopupsStackModel.Popup { GameObject = popup, Model = model });
                Model.RaiseChange();
            });
        }
    }
}
