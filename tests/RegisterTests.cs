using System.IO;
using System.Threading;
using Framework.Common;
using Framework.Popups;
using Framework.Popups.Message;
using Framework.Utils;
using Game.Data;
using Game.Login;
using Xunit;

namespace Tests
{
    public class RegisterTests : TestScene
    {
        private RegisterVM _vm;
        private int _successes;

        private void OpenLoginPage()
        {
            StartServer();
            Page("pages/Login.prefab", typeof(RegisterVM));
            var main = StartGame();
            FramesUntil(() => main.transform.childCount > 0);
            Frames();
            _vm = main.transform.GetChild(0).GetComponent<RegisterVM>();
            _vm.Observables["_success"].OnChange += () => _successes++;
        }

        // Submits the fields; the spinner must show until the answer's prompt, and not after.
        private (string, string) Submit(string username, string password, string email)
        {
            var prompts = Locator.Get<MessagePromptDeliveryService>().Model.Prompts;
            var spinner = Locator.Get<LoadingSpinnerService>().Model;
            var count = prompts.Count;
            Set(_vm, "_username", username);
            Set(_vm, "_password", password);
            Set(_vm, "_email", email);
            Invoke(_vm, "_onSubmit");
            for (var i = 0; i < 300 && prompts.Count == count; i++)
            {
                Assert.True(spinner.IsLoading);
                Frames();
                Thread.Sleep(5);
            }
            Frames();
            Assert.False(spinner.IsLoading);
            return (prompts[^1].Title, prompts[^1].Message);
        }

        [Fact]
        public void NewUserRegistersThenSignsInWithTheSameCredentials()
        {
            OpenLoginPage();
            Assert.Equal(("Success", "Registration success"), Submit(" bob ", "s3cret ", "bob@mail.com"));
            Assert.Equal(1, _successes);
            var login = Locator.Get<LoginService>();
            Assert.Equal(("bob", "s3cret"), (login.Model.Username, login.Model.Password));
            login.SignIn();
            FramesUntil(() => login.Model.Connected || login.Model.DidError);
            Assert.True(login.Model.Connected);
            Assert.Equal("bob", Locator.Get<IDataService>().UserData.username);
        }

        [Fact]
        public void RejectedRegistrationsPromptTheirErrorAndStoreNothing()
        {
            OpenLoginPage();
            File.WriteAllText(Path.Combine(DataFolder, "users.json"),
                $"[{{\"id\":1,\"username\":\"ann\",\"password\":\"{MiscUtils.MD5String("pw")}\",\"email\":\"ann@mail.com\"}}]");
            Assert.Equal(("Error", "Fill all registration fields"), Submit("bob", "  ", "bob@mail.com"));
            Assert.Equal(("Error", "Use a proper email"), Submit("bob", "pw2", "bob.mail.com"));
            Assert.Equal(("Error", "Username already used"), Submit("ann", "pw2", "new@mail.com"));
            Assert.Equal(("Error", "Email already used"), Submit("bob", "pw2", "ann@mail.com"));
            Assert.Equal(0, _successes);
            Assert.Equal(("Success", "Registration success"), Submit("bob", "pw2", "new@mail.com"));
            Assert.Equal(1, _successes);
        }
    }
}
