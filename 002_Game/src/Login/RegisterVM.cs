/*
 * Backs the registration form. Submit trims the three fields, checks that all are filled and that
 * the email contains "@" and ".", and then sends the username, an MD5 hash of the password and the
 * email to the register endpoint behind a loading spinner. If the reply has a known error_code, a
 * localized error prompt is shown. A reply with no error_code signs out the current user, stores
 * the new credentials in LoginService, shows a success prompt and fires the _success trigger.
 */
using Framework.Assets;
using Framework.Common;
using Framework.Common.Data;
using Framework.Data;
using Framework.Mvvm;
using Framework.Popups;
using Framework.Popups.Message;
using Framework.Text;
using Framework.Utils;
using Game.Data;
using Game.Popups;
using Game.Server;
using System.Collections.Generic;

namespace Game.Login
{
    public class RegisterVM : ObservableBehaviour
    {
        private ObservableAction _onSubmit;
        private Observable<string> _username;
        private Observable<string> _password;
        private Observable<string> _email;
        private ObservableTrigger _success;

        public RegisterVM()
        {
            AddObservable(out _onSubmit);
            AddObservable(out _username);
            AddObservable(out _password);
            AddObservable(out _email);
            AddObservable(out _success);
        }

        private void Start()
        {
            // The submit action is bound only once Start runs.
            _onSubmit.Value = OnSubmit;
        }

        private void OnSubmit()
        {
            // Trimmed values are written back to the observables, so the form shows what was sent.
            _username.Value = (_username.Value ?? "").Trim();
            _password.Value = (_password.Value ?? "").Trim();
            _email.Value = (_email.Value ?? "").Trim();

            if(_username.Value != "" && _password.Value != "" && _email.Value != "")
            {
                if(_email.Value.Contains("@") && _email.Value.Contains("."))
                {
                    Dictionary<string, string> parameters = new Dictionary<string, string>() {
                        { "username", _username.Value },
                        { "password", MiscUtils.MD5String(_password.Value)},
                        { "email", _email.Value }
                    };

                    // The returned call handle is given to the spinner service.
                    var remoteCall = Locator.Get<IRemoteCaller>().Call<Dictionary<string, string>>(EndPoints.RegisterEndPoint, parameters, OnRegisterDataResponse);

                    Locator.Get<LoadingSpinnerService>().Add(remoteCall);
                } else
                {
                    MessagePromptModel prompt = new MessagePromptModel(Languages.Words.error.Localize(), Languages.Words.useProperEmail.Localize(),
                        false);
                    Locator.Get<MessagePromptDeliveryService>().Deliver(prompt);
                }
            } else
            {
                MessagePromptModel prompt = new MessagePromptModel(Languages.Words.error.Localize(), Languages.Words.fillAllRegistrationFields.Localize(),
                    false);
                Locator.Get<MessagePromptDeliveryService>().Deliver(prompt);
            }
        }

        private void OnRegisterDataResponse(Dictionary<string, string> response)
        {
            if (response != null)
            {
                // An unrecognized error_code shows no prompt, and a null response is ignored
                // entirely.
                if (response.ContainsKey("error_code"))
                {
                    if(response["error_code"] == "username_already_used")
                    {
                        MessagePromptModel prompt = new MessagePromptModel(Languages.Words.error.Localize(), Languages.Words.usernameAlreadyUsed.Localize(),
                            false);
                        Locator.Get<MessagePromptDeliveryService>().Deliver(prompt);
                    }
                    else if(response["error_code"] == "email_already_used")
                    {
                        MessagePromptModel prompt = new MessagePromptModel(Languages.Words.error.Localize(), Languages.Words.emailAlreadyUsed.Localize(),
                            false);
                        Locator.Get<MessagePromptDeliveryService>().Deliver(prompt);
                    }
                } else
                {
                    Locator.Get<LoginService>().SignOut();
                    // Gets the observables themselves, holding the trimmed plain password rather
                    // than the hash.
                    Locator.Get<LoginService>().SetUsernameAndPassword(_username, _password);

                    MessagePromptModel prompt = new MessagePromptModel(Languages.Words.SUCCESS, Languages.Words.REGISTRATION_SUCCESS);
                    Locator.Get<MessagePromptDeliveryService>().Deliver(prompt);
                    _success.Invoke();
                }
            }
        }
    }
}
