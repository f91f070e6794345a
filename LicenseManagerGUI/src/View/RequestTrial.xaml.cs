/*
 * An authorized user asks for a trial license on this page. The button handler builds a request
 * from the stored login and password, the fixed version and distributive constants, and the
 * free-text box. It awaits App.Instance.RequestTrial and reports the result in the shared form
 * message area. On load the page clears any old message and fills the e-mail and phone boxes from
 * the signed-in user.
 */
using LicenseManagerLib.Controller.Extensions;
using LicenseManagerLib.Model.Requests;
using LicenseManagerLib.Model.Responses;
using System;
using System.Windows.Controls;

namespace LicenseManagerGUI.View
{
    /// <summary>
    /// Логика взаимодействия для RequestTrial.xaml
    /// </summary>
    public partial class RequestTrial : Page
    {
        public RequestTrial()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Any exception thrown while building or awaiting the request is caught below and shown as
        /// an error message, so it never leaves this async void handler.
        /// </summary>
        private async void BtnRequestTrial_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // Clears the previous outcome before a new attempt, so an old message is not left
                // showing.
                App.HideMessage();

                if (App.Instance.User.IsAuthorized)
                {
                    RequestTrialInfo info = new RequestTrialInfo()
                    {
                        login = App.Instance.User.Login,
                        pass = App.Instance.User.Pass,
                        wantedVersion = LicenseManagerLib.Model.Common.PublicConstants.INNER_CAM_VERSION,
                        additionalInformation = TbAdditionalInformation.Text,
                        dist = LicenseManagerLib.Model.Common.PublicConstants.DISTRIBUTIVE_ID
                    };

                    Response ret = await App.Instance.RequestTrial(info);

                    if (ret.success)
                    {
                        // On success the server's message is appended to the localized notice
                        // about awaiting dealer approval, and false shows it as a normal message
                        // rather than an error.
                        App.ShowMessageInForm(LicenseManagerLocalizer.Properties.Strings.MsgAwaitDealerApproval + " " + ret.message, false);
                    }
                    else
                    {
                        App.ShowMessageInForm(ret.message, true);
                    }
                }
                else
                {                
                    App.ShowMessageInForm(LicenseManagerLocalizer.Properties.Strings.MsgMustBeAuthorized, true);
                }

            }
            catch (Exception ex)
            {                
                App.ShowMessageInForm(ex.Message, true);
            }
        }

        private void Page_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            App.HideMessage();

            // Each box is filled only while it is still empty, so text the user already typed
            // survives the page loading again.
            if (App.Instance.User.IsAuthorized && (TbEmail.Text.Length == 0))
            {
                TbEmail.Text = App.Instance.User.Email;
            }

            if (App.Instance.User.IsAuthorized && (TbPhone.Text.Length == 0))
            {
                TbPhone.Text = App.Instance.User.Phone;
            }
        }
    }
}
