/*
 * Checks the registration form, sends it through App and, on success, opens the licence page and
 * reloads remote licences. A failed response or an exception shows its message in the form.
 * Page_Loaded prefills the e-mail and name from a social account waiting to be linked.
 */
using LicenseManagerLib.Model.Requests;
using LicenseManagerLib.Model.Responses;
using LicenseManagerLocalizer.Properties;
using System;
using System.Windows;
using System.Windows.Controls;

namespace LicenseManagerGUI.View
{
    /// <summary>
    /// The account registration page that SignIn's CreateAccount_Click and a new social sign-in
    /// open; the server's answer is shown in the status line.
    /// </summary>
    public partial class Register : Page
    {
        public Register()
        {
            InitializeComponent();
        }

        private async void BtnRegister_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                App.HideMessage();
                // One of login or e-mail is enough, and text made only of spaces counts as
                // entered.
                if (TbLogin.Text.Length == 0 && TbEmail.Text.Length == 0)
                {
                    App.ShowMessageInForm(Strings.MsgEnterLoginOrEmail, true);
                    return;
                }
                if (TbPassword.Password.Length == 0)
                {
                    App.ShowMessageInForm(Strings.MsgEnterPass, true);
                    return;
                }

                RegistrationInfo info = new RegistrationInfo
                {
                    login = TbLogin.Text.Length > 0 ? TbLogin.Text : TbEmail.Text,
                    pass = TbPassword.Password,
                    name = TbName.Text,
                    secondName = TbSecondName.Text,
                    email = TbEmail.Text,
                    phone = TbPhone.Text,
                    country = TbCountry.Text
                };
                Response response = null;
                // The lambda fills the captured response, which is read only after the await
                // returns.
                await App.RunLongTask(() => { response = App.Instance.Register(info); }, true);
                if (response.success)
                {
                    App.Instance.Navigate(App.Instance.LicensesPage);
                    // A failure while loading licences also reaches the catch below.
                    await App.Instance.LoadRemoteLicenses(true);
                }
                else
                {
                    App.ShowMessageInForm(response.message, true);
                }
            }
            catch (Exception ex)
            {
                LicenseManagerLib.Controller.Log.Logger.Error(ex);
                App.ShowMessageInForm(ex.Message, true);
            }
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // A social account that is not yet linked fills in its e-mail and name.
            if ((App.Instance.OAuthUsersForLink != null) && (App.Instance.OAuthUsersForLink.Count > 0))
            {
                // Only the first waiting account is used, and these fields can still be edited
                // before registering.
                TbEmail.Text = App.Instance.OAuthUsersForLink[0].Email;
                TbName.Text = App.Instance.OAuthUsersForLink[0].Name;
            }
        }
    }
}
