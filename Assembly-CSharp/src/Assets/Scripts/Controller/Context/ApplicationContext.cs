/*
 * Holds process-wide static state and drives startup. OnFirstRun loads settings, records the
 * parent process's executable path, applies the stored quality level, reads a one-shot JSON
 * arguments file named on the command line, starts an asynchronous license load and sends run
 * statistics. The language, schema path and license id read from that file feed the later steps,
 * so the file must be read before the license check and the statistics. A named-pipe server,
 * started by OpenPipeAPIServerStream and stopped by ReleaseHooks, accepts one client at a time and
 * turns an import-geometries request into the OnImportGeometries event. Both methods share the
 * static pipe stream and cancellation fields.
 */
using Assets.Scripts.Common;
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.NativeConnectors;
using static Assets.Scripts.Controller.NativeConnectors.LicenseManager;
using Assets.Scripts.Controller.ServerConnectors.Executor;
using Assets.Scripts.Extensions;
using Assets.Scripts.Model.API;
using Assets.Scripts.Model.Application;
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Application = UnityEngine.Application;

namespace Assets.Scripts.Controller.Context
{
    public class ApplicationContext
    {
        /// <summary>
        /// Cleared near the end of OnFirstRun, after all startup steps except TCP calibration
        /// initialisation have run.
        /// </summary>
        public static bool IsFirstRun { get; private set; } = true;

        public static bool AddedOSDMakerSeachPath { get; set; } = false;

        /// <summary>
        /// Zero means no language was supplied. Only a positive LCID from the arguments file sets
        /// it, and SendRunStats falls back to the saved SelectedLCID while it is zero.
        /// </summary>
        public static int PrefferedLanguage { get; private set; } = 0;

        /// <summary>
        /// Set from CurMachineFn only when that file exists; otherwise it keeps its current value,
        /// initially null.
        /// </summary>
        public static string PrefferedSchema { get; set; } = null;

        /// <summary>
        /// Zero means none was given. Unlike the language, a negative value from the arguments file
        /// is accepted.
        /// </summary>
        public static int LicId { get; private set; } = 0;

        /// <summary>
        /// Invoked after LicenseConfiguration has been updated from the license manager's delegate.
        /// It is not invoked when CheckLicense falls back to the invalid configuration, so
        /// subscribers should be attached before OnFirstRun.
        /// </summary>
        public static UnityEngine.Events.UnityAction<LicenseConfiguration> LoadLicenseConfigurationCallback;

        public static LicenseConfiguration LicenseConfiguration { get; private set; }

        public static bool IsValidLicense => LicenseConfiguration && LicenseConfiguration.IsAppLicenseActive;

        /// <summary>
        /// Tests only for null and the active flag, while IsValidLicense also relies on the
        /// configuration's conversion to bool, so the two are not guaranteed to be exact opposites.
        /// </summary>
        public static bool InactiveLicenseOrInvalidConfiguration => LicenseConfiguration == null || LicenseConfiguration.IsAppLicenseActive == false;

        /// <summary>
        /// Raised from the pipe server callback with the path of a file that existed when checked,
        /// on the thread that completed the pipe wait rather than Unity's main thread.
        /// </summary>
        public static UnityEngine.Events.UnityAction<string> OnImportGeometries;

