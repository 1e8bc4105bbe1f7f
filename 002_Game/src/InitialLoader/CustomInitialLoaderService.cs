/*
 * Runs the startup loading chain. It fetches game data from the server, stores it in the data
 * service, and has the base class load the asset manifest. It then shows any configured initial
 * message or deprecation popup, and finally either signs in automatically or picks the login page.
 * Step ids 1 to 4 report progress, and SetIsError ends the chain when game data or the manifest
 * fails to load, or when a blocking popup was shown. _prefabToLoad records whether Login or Lobby
 * follows once SetIsDone is called. An automatic sign-in is polled each tick through DidItSignIn
 * until the login model reports connected or error.
 */
using Framework.Common;
using Framework.Data;
using Framework.Popups;
using Framework.Popups.Message;
using Framework.Purchases;
using Framework.Utils;
using Game.Data;
using Game.Login;
using Game.Popups;
using Game.Server;
using UnityEngine;

namespace Game.InitialLoader
{
    public class CustomInitialLoaderService : InitialLoaderService
    {
        /// <summary>
        /// Login or Lobby, chosen just before SetIsDone; it keeps its default (Login) until then.
        /// </summary>
        internal PrefabToLoad _prefabToLoad;

        private IDataService _dataService;
        private bool _autoLogin;

        public CustomInitialLoaderService()
        {
            // Read once at construction: only the stored value 1 enables automatic sign-in, and a
            // missing key counts as 0.
            _autoLogin = PlayerPrefsProxy.GetInt("autoLogin", 0) == 1;

            _dataService = Locator.Get<IDataService>();
        }

        public override void Load()
        {
            SetStepId(1);
            // The response arrives asynchronously in OnLoadGameDataResponse, which continues the
            // chain.
            Locator.Get<IRemoteCaller>().Call<GameDataModel>(EndPoints.LoadGameData, EndPoints.GetLoadGameDataRequest(), OnLoadGameDataResponse);
        }

        private void OnLoadGameDataResponse(GameDataModel gameData)
        {
            if (gameData != null)
            {
                SetStepId(2);
                // Must be stored before the manifest load, because TryToSignin reads game_configs
                // from the data service afterwards.
                _dataService.GameData = gameData;
                base.LoadManifest();
            }
            else
            {
                Debug.LogWarning("GameData Error!");
                SetIsError();
            }
        }

        /// <summary>
        /// Called back by the base class once the LoadManifest started in OnLoadGameDataResponse
        /// finishes.
        /// </summary>
        protected override void OnAssetManifestLoaded(bool success)
        {
            if (success)
            {
                TryToSignin();
            }
            else
            {
                Debug.LogWarning("Asset Manifest Not Loaded!");
                SetIsError();
            }
        }

        private void TryToSignin()
        {
            SetStepId(3);

            // Set by a blocking initial message or a hard deprecation; when set, startup ends in
            // error instead of reaching sign-in.
            bool mustBlock = false;

            //Show initial message?
            InitialMessageDataModel initialMessage = JSONParser.FromJsonString<InitialMessageDataModel>(_dataService.GameData.game_configs.initial_message);

            if (initialMessage != null)
            {
                if (initialMessage.active == 1)
                {
                    MessagePromptModel prompt = new MessagePromptModel(initialMessage.title, initialMessage.message,
                        initialMessage.block == 1);
                    Locator.Get<MessagePromptDeliveryService>().Deliver(prompt);

                    // The same block flag decides whether the prompt is modal and whether startup
                    // stops.
                    mustBlock = initialMessage.block == 1;
                }
            }

            //  !!! BLOCK THIS ONE!!! 
            //deprecated or not
            if (System.Convert.ToInt32(_dataService.GameData.game_configs.version_code_deprecated) >= Locator.Get<Framework.Settings>().Version.VersionCode)
            {
                // The client is deprecated when its VersionCode is at or below the configured
                // code; for example, a configured "12" with client 12 gives a hard popup and
                // blocks. The soft check only runs when the hard one fails, so a configured soft
                // "15" with client 14 shows a non-blocking popup.
                Locator.Get<IPopupsStackService>().AddPopup(DefaultAssetRepoNames.DeprecationPopup,
                    new DeprecationModel(_dataService.GameData.game_configs.hard_deprecation_message, true));
                mustBlock = true;
            }
            //soft deprecated or not
            else if (System.Convert.ToInt32(_dataService.GameData.game_configs.version_code_soft_deprecated) >= Locator.Get<Framework.Settings>().Version.VersionCode)
            {
                Locator.Get<IPopupsStackService>().AddPopup(DefaultAssetRepoNames.DeprecationPopup,
                    new DeprecationModel(_dataService.GameData.game_configs.soft_deprecation_message, false));
            }

            if (!mustBlock)
            {
                LoginService loginService = Locator.Get<LoginService>();

                // Auto sign-in needs the stored flag plus a non-empty saved username and password;
                // otherwise the login page is chosen at once.
                if (_autoLogin && !string.IsNullOrEmpty(loginService.Model.Username) && !string.IsNullOrEmpty(loginService.Model.Password))
                {
                    loginService.SignIn();

                    // DidItSignIn is polled until it returns true.
                    Framework.Ticker.TickerController.AddFunctionCoroutine(DidItSignIn);
                }
                else
                {
                    LoadLoginPage();
                }
            }
            else
            {
                Debug.LogWarning("LoadUserData Error!");
                SetIsError();
            }
        }

        /// <summary>
        /// Ends loading successfully with the login screen as the destination.
        /// </summary>
        private void LoadLoginPage()
        {
            _prefabToLoad = PrefabToLoad.Login;
            SetStepId(4);
            SetIsDone();
        }

        private bool DidItSignIn()
        {
            LoginService loginService = Locator.Get<LoginService>();

            // Neither connected nor failed yet, so the ticker keeps calling.
            if (!loginService.Model.Connected && !loginService.Model.DidError)
            {
                return false;
            }

            if (loginService.Model.Connected)
            {
                _prefabToLoad = PrefabToLoad.Lobby;
                SetStepId(4);
                SetIsDone();
            }
            else
            {
                if (loginService.Model.DidError)
                {
                    Debug.LogWarning("OnSignIn Error!");

                    // A failed auto sign-in clears the stored flag, so the next launch goes
                    // straight to the login page.
                    PlayerPrefsProxy.SetInt("autoLogin", 0);
                    _autoLogin = false;
                    LoadLoginPage();
                }
            }

            return true;
        }

        internal enum PrefabToLoad
        {
            Login,
            Lobby
        }
    }
}
