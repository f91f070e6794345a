/*
 * Lets the user add a license in three ways: request a new one, load an existing license file, or
 * buy one. Requesting a new license sends the user to the trial request page when online, or to
 * the CM-code page when offline. Loading a file reads it on a long-running task, attaches the
 * server copy when online, and then picks the next page from the license's source and protection
 * type. Buying needs a signed-in user and a connection.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using LicenseManagerLib.Controller.NativeConnector;
using LicenseManagerLib.Model.License;
using LicenseManagerLocalizer.Properties;
using LicenseManagerLib.Model.Common;


namespace LicenseManagerGUI.View
{
	/// <summary>
	/// Interaction logic for AddLicense.xaml
	/// </summary>
	public partial class AddLicense : Page
	{
		public AddLicense()
		{
			InitializeComponent();
            // The buy button is collapsed, so it takes no layout space, unless the distribution
            // supports subscriptions.
            BtnBuyLicense.Visibility = PublicConstants.IsDistSupportSubscription ? Visibility.Visible : Visibility.Collapsed;
		}

        /// <summary>
        /// Exceptions, including from the online check, are only logged, so a failure leaves the
        /// user on this page with no message.
        /// </summary>
        private async void BtnRequestNewLicense_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (await App.Instance.IsOnline())
                {
                    App.Instance.Navigate(App.Instance.RequestTrialPage);
                }
                else
                {
                    App.Instance.Navigate(App.Instance.GenerateCMCodePage);
                }
            }
            catch (Exception ex)
            {
                LicenseManagerLib.Controller.Log.Logger.Error(ex);
            }
        }
        /// <summary>
        /// Any exception from reading the file, fetching the remote copy or activating it is shown
        /// as an invalid-file message, whatever its real cause.
        /// </summary>
        private async void BtnRequestExistingLicense_Click(object sender, RoutedEventArgs e)
		{
            App.HideMessage();
            var openFileDialog = new Microsoft.Win32.OpenFileDialog
            {
                InitialDirectory = @"C:\ProgramData\Dornezo Technology\Licence",
                Filter = "License Files|*.stj;*.stjc|All files (*.*)|*.*"
            };
            if (openFileDialog.ShowDialog() == true)
            {
                License license = new License();
                try
                {
                    await App.RunLongTask(delegate ()
                    {
                        // The lower-cased extension is tested with Contains, so ".stjc" takes the
                        // container path and ".stj" or any other file takes the CAM path.
                        if (System.IO.Path.GetExtension(openFileDialog.FileName).ToLower().Contains("stjc"))
                        {
                            license.LocalLicense = (LocalLicense)DornezoLMConnector.GetContainerLicenseFromFile(openFileDialog.FileName, App.Instance.User);
                        }
                        else
                        {
                            license.LocalLicense = (LocalLicense)DornezoLMConnector.GetCAMLicenseFromFile(openFileDialog.FileName, App.Instance.User);
                        }
                    }, true);
                    
                    // The remote license is attached only when online, so offline the license
                    // carries only its local data.
                    if (await App.Instance.IsOnline())
                    {
                        var lic = license;
                        lic.RemoteLicense = await App.Instance.GetRemoteLicenseById(license.Id);
                    }

                    // A source of None means neither a local nor a remote license was recognized.
                    if (license.LicenseSource != LicenseSource.None)
                    { 
                        // The && short-circuits, so ActivateLicense is only attempted for
                        // account-protected licenses; only when it returns true is the license
                        // added to the list.
                        if (ProtectionTypeConverter.FromString(license.ProtectionType) == ProtectionType.Account && await App.Instance.ActivateLicense(license))
                        {
                            App.Instance.AddLicense(license);
                            App.Instance.Navigate(App.Instance.LicensesPage);
                        }
                        else if (ProtectionTypeConverter.FromString(license.ProtectionType) == ProtectionType.Account) //not signed in
                        {
                            // A fresh SignIn page is created on each visit rather than reusing the
                            // shared SignInPage instance.
                            App.Instance.Navigate(new SignIn());
                        }
                        else
                        {
                            // The license must be set on the shared page before navigating, so the
                            // page shows this license and not one from an earlier visit.
                            App.Instance.ActivateLicensePage.License = license;
                            App.Instance.Navigate(App.Instance.ActivateLicensePage);
                        }
                    }
                    else
                    {
                        App.ShowMessageInForm(Strings.MsgNotSupported, true);
                    } 
                }
                catch (Exception)
                {
                    App.ShowMessageInForm(Strings.MsgInvalidFile, true);
                }
                
            }
		}

		private async void BtnBuyLicense_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                App.HideMessage();
                // An unauthorized user is sent to sign in, and the online check is skipped.
                if (App.Instance.User.IsAuthorized)
                {
                    try
                    {
                        if (await App.Instance.IsOnline())
                        {
                            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("https://store.example/buy/"));
                            // This marks the routed click as handled only after the purchase page
                            // has been launched.
                            e.Handled = true;
                        }
                        else
                        {
                            App.ShowMessageInForm("You need internet connection to buy license", false);
                        }
                    }
                    catch (Exception ex)
                    {
                        App.ShowMessageInForm(ex.Message, true);
                    }
                }
                else
                {
                    App.Instance.Navigate(App.Instance.SignInPage);
                }
            }
            catch (Exception ex)
            {
                LicenseManagerLib.Controller.Log.Logger.Error(ex);
                App.ShowMessageInForm(ex.Message, true);
            }
        }
	}
	
}
