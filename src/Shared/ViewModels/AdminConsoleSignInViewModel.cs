/*
 * Admin sign-in screen with a four-digit PIN keypad. Key presses build up a hidden pin string, and
 * each change is mirrored into Pin1 to Pin4, with "-" showing an empty slot. When the fourth digit
 * arrives, the pin is sent to the admin auth URL for the current app user's uuid. A response that
 * deserializes to a User marks settings as authenticated, stores the operator and hands control to
 * AdminCycleManager.SignIn. GoSettings uses the same endpoint through a password prompt and
 * repeats the prompt after each wrong password until the user cancels.
 */
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Shared
{
    public class AdminConsoleSignInViewModel : BaseViewModel
    {
        /// <summary>
        /// Display values for the four PIN slots. They are written directly by SetPin, which then
        /// raises a single notification for all properties.
        /// </summary>
        private string _pin1;
        private string _pin2;
        private string _pin3;
        private string _pin4;
        /// <summary>
        /// The digits typed so far. It is the only source SetPin reads, and it is cleared whenever
        /// a sign-in response arrives.
        /// </summary>
        string pin = "";

        public override void Start()
        {
            // Starts with every slot shown as "-". These are field assignments, so no change
            // notification is raised.
            _pin1 = _pin2 = _pin3 = _pin4 = "-";
        }

        public string Pin1
        {
            get
            {
                return _pin1;
            }
            set
            {
                _pin1 = value;
                RaisePropertyChanged(() => Pin1);
            }
        }

        public string Pin2
        {
            get
            {
                return _pin2;
            }
            set
            {
                _pin2 = value;
                RaisePropertyChanged(() => Pin2);
            }
        }

        public string Pin3
        {
            get
            {
                return _pin3;
            }
            set
            {
                _pin3 = value;
                RaisePropertyChanged(() => Pin3);
            }
        }
        public string Pin4
        {
            get
            {
                return _pin4;
            }
            set
            {
                _pin4 = value;
                RaisePropertyChanged(() => Pin4);
            }
        }
        public IMvxCommand KeyPadClick
        {
            // The async lambda lets the network call run without blocking the keypad, but the
            // command does not wait for it to finish.
            get { return new MvxCommand<string>(async param =>
                {
                    // "C" deletes the last digit. On an empty pin it does nothing.
                    if (param == "C")
                    {
                        if (pin.Length != 0)
                        {
                            pin = pin.Remove(pin.Length - 1);
                        }
                    }
                    else
                    {
                        // Any other key string is appended as it is. For example, with pin "123",
                        // pressing "4" makes "1234".
                        pin = pin + param;                        
                    }
                    SetPin();
                    // Sends the pin only when its length is exactly four. The pin is reset to
                    // empty only when the response handler runs.
                    if(pin.Length == 4)
                    {
                        await GeneralAsyncLoad(Configuration.getAdminAuthFullURL(AppManager.instance.appUser.uuid), pin, ProcessSignInResponse);
                    }                                                         
                }
            );
            }
            // The empty setter makes any assignment from a binding a no-op, so the getter always
            // returns a new command.
            set { }
        }

        /// <summary>
        /// Maps the pin string onto the four slots. For example, "47" gives Pin1 "4", Pin2 "7",
        /// Pin3 "-" and Pin4 "-". A length outside 0 to 4 matches no branch, so the slots keep
        /// their old values, but notifications are still raised.
        /// </summary>
        private void SetPin()
        {
            char[] array = pin.ToCharArray();
            if (array.Length == 0)
            {
                _pin1 = "-";
                _pin2 = "-";
                _pin3 = "-";
                _pin4 = "-";
            }
            if (array.Length == 1)
            {
                _pin1 = array[0].ToString();
                _pin2 = "-";
                _pin3 = "-";
                _pin4 = "-";
            }
            if (array.Length == 2)
            {
                _pin1 = array[0].ToString();
                _pin2 = array[1].ToString();
                _pin3 = "-";
                _pin4 = "-";
            }
            if (array.Length == 3)
            {
                _pin1 = array[0].ToString();
                _pin2 = array[1].ToString();
                _pin3 = array[2].ToString();
                _pin4 = "-";
            }
            if (array.Length == 4)
            {
                _pin1 = array[0].ToString();
                _pin2 = array[1].ToString();
                _pin3 = array[2].ToString();
                _pin4 = array[3].ToString();
            }
            RaiseAllPropertiesChanged();
        }

        #region Network Responses

        void ProcessSignInResponse(byte[] byteContent, bool silent)
        {
            // The pin is cleared before parsing, so the next key press starts a new entry whatever
            // the response was.
            pin = "";
            string responseAsString = System.Text.Encoding.UTF8.GetString(byteContent);
            // A User that comes back null is treated as a failed PIN.
            User user = JsonConvert.DeserializeObject<User>(responseAsString);
            if (user != null)
            {
                AppManager.instance.settings.IsAuthenticated = true;
                AppManager.instance.settings.Operator = user;
                AdminCycleManager.SignIn();
            }
            else
            {
                // Redraws the slots from the now-empty pin, so all four show "-" again.
                SetPin();
            }
        }
        #endregion

        public IMvxCommand GoSettings
        {
            get
            {
                return new MvxCommand(() =>
                {
                    // An earlier successful PIN or password sign-in skips the prompt.
                    if (AppManager.instance.settings.IsAuthenticated)
                    {
                        ShowViewModel<AdminConsoleSettingsViewModel>();
                    }
                    else 
                    {
                        // Asks for a password. The result goes to SettingsPromptResult, which
                        // sends it only if the user pressed OK.
                        Mvx.Resolve<ISmartPopup>().PromptDisplayer((result) =>
                        {
                            SettingsPromptResult(result);
                        }, new AdminEnterPasswordSmartException());
                    }
                });
            }
        }

        private async void SettingsPromptResult(Acr.UserDialogs.PromptResult result)
        {
            if (result.Ok)
            {
                // The prompt text is sent to the same admin auth URL as the keypad PIN, but the
                // reply goes to a different handler.
                await GeneralAsyncLoad(Configuration.getAdminAuthFullURL(AppManager.instance.appUser.uuid), result.Text, ProcessSettingsAuthResponse);
            }
        }

        /// <summary>
        /// Unlike ProcessSignInResponse, success here only sets the authenticated flag and opens
        /// settings. No operator is stored.
        /// </summary>
        void ProcessSettingsAuthResponse(byte[] byteContent, bool silent)
        {
            string responseAsString = System.Text.Encoding.UTF8.GetString(byteContent);
            User user = JsonConvert.DeserializeObject<User>(responseAsString);
            if (user != null)
            {
                AppManager.instance.settings.IsAuthenticated = true;
                ShowViewModel<AdminConsoleSettingsViewModel>();
            }
            else
            {
                // Shows the prompt again with a wrong-password message. Each further OK sends
                // another request, so the loop ends only on success or cancel.
                Mvx.Resolve<ISmartPopup>().PromptDisplayer((result) =>
                {
                    SettingsPromptResult(result);
                }, new AdminWrongPasswordSmartException());
            }

        }
    }
}
