using System;
using System.IO;
using System.Text;

namespace LicenseManagerLib.Controller.Log
{
    /// <summary>
    /// Writes to the console and to LicenseManagerLog.txt in the temp folder; extended messages
    /// go to the same file with an "Extended" level.
    /// </summary>
    public class Logger
    {
        private static readonly object sync = new object();

        public static string LogFile
        {
            get { return Path.Combine(Path.GetTempPath(), "LicenseManagerLog.txt"); }
        }

        public static void Error(Exception exception)
        {
            Log(exception.Message, LogMessageLevel.Error);
        }

        public static void Log(string Text, LogMessageLevel Level = LogMessageLevel.Info)
        {
            WriteToLog("[" + DateTime.Now.ToString("HH:mm:ss:FFF") + "] " + Level + ": " + Text);
        }

        public static void ExtendedLog(string Text, object data = null)
        {
            WriteToLog("[" + DateTime.Now.ToString("HH:mm:ss:FFF") + "] Extended: " + Text + (data == null ? "" : " " + data));
        }

        /// <summary>
        /// Empties the log file, so each run starts a fresh log.
        /// </summary>
        public static void CleanLog()
        {
            try
            {
                lock (sync) File.WriteAllText(LogFile, "", Encoding.UTF8);
            }
            catch
            {
                // ignored
            }
        }

        private static void WriteToLog(string message)
        {
            Console.WriteLine(message);
            try
            {
                lock (sync) File.AppendAllText(LogFile, message + Environment.NewLine, Encoding.UTF8);
            }
            catch
            {
                // ignored
            }
        }
    }
}
