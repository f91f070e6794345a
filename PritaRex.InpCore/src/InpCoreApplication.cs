/*
 * Starts the process, picks one run mode from parsed arguments and tears everything down in a
 * fixed order. Run parses arguments, opens the log, lazily attaches the CLData reader and opens a
 * shell session. It then translates once in batch mode or serves IPC requests until terminated.
 * The postprocessor opened here (fPost) is the one the CLData translation methods of the same
 * class read. The async translation tasks go into fStartedTasks so that the main loop can wait for
 * them before it stops the server.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using System.Diagnostics;

namespace PritaRex.InpCore
{
    public partial class InpCoreApplication: SCPostprocessor.IInputBoxFactory
    {
        /// <summary>
        /// Parsed command-line options; Run fills it first, because the log path, the mode flags
        /// and the file names all come from it.
        /// </summary>
        private InAppParams fParams;
        /// <summary>
        /// Loaded postprocessor. It is null until OpenPostprocessor succeeds and null again after
        /// ClosePostprocessor, and the translation methods refuse to run while it is null.
        /// </summary>
        private SCPostprocessor.TPostprocessor fPost;
        private TelbeRaCLDProjectContext fProjectContext;
        private STInpCLDTranslator fCLDTranslator;
        private CLDViewerClient fCLDViewer;
        private PostLogger fLogger;
        /// <summary>
        /// Termination counter. Terminate only increments it with Interlocked, and any nonzero
        /// value ends the main loop.
        /// </summary>
        private int fTerminated;
        private TNCStorageManager fNCStorages;
        private InpCoreUIApplication fInpCoreUIApplication;
        /// <summary>
        /// Tasks started by the *Async translation methods. StartMainLoop waits on all of them
        /// before stopping the IPC server.
        /// </summary>
        private List<Task> fStartedTasks;

        public InpCoreApplication()
        {
            fTerminated = 0;
            fParams = new InAppParams();
            fCLDViewer = null;

            // Registers this instance as the global input box factory, so input boxes requested by
            // the postprocessor library come from CreateInputBox below.
            SCPostprocessor.CommonFuncs.InputBoxFactory = this;
        }

        public SCPostprocessor.TPostprocessor Postprocessor
        {
            get
            {
                return fPost;
            }
        }

        /// <summary>
        /// Gives each process its own temp folder by appending the process id, e.g. id 4321 gives
        /// "&lt;temp&gt;STInpCore\p4321". The NC storage manager, the message list and the shared
        /// data all live there.
        /// </summary>
        private string GetAppTempDir()
        {
            string path = Path.GetTempPath();
            return path + "STInpCore\\p" + Process.GetCurrentProcess().Id.ToString();
        }

        /// <summary>
        /// Builds a per-run log name from month-day_hour-minute-second and the process id. Without
        /// LogsDir it goes under "&lt;temp&gt;STInpCore\Log"; otherwise any trailing separator is
        /// trimmed, so LogsDir "D:\Logs\" with id 42 gives
        /// "D:\Logs\InpCore\InpCore_&lt;time&gt;_p42.log".
        /// </summary>
        private string GetAppLogFileName()
        {
            string res = $"InpCore_{DateTime.Now.ToString("MM-dd_H-mm-ss")}_p{Process.GetCurrentProcess().Id.ToString()}.log";
            if (String.IsNullOrEmpty(fParams.LogsDir))
            {
                string path = Path.GetTempPath();
                res = path + "STInpCore\\Log\\" + res;
            }
            else
            {
                res = Path.TrimEndingDirectorySeparator(fParams.LogsDir) + "\\InpCore\\" + res;
            }
            return res;
        }

        public void Run(string[] args)
        {
            // Arguments must be parsed before the log starts, because the log file name depends on
            // LogsDir.
            fParams.ParseArgs(args);
            InpLog.Initialize(GetAppLogFileName());
            InpLog.Info("InpCore application started");
            fParams.LogArgs(args);

            // Lets container file browsing reach the shell through the lazily attached CLData
            // reader instead of holding its own reference.
            TFileContainerExplorer.GetShell = delegate
            {
                return CLDataReader.Shell;
            };

            InpCoreSharedData.InitSingletone(GetAppTempDir());
            InpCoreSharedData.Singletone.IsBatchMode = fParams.BatchMode;

            fLogger = new PostLogger(Path.Combine(this.GetAppTempDir(), "MessageList.txt"));

            fInpCoreUIApplication = new InpCoreUIApplication();
            fStartedTasks = new List<Task>();

            // Reading CLDataReader triggers creation and Attach. A null result means the attach
            // failed, and the run stops before any shell session is opened.
            if (CLDataReader == null)
                return;

            if (!String.IsNullOrEmpty(fParams.Token))
            {
                CLDataReader.SetToken(fParams.Token);
            }

            // Viewer mode opens a postprocessor debugging session; every other mode opens an NC
            // generation session for PostFileName. The finally block closes whichever of the two
            // was opened.
            if (fParams.CLDViewerMode)
            {
                CLDataReader.Shell.BeginDebugPostprocessors();
            }
            else
            {
                CLDataReader.Shell.SetCurrentPostprocessor(fParams.PostFileName);
                CLDataReader.Shell.BeginGenerateNC();
            }

            try
            {
                // A nonzero shell status stops the run with a licence error before any mode runs,
                // but the cleanup below still happens.
                int processStatus = CLDataReader.Shell.GetProcessStatus();
                if (processStatus != 0)
                {
                    SCPostprocessor.Log.Error("This variant of postprocessing is not available under the terms of your license. Error code: " + processStatus.ToString());
                }
                else if (!fParams.BatchMode && !fParams.CLDViewerMode && !fParams.ServiceMode)
                {
                    InpLog.Warning("Specify '-batchmode', '-cldviewermode' or '-servicemode' argument");
                }
                else if (fParams.BatchMode)
                {
                    RunInBatchMode();
                }
                else
                { 
                    StartMainLoop();
                }
                fInpCoreUIApplication.Close();
            }
            finally
            {
                // Teardown order: the UI goes first, then the shell session is ended while the
                // reader is still attached. Assigning null to CLDataReader then detaches it
                // through the property setter.
                CLDCommand.FinalizeClass();
                fInpCoreUIApplication.Dispose();
                if (fParams.CLDViewerMode)
                {
                    CLDataReader.Shell.EndDebugPostprocessors();
                }
                else
                {
                    CLDataReader.Shell.EndGenerateNC();
                }
                CLDataReader = null;
                // Forces a collection and waits for finalizers, so objects dropped above are
                // finalized before the logger and the shared data are released.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                fLogger.Dispose();

                InpCoreSharedData.FinalizeSingletone();
            }
            InpLog.Info("InpCore application finished");
            InpLog.UnInitialize();
        }
        /// <summary>
        /// Runs the IPC server loop used by viewer and service modes. Exit code 2 means the
        /// postprocessor file is missing and 1 means the viewer could not start; both return before
        /// the server exists.
        /// </summary>
        private void StartMainLoop()
        {
            InpCoreSharedData.Singletone.State = InpCoreState.Initializing;
            if (fParams.CLDViewerMode)
            {
                if (!File.Exists(fParams.PostFileName))
                {
                    Environment.ExitCode = 2;
                    InpLog.Error("Postprocessor file not found: " + fParams.PostFileName);
                    return;
                }
                fCLDViewer = new CLDViewerClient();
                if (!fCLDViewer.StartCLDViewer())
                {
                    Environment.ExitCode = 1;
                    InpLog.Error("Cannot start CLDViewer.exe");
                    fCLDViewer = null;
                    return;
                }
                GeWatchDNClient.STGeWatchClient.Initialize();
            }

            // The channel name gets the process id appended, e.g. "InpShared" and id 4321 give
            // "InpShared4321", so that processes started with the same argument do not share a
            // channel.
            InpCoreIPCServer serv = new InpCoreIPCServer(fParams.SharedFileName + Environment.ProcessId.ToString());
            serv.Application = this;
            // State becomes Idle before the server starts, so the first client request already
            // sees a ready process.
            InpCoreSharedData.Singletone.State = InpCoreState.Idle;
            serv.Start();
            if (fParams.CLDViewerMode)
            {
                fCLDViewer.StartDebugSession(fParams.PostFileName);
            }
            // Polls every 500 ms. The loop ends either through Terminate (the IPC terminate
            // command) or when some code sets the shared state to Terminated.
            while (fTerminated == 0)
            {
                Thread.Sleep(500);
                if (InpCoreSharedData.Singletone.State == InpCoreState.Terminated)
                {
                    this.Terminate();
                }
            }
            // Waits for the translation tasks still running so that none of them outlives the
            // server and the state is marked Terminated only after they finish.
            Task.WaitAll(fStartedTasks.ToArray());
            InpCoreSharedData.Singletone.State = InpCoreState.Terminated;
            serv.Stop();
            if (fParams.CLDViewerMode)
            {
                GeWatchDNClient.STGeWatchClient.Free();
            }
        }

        public void Terminate()
        {
            InpLog.Info("Terminating application");
            Interlocked.Increment(ref fTerminated);
        }

        /// <summary>
        /// Batch path: open the postprocessor, optionally apply a settings XML file (only if the
        /// path is set, the file exists and its text is not empty), then translate.
        /// FullTranslateCLDataAsync blocks, polling until the steps finish, so ClosePostprocessor
        /// runs after the translation.
        /// </summary>
        private void RunInBatchMode()
        {
            InpCoreSharedData.Singletone.State = InpCoreState.Initializing;
            if (!OpenPostprocessor(fParams.PostFileName))
            {
                SCPostprocessor.Log.Error(String.Format("Cannot load postprocessor file: {0}", fParams.PostFileName));
                return;
            }
            if (!String.IsNullOrEmpty(fParams.PostSettingsFile) && File.Exists(fParams.PostSettingsFile))
            {
                string PostSettingsXMLString = File.ReadAllText(fParams.PostSettingsFile);
                if (!String.IsNullOrEmpty(PostSettingsXMLString))
                    SetPostprocessorSettings(PostSettingsXMLString);
            }
            FullTranslateCLDataAsync(fParams.CLDataFileName);
            ClosePostprocessor();
            InpCoreSharedData.Singletone.State = InpCoreState.Terminated;
        }

        public SCPostprocessor.IInputBox CreateInputBox()
        {
            return fInpCoreUIApplication.CreateInputBox();
        }
        #region Postprocessor
        /// <summary>
        /// Accepts either a real file or a path inside a container, such as "a.stfc/post.dll". The
        /// offsets 5 and 4 are the lengths of ".stfc" and ".stc", so the prefix checked ends at the
        /// container extension and drops the slash and the inner path. A match at position 0 is not
        /// accepted.
        /// </summary>
        private bool IsFileOrContainerExists(string fileName)
        {
            bool res = File.Exists(fileName);
            if (!res)
            {
                int PosSrc;
                int FirstHalfOffset = 5;
                PosSrc = STDefLib.STDef.Pos(".stfc/", fileName, 0);
                if (PosSrc < 0)
                {
                    PosSrc = STDefLib.STDef.Pos(".stc/", fileName, 0);
                    FirstHalfOffset = 4;
                }
                if (PosSrc > 0)
                {
                    string ContainerFileName = STDefLib.STDef.Copy(fileName, 0, PosSrc + FirstHalfOffset);
                    res = File.Exists(ContainerFileName);
                }
            }
            return res;
        }

        /// <summary>
        /// A new NC storage manager is created in the process temp folder on each open. The result
        /// is false when the file is absent or PostLoader returns null, and the attempt is logged
        /// either way.
        /// </summary>
        public bool OpenPostprocessor(string PostFileName)
        {
            bool res = false;
            if (IsFileOrContainerExists(PostFileName))
            {
                fNCStorages = new TNCStorageManager(GetAppTempDir());
                fPost = PostLoader.CreatePost(PostFileName);
                res = (fPost != null);
            }
            InpLog.Info(String.Format("Postprocessor opening: {0}", PostFileName));
            return res;
        }

        public void ClosePostprocessor()
        {
            fPost = null;
            fNCStorages = null;
            InpLog.Info("Postprocessor closed");
        }

        /// <summary>
        /// Returns false without a loaded postprocessor; otherwise the result is whatever
        /// AssignUserDefinedParameters reports for the XML.
        /// </summary>
        public bool SetPostprocessorSettings(string PostSettingsXMLString)
        {
            if (fPost == null)
                return false;
            bool res = fPost.Settings.AssignUserDefinedParameters(PostSettingsXMLString);
            InpLog.Info(String.Format("Postprocessor settings assigned: \n\r{0}", PostSettingsXMLString));
            return res;
        }
        #endregion
    }
}
