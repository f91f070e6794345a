/*
 * Sends a password reset for the login or e-mail typed in the box, together with a fixed API key,
 * through App.Instance.ResetPassword. The returned text is shown as a normal or error message. On
 * load the box may be prefilled from App.Instance.OAuthUsersForLink.
 */
using LicenseManagerLib.Controller.Extensions;
using LicenseManagerLib.Model.Requests;
using LicenseManagerLib.Model.Responses;
using System;
using System.Windows;
using System.Windows.Controls;

namespace LicenseManagerGUI.View
{
    /// <summary>
    /// Логика взаимодействия для ResetPassword.xaml
    /// </summary>
    public partial class ResetPassword : Page
    {
        public ResetPassword()
        {
            InitializeComponent();            
        }

        private async void BtnRePswd_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                App.HideMessage();

                ResetPasswordInfo info = new ResetPasswordInfo();
                info.login = TbLoginOrEmail.Text;
                info.apikey = LicenseManagerLib.Model.Common.PublicConstants.APIKEY_RESET_PASSWORD;
                ResetPasswordResponse ret = await App.Instance.ResetPassword(info);
                if(ret.success)
                {
                    // Success text is read from ret.Value.msg, while the failure branch uses
                    // ret.message.
                    App.ShowMessageInForm(ret.Value.msg, false);
                }
                else
                {
                    App.ShowMessageInForm(ret.message, true);
                }
            }
            catch(Exception ex)
            {
                // Unlike the trial page, exceptions here are logged before being shown.
                LicenseManagerLib.Controller.Log.Logger.Error(ex);
                App.ShowMessageInForm(ex.Message, true);                
            }
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // A null or empty list leaves the box untouched, and only the first entry's e-mail is
            // used.
            if ((App.Instance.OAuthUsersForLink != null) && (App.Instance.OAuthUsersForLink.Count > 0))            
            {
                TbLoginOrEmail.Text = App.Instance.OAuthUsersForLink[0].Email;
            }
        }
    }
}
