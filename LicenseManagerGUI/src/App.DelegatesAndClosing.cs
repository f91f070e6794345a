using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using LicenseManagerLib.Controller;
using LicenseManagerLib.Controller.Log;
using LicenseManagerLib.Controller.NativeConnector;
using LicenseManagerLib.Model.Common;
using LicenseManagerLib.Model.Communications;
using LicenseManagerLib.Model.Configuration;
using LicenseManagerLib.Model.License;
using LicenseManagerLib.Model.Notifications;
using LicenseManagerLib.Model.Requests;
using LicenseManagerLib.Model.Responses;
using LicenseManagerLocalizer.Properties;
using Microsoft.Runtime.CompilerServices;
using MahApps.Metro.Controls.Dialogs;

namespace LicenseManagerGUI
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public delegate void LongProc();
        public delegate void LongProcWithProgress();

        // Second copy of ActivateLicense: the build uses the one in App.LicensesAndDongles.cs.
#if APP_SECOND_COPY
        public async Task<bool> ActivateLicense(License license)
        {
            if (license == null) return false;
            RemoteLicense rLicense = license.RemoteLicense;

            if (rLicense == null)
            {
                // Without remote license data only the local license is activated, and a missing
                // local license gives false.
                return license.LocalLicense != null && SetActiveLicense(license.LocalLicense);
            }

            // Container licenses are activated locally, so licenseOnServer is false for them and
            // true for every other remote license.
            bool licenseOnServer = !rLicense.IsContainer;
            bool result;

            switch (rLicense.ProtectionType)
            {
                case ProtectionType.Soft:
                    {
                        Logger.Log("Activate soft license", LogMessageLevel.Info);
                        string volumeSerial = Kernel32Connector.GetVolumeSN();
                        // A bound soft license needs a real volume serial that matches the license
                        // key id; a serial of "0" is treated as unknown and always fails
                        // activation.
                        if (rLicense.Bind && (volumeSerial.Equals("0") || !rLicense.KeyId.Equals(volumeSerial)))
                        {
                            result = false;
                        }
                        else
                        {
                            bool res = false;
                            if (rLicense.IsContainer)
                            {
                                await RunLongTask(delegate { res = SetActiveLicense(license.LocalLicense); }, licenseOnServer);
                            }
                            else
                            {
                                await RunLongTaskShowDialog(() => { res = SetActiveLicense(license.LocalLicense); },
                                Strings.MsgPleaseAwait, Strings.MsgActivatingLic);
                            }
                            result = res;
                        }
                        break;
                    }
                case ProtectionType.NetLock:
                    {
                        // Network and hardware key licenses need Bind set, and account licenses
                        // need a signed-in user, before they are prepared for activation;
                        // otherwise the result is false without any server work.
                        if (!rLicense.Bind)
                        {
                            result = false;
                        }
                        else
                        {
                            bool preparedForActivation = false;
                            await RunLongTask(
                            () =>
                            {
                                preparedForActivation = PrepareLicenseForActivation();
                            }, licenseOnServer);
                            result = preparedForActivation;
                        }
                        break;
                    }
                case ProtectionType.Account:
                    {
                        if (User.IsAuthorized)
                        {
                            bool preparedForActivation = false;
                            await RunLongTask(
                            () =>
                            {
                                preparedForActivation = PrepareLicenseForActivation();
                            }, licenseOnServer);
                            result = preparedForActivation;
                        }
                        else
                        {
                            result = false;
                        }
                        break;
                    }
                case ProtectionType.Dongle:
                    {
                        if (rLicense.Bind)
                        {
                            bool preparedForActivation = false;
                            await RunLongTask(
                            () =>
                            {
                                preparedForActivation = PrepareLicenseForActivation();
                            }, licenseOnServer);
                            result = preparedForActivation;
                        }
                        else
                        {
                            result = false;
                        }
                        break;
                    }
                default:
                    {
                        result = false;
                        break;
                    }
            }
            return result;
        }
