using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Framework;
using Framework.Analytics;
using Framework.Common;
using Framework.Common.Data;
using Framework.Popups;
using Framework.Popups.Message;
using Framework.Purchases;
using Framework.Text;
using Framework.Tooltips;
using Framework.Utils;
using Game.Data;
using Game.Multiplayer;
using Game.Popups;
using Newtonsoft.Json;
using PlayerIOClient;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class StartTests : TestScene
    {
        [Fact]
        public void StartRegistersTheServicesLoadsAndOpensTheLoginPageAndQuitLogsOut()
        {
            StartServer();
            var main = StartGame();
            FramesUntil(() => main.transform.childCount > 0);

            Assert.Equal("Login(Clone)", main.transform.GetChild(0).name);
            var loader = Locator.Get<IInitialLoaderService>();
            Assert.Equal(4, loader.Model.StepId);
            Assert.False(loader.Model.IsError);
            Assert.IsType<MultiplayerServerService>(Locator.Get<IMultiplayerServerService>());
            Assert.IsType<PurchasesService>(Locator.Get<IPurchasesService>());
            Assert.NotNull(Locator.Get<BinaryDataConverterParser>());
            Assert.NotNull(Locator.Get<ITooltipService>());
            Assert.NotNull(Locator.Get<IDataService>().GameData);
            Assert.Equal("en", Locator.Get<ILocalizationService>().GetLanguage());
            Assert.Equal("Amount", Game.Languages.Words.amount.Localize());

            Locator.Get<IDataService>().UserData = new UserDataModel { id = 7, username = "quitter" };
            var room = new Client(7, "quitter").CreateRoom("UB2_v10", "quit", null);
            var joined = false;
            Locator.Get<IMultiplayerServerService>().JoinRoom(room, null, ok => joined = ok);
            Assert.True(joined);
            Assert.Equal(1, Online(room));
            Host.Quit();
            Assert.Equal(0, Online(room));
        }

        [Theory]
        [InlineData("10", "10", 0, 0, true, true)]
        [InlineData("5", "10", 0, 0, false, false)]
        [InlineData("5", "8", 1, 1, null, true)]
        [InlineData("5", "8", 1, 0, null, false)]
        public void LoaderPromptsTheInitialMessageAndOpensDeprecationThenStopsOrGoesOnToLogin(string hardCode, string softCode, int active, int block, bool? hard, bool error)
        {
            StartServer();
            var message = JsonConvert.SerializeObject(new { active, title = "T", message = "M", block });
            File.WriteAllText(Path.Combine(DataFolder, "game_data.json"), JsonConvert.SerializeObject(new
            {
                game_configs = new { initial_message = message, version_code_deprecated = hardCode, version_code_soft_deprecated = softCode, hard_deprecation_message = "H", soft_deprecation_message = "S" }
            }));

            Assert.Equal(error ? null : "Login(Clone)", Run());
            Assert.Equal(error, Locator.Get<IInitialLoaderService>().Model.IsError);
            var popups = ((PopupsStackService)Locator.Get<IPopupsStackService>()).Model.Popups;
            Assert.Equal(hard, popups.Select(p => p.Model).OfType<DeprecationModel>().SingleOrDefault()?.IsHard);
            var prompts = Locator.Get<MessagePromptDeliveryService>().Model.Prompts;
            Assert.Equal(active == 1, prompts.Any(p => p.Title == "T" && p.Message == "M" && p.Block == (block == 1)));
        }

        [Theory]
        [InlineData("secret", "Lobby(Clone)")]
        [InlineData("wrong", "Login(Clone)")]
        public void SavedCredentialsSignInToTheLobbyElseClearAutoLoginAndOpenLogin(string password, string page)
        {
            StartServer();
            File.WriteAllText(Path.Combine(DataFolder, "users.json"),
                $"[{{\"id\":42,\"username\":\"alice\",\"email\":\"a@b.c\",\"password\":\"{MiscUtils.MD5String("secret")}\"}}]");
            PlayerPrefs.SetString("username", "alice");
            PlayerPrefs.SetString("password", password);
            PlayerPrefs.SetInt("autoLogin", 1);

            Assert.Equal(page, Run());
            var signedIn = page == "Lobby(Clone)";
            Assert.Equal(signedIn ? 1 : 0, PlayerPrefs.GetInt("autoLogin"));
            Assert.Equal(signedIn ? "42 alice" : null, Locator.Get<IDataService>().UserData is { } u ? u.id + " " + u.username : null);
        }

        [Fact]
        public void NoServerEndsInError()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Resources.Load<Settings>("Settings").ServerUrl = $"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}/";
            listener.Stop();

            Assert.Null(Run());
            Assert.True(Locator.Get<IInitialLoaderService>().Model.IsError);
        }

        private static string Run()
        {
            Page("popups/DeprecationPopup.prefab");
            var main = StartGame();
            FramesUntil(() => main.transform.childCount > 0 || Locator.Exists<IInitialLoaderService>() && Locator.Get<IInitialLoaderService>().Model.IsError);
            Frames(3);
            return main.transform.childCount > 0 ? main.transform.GetChild(0).name : null;
        }

        private static int Online(string room)
        {
            return new Client(1, "x").ListRooms("UB2_v10").Single(r => r.Id == room).OnlineUsers;
        }
    }
}
