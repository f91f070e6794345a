/*
 * Code-behind for the main license window. On construction it shows the assembly file's creation
 * time as the version label and restores the saved size and state. On load it reloads local
 * licenses, authorizes the user and then loads or activates licenses depending on authorization
 * and App.StartLicenseManagerFirst. It also switches the toolbar buttons to match the page in
 * FrameMain and enables or disables the frame and toolbar as one group. Every close request is
 * cancelled and passed to App.Instance.CheckIfChangedCamLicense(true), as the close button is.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Navigation;
using LicenseManagerGUI.Helpers;
using LicenseManagerGUI.Helpers.ViewConverters;
using LicenseManagerGUI.View;
using LicenseManagerLib.Controller.Log;
using LicenseManagerLib.Helpers;
using LicenseManagerLib.Model.Settings;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;

namespace LicenseManagerGUI
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : MetroWindow
    {
        public MainWindow()
        {
            InitializeComponent();
            Title = LicenseManagerLocalizer.Properties.Strings.License_Manager;
            // The label text is the assembly file's creation time, formatted as
            // day-month-two-digit-year plus 24-hour time.
            var entryDate = File.GetCreationTime(GetType().Assembly.Location)
                                .ToString("dd-MM-yy HH:mm");
            versionLabel.Text = entryDate ?? "";
            Logger.Log("Started " + Title + " version: " + entryDate, LogMessageLevel.Info);
            
            // Runs after InitializeComponent, so the stored size and state override the values set
            // in XAML.
            LoadWindowSettings();
        }

        private void LoadWindowSettings()
        {
            App.ExceptError(() =>
            {
                Logger.Log("Load window settings", LogMessageLevel.Info);
                WindowSettings windowSettings = LicenseManagerLib.Model.Settings.Settings.WindowSettings;
                Logger.Log($"Loaded Width = {windowSettings.Width}", LogMessageLevel.Info);
                Logger.Log($"Loaded Height = {windowSettings.Height}", LogMessageLevel.Info);
                Logger.Log($"Loaded State = {windowSettings.State}", LogMessageLevel.Info);

                // A stored width is applied only if it is present and at least
                // WindowSettings.Standart_Width. A missing or smaller value leaves the XAML width
                // in place.
                if (windowSettings.Width.HasValue)
                {
                    if (windowSettings.Width.Value >= WindowSettings.Standart_Width)
                    {
                        Width = windowSettings.Width.Value;
                    }
                }
                
                if (windowSettings.Height.HasValue)
                {
                    if (windowSettings.Height.Value >= WindowSettings.Standart_Height)
                    {
                        Height = windowSettings.Height.Value;
                    }
                }
                
                // The state is applied even when the stored width or height was rejected.
                WindowState = windowSettings.State;
            });
        }
        
        public void SaveWindowSettings()
        {
            App.ExceptError(() =>
            {
                // Stores the window's current Width, Height and WindowState. The values are read
                // when this method is called.
                LicenseManagerLib.Model.Settings.Settings.WindowSettings = new WindowSettings(Width, Height, WindowState);
            });
        }

        public void BlockFrame()
        {
            // FrameMain.IsEnabled acts as the flag for the whole group, so repeated calls do
            // nothing. BtnRunTelbeRa and BtnClose are not part of the group.
            if (FrameMain.IsEnabled)
            {
                FrameMain.IsEnabled = false;
                BtnAdd.IsEnabled = false;
                BtnBack.IsEnabled = false;
                BtnHome.IsEnabled = false;
                BtnHelp.IsEnabled = false;
                TbEXportDongleData.IsEnabled = false;
                App.Instance.SignInPage.IsEnabled = false;
            }
        }

        public void ReleaseFrame()
        {
            // Mirrors BlockFrame: it re-enables every control that BlockFrame disables, but only
            // while the frame is disabled.
            if (!FrameMain.IsEnabled)
            {
                FrameMain.IsEnabled = true;
                BtnAdd.IsEnabled = true;
                BtnBack.IsEnabled = true;
                BtnHome.IsEnabled = true;
                BtnHelp.IsEnabled = true;
                TbEXportDongleData.IsEnabled = true;
                App.Instance.SignInPage.IsEnabled = true;
            }
        }

        private async void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Sets which corner button is shown before any await, so the layout is settled before
            // loading starts.
            BtnRunTelbeRaVisibility(App.StartLicenseManagerFirst);

            App.Instance.Navigate(App.Instance.LicensesPage);
            // The collection is cleared after navigating to the licenses page, so it holds only
            // what the following loads add.
            App.Instance.Licenses.Clear();
            await App.Instance.LoadLocalLicenses();
            // Authorization runs after local licenses are loaded. User.IsAuthorized, read below,
            // decides the remote branch.
            await App.Instance.LoadAndAuthorizeUser();
            Logger.Log("Run InvalidateAuthorization in Window_Loaded - MainWindow", LogMessageLevel.Info);
            App.Instance.LicensesPage.InvalidateAuthorization(false);

            // The NetLock reactivation is postponed to the end, so the message box appears only
            // after the list is refreshed and the subscription is checked.
            bool needTryReactivateNetlockLic = false;
            if (App.Instance.User.IsAuthorized)
            {
                // When authorized and started first, remote licenses are loaded and the optimal
                // one activated only if no activated CAM license exists. In every other authorized
                // case, remote licenses are only loaded.
                if (App.StartLicenseManagerFirst)
                {
                    if (!App.Instance.IsActivatedLicenseForCAMExists())
                    {
                        await App.Instance.LoadRemoteLicensesAndActivateOptimal();
                    }
                    else
                    {
                        await App.Instance.LoadRemoteLicenses(true);
                    }
                }
                else
                {
                    await App.Instance.LoadRemoteLicenses(true);
                }
            }
            else
            {
                // When not authorized, local action happens only when started first and no
                // activated CAM license exists. A NetLock-protected active CAM license is marked
                // for reactivation. Otherwise a local optimal activation is tried, and a failure
                // is only logged.
                if (App.StartLicenseManagerFirst && !App.Instance.IsActivatedLicenseForCAMExists())
                {
                    var cam = App.Instance.GetActiveCamLicense();
                    if (cam != null && cam.LocalLicense != null && cam.LocalLicense.ProtectionType == LicenseManagerLib.Model.License.ProtectionType.NetLock)
                    {
                        Logger.Log($"NeedTryReactivateNetlockLic: true", LogMessageLevel.Info);
                        needTryReactivateNetlockLic = true;
                    }
                    else if (!App.Instance.ActivateOptimalLicense())
                    {
                        Logger.Log($"ActivateOptimalLicense: false", LogMessageLevel.Info);
                    }
                }
            }

            // Refreshes the page from the final collection once all loading and activation have
            // finished.
            App.Instance.LicensesPage.InvalidateLics(App.Instance.Licenses);
            App.Instance.LicensesPage.CheckForInvalidLics();

            if (App.Instance.User.IsAuthorized)
            {
                await App.Instance.CheckSubscription();
            }

            if (needTryReactivateNetlockLic)
            {
                // The active CAM license is fetched again after the dialog is awaited, not reused
                // from the earlier check.
                await App.ShowMetroMessageBox(LicenseManagerLocalizer.Properties.Strings.MsgServerUnavailable, LicenseManagerLocalizer.Properties.Strings.MsgCheckAndEditServerInfo, MessageDialogStyle.Affirmative, "", "", "");
                App.Instance.LicensesPage.ReactivateNetlockLicense(App.Instance.GetActiveCamLicense());
            }
        }

        public void ChangeBtnHelpPosition(double width)
        {
            Logger.Log($"Changed BtnHelp Margin From {BtnHelp.Margin.Left.ToString()};{BtnHelp.Margin.Top.ToString()};{BtnHelp.Margin.Right.ToString()};{BtnHelp.Margin.Bottom.ToString()}", LogMessageLevel.Info);
            // The right margin is BtnRunTelbeRa's right margin plus width, whichever corner button
            // is shown. For example, a right margin of 10 and a width of 120 + 30 give 160.
            BtnHelp.Margin = new Thickness(BtnHelp.Margin.Left, BtnHelp.Margin.Top, BtnRunTelbeRa.Margin.Right + width, BtnHelp.Margin.Bottom);
            Logger.Log($"Changed BtnHelp Margin To {BtnHelp.Margin.Left.ToString()};{BtnHelp.Margin.Top.ToString()};{BtnHelp.Margin.Right.ToString()};{BtnHelp.Margin.Bottom.ToString()}", LogMessageLevel.Info);
            BtnHelp.Visibility = Visibility.Visible;
        }

        public void BtnRunTelbeRaVisibility(bool needShow)
        {
            Logger.Log($"Called BtnRunTelbeRaVisibility", LogMessageLevel.Info);
            if (needShow)
            {
                BtnClose.Visibility = Visibility.Hidden;
                // The content is set before measuring, so the measured width reflects the
                // localized text. The help button then gets 30 extra units of spacing, against 15
                // beside the close button.
                BtnRunTelbeRa.Content = DistNameConverter.ConvertReservedName(LicenseManagerLocalizer.Properties.Strings.BtnRunCAM);
                BtnRunTelbeRa.Visibility = Visibility.Visible;
                var realBtnRunCAMWidth = ViewElementSizeHelper.GetButtonRealWidth(BtnRunTelbeRa);
                Logger.Log($"Calculated realBtnRunCAMWidth {realBtnRunCAMWidth}", LogMessageLevel.Info);
                ChangeBtnHelpPosition(realBtnRunCAMWidth + 30d);
            }
            else
            {
                BtnClose.Visibility = Visibility.Visible;
                BtnRunTelbeRa.Visibility = Visibility.Hidden;
                ChangeBtnHelpPosition(BtnClose.Width + 15d);
            }
        }

        public void EnableBtnRunTelbeRa()
        {
            // Does nothing if the button is already enabled.
            if (BtnRunTelbeRa.IsEnabled)
                return;

            BtnRunTelbeRa.Focus();
            BtnRunTelbeRa.IsEnabled = true;
        }

        public void DisableBtnRunTelbeRa()
        {
            if (BtnRunTelbeRa.IsEnabled == false)
                return;

            BtnRunTelbeRa.IsEnabled = false;

            // The gray background is set only here.
            BtnRunTelbeRa.Background = new SolidColorBrush(Color.FromRgb(213,213,213));
        }

        private void Window_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                if (e.ChangedButton == System.Windows.Input.MouseButton.Left)
                {
                    // DragMove throws if the left button is no longer pressed. The catch logs this
                    // instead of letting it escape the handler.
                    DragMove();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private void BtnRunTelbeRa_Click(object sender, RoutedEventArgs e)
        {
            // Queued on the dispatcher, so the shutdown runs after the click handler returns. The
            // process exits with code 1.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                Logger.Log("Run TelbeRa", LogMessageLevel.Info);
                Application.Current.Shutdown(1);
            }));
        }

        private void BtnAdd_Click(object sender, RoutedEventArgs e)
        {
            App.Instance.Navigate(App.Instance.AddLicensePage);
        }

        private void BtnBack_Click(object sender, RoutedEventArgs e)
        {
            // Does nothing without navigation history. The message is hidden before leaving the
            // current page.
            if (FrameMain.NavigationService.CanGoBack)
            {
                App.HideMessage();
                FrameMain.NavigationService.GoBack();
            }
        }

        private void LinkHome_Click(object sender, RoutedEventArgs e)
        {
            App.Instance.Navigate(App.Instance.LicensesPage);
        }

        private void LinkHelp_Click(object sender, RoutedEventArgs e)
        {
            App.Instance.Navigate(App.Instance.HelpPage);
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            App.Instance.CheckIfChangedCamLicense(true);
        }

        private void FrameMain_Navigated(object sender, NavigationEventArgs e)
        {
            if (e.Content is Page nextPage)
            {
                // The Licenses page is treated as home: it shows Add and hides Back and Home, and
                // every other page does the reverse.
                if (nextPage.GetType() == typeof(Licenses))
                {
                    BtnBack.Visibility = Visibility.Hidden;
                    BtnAdd.Visibility = Visibility.Visible;
                    BtnHome.Visibility = Visibility.Hidden;
                }
                else
                {
                    BtnBack.Visibility = Visibility.Visible;
                    BtnAdd.Visibility = Visibility.Hidden;
                    BtnHome.Visibility = Visibility.Visible;
                }

                // Back is enabled from the frame's history even while it is hidden.
                BtnBack.IsEnabled = FrameMain.NavigationService.CanGoBack;
            }
        }

        private void MetroWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The close is always cancelled here. What follows is left to
            // CheckIfChangedCamLicense, the same call the close button makes.
            e.Cancel = true;
            App.Instance.CheckIfChangedCamLicense(true);
        }
    }
}
