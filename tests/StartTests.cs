using Framework.Analytics;
using Framework.Common;
using Framework.Common.Data;
using Framework.Purchases;
using Framework.Text;
using Framework.Tooltips;
using Game.Data;
using Game.Multiplayer;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class StartTests : TestScene
    {
        [Fact]
        public void StartRegistersTheServicesLoadsAndOpensTheLoginPage()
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
        }
    }
}
