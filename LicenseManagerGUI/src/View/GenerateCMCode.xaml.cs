/*
 * Shows a CM code that is generated when the page loads, lets the user copy it, and on Next
 * activates a license from a chosen file. CMCode is filled by Page_Loaded and read by the copy
 * handler. SelectedLicenseFn keeps the last chosen path across clicks. The file is always read as
 * a CAM license, and the user is sent to sign-in or to the shared activation page depending on its
 * protection type.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using LicenseManagerLib.Model.License;
using LicenseManagerLib.Controller.Log;
using LicenseManagerLocalizer.Properties;
using LicenseManagerLib.Controller.NativeConnector;


namespace LicenseManagerGUI.View
{
	/// <summary>
	/// Interaction logic for GenerateCMCode.xaml
	/// </summary>
	public partial class GenerateCMCode : Page
	{
        /// <summary>
        /// Holds an empty string until Page_Loaded stores a generated code; empty means there is
        /// nothing to copy.
        /// </summary>
        private string CMCode { get; set; } = "";
        public string SelectedLicenseFn = "";
		public GenerateCMCode()
		{
			InitializeComponent();
		}
        private async void BtnCMCodeNext_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Logger.Log("BtnCMCodeNext_Click", LogMessageLevel.Info);
                App.HideMessage();
                Logger.Log("HideMessage", LogMessageLevel.Info);
                var openFileDialog = new Microsoft.Win32.OpenFileDialog();
                openFileDialog.InitialDirectory = @"C:\ProgramData\Dornezo Technology\Licence";
                openFileDialog.Filter = "License Files|*.stj;*.stjc|All files (*.*)|*.*";
                openFileDialog.Title = Strings.MsgSelectLicFile;
                Logger.Log("OpenDialog init for "+ openFileDialog.InitialDirectory, LogMessageLevel.Info);
                
                // If the dialog is cancelled, SelectedLicenseFn keeps its earlier value, initially
                // empty, and the code below still tries to read that path.
                if (openFileDialog.ShowDialog() == true && openFileDialog.FileName.Length > 0 )
                {
                    SelectedLicenseFn = openFileDialog.FileName;
                }
                Logger.Log("SelectedLicenseFn "+ SelectedLicenseFn, LogMessageLevel.Info);
                License license = new License();
                await App.RunLongTask(delegate ()
                {
                    Logger.Log("Get cam license from file " + SelectedLicenseFn, LogMessageLevel.Info);
                    // The CAM reader is used even for .stjc files; the add-license page instead
                    // sends those to the container reader.
                    license.LocalLicense = (LocalLicense)DornezoLMConnector.GetCAMLicenseFromFile(SelectedLicenseFn, App.Instance.User);
                }, true);

                if (license.LicenseSource == LicenseSource.None)
                {
                    App.ShowMessageInForm(Strings.MsgNotSupported, true);
                    return;
                }

                // Account-protected licenses go straight to sign-in with no activation attempt
                // here.
                if (ProtectionTypeConverter.FromString(license.ProtectionType) == ProtectionType.Account)
                {
                    App.Instance.Navigate(new SignIn());
                }
                else
                {
                    App.Instance.ActivateLicensePage.License = license;
                    App.Instance.Navigate(App.Instance.ActivateLicensePage);
                }
            }
            catch(Exception ex)
            {
                // Errors are only logged; no message is shown to the user.
                Logger.Error(ex);
            }
        }
        private void BtnCopyCMCode_Click(object sender, RoutedEventArgs e)
        {
            if (this.CMCode == "")
            {
                return;
            }

            Clipboard.SetText(this.CMCode);
        }
        /// <summary>
        /// This runs on every page load, so returning to the page generates a new code; an empty
        /// result leaves the box showing whatever it held before.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            CMCode = LicenseManagerLib.Controller.NativeConnector.DornezoLMConnector.GenerateCMcode();
            if (CMCode == "")
            {
                return;
            }
            cmCodeBox.Text = CMCode;
        }
       
	}

	
}
