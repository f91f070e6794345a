/*
 * Writes timestamped messages at or above a fixed minimum level to the console and to a text file
 * in the temp folder. Error logs only the exception's message.
 */
using System;
using System.IO;

namespace SCStatistic.Controller.Log
{
    public class Logger
    {
        #region [Current level]
        /// <summary>
        /// Info is the lowest level, so every message passes the filter in Log.
        /// </summary>
        private static readonly LogMessageLevel CurrentLevel = LogMessageLevel.Info;
        #endregion

        #region [Error]
        public static void Error(Exception exception)
        {
            Log(exception.Message, LogMessageLevel.Error);
        }
        #endregion

        #region [Log]
        public static void Log(string Text, LogMessageLevel Level = LogMessageLevel.Info)
        {
            // Compares by enum order, so raising CurrentLevel to Warning would drop Info messages.
            if (Level >= CurrentLevel)
            {
                // FFF omits trailing zeros, so a time can read "14:03:07:25" rather than
                // "14:03:07:250".
                string Message = "[" + DateTime.Now.ToString("HH:mm:ss:FFF") + "] " + Level + ": " + Text;
                Console.WriteLine(Message);
                WriteToLog(Message);
            }
        }
        private static void WriteToLog(string message)
        {
            try
            {
                // Adds a date-and-time prefix before the one Log already added.
                message = "[" + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + "] " + message + Environment.NewLine;
                string path = Path.GetTempPath() + "\\SCStatisticLog.txt";
                if (!File.Exists(path))
                {
                    // The first write creates the file as UTF-8; later writes append.
                    File.WriteAllText(path, message, System.Text.Encoding.UTF8);
                }
                else
                {
                    File.AppendAllText(path, message);
                }
            }
            catch
            {
                // ignored
            }
        }

        #endregion

        /// <summary>
        /// Empty body: calls to it write nothing.
        /// </summary>
        public static void ExtendedLog(string Text)
        {
        }
    }
}
