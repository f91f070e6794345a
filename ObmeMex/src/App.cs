/*
 * Starts the WPF application. It reads command-line switches for an input JSON file, the UI
 * culture and the launch mode, and stops when another process of the same name is running.
 * Otherwise it loads the parameters and opens MainWindow, then deletes the input file if it lies
 * under the user's temp directory. The parameters can override the static server address, CAM name
 * and temp directory. The distribution id, together with a Russian LCID, decides whether the
 * post-processor request is offered. Static helpers used elsewhere show MahApps progress and
 * message dialogs, log and swallow exceptions, and exit the process after removing the generated
 * temp directory.
 */
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using Microsoft;
using Newtonsoft.Json;
using ObmeMex.Controller;
using ObmeMex.Model;
using ObmeMex.Utils;
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace ObmeMex
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Launch modes selected by the /mode= switch. SendSupportMessage is the default when the
        /// switch is absent or unrecognised.
        /// </summary>
        public enum AppMode { SendSupportMessage, RequestPostprocessor, CrashReport }
        AppMode ApplicationMode = AppMode.SendSupportMessage;

        public static string CAM_NAME { get; set; } = "TelbeRa";
        public static string ServerURL { get; set; } = "https://webservices.example";

        /// <summary>
        /// Set by CheckArguments when /lcid=1049 is passed. It must be set before the
        /// distribution-id check in Application_Startup reads it.
        /// </summary>
        private bool IsRussianLanguagePassed=false;

        /// <summary>
        /// Stays null until SetCulture runs, and SetCulture is reached only when at least one
        /// command-line argument exists.
        /// </summary>
        public static System.Globalization.CultureInfo AppCultureInfo { get; set; } = null;

        /// <summary>
        /// Comes only from the input parameters. DeleteTempFolder removes it recursively on exit or
        /// shutdown.
        /// </summary>
        private static string GeneratedTempDir;

        /// <summary>
        /// Windows locale identifier for Russian, compared against the numeric /lcid= value.
        /// </summary>
        private const int RUSSIANLANGUAGECODE = 1049;

        /// <summary>
        /// Remains null when another instance was found, so Application_Exit checks it before
        /// stopping archiving.
        /// </summary>
        private MainWindow mainWindow;

        /// <summary>
        /// App start point
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // Runs first because it sets ApplicationMode, the culture and the Russian flag, and
            // every later step depends on them.
            string tempInputFilePath = CheckArguments(e.Args);

            if (!AlreadyStarted())
            {
                Controller.Logger.Log("Start first program instance.", LogMessageLevel.Info);

                // Empty when no /input= argument was given or the file is missing.
                InputParameters inputParameters = GetInputParameters(tempInputFilePath) ?? new InputParameters();
                Controller.Logger.Log("Input parameters: " + inputParameters.ToString(), LogMessageLevel.Info);

                bool postProcessorRequestEnabled = false;
                // Activate manual request for post processor solely for Russian
                if (inputParameters != null)
                {
                    if (inputParameters.ServerURL != null) ServerURL = inputParameters.ServerURL;
                    if (inputParameters.CAMName != null) CAM_NAME = inputParameters.CAMName;
                    if (inputParameters.GeneratedTempDir != null) GeneratedTempDir = inputParameters.GeneratedTempDir;

                    string cAMLanguageID = inputParameters.DistribID;
                    // The comparison ignores case. Example: DistribID "RU_robot" enables the
                    // request. "en" enables it only when /lcid=1049 was also passed, and any other
                    // id leaves it off.
                    if (cAMLanguageID != null && (cAMLanguageID.ToLower().Equals("ru") ||
                       cAMLanguageID.ToLower().Equals("ru_dornezo")
                       || cAMLanguageID.ToLower().Equals("ru_robot") ||
                        ((cAMLanguageID.ToLower().Equals("en") || cAMLanguageID.ToLower().Equals("en_dornezo")) && IsRussianLanguagePassed)))
                    {
                        postProcessorRequestEnabled = true;
                    }
                }

                // Check dornezo online without full window
                if (ApplicationMode == AppMode.CrashReport)
                {
                    // In crash-report mode the server is probed before any window exists. If it is
                    // unreachable, the app exits without showing anything.
                    bool serverOnline = RequestSender.IsDornezoServerAPIOnline(PublicConstants.URL_API_PUBLIC);
                    
                    if (!serverOnline)
                    {
                        Controller.Logger.Log("We are offline, can't send crash report", LogMessageLevel.Info);
                        Current.Shutdown();
                        return;
                    }
                }

                // Start main application window 
                mainWindow = new MainWindow(inputParameters, ApplicationMode, postProcessorRequestEnabled);
                mainWindow.Show();
                // Setting Topmost to true and then false brings the new window in front of other
                // windows without pinning it there.
                mainWindow.Topmost = true;
                mainWindow.Topmost = false;
            }
            else
            {
                Controller.Logger.Log("Another program instance found. Close", LogMessageLevel.Info);
                // Shutdown only queues the exit, so execution still falls through to the
                // input-file cleanup below.
                Current.Shutdown();
            }

            string tempDirectory = System.IO.Path.GetTempPath();

            // Only files under the temp directory are deleted, so an input file given from any
            // other location is left in place. This cleanup is skipped when the offline
            // crash-report branch returned early.
            if (tempInputFilePath != null && tempInputFilePath.StartsWith(tempDirectory, StringComparison.OrdinalIgnoreCase)==true)
            {
                try
                {
                    File.Delete(tempInputFilePath);
                }
                catch (Exception ex)
                {
                    Controller.Logger.Error(ex);                    
                }
                
            }

        }

        /// <summary>
        /// Get input_parameters
        /// </summary>
        /// <param name="inputParametersPathArg">Path to the input parameters file</param>
        /// <returns>input_parameters struct</returns>
        private InputParameters GetInputParameters(string inputParametersPathArg)
        {
            InputParameters inputParameters = null;

            // Returns null when the path is null or missing. Invalid JSON is not caught here and
            // propagates to the caller.
            if (File.Exists(inputParametersPathArg))
            {
                string fileText = System.IO.File.ReadAllText(inputParametersPathArg, Encoding.UTF8);

                inputParameters = JsonConvert.DeserializeObject<InputParameters>(fileText);
            }

            return inputParameters;
        }

        /// <summary>
        /// Check if SCSendSupportMessage already started
        /// </summary>
        /// <returns></returns>
        private bool AlreadyStarted()
        {
            Process thisProc = Process.GetCurrentProcess();

            // Any other process with the same process name counts as a running instance, whoever
            // started it.
            foreach (Process prc in Process.GetProcessesByName(thisProc.ProcessName))
            {
                if (prc.Id != thisProc.Id)
                {
                    return true;
                }
            }
            return false;
        }

        private string CheckArguments(string[] args)
        {
            System.Globalization.CultureInfo changedCI;
            string input = null;
            // With no arguments, it returns null and skips SetCulture, so AppCultureInfo stays
            // null.
            if (args == null || args.Length == 0) return input;
            {
                changedCI = null;
                foreach (string cur in args)
                {
                    // Each argument is handled inside ExceptError, so a failure on one switch is
                    // logged and the loop moves on to the next.
                    ExceptError(() =>
                    {
                        // The match uses Contains rather than a prefix test, and Replace strips
                        // every occurrence of the switch text.
                        if (cur.Contains("/input="))
                        {
                            input = cur.Replace("/input=", "");

                            if (!File.Exists(input))
                            {
                                Controller.Logger.Log("File with uploading file list is not exists", LogMessageLevel.Info);
                                // Shutdown is requested for a missing file, but the path is still
                                // returned and startup continues until the dispatcher processes
                                // the exit.
                                Current.Shutdown();
                            }
                        }
                        else if (cur.Contains("/lcid="))
                        {
                            try
                            {
                                string cul = cur.Replace("/lcid=", "");

                                Controller.Logger.Log("selected TelbeRa LCID = " + cul, LogMessageLevel.Info);

                                int lang;
                                // A value that is not an integer is ignored. When several /lcid=
                                // switches are given, the last valid one wins.
                                if (int.TryParse(cul, out lang))
                                {
                                    if (lang == RUSSIANLANGUAGECODE) IsRussianLanguagePassed = true;

                                    changedCI = new System.Globalization.CultureInfo(lang);
                                    // A culture whose English name contains "Unknown" is
                                    // discarded, so the thread keeps its current culture.
                                    if (changedCI != null && changedCI.EnglishName.Contains("Unknown")) changedCI = null;
                                    else Controller.Logger.Log("Change lang culture = " + changedCI.EnglishName, LogMessageLevel.Info);

                                }
                            }
                            catch (Exception ex)
                            {
                                Logger.Error(ex);
                            }
                        }
                        else if (cur.Contains("/mode=")) {
                            string mode = cur.Replace("/mode=", "");
                            Controller.Logger.Log("mode is " + mode, LogMessageLevel.Info);

                            // Comparison ignores case. Any other value keeps the default
                            // SendSupportMessage mode.
                            if (mode.ToLower().Equals("postprocessorrequest"))
                            {
                                ApplicationMode = AppMode.RequestPostprocessor;
                            }
                            else if (mode.ToLower().Equals("crashreport"))
                            {
                                ApplicationMode = AppMode.CrashReport;
                            }
                        }
                    });
                }
                SetCulture(changedCI);
                return input;
            }
        }

        private static void SetCulture(System.Globalization.CultureInfo changedCI)
        {
            var appCultureInfo = System.Threading.Thread.CurrentThread.CurrentCulture;
            // now switch the resources
            AppCultureInfo = changedCI ?? appCultureInfo;
            System.Threading.Thread.CurrentThread.CurrentCulture = AppCultureInfo;
            System.Threading.Thread.CurrentThread.CurrentUICulture = AppCultureInfo;

            ObmeMexLocalization.Localization.SetLocalizationCulture(AppCultureInfo);
        }

        /// <summary>
        /// Close application
        /// </summary>
        public static void ShutDown(bool delTempFolder)
        {
            if (delTempFolder)
            {
                DeleteTempFolder();
            }
            Controller.Logger.Log("ShutDown", LogMessageLevel.Info);
            // Environment.Exit ends the process at once with code 0, without waiting for windows
            // to close.
            Environment.Exit(0);
        }



        /// <summary>
        /// App exit
        /// </summary>
        private void Application_Exit(object sender, ExitEventArgs e)
        {
            // Archiving is stopped before the temp directory is removed, so the directory is no
            // longer being written to when it is deleted.
            if (mainWindow != null) mainWindow.StopCurrentArchiving();
            DeleteTempFolder();
        }

        private static void DeleteTempFolder()
        {
            if (GeneratedTempDir != null)
            {
                try
                {
                    Directory.Delete(GeneratedTempDir,true);
                }
                catch (Exception ex)
                {
                    // Failures are logged at Info level and not rethrown, so exiting always
                    // continues.
                    Controller.Logger.Log("DeleteTempFolder exception: "+ex.Message, LogMessageLevel.Info);
                }
            }
        }

        /// <summary>
        /// Shows an indeterminate progress dialog over the main window while proc runs on a
        /// thread-pool task. The main window must be a MetroWindow for the cast to succeed.
        /// </summary>
        public static async Task RunLongTaskShowDialog(Proc proc, string title, string message)
        {
            ProgressDialogController controller = null;

            Controller.Logger.Log("[RunLongTaskShowDialog] Begin", LogMessageLevel.Info);

            controller = await DialogManager.ShowProgressAsync((MetroWindow)Application.Current.MainWindow, title, message);

            controller.SetIndeterminate();

            Exception lastException = null;
            try
            {
                await TaskEx.Run(new Action(proc.Invoke));
            }
            catch (Exception ex)
            {
                // The exception is held until the dialog is closed, so a failing task never leaves
                // the progress dialog open. It is then rethrown to the caller.
                lastException = ex;
            }

            await controller.CloseAsync();

            Controller.Logger.Log("[RunLongTaskShowDialog] End", LogMessageLevel.Info);

            if (lastException != null) throw lastException;
        }

        public static async Task<MessageDialogResult> ShowMetroMessageBox(string title, string message, MessageDialogStyle messageDialogStyle, string affirmativeBtnText = "", string negativeBtnText = "", string firstAuxiliaryBtnText = "")
        {
            MetroDialogSettings mds = new MetroDialogSettings()
            {
                DefaultButtonFocus = MessageDialogResult.Affirmative
            };

            // Empty button texts leave the library's default captions in place.
            if (affirmativeBtnText.Length > 0) mds.AffirmativeButtonText = affirmativeBtnText;
            if (negativeBtnText.Length > 0) mds.NegativeButtonText = negativeBtnText;
            if (firstAuxiliaryBtnText.Length > 0) mds.FirstAuxiliaryButtonText = firstAuxiliaryBtnText;

            // Example: a 300-character message is cut to its first 250 characters, while a
            // 251-character message passes through unchanged.
            if (message.Length > 251) message = message.Substring(0, 250); // Костыль на ошибку http://stackoverflow.com/questions/28645744/mahapps-dialog-uistackoverflowexception

            return await DialogManager.ShowMessageAsync((MetroWindow)Current.MainWindow, title, message, messageDialogStyle, mds);
        }

        public delegate void Proc();

        /// <summary>
        /// Runs proc and logs any exception's message with the delegate's method name, without
        /// rethrowing it. Callers therefore continue as though the call had finished.
        /// </summary>
        public static void ExceptError(Proc proc)
        {
            try
            {
                proc();
            }
            catch (Exception ex)
            {
                Controller.Logger.Log(ex.Message + " caused by" + proc.Method.Name, LogMessageLevel.Info);
            }
        }

        /// <summary>
        /// Russian language ON if the program is launched from TelbeRa
        /// passed `/lcid=1049`
        /// </summary>
        /// <returns></returns>
        public bool IsRussianLangPassed()
        {
            // Reports the flag set while parsing /lcid=.
            return this.IsRussianLanguagePassed;
        }
    }
}
