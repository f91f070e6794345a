/*
 * Keeps the App's in-memory Licenses list in step with the server and with license files on disk,
 * and runs slow work on a background task while the UI shows it is busy. RemoveDeletedLicenses
 * drops entries whose files the server reports as deleted, and RefreshLocalLicenses re-parses each
 * file that still exists. RunLongTask and the two dialog runners invoke a delegate through
 * TaskEx.Run, log and swallow any exception, and bracket the work with
 * OnLongTaskStart/OnLongTaskFinish or a MahApps progress dialog. The remaining methods show Metro
 * message boxes, probe the server, send support messages and prompt about an expired subscription.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using LicenseManagerLib.Controller.Log;
using LicenseManagerLib.Controller.NativeConnector;
using LicenseManagerLib.Model.Common;
using LicenseManagerLib.Model.License;
using LicenseManagerLib.Model.Requests;
using LicenseManagerLib.Model.Responses;
using LicenseManagerLocalizer.Properties;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;

namespace LicenseManagerGUI
{
    public partial class App : Application
    {
        /// <summary>
        /// Sends the server the LocalLicense of every entry that has one and is not a dealer
        /// license, then deletes each reported file and removes the matching entry from Licenses; a
        /// null reply removes nothing.
        /// </summary>
        private void RemoveDeletedLicenses()
        {
            var localLics = new List<LocalLicense>();
            Licenses.ForEach(cur =>
            {
                if (cur.LocalLicense != null && !cur.IsDealerLicense())
                {
                    localLics.Add(cur.LocalLicense);
                }
            }
            );
            List<LocalLicense> dels = DornezoServerAPI.GetDeletedLicenses(localLics, 20);
            if (dels != null)
            {
                dels.ForEach(cur =>
                                 {
                                     // Deleted licenses are matched to list entries by FileName
                                     // only, and Find returns just the first match.
                                     License lic =
                                         Licenses.Find(
                                             x => x.LocalLicense != null && x.LocalLicense.FileName == cur.FileName);
                                     if (lic != null)
                                     {
                                         // Both steps share one try, so if File.Delete throws, the
                                         // entry stays in the list, the error is logged and the
                                         // next deleted license is still processed.
                                         try
                                         {
                                             File.Delete(lic.LocalLicense.FileName);
                                             Licenses.Remove(lic);
                                         }
                                         catch (Exception e)
                                         {
                                             Logger.Log(e.Message, LogMessageLevel.Error);
                                         }
                                     }
                                 });
            }
        }

        /// <summary>
        /// Re-reads every license whose file still exists; entries without a LocalLicense or with a
        /// missing file are left as they are.
        /// </summary>
        private void RefreshLocalLicenses()
        {
            var badLics = new List<License>();
            Licenses.ForEach(cur =>
            {
                if ((cur.LocalLicense != null) &&
                    File.Exists(cur.LocalLicense.FileName))
                {
                    LocalLicense updatedLocalLicense = null;
                    // The parser is chosen by runtime type; a LocalLicense that is neither
                    // CAMLicense nor ContainerLicense leaves updatedLocalLicense null and is
                    // marked invalid below.
                    if (cur.LocalLicense is CAMLicense)
                    {
                        updatedLocalLicense =
                            DornezoLMConnector.GetCAMLicenseFromFile(
                                cur.LocalLicense.FileName,
                                User);
                    }
                    else
                        if (cur.LocalLicense is ContainerLicense)
                        {
                            updatedLocalLicense =
                                DornezoLMConnector.GetContainerLicenseFromFile(
                                    cur.LocalLicense.FileName,
                                    User);
                        }

                    if (updatedLocalLicense != null)
                    {
                        cur.LocalLicense = updatedLocalLicense;
                    }
                    else
                    {
                        // On a failed parse the old LocalLicense object is kept and only its
                        // status changes, so the entry stays in the list marked
                        // InvalidLicenseFile.
                        cur.LocalLicense.LocalStatus = LocalStatus.InvalidLicenseFile;
                        Logger.Log(
                            "Failed to parse: " + cur.LocalLicense.FileName,
                            LogMessageLevel.Error);
                    }

                    // all licenses with an empty id are removed from the GUI list
                    if (cur.Id == 0)
                    {
                        badLics.Add(cur);
                    }
                }
            });
            // Bad entries are collected first and removed after the loop, so Licenses is not
            // changed while ForEach is walking it.
            badLics.ForEach(cur => Licenses.Remove(cur));
        }

        private void LoadRemoteLicensesProc()
        {
            LoadRemoteLicensesSync();
        }

        private void LoadRemoteLicensesAndActivateProc()
        {
            // Activation runs after loading finishes, so it sees the freshly loaded remote
            // licenses.
            LoadRemoteLicensesSync();
            ActivateOptimalLicense();
        }

        /// <summary>
        /// Proc runs on a background task rather than the UI thread; any exception it throws is
        /// logged by message only and not rethrown, so callers never see the failure and
        /// OnLongTaskFinish still runs.
        /// </summary>
        public static async Task RunLongTask(LongProc Proc, bool BlockUI = false)
        {
            Logger.Log("[RunLongTask] Invoke method: " + Proc.Method.Name, LogMessageLevel.Info);
            OnLongTaskStart(BlockUI);
            await TaskEx.Run(() =>
            {
                try
                {
                    Proc?.Invoke();
                }
                catch (Exception e)
                {
                    Logger.Log(e.Message, LogMessageLevel.Error);
                }
            });
            OnLongTaskFinish(BlockUI);
        }

        public static async Task RunLongTaskShowDialog(LongProcWithProgress Proc, string title, string message)
        {
            Logger.Log("[RunLongTaskShowDialog] Invoke method: " + Proc.Method.Name, LogMessageLevel.Info);
            // The progress dialog is shown without a cancel button and awaited before the work
            // starts.
            ProgressDialogController controller =
                await DialogManager.ShowProgressAsync((MetroWindow)Current.MainWindow, title, message, false, null);
            var mainWindow = Instance.MainWindow as MainWindow;
            // While RunningTasks is positive, the main window's busy indicator is hidden by
            // setting its diameter to 0 so it does not show behind the dialog.
            if (RunningTasks > 0)
            {
                mainWindow.LoadingProgressBar.EllipseDiameter = 0d;
            }
            // Proc is invoked with no arguments, so the dialog receives no progress values and
            // stays indeterminate.
            controller.SetIndeterminate();
            await TaskEx.Run(() =>
            {
                try
                {
                    Proc?.Invoke();
                }
                catch (Exception e)
                {
                    Logger.Log(e.Message, LogMessageLevel.Error);
                }
            });
            await controller.CloseAsync();
            // RunningTasks is read again here, so the diameter is set back to 4 only if tasks are
            // still counted at this moment.
            if (RunningTasks > 0)
            {
                mainWindow.LoadingProgressBar.EllipseDiameter = 4d;
            }
        }

        /// <summary>
        /// Same flow as RunLongTaskShowDialog, but the dialog has a cancel button wired to cts;
        /// Proc must watch that token itself, and the dialog stays open until Proc returns.
        /// </summary>
        public static async Task RunCancellableLongTaskShowDialog(LongProcWithProgress Proc, string title, string message,
            string cancelBtnCaption, CancellationTokenSource cts)
        {
            var settings = new MetroDialogSettings { NegativeButtonText = cancelBtnCaption };
            Logger.Log("[RunCancellableLongTaskShowDialog] Invoke method: " + Proc.Method.Name, LogMessageLevel.Info);
            ProgressDialogController controller =
                await DialogManager.ShowProgressAsync((MetroWindow)Current.MainWindow, title, message, true, settings);
            // The handler only signals cts; it does not stop the task or close the dialog.
            controller.Canceled += (s, ev) => cts.Cancel();
            var mainWindow = Instance.MainWindow as MainWindow;
            if (RunningTasks > 0)
            {
                mainWindow.LoadingProgressBar.EllipseDiameter = 0d;
            }
            controller.SetIndeterminate();
            await TaskEx.Run(() =>
            {
                try
                {
                    Proc?.Invoke();
                }
                catch (Exception e)
                {
                    Logger.Log(e.Message, LogMessageLevel.Error);
                }
            });
            await controller.CloseAsync();
            if (RunningTasks > 0)
            {
                mainWindow.LoadingProgressBar.EllipseDiameter = 4d;
            }
        }

        /// <summary>
        /// An empty button text keeps the MahApps default caption, and focus starts on the
        /// affirmative button; all text arguments must be non-null because their Length is read.
        /// </summary>
        public static async Task<MessageDialogResult> ShowMetroMessageBox(string title, string message,
            MessageDialogStyle messageDialogStyle, string affirmativeBtnText, string negativeBtnText,
            string firstAuxiliaryBtnText = "")
        {
            var settings = new MetroDialogSettings { DefaultButtonFocus = MessageDialogResult.Affirmative };
            if (affirmativeBtnText.Length > 0)
            {
                settings.AffirmativeButtonText = affirmativeBtnText;
            }
            if (negativeBtnText.Length > 0)
            {
                settings.NegativeButtonText = negativeBtnText;
            }
            if (firstAuxiliaryBtnText.Length > 0)
            {
                settings.FirstAuxiliaryButtonText = firstAuxiliaryBtnText;
            }
            return await DialogManager.ShowMessageAsync((MetroWindow)Current.MainWindow, title, message,
                messageDialogStyle, settings);
        }

        /// <summary>
        /// The check runs synchronously on the caller's thread; any exception is reported as
        /// offline (false), and the result is only wrapped in a completed task.
        /// </summary>
        public async Task<bool> IsServerOnlineAsync()
        {
            bool online;
            try
            {
                online = DornezoServerAPI.IsOnline();
            }
            catch (Exception)
            {
                return false;
            }
            return await TaskEx.FromResult(online);
        }

        public async Task<Response> SendSupportMessageAsync(SupportMessageInfo supportMessageInfo)
        {
            var response = new Response();
            // Runs with BlockUI set; if SendSupportMessage throws, the exception is swallowed
            // inside RunLongTask and the caller gets the new, empty Response created above.
            await RunLongTask(() => { response = DornezoServerAPI.SendSupportMessage(supportMessageInfo, 10); }, true);
            return await TaskEx.FromResult(response);
        }

        /// <summary>
        /// Only distributions with support subscriptions get here. The Practik distribution decides
        /// whether to show the prompt before the subscription id is looked up, the Robot
        /// distribution only when an id greater than 0 is found, and any other distribution never
        /// shows it. For example, a Practik user with id 0 sees an empty message with the
        /// LabelSubManagement button.
        /// </summary>
        public async Task CheckSubscriptionExpired()
        {
            if (!PublicConstants.IsDistSupportSubscription)
            {
                return;
            }
            bool needShow = false;
            if (PublicConstants.IsPractikDist)
            {
                needShow = needShowSubExpiredAndSubInfo();
            }
            string message = "";
            string btnCaption = Strings.LabelSubManagement;
            int subscriptionId = FindSubscriptionId();
            // A positive id switches the prompt to a payment message and a pay button.
            if (subscriptionId > 0)
            {
                message = Strings.MsgPay;
                btnCaption = Strings.BtnPay;
                if (PublicConstants.IsRobotDist)
                {
                    needShow = needShowSubExpiredAndSubInfo();
                }
            }
            if (!needShow)
            {
                return;
            }
            MessageDialogResult result = await ShowMetroMessageBox(Strings.MsgTitleSubExpired, message,
                MessageDialogStyle.AffirmativeAndNegative, btnCaption, Strings.BtnCancel, "");
            if (result == MessageDialogResult.Affirmative)
            {
                // needShow is always true at this point, since the method returns earlier
                // otherwise; the id passed can be 0 when no subscription was found.
                OpenSubscriptionLink(subscriptionId, needShow);
            }
        }
    }
}
