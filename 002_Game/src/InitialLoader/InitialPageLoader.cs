using Framework.Assets;
using Framework.Common;
using UnityEngine;

namespace Game.InitialLoader
{
    /// <summary>
    /// Opens the page chosen by the initial loader (Login or Lobby) once loading is done.
    /// </summary>
    public class InitialPageLoader : MonoBehaviour
    {
        private void Update()
        {
            if (Locator.Get<IInitialLoaderService>() is CustomInitialLoaderService loader && loader.Model.IsDone)
            {
                enabled = false;
                string page = loader._prefabToLoad == CustomInitialLoaderService.PrefabToLoad.Lobby ? "Lobby.prefab" : "Login.prefab";
                Locator.Get<IAssetService>().CreateAssetAsync<GameObject>(new AssetSource(page, "pages"), null, transform);
            }
        }
    }
}
