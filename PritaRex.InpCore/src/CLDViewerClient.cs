/*
 * Drives a separate CLDViewer process over a named shared-memory channel. Each public call builds
 * a callback that writes a context code, a message code and any arguments, then hands it to the
 * shared client with the 5000 ms timeout. Only IsRunning reads a reply; the other calls just send.
 * StartCLDViewer and Terminate both probe IsRunning first. A viewer that is already running is
 * reused, and one that is already gone counts as terminated.
 */
using PritaRex.SharedMemIPC;
using PritaRex.SCPostprocessor;
using System;
using System.Diagnostics;
using System.IO;
using static System.Net.Mime.MediaTypeNames;

namespace PritaRex.InpCore
{
    public class CLDViewerClient
    {
        /// <summary>
        /// Creates the shared-memory client from the channel name and size constants; every request
        /// goes through this one instance.
        /// </summary>
        public CLDViewerClient()
        {
            fClient = new SharedMemClient(fSharedFileName, fSharedMemSize);
        }
        /// <summary>
        /// The class has no Dispose method, so the shared client is released only when the garbage
        /// collector finalizes this object.
        /// </summary>
        ~CLDViewerClient()
        {
            this.fClient.Dispose();
            this.fClient = null;
        }
        #region Common methods

        /// <summary>
        /// Every request uses fWaitTimeout, and the returned bool is the shared client's result. A
        /// null ReadResponse means no reply data is read.
        /// </summary>
        bool SendRequest(HandleStreamProc WriteRequest, HandleStreamProc ReadResponse = null)
        {
            return fClient.SendRequest(WriteRequest, ReadResponse, fWaitTimeout);
        }
        #endregion
        #region Application group

        public bool IsRunning()
        {
            // Stays false when the request fails or no reply is read, so the result is true only
            // when a request is delivered and the reply is true.
            bool Running = false;
            HandleStreamProc WriteRequest = (Stream stream) =>
            {
                IPCStream.WriteInt(stream, coApplication);
                IPCStream.WriteInt(stream, cIsRunning);
            };
            HandleStreamProc ReadResponse = (Stream stream) =>
            {
                Running = IPCStream.ReadBool(stream);
            };

            return SendRequest(WriteRequest, ReadResponse) && Running;
        }
        public bool Terminate()
        {
            // When no viewer answers, nothing is sent and success is reported, since there is
            // nothing to stop.
            if (IsRunning() == false)
                return true;
            HandleStreamProc WriteRequest = (Stream stream) =>
            {
                IPCStream.WriteInt(stream, coApplication);
                IPCStream.WriteInt(stream, cTerminate);
            };
           
            if (SendRequest(WriteRequest))
                return true;
            return false;
        }
        public bool StartCLDViewer()
        {
            string CLDViewerPath;
            bool result = false;

            if (IsRunning())
                return true;
            try
            {
                // The executable is found relative to the application base directory, one level up
                // and into Bin64, then normalized by GetFullPath.
                CLDViewerPath = AppDomain.CurrentDomain.BaseDirectory + "..\\Bin64\\CLDViewer.exe";
                string path = System.IO.Path.GetFullPath(CLDViewerPath);
                result = Process.Start(path) != null;
                if (result)
                {
                    // Waits the full timeout before probing so the new process can open its side
                    // of the channel. If it still does not answer, false is returned even though
                    // the process was started.
                    System.Threading.Thread.Sleep(fWaitTimeout);
                    result = IsRunning();
                }
            }
            catch
            {
                // Any launch error, such as a missing executable, yields false instead of an
                // exception.
                result = false;
            }
            return result;
        }
        #endregion
        #region MessageList group

        public void AddMessage(LogMessageType msgType, String Msg)
        {
            HandleStreamProc WriteRequest = (Stream stream) =>
            {
                IPCStream.WriteInt(stream, coMessageList);
                IPCStream.WriteInt(stream, cAddMessage);
                IPCStream.WriteInt(stream, (int)msgType);
                IPCStream.WriteString(stream, Msg);
            };
            // The SendRequest result is discarded, so a failed send is not reported to the caller.
            SendRequest(WriteRequest);
        }
        public void ClearMessages()
        {
            
            HandleStreamProc WriteRequest = (Stream stream) =>
            {
                IPCStream.WriteInt(stream, coMessageList);
                IPCStream.WriteInt(stream, cClearMessages);
            };
            SendRequest(WriteRequest);
        }
        #endregion
        #region Debug session group

        public void StartDebugSession(string PostFileName) 
        {
            HandleStreamProc WriteRequest = (Stream stream) =>
            {
                IPCStream.WriteInt(stream, coApplication);
                IPCStream.WriteInt(stream, cStartDebugSession);
                // Arguments follow the two codes in a fixed order: this process id, the shared
                // file directory from InpCoreSharedData, then PostFileName.
                IPCStream.WriteInt(stream, Process.GetCurrentProcess().Id);
                IPCStream.WriteString(stream, InpCoreSharedData.Singletone.SharedFileDir);
                IPCStream.WriteString(stream, PostFileName);
            };

            SendRequest(WriteRequest);
        }

        public void OpenCLDataFile(string CLDataFileName, string stcxFileName) 
        {
            HandleStreamProc WriteRequest = (Stream stream) =>
            {
                IPCStream.WriteInt(stream, coApplication);
                // Sent under the application context with the cSetActiveCLDProject code; the data
                // file name comes before the stcx file name.
                IPCStream.WriteInt(stream, cSetActiveCLDProject);
                IPCStream.WriteString(stream, CLDataFileName);
                IPCStream.WriteString(stream, stcxFileName);
            };

            SendRequest(WriteRequest);

        }
        #endregion
        #region Private fields

        private SharedMemClient fClient;
        private const string fSharedFileName = "STCLDViewer";
        private const int fSharedMemSize = 32768;
        private const int fWaitTimeout = 5000;
        #endregion
        #region MessagesContext group
        // Box context 
        private const int coApplication = 1;
        // Messages
        private const int cIsRunning = 1;
        /// <summary>
        /// Message codes restart at 1 within each context (cAddMessage equals cIsRunning), so a
        /// request is identified only by its context-and-message pair.
        /// </summary>
        private const int cTerminate = 2;
        private const int cStartDebugSession = 3;
        private const int cSetActiveCLDProject = 4;
        #endregion
        #region MessageListContext
        // Box context 
        private const int coMessageList = 2;
        // Messages
        private const int cAddMessage = 1;
        private const int cClearMessages = 2;
        #endregion

    }

}
