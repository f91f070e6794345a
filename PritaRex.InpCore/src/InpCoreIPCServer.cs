/*
 * Serves a shared-memory IPC channel and turns each request into a call on the attached
 * application or on PostLoader. Each request begins with two integers, an object code and a method
 * code, followed by arguments in the order the case reads them. Replies are written straight to
 * the response stream. Translation commands call the async variants and answer at once, so clients
 * follow progress through the shared state, not the reply. Application must be assigned before
 * Start, because every coApplication case calls through it.
 */
using System.Text.Json;
using System.IO;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using PritaRex.SharedMemIPC;

namespace PritaRex.InpCore
{
    public class InpCoreIPCServer
    {
        //размер разделяемой памяти по умолчанию
        const int DefaultSharedMemSize = 1024 * 32;
        const int ConnectTimeout = 5000;

        /// <summary>
        /// Object codes choose a group and cm codes a method within it. Method numbers repeat
        /// across groups: 1 and 2 mean different calls under coPostLoader.
        /// </summary>
        const int coApplication = 1;
        const int cmIsRunning = 1;
        const int cmTerminate = 2;
        const int cmGetCurrentStateSharedFileID = 3;
        const int cmOpenPostprocessor = 4;
        const int cmClosePostprocessor = 5;
        const int cmSetPostprocessorSettings = 6;
        const int cmOpenCLDataProjectFile = 7;
        const int cmCloseCLDataProjectFile = 8;
        const int cmAddCLDataBreakpoint = 9;
        const int cmDeleteCLDataBreakpoint = 10;
        const int cmClearCLDataBreakpoints = 11;
        const int cmInitCLDProjectTranslation = 12;
        const int cmRunCLDProjectTranslation = 13;
        const int cmFinalizeCLDProjectTranslation = 14;

        const int coPostLoader = 2;
        const int cmGetSettingsOfPostprocessor = 1;
        const int cmIsCorrectPostprocessorDll = 2;

        private SharedMemServer fServer;
        private InpCoreApplication fApplication;

        public InpCoreIPCServer(string SharedFileName)
        {
            fServer = new SharedMemServer(SharedFileName, DefaultSharedMemSize);
            fServer.OnHandleRequest = HandleRequest;
        }

        public InpCoreApplication Application
        {
            get
            {
                return fApplication;
            }
            set
            {
                fApplication = value;
            }
        }

        public void Start()
        {
            fServer.Start();
        }

        public void Stop()
        {
            fServer.Stop();
        }

        /// <summary>
        /// An unknown object or method code falls through every switch and writes nothing to the
        /// response.
        /// </summary>
        private void HandleRequest(Stream Request, Stream Response, ref DelayedProcedure DelayedProc)
        {
            int obj = IPCStream.ReadInt(Request);
            int method = IPCStream.ReadInt(Request);
            switch (obj)
            {
                #region SCPostLoader application
                case coApplication:
                    switch (method)
                    {
                        case cmIsRunning:
                            IPCStream.WriteBool(Response, true);
                            break;
                        case cmTerminate:
                            // Terminate is not called inside the handler. It is wrapped and handed
                            // back through the ref DelayedProc parameter for the server to run.
                            DelayedProc = new DelayedProcedure(() => Application.Terminate());
                            break;
                        case cmGetCurrentStateSharedFileID:
                            // Replies with the shared data directory and then this process id, in
                            // that order.
                            string dir = InpCoreSharedData.Singletone.SharedFileDir;
                            int id = Process.GetCurrentProcess().Id;
                            IPCStream.WriteString(Response, dir);
                            IPCStream.WriteInt(Response, id);
                            break;
                        case cmOpenPostprocessor:
                            string postFileName = IPCStream.ReadString(Request);
                            bool openResult = Application.OpenPostprocessor(postFileName);
                            IPCStream.WriteBool(Response, openResult);
                            break;
                        case cmClosePostprocessor:
                            Application.ClosePostprocessor();
                            break;
                        case cmSetPostprocessorSettings:
                            string settingsXML = IPCStream.ReadString(Request);
                            bool setSettingsResult = Application.SetPostprocessorSettings(settingsXML);
                            IPCStream.WriteBool(Response, setSettingsResult);
                            break;
                        case cmOpenCLDataProjectFile:
                            string CLDataProjectFileName = IPCStream.ReadString(Request);
                            // The checked-files array follows the file name; its flags are applied
                            // by index to the project's NC files.
                            bool[] checkedFiles = IPCStream.ReadArray<bool>(Request, 1);
                            bool res = Application.OpenCLDataProjectFile(CLDataProjectFileName, checkedFiles);
                            IPCStream.WriteBool(Response, res);
                            break;
                        case cmCloseCLDataProjectFile:
                            Application.CloseCLDataProjectFile();
                            break;
                        case cmAddCLDataBreakpoint:
                            // C# evaluates arguments left to right, so the first int read is the
                            // file index and the second the command index.
                            Application.AddCLDataBreakpoint(
                                IPCStream.ReadInt(Request), IPCStream.ReadInt(Request));
                            break;
                        case cmDeleteCLDataBreakpoint:
                            Application.DeleteCLDataBreakpoint(
                                IPCStream.ReadInt(Request), IPCStream.ReadInt(Request));
                            break;
                        case cmClearCLDataBreakpoints:
                            Application.ClearCLDataBreakpoints();
                            break;
                        case cmInitCLDProjectTranslation:
                            {
                                // Always replies true once the task is queued; the step's real
                                // outcome is read later from the shared IsTranslationSuccess flag.
                                bool initRes = Application.InitCLDProjectTranslationAsync();
                                IPCStream.WriteBool(Response, initRes);
                                break;
                            }
                        case cmRunCLDProjectTranslation:
                            {
                                bool runRes= Application.RunCLDProjectTranslationAsync();
                                IPCStream.WriteBool(Response, runRes);
                                break;
                            }
                        case cmFinalizeCLDProjectTranslation:
                            {
                                bool finalRes = Application.FinalizeCLDProjectTranslationAsync();
                                IPCStream.WriteBool(Response, finalRes);
                                break;
                            }
                    }
                    break;
                #endregion
                #region PostLoader
                case coPostLoader:
                    switch (method)
                    {
                        case cmGetSettingsOfPostprocessor:
                            {
                                string filename = IPCStream.ReadString(Request);
                                string res;
                                // On success the reply is true followed by the settings string; on
                                // failure it is the bool false alone, so the client must check the
                                // bool before reading a string.
                                bool ret = PostLoader.GetPostSettingsString(filename, out res);
                                if (ret)
                                {
                                    IPCStream.WriteBool(Response, true);
                                    IPCStream.WriteString(Response, res);
                                }
                                else
                                    IPCStream.WriteBool(Response, false);
                                break;
                            }
                        case cmIsCorrectPostprocessorDll:
                            {
                                string filename = IPCStream.ReadString(Request);
                                bool ret = PostLoader.IsCorrectPostprocessorDll(filename);
                                IPCStream.WriteBool(Response, ret);
                                break;
                            }
                    }
                    break;
                #endregion
            }
        }
    }
}
