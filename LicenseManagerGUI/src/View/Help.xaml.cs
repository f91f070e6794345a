/*
 * Drives the help page. On load it shows the dealers-map link only when App reports a connection,
 * and fills the e-mail box for an authorized user. Documentation links open either the online
 * knowledge base or a local help file, depending on connectivity. The send button validates the
 * e-mail and message, then posts them through App.Instance.SendSupportMessage. Every handler
 * reports its outcome through App.ShowMessageInForm.
 */
using LicenseManagerGUI;
using LicenseManagerGUI.View;
using LicenseManagerLib;
using LicenseManagerLib.Controller.Log;
using LicenseManagerLib.Model.Common;
using LicenseManagerLib.Model.Requests;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Runtime.CompilerServices;
using LicenseManagerLocalizer.Properties;

namespace LicenseManagerGUI.View
{
    /// <summary>
    /// Interaction logic for Help.xaml
    /// </summary>
    public partial class Help : Page
    {
        /// <summary>
        /// Local help file, opened by the online-documentation link when no connection is detected.
        /// </summary>
        readonly string PathToTelbeRaHelp = PublicConstants.LanguagesPath + "\\TelbeRa.chm";

        public Help()
        {
            InitializeComponent();
        }

        private async void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Hidden rather than Collapsed keeps each element's layout space whichever way the
            // checks go.
            if (await App.Instance.IsOnline())
                DealersMapLink.Visibility = Visibility.Visible;
            else
                DealersMapLink.Visibility = Visibility.Hidden;

            if (App.Instance.User.IsAuthorized)
                TbEmail.Text = App.Instance.User.Email;

            if (PublicConstants.IsPractikDist)
                TbCall.Visibility = Visibility.Visible;
            else
                TbCall.Visibility = Visibility.Hidden;
        }

        private void LinkDocumentaionOffline_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            App.ShowMessageInForm(Strings.MsgOpenCHM, true);
        }

        private async void HyperLinkDocumentaionOnline_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (await App.Instance.IsOnline())
                {
                    Process.Start(new System.Diagnostics.ProcessStartInfo("https://kb.telbera.example/display/SKB"));
                    e.Handled = true;
                }
                else
                {
                    // If the file is missing, nothing opens and no message is shown, yet the event
                    // is still marked handled.
                    if (File.Exists(PathToTelbeRaHelp))
                        Process.Start(new System.Diagnostics.ProcessStartInfo(PathToTelbeRaHelp));
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                App.ShowMessageInForm(ex.Message, true);
            }
        }

        private void OpenDealersMap_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            try
            {
                App.HideMessage();
                // Opens the URI in the system's default handler; marking the event handled keeps
                // the hosting frame from navigating to it itself.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(e.Uri.AbsoluteUri));
                e.Handled = true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                App.ShowMessageInForm(ex.Message, true);
            }
        }

        private async void BtnSendMessage_Click(object sender, RoutedEventArgs e)
        {
            SupportMessageInfo data = null;
            try
            {
                App.HideMessage();

                string email = TbEmail.Text;
                // Checks run in order: e-mail present, e-mail format, message present. Each
                // failure shows a message, focuses the offending box and returns before anything
                // is sent.
                if (email.Length.Equals(0))
                {
                    App.ShowMessageInForm(Strings.MsgMustEnterEmail, true);
                    TbEmail.Focus();
                    return;
                }

                bool isValidEmail = Regex.IsMatch(email, @"^[a-zA-Z][\w\.-]*[a-zA-Z0-9]@[a-zA-Z0-9][\w\.-]*[a-zA-Z0-9]\.[a-zA-Z][a-zA-Z\.]*[a-zA-Z]$");

                if (!isValidEmail)
                {
                    App.ShowMessageInForm(Strings.MsgEnterVaidEmail, true);
                    TbEmail.Select(0, TbEmail.Text.Length);
                    TbEmail.Focus();
                    return;
                }

                string message = TbMessage.Text;
                if (message.Length.Equals(0))
                {
                    App.ShowMessageInForm(Strings.MsgEnterSupportMessage, true);
                    TbMessage.Focus();
                    return;
                }

                App.ShowMessageInForm("", false); //Загружаю

                data = new SupportMessageInfo { licId = 0, replyTo = email, setMailDefault = false, message = message };

                try
                {
                    var answer = await App.Instance.SendSupportMessage(data);

                    if (answer.success)
                    {
                        App.ShowMessageInForm(Strings.MsgHelpSended, false);
                        // Only a successful send clears the message box, so after a failure the
                        // text stays for another try.
                        TbMessage.Text = "";
                    }
                    else
                        App.ShowMessageInForm(answer.message, true);
                }
                catch (Exception ex)
                {
                    // This inner catch covers the send call; the outer catch handles exceptions
                    // from the validation and UI steps.
                    App.ShowMessageInForm("Success: false. " + ex.Message, true);
                    Logger.Error(ex);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                App.ShowMessageInForm("Success: false. " + ex.Message, true);
            }
        }
    }
}
