/*
 * Keeps login credentials in player prefs and signs in through the remote caller. The constructor
 * reloads saved credentials. SignIn clears both flags and sends the username with an MD5 of the
 * password. The response either stores the user in the data service and sets Connected, or sets
 * DidError; in both cases one change is raised. SignOut clears the stored credentials, the flag
 * and the user.
 */
using System;
using System.Collections.Generic;
using Framework.Common;
using Framework.Data;
using Framework.Utils;
using Game.Data;
using Game.Server;

namespace Game.Login
{
    public class LoginService
    {
        private const string USERNAME = "username";
        private const string PASSWORD = "password";

        public LoginModel Model { get; } = new LoginModel();

        public LoginService()
        {
            // Missing prefs give empty strings, not null.
            Model.Username = PlayerPrefsProxy.GetString(USERNAME, "");
            Model.Password = PlayerPrefsProxy.GetString(PASSWORD, "");
        }

        public void SetUsernameAndPassword(string username, string password)
        {
            Model.Username = username;
            Model.Password = password;
            PlayerPrefsProxy.SetString(USERNAME, username);
            PlayerPrefsProxy.SetString(PASSWORD, password);
            Model.RaiseChange();
        }

        public void SignIn()
        {
            // Both flags are reset here, but no change is raised until the response arrives.
            Model.Connected = false;
            Model.DidError = false;

            Dictionary<string, object> parameters = new Dictionary<string, object>()
            {
                { "username", Model.Username },
                { "password", MiscUtils.MD5String(Model.Password ?? "") }
            };

            Locator.Get<IRemoteCaller>().Call<Dictionary<string, object>>(EndPoints.LoginEndPoint, parameters, OnSignInResponse);
        }

        private void OnSignInResponse(Dictionary<string, object> response)
        {
            // Success needs a response that has an id and no error_code. For example, {id: 5}
            // succeeds, while {id: 5, error_code: 1} or a null response fails.
            if (response != null && !response.ContainsKey("error_code") && response.ContainsKey("id"))
            {
                // If the reply carries no username, the typed-in one is used.
                Locator.Get<IDataService>().UserData = new UserDataModel()
                {
                    id = Convert.ToInt32(response["id"]),
                    username = response.TryGetValue("username", out object username) ? Convert.ToString(username) : Model.Username
                };
                Model.Connected = true;
            }
            else
            {
                Model.DidError = true;
            }

            Model.RaiseChange();
        }

        public void SignOut()
        {
            Model.Username = "";
            Model.Password = "";
            PlayerPrefsProxy.SetString(USERNAME, "");
            PlayerPrefsProxy.SetString(PASSWORD, "");
            Model.Connected = false;
            Locator.Get<IDataService>().UserData = null;
            Model.RaiseChange();
        }
    }
}
