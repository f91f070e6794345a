/*
 * Appends one timestamped line per exception to a log file in the temp directory, holding the
 * message, the method that threw, its source and a short tail of the stack trace; any failure
 * while logging goes only to debug output.
 */
using System;
using OnshapeWPF;
using System.IO;

namespace IxviBex.common
{
    public class Logger
    {
        /// <summary>
        /// MainWindow.TempDir must already end in a path separator, because the file name is
        /// appended to it without one.
        /// </summary>
        private static String logFile = MainWindow.TempDir + "onshape3_log.txt";

        public static void writeToLog(Exception message)
        {
            try {
                String[] path = message.StackTrace.ToString().Split('\\');
                String filename = "";
                // The text after the last backslash in the trace is kept only if it has 50
                // characters or fewer, otherwise the entry ends with an empty tail.
                if (path[path.Length - 1].Length <= 50)
                {
                    filename = path[path.Length - 1];
                }
                String buffer = "Ошибка '" + message.Message + "' в методе: " + message.TargetSite?.ToString() + " объект вызвавший ошибку: " + message.Source + "; >>> " + filename;
                buffer = "[" + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + "] " + buffer + Environment.NewLine;
                // The export window can log before anything has created the temp folder.
                Directory.CreateDirectory(Path.GetDirectoryName(logFile));
                if(!File.Exists(logFile))
                {
                    File.WriteAllText(logFile, buffer);
                }
                else
                {
                    File.AppendAllText(logFile, buffer);
                }
            } catch (Exception e) {
                System.Diagnostics.Debug.WriteLine(e);
            }
        }

    }
}
