/*
 * Credentials plus the outcome of the last sign-in: Connected on success, DidError on failure.
 */
using Framework.Common.Mvvm;

namespace Game.Login
{
    public class LoginModel : ObservableModel
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public bool Connected { get; set; }
        public bool DidError { get; set; }
    }
}
