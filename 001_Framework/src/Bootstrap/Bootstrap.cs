/*
 * On Start it enables the console, registers Settings and the core services eagerly, lets the
 * attached CustomServices add the game's own, then starts the initial loader; Update calls
 * TickerController.Update each frame.
 */
using Framework.Assets;
using Framework.Common;
using Framework.Console;
using Framework.Popups;
using Framework.Text;
using Framework.Ticker;
using UnityEngine;

namespace Framework
{
    public class Bootstrap : MonoBehaviour
    {
        private void Start()
        {
            GameConsole.Initialize();
            Locator.Register<Settings>(Resources.Load<Settings>("Settings"));
            Locator.Register<ILocalizationService, LocalizationService>(false);
            Locator.Register<IRemoteCaller, RemoteCaller>(false);
            Locator.Register<IAssetService, AssetService>(false);
            Locator.Register<IPopupsStackService, PopupsStackService>(false);

            // Init must register an IInitialLoaderService, since Locator.Get gives null for an
            // unregistered interface.
            GetComponent<CustomServices>().Init();
            Locator.Get<IInitialLoaderService>().Load();
        }

        private void Update()
        {
            TickerController.Update();
        }
    }
}
