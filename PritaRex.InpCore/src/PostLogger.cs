/*
 * Receives postprocessor log messages, writes each with a type prefix to a message list file and
 * counts it in shared data. Also shows message boxes through the Win32 API.
 */
using PritaRex.SCPostprocessor;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;

namespace PritaRex.InpCore
{
    internal class PostLogger : IPostprocessingLogReceiver, IDisposable
    {
        [DllImport("User32.dll", CharSet = CharSet.Unicode)]
        public static extern int MessageBox(nint h, string m, string c, int type);

        /// <summary>
        /// Overwrites any existing file and flushes after each line, so the file is readable while
        /// the process runs. It then registers itself as the global log receiver, which Dispose
        /// clears.
        /// </summary>
        public PostLogger(string MessageListFileName)
        {
            InpLog.Info("MessageListFileName: " + MessageListFileName);
            this.MessageListFileName = MessageListFileName;
            InpCoreSharedData.Singletone.MessageListFileName = MessageListFileName;
            fWriter = new StreamWriter(MessageListFileName, false, Encoding.UTF8);
            fWriter.AutoFlush = true;

            Log.Receiver = this;
        }
      
        ~PostLogger()
        {
            Dispose();
        }

        public void Dispose()
        {
            Log.Receiver = null;
            if (fWriter != null)
                fWriter.Dispose();
            fWriter = null;
        }

        public string MessageListFileName { get; private set; }

        private StreamWriter? fWriter;

        public void AddMessage(LogMessageType messageType, string msg)
        {
            // The shared lock covers both the write and the counter increment, so MessageCount
            // matches the number of lines written.
            InpCoreSharedData.Singletone.Lock();
            try
            {
                String s;
                switch (messageType)
                {
                    case LogMessageType.Info:
                        s = "Info: " + msg;
                        break;
                    case LogMessageType.Warning:
                        s = "Warning: " + msg;
                        break;
                    case LogMessageType.Error:
                        s = "Error: " + msg;
                        break;
                    default:
                        s = msg;
                        break;
                }                
                fWriter!.WriteLine(s);
                InpLog.Info("Post log msg: " + s);
                InpCoreSharedData.Singletone.MessageCount++;
            }
            finally
            {
                InpCoreSharedData.Singletone.Unlock();
            }
        }

        public MsgClickedBtn MessageBox(string message, string caption,
            MsgType messageType, MsgBtnSet buttons, MsgDefBtn defaultButton)
        {
            nint hWnd = Process.GetCurrentProcess().MainWindowHandle;
            // The icon, button set and default button values are ORed into the single style
            // argument of the Win32 MessageBox, and its integer result is cast straight back to
            // MsgClickedBtn.
            UInt32 res = (UInt32)messageType | (UInt32)buttons | (UInt32)defaultButton;
            return (MsgClickedBtn)MessageBox(hWnd, message, caption, (int)res);
        }
    }
}
