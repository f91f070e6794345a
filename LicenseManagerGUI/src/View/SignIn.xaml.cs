/*
 * Code-behind for the sign-in page. It takes credentials either from the login and password boxes
 * or from a login stored on a connected dongle, writes them into the shared App.Instance.User and
 * passes that user to DoSignIn. On success DoSignIn links any pending OAuth users, saves the user,
 * reloads local and remote licenses and navigates to the licenses page. The Google and Facebook
 * buttons run a social authorization with a shorter license-loading path. All state is shared
 * through App.Instance: User, ConnectedDongles, OAuthUsersForLink and LicensesPage.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LicenseManagerGUI.Windows;
using LicenseManagerLib.Controller.Log;
using LicenseManagerLib.Model.Common;
using LicenseManagerLib.Model.Responses;
using LicenseManagerLib.Model.Requests;
using LicenseManagerLib.Model.User;
using LicenseManagerLib.Service;
using LicenseManagerLocalizer.Properties;

namespace LicenseManagerGUI.View {
    /// <summary>
    /// Interaction logic for SignIn.xaml
    /// </summary>
    public partial class SignIn : Page {

        public bool NeedRedirectToLicensesPage { get; set; }

        public SignIn() {
            InitializeComponent();
        }

        /// <summary>
        /// While OAuth users are waiting to be linked, the social group is collapsed. DoSignIn
        /// links those users after a successful sign-in and then shows the group again.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e) {
            // if list is null or empty pass true, otherwise false
            ChangeSocialAuthVisibility(App.Instance.OAuthUsersForLink == null || App.Instance.OAuthUsersForLink.Count == 0);
        }

        /// <summary>
        /// Showing the social group always hides the connect-account text. Collapsing the group
        /// leaves that text block unchanged, so callers must show it themselves.
        /// </summary>
        public void ChangeSocialAuthVisibility(bool visible) {
            GbSocialNetworks.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
            if (GbSocialNetworks.Visibility == Visibility.Visible) {
                ChangeConnectToSocialTextBlockVisibiliy(false);
            }
        }

        public void ChangeConnectToSocialTextBlockVisibiliy(bool visible) {
            TextBlockConnectAccount.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Only the form controls are reset; the shared App.Instance.User keeps its login and pass.
        /// </summary>
        public void ClearLoginData() {
            TextBoxDornezoID.Text = "";
            TextBoxPassword.Password = "";
            CheckBoxRememberMe.IsChecked = false;
        }

        #region DongleInAuthProcess
        /// <summary>
        /// The login is written to the shared user before dongles are checked, so it stays changed
        /// even when none are connected. Dongles are searched in order, and the first one
        /// containing the login supplies the pass. For example, a dongle with Id 7 gives
        /// "dongle:7". If no dongle matches, the previous pass is kept and DoSignIn still runs.
        /// </summary>
        public void PrepareDongleUserAndSignIn(string dongleUser, bool needShowCombobox = true, bool needSignIn = true) {
            User user = App.Instance.User;

            user.Login = dongleUser;

            Logger.Log("[PrepareDongleUserAndSignIn] Prepare user: " + dongleUser + " for auth", LogMessageLevel.Info);

            if (App.Instance.ConnectedDongles.Count > 0) {
                if (needShowCombobox)
                    App.Instance.LicensesPage.ShowDonglesCombobox(dongleUser);

                foreach(var dongle in App.Instance.ConnectedDongles) {
                    if (dongle.IsConstainsUser(user.Login)) {
                        user.IsAuthorizedByDongle = true;
                        user.AuthorizedUserDongle = dongle;
                        user.Pass = "dongle:" + dongle.Id;
                        user.IsRememberMe = true;
                        break;
                    }
                }

                if (needSignIn)
                    DoSignIn(user);
            } else {
                Logger.Log("Executed PrepareDongleUserAndSignIn but connected dongles not found", LogMessageLevel.Info);
            }
        }
        #endregion // DongleInAuthProcess

        #region RegularSignIn

        /// <summary>
        /// Fields are validated in order: login first, then password. Only the first empty field
        /// gets the message and the focus. The user is always marked remember-me, so DoSignIn saves
        /// it after success.
        /// </summary>
        public void PrepareUserAndSignIn() {
            User user = App.Instance.User;

            if (TextBoxDornezoID.Text.Length == 0) {
                App.ShowMessageInForm(Strings.MsgEnterLoginOrEmail, true);
                TextBoxDornezoID.Focus();
                return;
            }
            if (TextBoxPassword.Password.Length == 0) {
                App.ShowMessageInForm(Strings.MsgEnterPass, true);
                TextBoxPassword.Focus();
                return;
            }

            user.Login = TextBoxDornezoID.Text;
            user.Pass = TextBoxPassword.Password;
            user.IsRememberMe = true;

            DoSignIn(user);
        }
        
        /// <summary>
        /// Because the method is async void, callers cannot await it; any exception ends in the
        /// catch below and is only logged. App.Instance.Authorize takes no argument, so it works on
        /// the shared user that the Prepare methods filled in.
        /// </summary>
        private async void DoSignIn(User user) {
            try {
                App.HideMessage();
                if (user != null) {
                    AuthorizeResponse resp = await App.Instance.Authorize();
                    if (user.IsAuthorized) {
                        // Successful links are collected first and removed in a second loop.
                        // Removing them inside the first loop would change the collection being
                        // enumerated. Users whose link fails stay pending for the next sign-in.
                        List<OAuthUser> successfullySavedOAuthUsers = new List<OAuthUser>();
                        foreach (OAuthUser oAuthUser in App.Instance.OAuthUsersForLink) {
                            Response response = await App.Instance.LinkSocialToUser(oAuthUser);
                            if (response.success) {
                                successfullySavedOAuthUsers.Add(oAuthUser);
                            }
                        }
                        foreach (OAuthUser user2 in successfullySavedOAuthUsers) {
                            App.Instance.OAuthUsersForLink.Remove(user2);
                            App.Instance.User.LinkedOAuthUsers.Add(user2);
                        }
                        ChangeSocialAuthVisibility(true);

                        Logger.Log("Run InvalidateAuthorization in DoSignIn - SignIn", LogMessageLevel.Info);
                        // The licenses page is refreshed before the user is saved and licenses are
                        // reloaded. The steps below run in sequence, each awaited before the next.
                        App.Instance.LicensesPage.InvalidateAuthorization(false);
                        if (user.IsRememberMe)
                            await App.Instance.SaveUser();

                        await App.RunLongTask(App.Instance.SimpleReloadLocalLicenses);
                        
                        await App.Instance.CheckForSiteRegistrationLicenses(user);
                        // When StartLicenseManagerFirst is set and no activated CAM license
                        // exists, remote licenses are loaded and the optimal one is activated.
                        // Otherwise they are only loaded, with false here and true in the social
                        // handlers.
                        if (App.StartLicenseManagerFirst && !App.Instance.IsActivatedLicenseForCAMExists()) {
                            await App.Instance.LoadRemoteLicensesAndActivateOptimal();
                        } else {
                            await App.Instance.LoadRemoteLicenses(false);
                        }
                        App.Instance.LicensesPage.InvalidateLics(App.Instance.Licenses);
                        await App.Instance.CheckSubscription();

                        App.Instance.Navigate(App.Instance.LicensesPage);
                    } else {
                        // A stored pass with a provider prefix re-runs that provider's button
                        // handler with null event args. Neither handler reads its arguments.
                        if (App.Instance.User.Pass.StartsWith("google:")) {
                            BtnGoogleSignIn_Click(this, null);
                        } else if (App.Instance.User.Pass.StartsWith("facebook:")) {
                            BtnFacebookSignIn_Click(this, null);
                        } else {
                            // Dongle authorization is cleared so the next attempt does not carry a
                            // stale dongle. The server message is then shown as an error.
                            App.Instance.User.AuthorizedUserDongle = null;
                            App.Instance.User.IsAuthorizedByDongle = false;
                            App.ShowMessageInForm(resp.message, true);
                            Logger.Log(resp.message, LogMessageLevel.Info);
                        }
                    }
                }
            } catch (Exception exc) {
                Logger.Error(exc);
            }
        }

        #endregion // RegularSignIn

        private void BtnSignIn_Click(object sender, RoutedEventArgs e) {
            // The dongle path is taken only when the combo box has items and dongles are still
            // connected. Otherwise the login and password boxes are used.
            if (ComboboxDongleLogins.HasItems && App.Instance.ConnectedDongles.Count > 0) {
                PrepareDongleUserAndSignIn(ComboboxDongleLogins.SelectedItem.ToString(), true, true);
            } else {
                PrepareUserAndSignIn();
            }
        }

        /// <summary>
        /// Unlike DoSignIn, this path does not link OAuth users, save the user, reload local
        /// licenses or check the subscription. A failed authorization leaves the page as it is,
        /// with nothing shown here.
        /// </summary>
        private async void BtnGoogleSignIn_Click(object sender, RoutedEventArgs e) {
            App.HideMessage();
            CancellationTokenSource data = new CancellationTokenSource();
            App.Instance.User.IsRememberMe = true;
            await App.Instance.StartSocialAuthorization(OAUthProvider.Google, data);
            if (App.Instance.User.IsAuthorized) {
                await App.Instance.CheckForSiteRegistrationLicenses(App.Instance.User);
                if (App.StartLicenseManagerFirst && !App.Instance.IsActivatedLicenseForCAMExists()) {
                    await App.Instance.LoadRemoteLicensesAndActivateOptimal();
                } else {
                    await App.Instance.LoadRemoteLicenses(true);
                }
                App.Instance.Navigate(App.Instance.LicensesPage);
            }
        }

        /// <summary>
        /// Same flow as the Google handler, using the Facebook provider.
        /// </summary>
        private async void BtnFacebookSignIn_Click(object sender, RoutedEventArgs e) {
            App.HideMessage();
            CancellationTokenSource data = new CancellationTokenSource();
            App.Instance.User.IsRememberMe = true;
            await App.Instance.StartSocialAuthorization(OAUthProvider.Facebook, data);
            if (App.Instance.User.IsAuthorized) {
                await App.Instance.CheckForSiteRegistrationLicenses(App.Instance.User);
                if (App.StartLicenseManagerFirst && !App.Instance.IsActivatedLicenseForCAMExists()) {
                    await App.Instance.LoadRemoteLicensesAndActivateOptimal();
                } else {
                    await App.Instance.LoadRemoteLicenses(true);
                }
                App.Instance.Navigate(App.Instance.LicensesPage);
            }
        }

        private void BtnDongleSignIn_Click(object sender, RoutedEventArgs e) {
            try {
                App.HideMessage();
                List<String> users = new List<string>();

                // Dispatcher.Invoke runs the delegate synchronously, so users is filled before the
                // lines below read it.
                Dispatcher.Invoke(new Action(() => {
                    users.AddRange(App.Instance.LoadDonglesData());
                }));
                    
                // A missing dongle only shows a message; the combo boxes are still updated, which
                // with an empty list brings back the login and password grid.
                if (App.Instance.ConnectedDongles.Count == 0)
                    App.ShowMessageInForm("Dongles not found", true);
                
                App.Instance.LicensesPage.SetDongleUsersToComboBox(users);

                this.SetDongleUsersToComboBox(users);
                
                if (users.Count > 0) {
                    // With several logins, the first one read is used for sign-in; it is also the
                    // one the combo box selects.
                    this.PrepareDongleUserAndSignIn(users[0], true, true);
                }
            } catch(Exception exc) {
                Logger.Error(exc);
            }
        }

        /// <summary>
        /// Null input is ignored. An empty list hides the combo box and shows the login and
        /// password grid. Otherwise the list becomes the items source and its first entry is
        /// selected.
        /// </summary>
        public void SetDongleUsersToComboBox(List<string> users) {
            if (users == null)
                return;

            Dispatcher.Invoke(new Action(() => {
                    if (users.Count == 0) {
                        this.HideDonglesCombobox();
                    } else {
                        this.ShowDonglesCombobox();
                        ComboboxDongleLogins.ItemsSource = users;
                        ComboboxDongleLogins.SelectedIndex = 0;
                    }
            }));
        }

        private async void CreateAccount_Click(object sender, RoutedEventArgs e) {
            // If it is not practik - redirect to register page
            // If it is practik - check if Internet connection is available, if not - show error message
            // If Internet connection is available - open the sign-in site in the browser
            if (PublicConstants.IsPractikDist) {
                try {
                    if (await App.Instance.IsOnline()) {
                        Process.Start(new ProcessStartInfo("https://vendor.example/sign-in/?redirect_to=https%3A%2F%2Fvendor.example%2Fcam%2Fpractik%2F"));
                        // Marking the event handled stops the routed click from going further once
                        // the browser has been started.
                        e.Handled = true;
                    } else {
                        App.ShowMessageInForm(Strings.MsgNeedInternetForUsePractik, false);
                    }
                } catch (Exception ex) {
                    // Failures from the online check or from starting the process are shown to the
                    // user as an error message instead of being logged.
                    App.ShowMessageInForm(ex.Message, true);
                }
            } else {
                App.Instance.Navigate(App.Instance.RegisterPage);
            }
        }

        /// <summary>
        /// Text is selected only when focus arrives by Tab; focusing with the mouse leaves the
        /// caret alone. Any exception, including a sender that is not a PasswordBox, is swallowed.
        /// </summary>
        private void TextBoxPassword_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e) {
            try {
                if (e.KeyboardDevice.IsKeyDown(Key.Tab))
                    (sender as PasswordBox).SelectAll();
            } catch { }
        }

        /// <summary>
        /// Enter in the password box always starts the regular sign-in, even while the dongle combo
        /// box is visible.
        /// </summary>
        private void TextBoxPassword_KeyDown(object sender, KeyEventArgs e) {
            try {
                if (e.KeyboardDevice.IsKeyDown(Key.Enter)) {
                    PrepareUserAndSignIn();
                }
            } catch { }
        }

        public void ShowDonglesCombobox() {
            // BeginInvoke queues the change instead of running it at once. Hidden keeps each
            // control's layout space, unlike Collapsed.
            Dispatcher.BeginInvoke(new Action(() => {
                this.ComboboxDongleLogins.Visibility = Visibility.Visible;
                this.GridDefaultLoginPass.Visibility = Visibility.Hidden;
            }));
        }

        public void HideDonglesCombobox() {
            Dispatcher.BeginInvoke(new Action(() => {
                this.ComboboxDongleLogins.Visibility = Visibility.Hidden;
                this.GridDefaultLoginPass.Visibility = Visibility.Visible;
            }));
        }

        private async void ForgotLink_Click(object sender, RoutedEventArgs e) {
            try {
            App.HideMessage();
            // Only the first pending OAuth user is considered. If it has an email, a reset is
            // requested for that address and the result is shown while the page stays open.
            // Otherwise the reset-password page is opened.
            if (App.Instance.OAuthUsersForLink != null && App.Instance.OAuthUsersForLink.Count > 0
                && App.Instance.OAuthUsersForLink[0].Email != null && App.Instance.OAuthUsersForLink[0].Email.Length > 0) {
                ResetPasswordInfo passInfo = new ResetPasswordInfo();
                passInfo.login = App.Instance.OAuthUsersForLink[0].Email;
                passInfo.apikey = PublicConstants.APIKEY_RESET_PASSWORD;
                ResetPasswordResponse resp = await App.Instance.ResetPassword(passInfo);
                if (resp.success) {
                    App.ShowMessageInForm(resp.Value.msg, false);
                } else {
                    App.ShowMessageInForm(resp.message, true);
                }
                return;
            }
            App.Instance.Navigate(App.Instance.ResetPasswordPage);
            } catch (Exception exc) {
                Logger.Error(exc);
            }
        }
    }
}
