/*
 * Registers the game's services in the Locator at startup. It picks mock or real implementations
 * from CustomSettings, sets up analytics with two providers, and registers the binary data parser
 * and the data, loader and tooltip services. It then applies localization from resources. On
 * application quit it logs out of the multiplayer service if one is registered.
 */
using Framework;
using Framework.Analytics;
using Framework.Analytics.Providers;
using Framework.Assets;
using Framework.Common;
using Framework.Common.Data;
using Framework.Common.Mvvm;
using Framework.Data;
using Framework.Mvvm;
using Framework.Popups.Message;
using Framework.Purchases;
using Framework.Text;
using Framework.Tooltips;
using Framework.Utils;
using Game.Common.BinaryData.Generated;
using Game.Data;
using Game.Data.Mocks;
using Game.Multiplayer;
using System;
using UnityEngine;

namespace Game.InitialLoader
{
    public class GameCustomServices : CustomServices
    {
        public static Type[] NoStrip;

        public override void Init()
        {
            // The cast yields null if the settings asset is not a CustomSettings, and the next
            // line would then throw.
            CustomSettings customSettings = Locator.Get<Settings>().CustomSettings as CustomSettings;

            if (customSettings.UseRemoteCallerMock)
            {
                // Only the mock is registered here; when mocks are off, this method registers no
                // IRemoteCaller.
                Locator.Register<IRemoteCaller, RemoteCallerMock>(false);
            }
            
            if (customSettings.UseMultiplayerServerMock)
            {
                Locator.Register<IMultiplayerServerService, MultiplayerServerMockService>(false);
            } else
            {
                Locator.Register<IMultiplayerServerService, MultiplayerServerService>(false);
            }
            
            Locator.Register<IPurchasesService, PurchasesService>(false);

            // Registered as an instance so both providers can be chained onto it; Initialize runs
            // after both are added.
            Locator.Register<IAnalyticsService>(new AnalyticsService());
            Locator.Get<IAnalyticsService>().AddProvider(new GameAnalyticsProvider(
                "YOUR_GAMEANALYTICS_GAME_KEY",
                "YOUR_GAMEANALYTICS_SECRET_KEY",
                PlayerPrefsProxy.GetString("AnalyticsUID", Guid.NewGuid().ToString())
                ))
                .AddProvider(new UnityAnalyticsProvider()).Initialize();

            Locator.Register<BinaryDataConverterParser>(new BinaryDataConverterParser(new GameBinaryDataConverterGeneratedParsers()));

            Locator.Register<IDataService, DataService>(false);
            // Its constructor resolves IDataService, so that service has to be registered by the
            // time the loader is created.
            Locator.Register<IInitialLoaderService, CustomInitialLoaderService>(false);
            Locator.Register<ITooltipService, TooltipService>(false);
            Locator.Get<ILocalizationService>().SetCurrentLocalizationFromResources();

            // Static references to five Unity animation, sorting and playable types; nothing in
            // this method reads the array.
            NoStrip = new Type[5] { typeof(Animation)
                                , typeof(Animator)
                                , typeof(RuntimeAnimatorController)
                                , typeof(UnityEngine.Rendering.SortingGroup)
                                , typeof(UnityEngine.Playables.PlayableDirector)
            };
        }

        private void OnApplicationQuit()
        {
            // Exists guards against resolving an unregistered service during quit.
            if (Locator.Exists<IMultiplayerServerService>())
            {
                Locator.Get<IMultiplayerServerService>().Logout();
            }
        }
    }
} 
