/*
 * Writes timestamped messages to the console and appends them to SCSendSupportMessage.txt in the
 * user's temp directory. Messages below the static minimum level are dropped. File errors are
 * ignored, so logging never throws.
 */
using System;
using System.IO;
using System.Text;

namespace ObmeMex.Controller
{
    public class Logger
    {
        /// <summary>
        /// Nothing assigns this field, so it holds the enum's zero value. Log drops levels that
        /// compare below it.
        /// </summary>
        static readonly LogMessageLevel CurrentLevel;

        public static void Error(Exception exception)
        {
            Log(exception.Message, LogMessageLevel.Error);
        }

        public static void Log(string Text, LogMessageLevel Level = LogMessageLevel.Info)
        {
            if (Level < CurrentLevel) return;
            var NewText = "[" + DateTime.Now.ToString("HH:mm:ss:FFF") + "] " + Level.ToString() + ": " + Text;
            Console.WriteLine(NewText);
            WriteToLog(NewText);
        }

        static void WriteToLog(String message)
        {
            try
            {
                // The file line gets a second prefix with the date and short time, in addition to
                // the millisecond time added by Log.
                message = "[" + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + "] " + message + Environment.NewLine;
                string logPath = Path.GetTempPath() + "\\SCSendSupportMessage.txt";
                // The first write creates the file as UTF-8. Later writes append to it.
                if (!File.Exists(logPath)) File.WriteAllText(logPath, message, Encoding.UTF8);
                else File.AppendAllText(logPath, message);
            }
            catch { }
        }
    }
}