#endif

        public async Task<Response> GetTrialInLocalMode(RequestTrialInfo requestTrialInfo)
        {
            Response response = new Response();
            await RunLongTask(
            () =>
            {
                // Requests the trial with the value 10 passed to the server API; the empty
                // Response above is returned if the call leaves it unchanged.
                response = DornezoServerAPI.RequestTrial(requestTrialInfo, 10);
            }, true);
            return await TaskEx.FromResult(response);
        }

        /// <summary>
        /// Declared async void so it can be called from UI handlers; every exception is caught and
        /// logged here because none can reach a caller.
        /// </summary>
        public async void FinishLicenseManager(bool closeLicManager)
        {
            try
            {
                // Container manager launch and CAM restart are skipped when the license manager
                // was started first; closing still happens.
                if (!StartLicenseManagerFirst)
                {
                    if (ContainerLicenseActivated)
                    {
                        try
                        {
                            string fileName = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "\\" + PublicConstants.CONTAINERS_MANAGER_FILENAME;
                            if (File.Exists(fileName))
                            {
                                Logger.Log("Run " + fileName, LogMessageLevel.Info);
                                Process.Start(fileName);
                            }
                            else
                            {
                                Logger.Log("Can't find container manager at " + fileName, LogMessageLevel.Error);
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(ex);
                        }
                    }

                    // The restart offer appears only when the active license changed and the PID
                    // of a running CAM application is known.
                    if (ActiveLicenseChanged && CamProcessId.Length > 0)
                    {
                        MessageDialogResult restartAnswer = await
                            ShowMetroMessageBox(Strings.MsgTitleLicChanged,
                                Helpers.ViewConverters.DistNameConverter.ConvertReservedName(Strings.MsgMustRestartCAM),
                                MessageDialogStyle.AffirmativeAndNegative, Strings.BtnLater, Strings.BtnRestartNow);

                        // The negative button is labelled "Restart now", so Negative means the
                        // user chose to restart, not to cancel.
                        if (restartAnswer == MessageDialogResult.Negative)
                        {
                            try
                            {
                                var camExitWaited = 0;
                                // CamProcessId is parsed as a decimal integer; a non-numeric value
                                // or a process that has already exited throws, and the catch below
                                // logs it so the license manager can still close.
                                var camProc = Process.GetProcessById(Int32.Parse(CamProcessId));
                                // The executable path is read before the window is closed, because
                                // MainModule is no longer available once the process has exited.
                                var camExeFn = camProc.MainModule.FileName;
                                camProc.CloseMainWindow();

                                await RunLongTaskShowDialog(() =>
                                {
                                    // Polls every 300 ms for at most 20000 ms, about 67 checks;
                                    // the loop runs inside the wait dialog's task so the UI stays
                                    // responsive while the CAM application closes.
                                    while (!camProc.HasExited && camExitWaited < 20000)
                                    {
                                        Thread.Sleep(300);
                                        camExitWaited += 300;
                                    }

                                    // The CAM application is restarted only if it actually exited
                                    // within the wait and its executable still exists; otherwise
                                    // it is left running and nothing is started.
                                    if (camProc.HasExited && File.Exists(camExeFn))
                                    {
                                        Logger.ExtendedLog("TelbeRa is exited");
                                        // The stored PID is replaced so a later license change
                                        // restarts the new process rather than the old one.
                                        CamProcessId = Process.Start(camExeFn).Id.ToString();
                                        Logger.ExtendedLog("New TelbeRa PID = " + CamProcessId);
                                    }

                                }, Helpers.ViewConverters.DistNameConverter.ConvertReservedName(Strings.MsgTitleWaitForExitCAM),
                                Helpers.ViewConverters.DistNameConverter.ConvertReservedName(Strings.MsgRestartingCAM));
                            }
                            catch (Exception ex)
                            {
                                Logger.Error(ex);
                            }
                        }
                    }
                }

                if (closeLicManager)
                {
                    ((MainWindow)MainWindow).SaveWindowSettings();
                    Shutdown();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public async void SignOutClick()
        {
            await SignOut();
        }

        public async void VM_DongleUserSignIn(List<string> dongleUsers)
        {
            // Any signed-in user is signed out first so the dongle user replaces the current
            // session.
            if (User.IsAuthorized)
            {
                await SignOut();
            }
            // Expects at least one dongle user; the first one is used, and the flag tells the page
            // whether there were more to choose from.
            SignInPage.PrepareDongleUserAndSignIn(dongleUsers[0], (dongleUsers.Count > 1), true);
        }
    }
}
