/*
 * Holds the asset source of the deprecation popup prefab in the popups group.
 */
using Framework.Assets;

namespace Game.Popups
{
    public static class DefaultAssetRepoNames
    {
        public static readonly AssetSource DeprecationPopup = new AssetSource("DeprecationPopup.prefab", "popups");
    }
}