        [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Handles only the first flag found: the loop breaks after it whether or not the file
        /// could be read. A flag given as the last argument ends the scan with nothing loaded.
        /// </summary>
        private static void ReadParams()
        {
            string[] args = Environment.GetCommandLineArgs();

            for (int i = 0; i < args.Length; i++)
            {
                MLogger.Log("Application arg: " + args[i]);

                // The argument is upper-cased before comparing, so the match ignores case only if
                // the constant itself is upper case.
                if (args[i].ToUpper().Equals(PublicConstants.StartupArgsFnFlag))
                {
                    if (i + 1 >= args.Length)
                    {
                        break;
                    }

                    string fn = args[i + 1];

                    MLogger.Log("Detected args file: " + fn);

                    if (File.Exists(fn))
                    {
                        try
                        {
                            // Properties missing from the dynamic JSON object read as null, which
                            // is why each field is null-checked before its cast. For {"LCID": 7,
                            // "LicId": -2} the language becomes 7 and LicId -2, while the path
                            // settings stay untouched.
                            dynamic startArgsConfig = JsonConvert.DeserializeObject(File.ReadAllText(fn));

                            if (startArgsConfig.SCExeFn != null && File.Exists((string)startArgsConfig.SCExeFn))
                            {
                                MLogger.Log("Loaded TelbeRa path: " + startArgsConfig.SCExeFn);
                                // Overrides the path saved by SaveSCCallerPath, because OnFirstRun
                                // reads the arguments file after that step, and the change is
                                // persisted at once.
                                SettingsContext.Instance.Settings.TelbeRaExeFilePath = startArgsConfig.SCExeFn;
                                SettingsContext.Instance.SaveAppSettings();
                            }

                            if (startArgsConfig.LCID != null && (int)startArgsConfig.LCID > 0)
                            {
                                MLogger.Log("Loaded LCID: " + startArgsConfig.LCID);
                                PrefferedLanguage = startArgsConfig.LCID;
                            }

                            if (startArgsConfig.CurMachineFn != null && File.Exists((string)startArgsConfig.CurMachineFn))
                            {
                                MLogger.Log("Loaded PrefferedSchema: " + startArgsConfig.CurMachineFn);
                                PrefferedSchema = startArgsConfig.CurMachineFn;
                            }

                            if (startArgsConfig.LicId != null && (int)startArgsConfig.LicId != 0)
                            {
                                MLogger.Log("Loaded LicId: " + startArgsConfig.LicId);
                                LicId = startArgsConfig.LicId;
                            }
                        }
                        catch (Exception e)
                        {
                            // A bad value, such as text where a number is cast, aborts the
                            // remaining fields; values assigned before it stay set.
                            MLogger.Error(e);
                        }
                        finally
                        {
                            // Не дадим выполнится снова
                            try
                            {
                                // Runs even when parsing failed, so a broken file is not retried
                                // on the next start; a failed delete is only logged.
                                File.Delete(fn);
                            }
                            catch (Exception e)
                            {
                                MLogger.Error(e);
                            }
                        }
                    }
                    else
                    {
                        MLogger.Log("Invalid args file: " + fn);
                    }
                    break;
                }
            }
        }

        private static void HandleStartupArgs()
        {
            ReadParams();
        }

        /// <summary>
        /// Stores the full path of the parent process's main module as the caller executable path.
        /// Settings are saved only when it differs, ignoring case, from the stored value. Any
        /// failure, for example being denied access to the parent's module, is logged and startup
        /// continues.
        /// </summary>
        private static void SaveSCCallerPath()
        {
            try
            {
                // Запомним, кто нас запустил
                Process currentProc = System.Diagnostics.Process.GetCurrentProcess();

                if (currentProc != null)
                {
                    Process parentProc = currentProc.Parent();

                    if (parentProc != null)
                    {
                        MLogger.Log("Finded parent proc");
                        MLogger.Log("Parent proc pid " + parentProc.Id);

                        string parentPath = parentProc.MainModule.FileName;

                        if (parentPath != null && File.Exists(parentPath) && !parentPath.Equals(SettingsContext.Instance.Settings.TelbeRaExeFilePath, StringComparison.CurrentCultureIgnoreCase))
                        {
                            SettingsContext.Instance.Settings.TelbeRaExeFilePath = parentPath;
                            // Запомним также
                            SettingsContext.Instance.SaveAppSettings();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                MLogger.Error(e);
            }
        }

        /// <summary>
        /// Returns immediately while the load runs on the thread pool, so OnFirstRun's
        /// "CheckLicense end" log does not mean a license is known. If LoadLicenseConfiguration
        /// throws, the invalid configuration is stored and no callback is raised.
        /// </summary>
        private static void CheckLicense()
        {
            Task.Run(() =>
            {
                try
                {
                    LicenseManager.Instance.LoadLicenseConfiguration(LicId, SettingsContext.Instance.Settings.TelbeRaExeFilePath, (config) =>
                    {
                        LicenseConfiguration = config;
                        MLogger.Log(LicenseConfiguration?.ToString());

                        LoadLicenseConfigurationCallback?.Invoke(config);
                    });
                }
                catch (Exception e)
                {
                    MLogger.Error(e);
                    LicenseConfiguration = LicenseConfiguration.InvalidLicenseConfiguration;
                    MLogger.Log(LicenseConfiguration.ToString());
                }
            });
        }

        /// <summary>
        /// Returns true only when the GET response is non-null and contains the control value. A
        /// null response or any exception during the request yields false.
        /// </summary>
        public async static Task<bool> CheckIsInsideDornezoOffice()
        {
            bool isInsideOffice = false;

            try
            {
                if (PublicConstants.IsExtendedLog)
                {
                    MLogger.Log("[CheckIsInsideDornezoOfficeSync] Start check");
                }

                string resp = await HttpUtils.Get(PublicConstants.IsInsideDornezoOfficeURL, 1);

                if (PublicConstants.IsExtendedLog)
                {
                    MLogger.Log("[CheckIsInsideDornezoOfficeSync] IsInsideDornezoOfficeURL ans: " + resp);
                }

                if ((resp != null) && (resp.Contains(PublicConstants.IsInsideDornezoOfficeURLControlValue)))
                {
                    MLogger.Log("Check is inside office: true");
                    isInsideOffice = true;
                }
                else
                {
                    MLogger.Log("Check is inside office: false");
                }
            }
            catch (Exception e)
            {
                if (PublicConstants.IsExtendedLog)
                {
                    MLogger.Log("[CheckIsInsideDornezoOfficeSync] Exception: " + e.Message);
                }

                if (PublicConstants.IsExtendedLog)
                {
                    MLogger.Log("[CheckIsInsideDornezoOfficeSync] StackTrace: " + e.StackTrace);
                }

                MLogger.Log("Check is inside office: false");
            }

            return isInsideOffice;
        }

        private static void FixWorkingDir()
        {
            // Moves the working directory to the folder above the data folder. The earlier steps
            // of OnFirstRun still see the directory the process was started in.
            Directory.SetCurrentDirectory(Application.dataPath + "/../");
        }

        public static void OnFirstRun()
        {
            // Must come first: the caller path, quality level and arguments file all read or write
            // the loaded settings.
            SettingsContext.Instance.LoadAppSettings();

            PublicConstants.InitServerUrl();

            SaveSCCallerPath();

            // The quality level is changed only when it differs from the saved one.
            if (QualitySettings.GetQualityLevel() != SettingsContext.Instance.Settings.VisualizationQuality)
            {
                QualitySettings.SetQualityLevel(SettingsContext.Instance.Settings.VisualizationQuality);
            }

            MechanismSkinsContext.Instance.Load();

            // Must precede CheckLicense and SendRunStats, which read LicId and PrefferedLanguage
            // set here.
            HandleStartupArgs();

            MLogger.Log("CheckLicense start");

            CheckLicense();

            MLogger.Log("CheckLicense end");

            SendRunStats();

            FixWorkingDir();


            IsFirstRun = false;

            TCPCalibrationContext.Instance.FirstInit();
        }

        // Необходимо сбросить блокирующие транзакции
        public static void ReleaseHooks()
        {
            // Cancelling first makes the pending connection callback return without restarting the
            // server. The client connection below then completes that pending wait, and the
            // callback's finally block closes the stream.
            CurrentPipeServerCancellation?.Cancel();

            if (CurrentPipeServerStream != null)
            {
                // A callback that was already handling a request when the token was cancelled
                // creates no new server instance, so nothing may accept: wait a second at most.
                NamedPipeClientStream cli = new NamedPipeClientStream(".", PublicConstants.PipeServerName);
                try
                {
                    cli.Connect(1000);
                }
                catch (TimeoutException)
                {
                }
                cli.Close();
                if (CurrentPipeServerStream.IsConnected)
                {
                    CurrentPipeServerStream.Disconnect();
                }
                CurrentPipeServerStream.Close();
                CurrentPipeServerStream.Dispose();
            }
        }

        /// <summary>
        /// Replaced on each HandleAPIServerRequests call; the connection callback closes and
        /// disposes it after every request, before the next instance is created.
        /// </summary>
        private static NamedPipeServerStream CurrentPipeServerStream;
        /// <summary>
        /// Created by OpenPipeAPIServerStream. Once cancelled, the callback neither reads requests
        /// nor creates a new server.
        /// </summary>
        private static CancellationTokenSource CurrentPipeServerCancellation;

        internal static bool IsEqualCommand(string requestCommand, APICommands command)
        {
            // Culture-aware, case-insensitive match against the enum name, so "importgeometries"
            // matches APICommands.ImportGeometries.
            return requestCommand.Equals(command.ToString(), StringComparison.CurrentCultureIgnoreCase);
        }

        public static void OpenPipeAPIServerStream()
        {
            CurrentPipeServerCancellation = new CancellationTokenSource();

            // The token passed to Task.Run only prevents starting if it is already cancelled;
            // stopping a running server relies on the checks inside the callback.
            Task.Run(() => HandleAPIServerRequests(), CurrentPipeServerCancellation.Token);
        }

        private static void HandleAPIServerRequests()
        {
            MLogger.Log("Start HandleAPIServerRequests");
            // Inbound-only pipe limited to one server instance, so one client is served at a time
            // and no reply is sent.
            CurrentPipeServerStream = new NamedPipeServerStream(PublicConstants.PipeServerName, PipeDirection.In, 1);
            // Each callback serves one message, then closes the stream and calls this method again
            // to create a fresh instance. Serving is therefore a chain of single-use servers
            // rather than a loop.
            CurrentPipeServerStream.BeginWaitForConnection((asyncResult) =>
            {
                try
                {
                    MLogger.Log("Handle begin wait for conn: " + asyncResult.AsyncState);
                    // Returning here still runs the finally block, so the stream is closed, and it
                    // skips the restart below.
                    if (CurrentPipeServerCancellation.Token.IsCancellationRequested)
                    {
                        MLogger.Log("Break handling APIServer requests");
                        return;
                    }
                    if (asyncResult.IsCompleted)
                    {
                        MLogger.Log("Async IsCompleted");
                        CurrentPipeServerStream.EndWaitForConnection(asyncResult);
                        MLogger.Log("EndWaitForConnection");

                        StreamString ss = new StreamString(CurrentPipeServerStream);
                        MLogger.Log("create StreamString is connected: " + CurrentPipeServerStream.IsConnected);
                        String message = ss.ReadString();
                        if ((message != null) && (message.Length > 0))
                        {
                            MLogger.Log("Received request: " + message);
                            // A request is a command, the delimiter and a path. For example
                            // "ImportGeometries", the delimiter, then "C:\m\a.stp" splits into
                            // those two parts. Parts after the second are ignored. Single-part
                            // requests, other commands or missing files are dropped without a
                            // reply.
                            string[] args = message.Split(new string[] { PublicConstants.ArgumentsDelimiter }, StringSplitOptions.None);
                            if (args.Length > 1)
                            {
                                MLogger.Log("args.Length > 1");
                                MLogger.Log("file exists: " + File.Exists(args[1]));
                                if (IsEqualCommand(args[0], APICommands.ImportGeometries) && File.Exists(args[1]))
                                {
                                    MLogger.Log("IsEqualCommand and file exists");

                                    // The main window is brought forward before import handlers
                                    // run.
                                    AbstractNativeConnector.SetForegroundMainWindow();
                                    MLogger.Log("AbstractNativeConnector.SetForegroundMainWindow");
                                    MLogger.Log("Start OnImportGeometries");
                                    OnImportGeometries?.Invoke(args[1]);
                                    MLogger.Log("End OnImportGeometries");
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    MLogger.Error(e);
                }
                finally
                {
                    MLogger.Log("Start close");
                    CurrentPipeServerStream.Close();
                    MLogger.Log("End close");
                    MLogger.Log("Start dispose");
                    CurrentPipeServerStream.Dispose();
                    MLogger.Log("End dispose");
                }

                // Starts listening for the next client; after cancellation no server waits
                // anymore.
                if (CurrentPipeServerCancellation.Token.IsCancellationRequested == false)
                {
                    // Continue listen again
                    HandleAPIServerRequests();
                }
            }, null);
        }

        /// <summary>
        /// The try block covers only reading the version and scheduling the task; the send itself
        /// runs inside the task, outside it. Builds whose version is "debug" send nothing.
        /// </summary>
        private static void SendRunStats()
        {
            try
            {
                string appVer = Application.version;

                if(string.Equals(appVer,"debug"))
                {
                    // okay ignore
                    return;
                }

                Task.Run(() =>
                {
                    // Falls back to the saved language: with PrefferedLanguage 0 and SelectedLCID
                    // 7, "7" is sent.
                    int SCLang = PrefferedLanguage;

                    if(SCLang == 0)
                    {
                        SCLang = SettingsContext.Instance.Settings.SelectedLCID;
                    }

                    DornezoServerAPIConnector.SendStartInfo(LicId, SCLang.ToString(), appVer,10);
                });
            }
            catch(Exception e)
            {
                MLogger.Error(e);
            }
        }
    }
}
