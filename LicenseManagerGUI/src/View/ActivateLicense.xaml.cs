/*
 * A WPF page for loading a license file, showing the activation panel that fits its protection
 * type (dongle, soft activation code or network lock server), and activating it. ChangeLic_Click
 * reads the file off the UI thread, attaches the remote record when online, and then reruns
 * Page_Loaded to rebuild the presenter, the visible panel and the bindings. BtnActivate_Click
 * picks one of three async activation routines by protection type. Each routine prepares once and
 * caches the result in a flag, sets the license active, rereads it from its file, adds it to the
 * app and navigates to the licenses page. The netlock server address is read from settings, can be
 * tested or discovered, and is written back to settings on activation.
 */
using LicenseManagerGUI.Helpers;
using LicenseManagerGUI.Model.Presenters;
using LicenseManagerLib.Controller.Log;
using LicenseManagerLib.Controller.NativeConnector;
using LicenseManagerLib.Model.Dongle;
using LicenseManagerLib.Model.License;
using LicenseManagerLocalizer.Properties;
using Microsoft.Win32;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace LicenseManagerGUI.View
{
    /// <summary>
    /// Логика взаимодействия для ActivateLicense.xaml
    /// </summary>
    public partial class ActivateLicense : Page
    {
        /// <summary>
        /// Cached result of PreparingLicenseForActivation for dongle licenses. Once true, later
        /// clicks skip preparation and only retry SetActiveLicense.
        /// </summary>
        private bool PreparedForActivationDongle = false;
        /// <summary>
        /// Cached result of ActivateSoftLicense. Once true, a changed activation code is not sent
        /// again on later clicks.
        /// </summary>
        private bool preparedForActivationSoft = false;
        /// <summary>
        /// Runs on the UI dispatcher and refreshes the dongle list every second while a dongle
        /// license is shown. Activation stops it, and it restarts only if BtnActivate_Click throws.
        /// </summary>
        System.Windows.Threading.DispatcherTimer DongleTimer = new System.Windows.Threading.DispatcherTimer();

        /// <summary>
        /// Code for soft activation. An exactly empty value is rejected, and spaces are stripped
        /// before use.
        /// </summary>
        public string ActivationCode { get; set; } = "";
        public License License { get; set; }
        public LicensePresenter LicensePresenter { get; set; }

        public string Ip { get; set; } = "";
        /// <summary>
        /// The default 10099 is replaced by the saved server port when a netlock license loads, and
        /// also by a successful connection test or server search.
        /// </summary>
        public int Port { get; set; } = 10099;
        
        /// <summary>
        /// Recreated by each server search. The cancel button signals whichever source is current.
        /// </summary>
        private System.Threading.CancellationTokenSource FindServerCancellationToken;
        /// <summary>
        /// Same caching role as the two private flags, but for netlock preparation.
        /// </summary>
        public bool PreparedForActivationNetlock = false;

        public ActivateLicense()
        {
            InitializeComponent();
        }

        private async void ChangeLic_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                App.HideMessage();
                // Opens in the fixed license folder, filtered to *.stj and *.stjc files, with an
                // all-files fallback.
                var openFileDialog = new OpenFileDialog
                {
                    InitialDirectory = "C:\\ProgramData\\Dornezo Technology\\Licence",
                    Filter = "License Files|*.stj;*.stjc|All files (*.*)|*.*",
                    Title = LicenseManagerLocalizer.Properties.Strings.MsgSelectLicFile
                };
                bool? result = openFileDialog.ShowDialog();
                if (result == true)
                {
                    try
                    {
                        await App.RunLongTask(() =>
                        {
                            // Any extension containing "stjc" is read as a container license, and
                            // every other pick goes through the CAM reader. If the cast to
                            // LocalLicense fails, the inner catch reports an invalid file.
                            if (Path.GetExtension(openFileDialog.FileName).ToLower().Contains("stjc"))
                                License = new License() { LocalLicense = (LocalLicense)DornezoLMConnector.GetContainerLicenseFromFile(openFileDialog.FileName, App.Instance.User) };
                            else
                                License = new License() { LocalLicense = (LocalLicense)DornezoLMConnector.GetCAMLicenseFromFile(openFileDialog.FileName, App.Instance.User) };
                        });
                        
                        // The remote record is fetched only when online. Offline, RemoteLicense
                        // keeps whatever the new License holds, and GetLicenseProperties then
                        // omits the maintenance text.
                        if (await App.Instance.IsOnline())
                        {
                            var license = License;
                            license.RemoteLicense = await App.Instance.GetRemoteLicenseById(License.Id);
                        } 

                        // The License field has already been replaced here, but returning early
                        // leaves the presenter and the shown panel from before.
                        if (License.LicenseSource == LicenseSource.None)
                        {
                            App.ShowMessageInForm(LicenseManagerLocalizer.Properties.Strings.MsgNotSupported, true);

                            return;
                        }

                        // Account-protected licenses also open the sign-in page, yet execution
                        // goes on to rebuild this page below.
                        if (ProtectionTypeConverter.FromString(License.ProtectionType) == ProtectionType.Account)
                            App.Instance.Navigate(new SignIn());

                        // Reuses the load handler to build a presenter for the new license, switch
                        // panels and refresh the bindings.
                        Page_Loaded(sender, e);
                        LicenseRemaining.InvalidateVisual();
                    }
                    catch
                    {
                        // Any failure while reading the file or fetching its remote record ends up
                        // here as an invalid-file message.
                        App.ShowMessageInForm(LicenseManagerLocalizer.Properties.Strings.MsgInvalidFile, true);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private void BtnActivate_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Stopped first so the per-second dongle refresh cannot toggle btnActivate while
                // activation is running.
                DongleTimer.Stop();
                App.HideMessage();
                // Protection types other than Dongle, Soft and NetLock fall through with no
                // message.
                if (ProtectionTypeConverter.FromString(License.ProtectionType) == ProtectionType.Dongle)
                {
                    // The three activation routines are async void and catch their own errors.
                    // This catch mainly sees failures from reading License.ProtectionType, such as
                    // a null License.
                    ActivateDonglePtLicense();
                }
                else if (ProtectionTypeConverter.FromString(License.ProtectionType) == ProtectionType.Soft)
                {
                    ActivateSoftPtLicenseAsync();
                }
                else if (ProtectionTypeConverter.FromString(License.ProtectionType) == ProtectionType.NetLock)
                {
                    ActivateNetlockPtLicense();
                }
            }
            catch (Exception ex)
            {
                DongleTimer.Start();
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Runs on page load and again after each file change. If License is null, reading
        /// ProtectionType throws, and the catch shows the exception message.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                LicensePresenter = new LicensePresenter(License);
                // For dongle licenses this is overridden at once by UpdateDonglesInfoText, which
                // enables the button only when a matching dongle is connected.
                btnActivate.IsEnabled = true;
                if (ProtectionTypeConverter.FromString(License.ProtectionType) == ProtectionType.Dongle)
                {
                    ShowDongleActivationGrid();
                    UpdateDonglesInfoText();
                    DongleTimer.Tick += new EventHandler((s, event_e) =>
                    {
                        UpdateDonglesInfoText();
                    });
                    DongleTimer.Interval = new TimeSpan(0, 0, 1);
                    DongleTimer.Start();
                }
                else if (ProtectionTypeConverter.FromString(License.ProtectionType) == ProtectionType.Soft)
                {
                    ShowSoftActivationGrid();
                }
                else if (ProtectionTypeConverter.FromString(License.ProtectionType) == ProtectionType.NetLock)
                {
                    ShowNetlockActivationGrid();
                    var ip = LicenseManagerLib.Model.Settings.Settings.NetLockServerInfo.HostAddress;
                    var hosName = LicenseManagerLib.Model.Settings.Settings.NetLockServerInfo.HostName;
                    // Prefers the saved HostAddress. When it is empty, the saved host name is used
                    // instead.
                    this.Ip = ip.Length > 0 ? ip : hosName;
                    this.Port = LicenseManagerLib.Model.Settings.Settings.NetLockServerInfo.Port;
                }

                // Setting DataContext to null and then back to this page makes WPF re-evaluate
                // every binding, even though it is the same object.
                DataContext = null;
                DataContext = this;
            }
            catch (Exception ex)
            {
                App.ShowMessageInForm(ex.Message, true);
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Lists each connected dongle as "Id - Type" on its own line and enables Activate only if
        /// a dongle Id equals the license SN or KeyId. Example: with SN "A1" and dongles "B2" and
        /// "A1", the button is enabled. With no dongles, or no local license, it is disabled.
        /// </summary>
        private void UpdateDonglesInfoText()
        {
            TbDongleInfo.Text = "";
            // Despite its name, true here means a matching dongle was found.
            var something_wrong = false;
            foreach (Dongle dongle in App.Instance.ConnectedDongles)
            {
                TbDongleInfo.Text += dongle.Id + " - " + dongle.Type.ToString() + System.Environment.NewLine;

                if (License != null && License.LocalLicense != null)
                    if (dongle.Id.Equals(License.LocalLicense.SN) || dongle.Id.Equals(License.LocalLicense.KeyId)) { something_wrong = true; }
                    
            }
            btnActivate.IsEnabled = something_wrong;
            TbDongleInfo.InvalidateVisual();
        }

        private void DetectDongle_Click(object sender, RoutedEventArgs e)
        {
            UpdateDonglesInfoText();
        }

        private async void ActivateDonglePtLicense()
        {
            try
            {
                if (License != null && License.LocalLicense != null)
                {
                    // Starts as the same object as License. The ref call may swap in another
                    // instance, which is then used for every later step.
                    var licenseForActivation = License;

                    await App.RunLongTask(() =>
                    {
                        // Preparation runs inside RunLongTask and only while the flag is false, so
                        // a retry after a failed SetActiveLicense does not prepare again.
                        if (!PreparedForActivationDongle)
                        {
                            PreparedForActivationDongle = App.Instance.PreparingLicenseForActivation(ref licenseForActivation);
                        }
                    });

                    // After SetActiveLicense succeeds, LocalLicense is reread from its FileName
                    // with the container or CAM reader chosen by IsContainer. The added license
                    // therefore reflects the file after activation.
                    if (PreparedForActivationDongle == true && App.Instance.SetActiveLicense(licenseForActivation.LocalLicense))
                    {
                        await App.RunLongTask(() =>
                        {
                            if (licenseForActivation.IsContainer())
                                licenseForActivation.LocalLicense = (LocalLicense)DornezoLMConnector.GetContainerLicenseFromFile(licenseForActivation.LocalLicense.FileName, App.Instance.User);
                            else
                                licenseForActivation.LocalLicense = (LocalLicense)DornezoLMConnector.GetCAMLicenseFromFile(licenseForActivation.LocalLicense.FileName, App.Instance.User);
                        });

                        App.Instance.AddLicense(licenseForActivation);
                        App.Instance.Navigate(App.Instance.LicensesPage);
                    }
                    else
                    {
                        App.ShowMessageInForm(LicenseManagerLocalizer.Properties.Strings.MsgActivLicError, true);
                    }
                }
                else
                {
                    App.ShowMessageInForm(LicenseManagerLocalizer.Properties.Strings.MsgInvalidFile, true);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private async void ActivateSoftPtLicenseAsync()
        {
            try
            {
                // Only an exactly empty code is caught here. A code made only of spaces passes,
                // and it becomes empty once the spaces are stripped.
                if (ActivationCode.Equals(""))
                {
                    App.ShowMessageInForm(LicenseManagerLocalizer.Properties.Strings.MsgEnterActivationCode, true);
                }
                else if (License != null && License.LocalLicense != null)
                {
                    var licenseForActivation = License;
                    if (!preparedForActivationSoft)
                    {
                        // Unlike dongle preparation, this runs on the UI thread. Spaces are
                        // removed first, so "AB12 CD34" is sent as "AB12CD34".
                        preparedForActivationSoft = App.Instance.ActivateSoftLicense(ref licenseForActivation, ActivationCode.Replace(" ", ""));
                    }

                    if (preparedForActivationSoft)
                    {
                        if (App.Instance.SetActiveLicense(licenseForActivation.LocalLicense))
                        {
                            await App.RunLongTask(() =>
                            {
                                if (licenseForActivation.IsContainer())
                                    licenseForActivation.LocalLicense = (LocalLicense)DornezoLMConnector.GetContainerLicenseFromFile(licenseForActivation.LocalLicense.FileName, App.Instance.User);
                                else
                                    licenseForActivation.LocalLicense = (LocalLicense)DornezoLMConnector.GetCAMLicenseFromFile(licenseForActivation.LocalLicense.FileName, App.Instance.User);
                            });

                            App.Instance.AddLicense(licenseForActivation);
                            App.Instance.Navigate(App.Instance.LicensesPage);
                        }
                        else
                        {
                            App.ShowMessageInForm(LicenseManagerLocalizer.Properties.Strings.MsgActivLicError, true);
                        }
                    }
                    else
                    {
                        // Reached when ActivateSoftLicense returned false.
                        App.ShowMessageInForm(LicenseManagerLocalizer.Properties.Strings.MsgIncorrectActivationCode, true);
                    }
                }
                else
                {
                    App.ShowMessageInForm(LicenseManagerLocalizer.Properties.Strings.MsgInvalidFile, true);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public void ShowNeedChangeServerInfo()
        {
            // Joins the server-unavailable text with the check-and-edit hint into one error
            // message.
            App.ShowMessageInForm(LicenseManagerLocalizer.Properties.Strings.MsgServerUnavailable + " " + LicenseManagerLocalizer.Properties.Strings.MsgCheckAndEditServerInfo, true);
        }

        private async void BtnTestConnection_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                App.HideMessage();
                // An empty Ip is rejected before any network call.
                if (Ip != "")
                {
                    // A port of 0 from the helper means no working connection was found.
                    int port = 0;
                    await App.RunLongTask(async () =>
                    {
                        port = await NetlockServerHelper.GetConnectionPortToHostAsync(Ip, Port);
                        // The result is applied through the Dispatcher, so the message, Port and
                        // portBox are updated on the UI thread.
                        Dispatcher.BeginInvoke(new Action(() =>
                        {
                            if (port != 0)
                            {
                                // The "%a" marker in the localized text is replaced with the
                                // address. If the helper reports a port other than the one
                                // entered, that port replaces Port and the text box.
                                App.ShowMessageInForm(LicenseManagerLocalizer.Properties.Strings.MsgServerIsWorking.Replace("%a", Ip) + " " + LicenseManagerLocalizer.Properties.Strings.LabelPort + ": " + port, false);
                                Port = port;
                                portBox.Text = Port.ToString();
                            }
                            else
                            {
                                App.ShowMessageInForm(LicenseManagerLocalizer.Properties.Strings.MsgServerUnavailable, true);
                            }
                        }));
                    }, false);
                }
                else
                {
                    App.ShowMessageInForm(LicenseManagerLocalizer.Properties.Strings.MsgEnterServerIp, true);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                App.ShowMessageInForm(ex.Message, true);
            }
        }

        private async void BtnFindServer_Click(object sender, RoutedEventArgs e)
        {
            // Disabled for the whole search. It is re-enabled after RunLongTask completes,
            // including when the search threw and was logged.
            btnFindServer.IsEnabled = false;
            await App.RunLongTask(async () =>
            {
                FindServerCancellationToken = new System.Threading.CancellationTokenSource();
                try
                {
                    // A null result means no server answered before the search ended or was
                    // cancelled.
                    LicenseManagerLib.Model.Netlock.NetLockServerInfo result = await NetlockServerHelper.GetNetLockServerInfo(FindServerCancellationToken);
                    if (result != null)
                    {
                        // The message is shown straight from the task, while the field and
                        // text-box updates are queued to the UI thread.
                        App.ShowMessageInForm(LicenseManagerLocalizer.Properties.Strings.MsgFindedServer + " " + result.HostAddress, false);
                        Dispatcher.BeginInvoke(new Action(() =>
                        {
                            Ip = result.HostAddress;
                            Port = result.Port;
                            ipBox.Text = Ip;
                            portBox.Text = Port.ToString();
                        }));
                    }
                    else
                    {
                        App.ShowMessageInForm(LicenseManagerLocalizer.Properties.Strings.MsgServerNotFinded, true);
                    }
                    FindServerCancellationToken.Dispose();
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }, false);
            btnFindServer.IsEnabled = true;
        }

        private void BtnCancelFindingServer_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The null-conditional call makes this a no-op before any search has started. Any
                // exception from Cancel is logged, not shown.
                FindServerCancellationToken?.Cancel();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private async void ActivateNetlockPtLicense()
        {
            try
            {
                if (License != null && License.LocalLicense != null)
                {
                    // Checks run in order: a missing address first, then a port of 0.
                    if (Ip.Equals(""))
                    {
                        App.ShowMessageInForm(LicenseManagerLocalizer.Properties.Strings.MsgEnterServerIp, true);
                    }
                    else if (Port == 0)
                    {
                        App.ShowMessageInForm(LicenseManagerLocalizer.Properties.Strings.MsgEnterServerPort, true);
                    } 
                    else
                    {
                        // Saves the server to settings before preparation, so it stays saved even
                        // if activation fails. A host name goes in the second slot with an empty
                        // first argument, and a literal address uses the two-argument form.
                        LicenseManagerLib.Model.Settings.Settings.NetLockServerInfo =
                            LicenseManagerGUI.Helpers.NetlockServerHelper.IsHostName(Ip)
                            ? new LicenseManagerLib.Model.Netlock.NetLockServerInfo("", Ip, Port)
                            : new LicenseManagerLib.Model.Netlock.NetLockServerInfo(Ip, Port);
                        var licenseForActivation = License;

                        await App.RunLongTask(() =>
                        {
                            // Prepared once off the UI thread, cached in the public flag.
                            if (!PreparedForActivationNetlock)
                            {
                                PreparedForActivationNetlock = App.Instance.PreparingLicenseForActivation(ref licenseForActivation);
                            }
                        });

                        if (PreparedForActivationNetlock == true && App.Instance.SetActiveLicense(licenseForActivation.LocalLicense))
                        {
                            await App.RunLongTask(() =>
                            {
                                if (licenseForActivation.IsContainer())
                                    licenseForActivation.LocalLicense = (LocalLicense)DornezoLMConnector.GetContainerLicenseFromFile(licenseForActivation.LocalLicense.FileName, App.Instance.User);
                                else
                                    licenseForActivation.LocalLicense = (LocalLicense)DornezoLMConnector.GetCAMLicenseFromFile(licenseForActivation.LocalLicense.FileName, App.Instance.User);
                            });

                            // Unlike the dongle and soft paths, the reread license must report
                            // LocalStatus.Ok before it is added. Otherwise the server is reported
                            // unavailable and the page stays open.
                            if (licenseForActivation.LocalLicense.LocalStatus == LocalStatus.Ok)
                            {
                                App.Instance.AddLicense(licenseForActivation);
                                App.Instance.Navigate(App.Instance.LicensesPage);
                            }
                            else
                            {
                                App.ShowMessageInForm(LicenseManagerLocalizer.Properties.Strings.MsgServerUnavailable, true);
                            }
                        }
                        else
                        {
                            App.ShowMessageInForm(LicenseManagerLocalizer.Properties.Strings.MsgActivLicError, true);
                        }
                    }
                }
                else
                {
                    App.ShowMessageInForm(LicenseManagerLocalizer.Properties.Strings.MsgInvalidFile, true);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private void ShowDongleActivationGrid()
        {
            // Only one panel is visible at a time. Hidden panels keep their layout space, because
            // Hidden does not collapse them.
            DongleActivationGrid.Visibility = Visibility.Visible;
            SoftActivationGrid.Visibility = Visibility.Hidden;
            NetLockActivationGrid.Visibility = Visibility.Hidden;
        }

        private void ShowSoftActivationGrid()
        {
            DongleActivationGrid.Visibility = Visibility.Hidden;
            SoftActivationGrid.Visibility = Visibility.Visible;
            NetLockActivationGrid.Visibility = Visibility.Hidden;
        }

        private void ShowNetlockActivationGrid()
        {
            DongleActivationGrid.Visibility = Visibility.Hidden;
            SoftActivationGrid.Visibility = Visibility.Hidden;
            NetLockActivationGrid.Visibility = Visibility.Visible;
        }

        public string GetLicenseFileName()
        {
            // Returns an empty string until a presenter exists.
            if (LicensePresenter == null) return "";

            string result = LicensePresenter.LicenseFileName;
            // A presenter file name of "both" (any casing) is replaced by the local license's
            // FileName, or by "License" when there is none. Path.GetFileName then strips folders,
            // for example "C:\L\a.stj" becomes "a.stj".
            if (result.ToLower().Equals("both"))
                result = LicensePresenter.License.LocalLicense != null ? LicensePresenter.License.LocalLicense.FileName : "License";

            return Path.GetFileName(result);
        }

        public string GetLicenseHeader()
        {
            if (LicensePresenter == null) return "";
            // Formats as "ReadableId: MainProduct".
            return LicensePresenter.ReadableId + ": " + LicensePresenter.MainProduct;
        }

        public string GetLicenseRemaining()
        {
            if (LicensePresenter == null) return "";
            // Any casing of "unlimited" comes back lowercase, so "Unlimited" becomes "unlimited".
            // Other values pass through unchanged.
            if (LicensePresenter.Remaining.ToLower().Equals("unlimited")) return "unlimited";
            return LicensePresenter.Remaining;
        }

        public string GetLicenseProducts()
        {
            if (LicensePresenter == null) return "";
            var result = "";
            // Appends each product followed by ", ". For ["A", "B"] this builds "A, B, ".
            foreach (string p in LicensePresenter.AdditionalProducts)
            {
                result += p + ", ";
            }

            if (result.Equals("")) return result;

            // Drops the final ", ", so "A, B, " becomes "A, B". An empty product list returns ""
            // on the line above, before this point.
            result = result.Substring(0, result.Length - 2);
            return result;
        }

        public string GetLicenseProperties()
        {
            if (License == null) return "";
            // Maintenance text appears only when a remote record is attached. Without one, the
            // result ends in "; " with nothing after it.
            string mt = License.RemoteLicense != null ? "maintenance " + License.RemoteLicense.MaintenanceStatus.ToString() : "";
            return License.LicenseType.ToString() + "; " + License.ProtectionType.ToString() + "; " + mt;
        }
    }
}
