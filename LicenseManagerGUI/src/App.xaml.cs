using LicenseManagerGUI.GUIData.Enums;
using LicenseManagerGUI.View;
using LicenseManagerGUI.ViewModel;
using LicenseManagerLib.Controller;
using LicenseManagerLib.Controller.Log;
using LicenseManagerLib.Controller.NativeConnector;
using LicenseManagerLib.Controller.ServerConnector.Executor;
using LicenseManagerLib.Model.License;
using LicenseManagerLib.Model.NativeB2S;
using LicenseManagerLib.Model.Requests;
using LicenseManagerLib.Model.Responses;
using LicenseManagerLib.Model.User;
using LicenseManagerLocalizer;
using Localization = LicenseManagerLocalizer.Localization;
using Log = LicenseManagerLib.Controller.Log;
using MahApps.Metro.Controls.Dialogs;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace LicenseManagerGUI
{
    /// <summary>
    /// Логика взаимодействия для App.xaml
    /// </summary>
    public partial class App : System.Windows.Application
    {
        /// <summary>
        /// Culture chosen from the startup arguments or the dealer rule. When it stays null,
        /// InitLocalization falls back to CultureInfo.CurrentCulture.
        /// </summary>
        private static CultureInfo CurCulture;

        /// <summary>
        /// Set by the "startlmfirst" argument. When true, startup scans for an activated license.
        /// When false, it watches the CAM process and closes with it.
        /// </summary>
        public static bool StartLicenseManagerFirst { get; private set; }

        ///// <summary>
        ///// Нужно ли показывать дату окончания подписки
        ///// </summary>
        public static bool IsSubPayed { get; private set; }

        public static App Instance { get; private set; }

        /// <summary>
        /// Never read or written in the code here.
        /// </summary>
        private bool ActiveLicenseChanged = false;
        private bool ContainerLicenseActivated = false;

        /// <summary>
        /// Shows a localized status line in the main window, orange-red for errors and green
        /// otherwise. It does nothing while more than one long task is running, so overlapping
        /// tasks cannot cover each other's messages.
        /// </summary>
        public static void ShowMessageInForm(string message, bool showError = false) {
            try {
                if (RunningTasks > 1) {
                    return;
                }
                // The state is stored before dispatching. OnLongTaskStart reads it to decide
                // whether a message must be hidden, so it has to be current even before the UI
                // thread runs the action.
                WindowMesssageState = Visibility.Visible;
                Instance.Dispatcher.BeginInvoke(
                    new Action(() => {
                        // The cast gives null before the main window is of type MainWindow. In
                        // that case the message is dropped silently.
                        MainWindow mainWin = Instance.MainWindow as MainWindow;
                        if (mainWin != null) {
                            mainWin.WindowMessage.Foreground = showError ? new SolidColorBrush(Colors.OrangeRed) : new SolidColorBrush(Colors.Green);
                            mainWin.WindowMessage.Text = Localization.GetLocalizedString(message);
                            mainWin.WindowMessage.Visibility = WindowMesssageState;
                        }
                    }), new object[] { });
            } catch (Exception exc) {
                Logger.Error(exc);
            }
        }

        public static void HideMessage() {
            try {
                // The state is set at once and the UI is updated later on the dispatcher, the same
                // way as in ShowMessageInForm.
                WindowMesssageState = Visibility.Hidden;
                Instance.Dispatcher.BeginInvoke(
                    new Action(() => {
                        MainWindow mainWin = Instance.MainWindow as MainWindow;
                        if (mainWin != null) {
                            mainWin.WindowMessage.Visibility = WindowMesssageState;
                            mainWin.WindowMessage.Text = "";
                        }
                    }), new object[] { });
            } catch (Exception exc) {
                Logger.Error(exc);
            }
        }

        /// <summary>
        /// Starts a long task. Each call must be matched by exactly one OnLongTaskFinish with the
        /// same BlockUI value, or the counter and the frame lock drift. Any message left on screen
        /// is hidden so it does not look like the result of the new task.
        /// </summary>
        private static void OnLongTaskStart(bool BlockUI) {
            RunningTasks++;
            MainWindow mainWin = Instance.MainWindow as MainWindow;
            if (WindowMesssageState == Visibility.Visible) {
                HideMessage();
            }
            if (BlockUI) {
                mainWin.BlockFrame();
            }
            // A diameter of 4 marks the indicator as already running, so nested tasks do not reset
            // it. OnLongTaskFinish sets it to 0 to signal the idle state.
            if (mainWin.LoadingProgressBar.EllipseDiameter != 4d) {
                mainWin.LoadingProgressBar.EllipseDiameter = 4d;
                mainWin.LoadingProgressBar.Visibility = Visibility.Visible;
            }
        }

        private static void OnLongTaskFinish(bool BlockUI) {
            // The indicator is hidden only when the last running task finishes. For example, with
            // 2 tasks running, the first finish leaves 1 and the indicator stays visible.
            RunningTasks--;
            MainWindow mainWin = Instance.MainWindow as MainWindow;
            if (RunningTasks == 0) {
                mainWin.LoadingProgressBar.EllipseDiameter = 0d;
                mainWin.LoadingProgressBar.Visibility = Visibility.Hidden;
            }
            if (BlockUI) {
                mainWin.ReleaseFrame();
            }
        }

#region Pages

        public Licenses LicensesPage { get; private set; }
        public SignIn SignInPage { get; private set; }
        public LicenseManagerGUI.View.Register RegisterPage { get; private set; }
        public AddLicense AddLicensePage { get; private set; }
        public GenerateCMCode GenerateCMCodePage { get; private set; }
        public RequestTrial RequestTrialPage { get; private set; }
        public Help HelpPage { get; private set; }
        public UserSettings UserSettingsPage { get; private set; }
        public ActivateLicense ActivateLicensePage { get; private set; }
        public ResetPassword ResetPasswordPage { get; private set; }

#endregion

#region Navigation

        /// <summary>
        /// Every navigation clears the status message, so text from the previous page does not stay
        /// on the new one.
        /// </summary>
        public void Navigate(Page page) {
            Log.Logger.Log("Navigate to " + page.GetType(), LogMessageLevel.Info);
            MainWindow mainWin = MainWindow as MainWindow;
            mainWin.FrameMain.Navigate(page);
            mainWin.InvalidateVisual();
            HideMessage();
        }

#endregion

        /// <summary>
        /// Finds another process with the same process name. The first one found whose Id differs
        /// from this process is reported.
        /// </summary>
        private bool AlreadyStarted(out int otherLicProcId) {
            otherLicProcId = 0;
            Process currentPr = Process.GetCurrentProcess();
            Process[] allLicProcesses = Process.GetProcessesByName(currentPr.ProcessName);
            foreach (var licProc in allLicProcesses) {
                if (licProc.Id != currentPr.Id) {
                    otherLicProcId = licProc.Id;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Runs the delegate and logs any exception instead of letting it escape. The caller cannot
        /// tell whether the delegate failed.
        /// </summary>
        public static void ExceptError(LongProc proc) {
            try {
                proc();
            } catch (Exception exc) {
                Logger.Error(exc);
            }
        }

        /// <summary>
        /// Only the two listed DISTRIBUTIVE_ID values get a Swiss culture. Italian and French
        /// cultures become it-CH and fr-CH, and any other culture becomes de-CH. This runs after
        /// CheckArgs, so for these builds it overrides a language passed in the arguments.
        /// </summary>
        private void ForceDealerCulture() {
            Logger.Log("DUID: " + LicenseManagerLib.Model.Common.PublicConstants.DISTRIBUTIVE_ID, LogMessageLevel.Info);
            if (LicenseManagerLib.Model.Common.PublicConstants.DISTRIBUTIVE_ID.Equals("CH_GaltaZo")
                || LicenseManagerLib.Model.Common.PublicConstants.DISTRIBUTIVE_ID.Equals("CH_LanlaDex")) {

                CultureInfo oldCulture = Thread.CurrentThread.CurrentCulture;
                string newCultureName = "de-CH";
                if (oldCulture != null) {
                    // Matches on the English name. For example, "Italian (Italy)" starts with "it"
                    // and "French (France)" starts with "fr".
                    if (oldCulture.EnglishName.ToLower().StartsWith("it")) {
                        newCultureName = "it-CH";
                    }
                    else if (oldCulture.EnglishName.ToLower().StartsWith("fr")) {
                        newCultureName = "fr-CH";
                    }
                }
                CultureInfo newCulture = new CultureInfo(newCultureName);
                Log.Logger.Log("Changed culture from " + oldCulture.EnglishName + " to " + newCulture.EnglishName, LogMessageLevel.Info);
                CurCulture = newCulture;
                Thread.CurrentThread.CurrentCulture = newCulture;
                Thread.CurrentThread.CurrentUICulture = newCulture;
            }
        }
        /// <summary>
        /// The order matters. The arguments set CurCulture, the dealer rule may override it, and
        /// only then does InitLocalization apply it, before any page is built. Building the pages
        /// after localization lets them pick up the chosen language.
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs e) {
            ExceptError(() => {
                Instance = this;
                // The log is cleaned at startup, so each run starts with a fresh log.
                Logger.CleanLog();
                Logger.Log("Application Started", LogMessageLevel.Info);
                // CheckArgs can end the process with Environment.Exit for the update and
                // machine-maker queries. When that happens, nothing below runs.
                CheckArgs(e.Args);
                ForceDealerCulture();
                CheckSettingFiles();
                InitLocalization();
                
                LicensesPage = new Licenses();
                SignInPage = new SignIn();
                RegisterPage = new Register();
                AddLicensePage = new AddLicense();
                GenerateCMCodePage = new GenerateCMCode();
                RequestTrialPage = new RequestTrial();
                HelpPage = new Help();
                UserSettingsPage = new UserSettings();
                ActivateLicensePage = new ActivateLicense();
                ResetPasswordPage = new ResetPassword();

                int otherLicProcId;
                // The pages are built before this check. A second copy therefore creates them,
                // brings the first copy forward and then asks to shut down.
                if (this.AlreadyStarted(out otherLicProcId)) {
                    Logger.Log("Found another started copy. Show this copy.", LogMessageLevel.Info);
                    User32Connector.ShowAppByProcId(otherLicProcId);
                    Logger.Log("Close LicMan", LogMessageLevel.Info);
                    // Shutdown does not return at once. The lines after it still run in this call,
                    // so the CAM watch or license scan may still start.
                    this.Shutdown();
                }

                if (StartLicenseManagerFirst) {
                    StartScanForActivatedLicense();
                } else {
                    CheckCAMClosing();
                }
            });
        }
        /// <summary>
        /// Установка языка интерфейса
        /// </summary>
        public static CultureInfo InitLocalization() {
            CultureInfo curCulture = null;
            ExceptError(() => {
                curCulture = CurCulture ?? CultureInfo.CurrentCulture;
                Logger.Log("Language: " + curCulture, LogMessageLevel.Info);
                System.Threading.Thread.CurrentThread.CurrentCulture = curCulture;
                System.Threading.Thread.CurrentThread.CurrentUICulture = curCulture;
                Localization.SetLocalizationCulture(curCulture);
            });
            return curCulture;
        }
        private void CheckSettingFiles() {
            Logger.Log("Check setting files", LogMessageLevel.Info);
            try {
                LicenseManagerLib.Model.Settings.Settings.NetLockServerInfo.CheckSettingsFiles();
            } catch (Exception exc) {
                Log.Logger.Error(exc);
            }
        }

        /// <summary>
        /// Quotes are removed from each argument before matching. The flags are matched by
        /// substring. An exception on one argument is logged and does not stop the loop from
        /// checking the rest.
        /// </summary>
        private void CheckArgs(string[] args) {
            Log.Logger.Log("Check startup args", LogMessageLevel.Info);
            foreach (var a in args) {
                try {
                    string trimArg = a.Replace("\"", "");
                    if (trimArg.ToLower().Equals("startlmfirst")) {
                        StartLicenseManagerFirst = true;
                        Logger.Log("found startlmfirst arg", LogMessageLevel.Info);
                    } else if (trimArg.Contains("/campid=")) {
                        // Only the "/campid=" prefix is removed. The rest is kept as a string and
                        // parsed only when CheckCAMClosing runs.
                        CamProcessId = trimArg.Replace("/campid=", "");
                        Logger.ExtendedLog("campid is " + CamProcessId);
                    } else if (trimArg.Contains("/slng=")) {
                        try {
                            string lngPart = trimArg.Replace("/slng=", "");
                            // The "/slng=" value is read as a numeric LCID. A value that is not
                            // numeric is skipped.
                            Logger.Log("selected TelbeRa LCID = " + lngPart, LogMessageLevel.Info);
                            int lngLCID;
                            if (Int32.TryParse(lngPart, out lngLCID)) {
                                CultureInfo lngInfo = new CultureInfo(lngLCID);
                                Log.Logger.Log("Changed culture to " + lngInfo.Name, LogMessageLevel.Info);
                                // Cultures whose English name contains "Unknown" are rejected, so
                                // CurCulture stays as it was.
                                if (lngInfo != null && !lngInfo.EnglishName.Contains("Unknown")) {
                                    CurCulture = lngInfo;
                                }
                            }
                        } catch (Exception culEx) {
                            Log.Logger.Error(culEx);
                        }
                    } else if (trimArg.Contains("/lng=")) {
                        string lngPart = trimArg.Replace("/lng=", "");
                        Logger.Log("selected lng is " + lngPart, LogMessageLevel.Info);
                        // Culture names that are not valid make the constructor throw. The outer
                        // catch logs this and moves on to the next argument.
                        CultureInfo lngInfo = new CultureInfo(lngPart);
                        if (lngInfo != null && !lngInfo.EnglishName.Contains("Unknown")) {
                            CurCulture = lngInfo;
                        }
                    } else if (trimArg.ToLower().Contains("isupdatesdisabled")) {
                        Logger.Log("Finded arg IsUpdatesDisabled", LogMessageLevel.Info);
                        // The "isupdatesdisabled" argument always exits with code 0.
                        // IsUpdatesDisabled is not consulted here.
                        System.Environment.Exit(0);
                    } else if (trimArg.ToLower().Contains("machinemaker")) {
                        Log.Logger.Log("Found arg machinemaker", LogMessageLevel.Info);
                        // The exit code is the answer to the caller: 0 means machine-maker is
                        // disabled or the check failed, and 10 means it is allowed. The process
                        // ends here.
                        if (IsMachineMakerDisabled()) {
                            System.Environment.Exit(0);
                        } else {
                            System.Environment.Exit(10);
                        }
                    }
                } catch (Exception exc) {
                    Logger.Error(exc);
                }
            }
        }

        public LicenseManagerLib.Model.Responses.Response Register(LicenseManagerLib.Model.Requests.RegistrationInfo personRequest) {
            LicenseManagerLib.Model.Responses.Response response = new LicenseManagerLib.Model.Responses.Response();
            try {
                string message = "";
                // The message comes back through the ref parameter and may be null, so it is
                // replaced with an empty string before it goes into the response.
                User = DornezoServerAPI.Register(User, personRequest, 10, ref message);

                response.message = message ?? "";

                if (User.IsAuthorized) {
                    response.success = true;
                    Logger.Log("Run InvalidateAuthorization in Register - App", LogMessageLevel.Info);
                    // The license page is refreshed on the UI thread, because Register may be
                    // called from a worker thread.
                    this.Dispatcher.BeginInvoke(
                        new Action(() => {
                            LicensesPage.InvalidateAuthorization(false);
                        }), new object[] { });
                }
            } catch (Exception exc) {
                Logger.Error(exc);
                response.success = false;
                response.message = exc.Message;
            }
            return response;
        }

        /// <summary>
        /// Returns false in every early case: no remembered user, failed authorization, a dealer
        /// account, no active CAM license, a dealer license, or an exception.
        /// </summary>
        private bool IsUpdatesDisabled() {
            bool result = false;
            try {
                Logger.Log("[IsUpdatesDisabled] Start", LogMessageLevel.Info);
                AuthorizedUser authUser = SCKernelConnector.LoadUser();
                if (authUser == null || !authUser.IsRememberMe) {
                    return result;
                }
                // This replaces the app-wide User with a new one built from the remembered
                // credentials.
                User = new LicenseManagerLib.Model.User.User();
                User.Login = authUser.Login;
                User.Pass = authUser.Pass;
                User.IsRememberMe = authUser.IsRememberMe;
                Logger.Log("Loaded user", LogMessageLevel.Info);

                if (!DornezoServerAPI.Authorize(User, 15).success || User.IsDealer) {
                    return result;
                } else {
                    Logger.Log("User authorized", LogMessageLevel.Info);
                }
                List<LocalLicense> licFiles = LicenseManagerLib.Controller.NativeConnector.DornezoLMConnector.FindCAMLics();
                License license = null;
                foreach (LocalLicense licFile in licFiles) {
                    if (licFile is CAMLicense) {
                        // The first active CAM license file wins, and the rest are not read.
                        CAMLicense camLicense = LicenseManagerLib.Controller.NativeConnector.DornezoLMConnector.GetCAMLicenseFromFile(licFile.FileName, User);
                        if (camLicense != null && camLicense.IsActive) {
                            Logger.Log("Finded active cam license", LogMessageLevel.Info);
                            license = new License();
                            license.LocalLicense = camLicense;
                            break;
                        }
                    }
                }
                if (license == null || license.LocalLicense == null || license.IsDealerLicense()) {
                    return result;
                }
                Logger.Log("License is correct", LogMessageLevel.Info);
                result = DornezoServerAPI.IsUpdatesDisabled(license.Id);
                Logger.Log("IsUpdatesDisabled = " + result, LogMessageLevel.Info);
                Logger.Log("[IsUpdatesDisabled] end", LogMessageLevel.Info);
            } catch (Exception exc) {
                Logger.Error(exc);
            }
            return result;
        }
        /// <summary>
        /// Returns false when no active CAM license is found or an error occurs. Unlike
        /// IsUpdatesDisabled, a missing remembered user still goes on, with empty credentials, to
        /// read the license files.
        /// </summary>
        private bool IsMachineMakerDisabled() {
            bool result = false;
            try {
                Logger.Log("[IsMachineMakerDisabled] Start", LogMessageLevel.Info);
                AuthorizedUser authUser = LicenseManagerLib.Controller.NativeConnector.SCKernelConnector.LoadUser();
                if (authUser == null || !authUser.IsRememberMe) {
                    User = new LicenseManagerLib.Model.User.User();
                    User.Login = "";
                    User.Pass = "";
                    User.IsRememberMe = false;
                } else {
                    User = new LicenseManagerLib.Model.User.User();
                    User.Login = authUser.Login;
                    User.Pass = authUser.Pass;
                    User.IsRememberMe = authUser.IsRememberMe;
                }
                Logger.Log("Loaded user", LogMessageLevel.Info);
                List<LocalLicense> licFiles = LicenseManagerLib.Controller.NativeConnector.DornezoLMConnector.FindCAMLics();
                CAMLicense camLicense = null;
                foreach (LocalLicense licFile in licFiles) {
                    if (licFile is CAMLicense) {
                        CAMLicense tmpCAMLicense = LicenseManagerLib.Controller.NativeConnector.DornezoLMConnector.GetCAMLicenseFromFile(licFile.FileName, User);
                        if (tmpCAMLicense != null && tmpCAMLicense.IsActive) {
                            Logger.Log("found active cam license", LogMessageLevel.Info);
                            camLicense = tmpCAMLicense;
                            break;
                        }
                    }
                }
                if (camLicense != null) {
                    Logger.Log("License is correct", LogMessageLevel.Info);
                    result = camLicense.IsMachineMakerDisabled();
                }
                Logger.Log("IsMachineMakerDisabled = " + result, LogMessageLevel.Info);
                Logger.Log("[IsMachineMakerDisabled] end", LogMessageLevel.Info);
            } catch (Exception exc) {
                Logger.Error(exc);
            }
            return result;
        }

        public async Task<bool> IsOnline() {
            return await LicenseManagerLib.Controller.ServerConnector.ServerIsOnlineChecker.Instance.IsOnline();
        }
        public async Task<LicenseManagerLib.Model.Responses.Response> SendSupportMessage(LicenseManagerLib.Model.Requests.SupportMessageInfo supportMessageInfo) {
            return await LicenseManagerLib.Controller.ServerConnector.TelbeRaAPIConnector.SupportAPIConnector.Instance.SendSupportMessage(User, supportMessageInfo);
        }

        /// <summary>
        /// Runs in the background. It waits until the CAM process given by /campid ends, then shuts
        /// the app down on the UI thread after a one-second pause. Without /campid nothing is
        /// watched.
        /// </summary>
        private void CheckCAMClosing() {
            try {
                TaskEx.Run(() => {
                    if (CamProcessId != null && CamProcessId.Length > 0) {
                        // Exceptions from parsing a bad id or finding no such process are thrown
                        // inside the background task. The catch below only covers starting that
                        // task.
                        Process process = Process.GetProcessById(Int32.Parse(CamProcessId));
                        process.WaitForExit();
                        if (process.HasExited) {
                            Thread.Sleep(1000);
                            Log.Logger.Log("TelbeRa is Exited, closing License Manager", LogMessageLevel.Info);
                            Instance.Dispatcher.BeginInvoke(new Action(() => {
                                Shutdown(0);
                            }), new object[] { });
                        }
                    }
                });
            }catch(Exception exc) {
                Log.Logger.Error(exc);
            }
        }

        public async Task CheckSubscription() {
            Log.Logger.Log("[CheckSubscription] Start", LogMessageLevel.Info);

#region SubInfo

            int subscriptionId;
            // The assignment inside the argument list stores the id so it can be checked below.
            // needShowSubExpiredAndSubInfo runs after FindSubscriptionId, because argument
            // expressions are evaluated left to right. OpenSubscriptionLink is async void and is
            // not awaited.
            OpenSubscriptionLink(subscriptionId = FindSubscriptionId(), needShowSubExpiredAndSubInfo());

            Log.Logger.Log("[CheckSubscription] subId: " + subscriptionId + " Done", LogMessageLevel.Info);

            if (subscriptionId != 0) {
                try {
                    CancellationTokenSource cts = new CancellationTokenSource();
                    // The updated-license lookup is given 120000 ms, which is 2 minutes.
                    cts.CancelAfter(120000);
                    List<RemoteLicense> subUpdatedLicenses = await GetSubUpdatedLicenses(subscriptionId, cts);
                    if(subUpdatedLicenses.Count > 0) {
                        User.SubscriptionId = subscriptionId;
                        // This call is not awaited. CheckSubscription logs its end before the
                        // license reload finishes.
                        ProcessSubcriptionUpdatedLicenses();
                    } else {
                        Log.Logger.Log("no updated licenses was found ", LogMessageLevel.Info);
                    }
                } catch (Exception exc) {
                    Logger.Error(exc);
                }
            }
            Log.Logger.Log("[CheckSubscription] End", LogMessageLevel.Info);
#endregion


        }

        /// <summary>
        /// Refreshes the license page, then returns true only when every license that is not a
        /// container has expired. An empty license list also gives true.
        /// </summary>
        private bool needShowSubExpiredAndSubInfo() {
            bool temp;
            LicensesPage.InvalidateAuthorization(true);
            bool haveNotExpired = false;
            Log.Logger.Log("[CheckSubscription] Check needShowSubscriptionExpired flag", LogMessageLevel.Info);
            foreach (License l in Licenses) {
                if (!l.IsContainer() && !l.IsExpired) {
                    haveNotExpired = true;
                    Log.Logger.Log("[CheckSubscription] finded not expired lic: " + l.Id, LogMessageLevel.Info);
                    break;
                }
            }
            temp = !haveNotExpired;
            Log.Logger.Log("[CheckSubscription] needShowSubscriptionExpired = " + temp.ToString(), LogMessageLevel.Info);
            return temp;
        }

        /// <summary>
        /// Async void, so callers cannot await it or see its failures. Errors are only logged. A
        /// zero id does nothing apart from writing to the log.
        /// </summary>
        public async void OpenSubscriptionLink(int subscriptionId, bool needShowSubscriptionExpired = false) {
            Log.Logger.Log("[OpenSubscriptionLink] subId: " + subscriptionId + " needShowExpired: " + needShowSubscriptionExpired.ToString(), LogMessageLevel.Info);
            if (subscriptionId != 0) {
                var cts = new CancellationTokenSource();
                // The token cancels after 150000 ms, which is 2.5 minutes. It covers both the task
                // start and the server call.
                cts.CancelAfter(150000);
                try {
                    string subLink = null;
                    await TaskEx.Run(() => {
                        subLink = DornezoServerAPI.GetSubscriptionLink(subscriptionId, User, 300, cts.Token);
                    }, cts.Token);
                    Log.Logger.Log("[OpenSubscriptionLink] subId:" + subscriptionId + " subLink = " + subLink, LogMessageLevel.Info);
                    // The button is set only when a non-empty link comes back. Its handler
                    // receives the id and the expired flag as they were captured here.
                    if (subLink != null && subLink.Length > 0) {
                        Log.Logger.Log("[OpenSubscriptionLink] Navigate to " + subLink + " subId:" + subscriptionId, LogMessageLevel.Info);
                        Dispatcher.BeginInvoke(new Action(() => {
                            LicensesPage.SetSubButton(subLink, (SimpleDataEventHandler openSubHandler) => {
                                openSubHandler(subscriptionId, needShowSubscriptionExpired);
                            });
                        }));
                    }
                } catch (Exception exc) {
                    Logger.Error(exc);
                }
            } else {
                Log.Logger.Log("[OpenSubscriptionLink] subId: " + subscriptionId + ", subscriptionId == 0", LogMessageLevel.Info);
            }
        }
        /// <summary>
        /// Prefers the subscription of the active CAM license. Otherwise it takes the license that
        /// is not a container and has the latest LicenseEnd among those with a positive
        /// SubscriptionId. Returns 0 when there is none.
        /// </summary>
        public int FindSubscriptionId() {
            int subscriptionId = 0;
            License activeLic = GetActiveCamLicense();
            if (activeLic != null && activeLic.RemoteLicense != null)
                subscriptionId = activeLic.RemoteLicense.SubscriptionId;
            if(subscriptionId==0) {
                License tempLic = null;
                foreach (License l in Licenses) {
                    if (l != null && !l.IsContainer() && l.RemoteLicense != null) {
                        // The first candidate is taken whatever its SubscriptionId, so the result
                        // can still be 0 when no later license replaces it.
                        if (tempLic == null)
                            tempLic = l;
                        else if (l.RemoteLicense.LicenseEnd > tempLic.RemoteLicense.LicenseEnd && l.RemoteLicense.SubscriptionId > 0)
                            tempLic = l;
                    }
                }
                if (tempLic != null)
                    subscriptionId = tempLic.RemoteLicense.SubscriptionId;
            }
            return subscriptionId;
        }
        // Second copy of ProcessSubcriptionUpdatedLicenses: the build uses the one in App.SignInAndSubscription.cs.
#if APP_SECOND_COPY
        private async Task ProcessSubcriptionUpdatedLicenses() {
            Log.Logger.Log("[ShowSubUpdates] Start", LogMessageLevel.Info);
            string message = "";
            List<string> licenseFilters = new List<string>();
            // Reloads all licenses for the user with 10 and 120000 as the limits, then runs
            // ActivateLicense on the new list.
            User = DornezoServerAPI.FindAllLicenses(User, ref message, ref licenseFilters, 10, 120000);
            Log.Logger.Log("Loaded user", LogMessageLevel.Info);
            ActivateLicense();
            // Licenses with BuySubStatus greater than 0 are only logged here.
            if (User.Licenses != null && User.Licenses.Count > 0 && User.Licenses.FindAll(l => l.BuySubStatus > 0).Count > 0) {
                Log.Logger.Log("ActivationStatus", LogMessageLevel.Info);
                    foreach (License license in Licenses) {
                        if (license.BuySubStatus > 0) {
                            Log.Logger.Log("[ShowSubUpdates] Send ack to server ", LogMessageLevel.Info);
                        }
                    }
            }
            
            Log.Logger.Log("Load SubLic Done", LogMessageLevel.Info);
        }
#endif

        /// <summary>
        /// Rebuilds User from the saved credentials. When nothing is saved, it uses an empty user
        /// that is not remembered. Exceptions are logged and leave User unchanged.
        /// </summary>
        private async Task LoadUser() {
            try {
                AuthorizedUser authorizedUser = SCKernelConnector.LoadUser();

                Log.Logger.ExtendedLog("LoadUser");

                if (authorizedUser == null) {
                    User = new LicenseManagerLib.Model.User.User();
                    User.Login = "";
                    User.Pass = "";
                    User.IsRememberMe = false;
                    User.IsOAuth = false;
                }
                else {
                    Log.Logger.ExtendedLog(String.Format("LoadUser {0} {1} {2}", authorizedUser.Login, authorizedUser.IsRememberMe, authorizedUser.IsOAuth));
                    User = new LicenseManagerLib.Model.User.User();
                    User.Login = authorizedUser.Login;
                    User.Pass = authorizedUser.Pass;
                    User.IsRememberMe = authorizedUser.IsRememberMe;
                    User.IsOAuth = authorizedUser.IsOAuth;
                    User.SubscriptionId = authorizedUser.SubscriptionId;
                    User.Name = authorizedUser.Name;
                    User.SecondName = authorizedUser.SecondName;
                    User.Country = authorizedUser.Country;
                    User.OAUthToken = authorizedUser.OAUthToken;
                    User.OAUthTokenType = authorizedUser.OAUthTokenType;
                    User.OAUthExpiresIn = authorizedUser.OAUthExpiresIn;
                    User.OAUthScope = authorizedUser.OAUthScope;
                    User.FullName = authorizedUser.FullName;
                    User.SocialId = authorizedUser.SocialId;
                    User.SocialNetwork = authorizedUser.SocialNetwork;
                }
            } catch (Exception exc) {
                Logger.Error(exc);
            }
        }

        /// <summary>
        /// Проводит авторизацию пользователя
        /// </summary>
        public async Task<AuthorizeResponse> Authorize() {
            Log.Logger.ExtendedLog(String.Format("Authorize, try to authorize user {0}", User.Login));
            // This call blocks the calling thread while the request runs, because it is not
            // awaited.
            AuthorizeResponse authorizeResponse = DornezoServerAPI.Authorize(User, 300);
            Log.Logger.ExtendedLog(String.Format("Authorize request returned, user {0}, {1}, {2}", User.Login, authorizeResponse.success, authorizeResponse.message));
            if (authorizeResponse.success) {
                Log.Logger.ExtendedLog(String.Format("Authorize, SaveUser"));
                await SaveUser();
            }
            return authorizeResponse;
        }

        /// <summary>
        /// Сохраняет пользователя
        /// </summary>
        public async Task SaveUser() {
            // Credentials are stored only for a user who is authorized and chose to be remembered.
            // Otherwise any saved data is cleared, so a failed or unremembered login leaves
            // nothing on disk.
            if (User.IsAuthorized && User.IsRememberMe) {
                try {
                    AuthorizedUser authorizedUser = new AuthorizedUser(User);
                    SCKernelConnector.SaveUser(authorizedUser);
                } catch (Exception exc) {
                    Logger.Error(exc);
                }
            } else {
                SCKernelConnector.ClearUserData();
            }
        }

        public async Task LoadAndAuthorizeUser() {
            await LoadUser();
            // Requires that the user is not empty, or else is not marked remember-me.
            LicenseManagerLib.Controller.Guard.CheckCondition(!User.IsEmpty || !User.IsRememberMe);
            if (User.IsRememberMe) {
                await Authorize();
            } else {
                // A user who is not remembered is reset, and the saved data is cleared through
                // SaveUser.
                User = new User();
                await SaveUser();
            }
        }

        // Second copy of SignOut: the build uses the one in App.SignInAndSubscription.cs.
#if APP_SECOND_COPY
        ///// <summary>
        ///// Выходит из учетной записи пользователя, закрывает необходимые подключения
        ///// </summary>
        public async Task SignOut() {
            // Saved credentials are cleared first. Even if a later step fails, the next start will
            // not sign in automatically.
            SCKernelConnector.ClearUserData();
            User = new User();
            StopServerLicenseCheck();
            LicensesPage.InvalidateAuthorization();
            LicensesPage.ShowNoLicenseState();
        }
#endif

#region Social Auth

        public async Task<AuthorizeSocialResponse> GetAuthorizeSocialResponse(OAUthProvider provider, CancellationTokenSource cts) {
            AuthorizeSocialResponse result;
            try {
                // .Result blocks the worker thread until the OAuth call completes. Exceptions,
                // including cancellation, become a failed response that carries the exception
                // message.
                result = await TaskEx.Run(()=>DornezoServerAPI.OauthAuth(User, (int)provider, 10, 60000, cts.Token).Result);
            } catch (Exception exc) {
                result = new AuthorizeSocialResponse() {
                    success = false,
                    message = exc.Message
                };
            }
            return result;
        }
#endregion

#region Subscription

        public async Task<List<RemoteLicense>> GetSubUpdatedLicenses(int subscriptionId, CancellationTokenSource cts) {
            try {
                // On any exception, including the timeout, this returns an empty list.
                // CheckSubscription then treats that as no updates.
                return await TaskEx.Run<List<RemoteLicense>>(() => DornezoServerAPI.GetSubUpdatedLicenses(subscriptionId, User, 300, cts.Token), cts.Token);
            } catch (Exception exc) {
                Logger.Error(exc);
                return new List<RemoteLicense>();
            }
        }

#endregion

#region Site registration

        public async Task CheckForSiteRegistrationLicenses(LicenseManagerLib.Model.User.User user) {
            Log.Logger.ExtendedLog("CheckForSiteRegistrationLicenses [Update]", null);
            var cts = new CancellationTokenSource();
            cts.CancelAfter(120000);
            Log.Logger.ExtendedLog("CheckForSiteRegistrationLicenses, try to find siteRemoteLic", null);
            // The timeout is 120000 ms. GetRegistrationLicense also catches its own errors and
            // returns an empty list, so this step does not throw because of server failures.
            List<RemoteLicense> siteRemoteLic = await TaskEx.Run<List<RemoteLicense>>(() => GetRegistrationLicense(cts), cts.Token);
            Log.Logger.ExtendedLog("CheckForSiteRegistrationLicenses, find siteRemoteLic", null);
            if (siteRemoteLic != null && siteRemoteLic.Count>0) {
                // Walks the list backwards, so removing an entry does not shift the items still to
                // be visited. Only licenses whose RegistrationSiteCode equals
                // REGISTRATION_CODE_VALUE are kept.
                for (int idx = siteRemoteLic.Count - 1; idx >= 0; --idx) {
                    Log.Logger.ExtendedLog(String.Format("CheckForSiteRegistrationLicenses, checking siteRemoteLic[{0}]", idx), null);
                    RemoteLicense license = siteRemoteLic[idx];
                    // A license whose RegistrationSiteCode is null throws here, and the remaining
                    // licenses are not added.
                    if (license != null && !license.RegistrationSiteCode.Equals(LicenseManagerLib.Model.Common.PublicConstants.REGISTRATION_CODE_VALUE)) {
                        siteRemoteLic.Remove(license);
                        Log.Logger.ExtendedLog(String.Format("CheckForSiteRegistrationLicenses, REMOVED siteRemoteLic[{0}]", idx), null);
                    }
                }
                Log.Logger.ExtendedLog(String.Format("CheckForSiteRegistrationLicenses, adding to user and parsing"), null);
                User.AddRemoteLicenses(siteRemoteLic);
                Log.Logger.ExtendedLog(String.Format("CheckForSiteRegistrationLicenses, try to remove from INVALID_LICENSES"), null);
                // Entries are removed from the invalid list whenever the list was not empty before
                // filtering, even if every entry was filtered out.
                LicenseManagerLib.Model.Settings.Settings.NetLockServerInfo.RemoveAllConnectOnLoopbackFromInvalidLicenses();
                Log.Logger.ExtendedLog(String.Format("CheckForSiteRegistrationLicenses, DONE remove from INVALID_LICENSES"), null);
            }
            Log.Logger.ExtendedLog("CheckForSiteRegistrationLicenses [Done]", null);
        }

        public async Task<List<RemoteLicense>> GetRegistrationLicense(CancellationTokenSource cts) {
            List<RemoteLicense> result;
            try {
                 result = await TaskEx.Run(() => DornezoServerAPI.GetRegistrationLicense(User, 300, cts.Token), cts.Token);
             } catch (Exception exc) {
                 Logger.Error(exc);
                result = new List<RemoteLicense>();
            }
            return result;
        }
		#endregion

#region Reset Password

        public async Task<ResetPasswordResponse> ResetPassword(LicenseManagerLib.Model.Requests.ResetPasswordInfo resetPassRequest) {
            ResetPasswordResponse result;
            try {
                // Any exception becomes a response that holds only the exception message.
                result = await TaskEx.Run(() => DornezoServerAPI.ResetPassword(resetPassRequest, 10));
            } catch (Exception exc) {
                result = new ResetPasswordResponse();
                result.message = exc.Message;
            }
            return result;
        }
#endregion
    }
}
