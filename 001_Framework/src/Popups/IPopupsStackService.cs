/*
 * Contract for opening a popup from an asset, with an optional model.
 */
using Framework.Assets;

namespace Framework.Popups
{
    public interface IPopupsStackService
    {
        void AddPopup(AssetSource source, object model);
    }
}
