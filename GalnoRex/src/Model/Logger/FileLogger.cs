/*
 * Writes timestamped messages to a text log, copies another file into it between start and end
 * markers, and trims it to its newest lines. Errors never reach callers: writeLog prints them to
 * the console and the other methods drop them. Only writeLogThreadSafe takes the lock, so direct
 * writeLog and IncludeLogFile calls are not serialized with it.
 */
using System;
using System.IO;
using System.Threading;

namespace GalnoRex.Model.Logger
{
    public static class FileLogger
    {
        private static ReaderWriterLock locker = new ReaderWriterLock();
        public static void CleanLog(string logFile)
        {
            try
            {
                string[] lines = File.ReadAllLines(logFile);
                if (File.Exists(logFile) && lines.Length > 100000)
                {

                    // Above 100000 lines the file is rewritten with its last 90000; with 120000
                    // lines, copying starts at index 30000.
                    string[] newestLines = new string[90000];
                    Array.Copy(lines, lines.Length - newestLines.Length, newestLines, 0, newestLines.Length);
                    File.WriteAllLines(logFile, newestLines);
                }
            }
            catch (Exception) { }
        }
        public static void writeLog(string logFile, string message)
        {
            try
            {
                // FFF drops trailing zero digits of the milliseconds, so 500 ms prints as :5 and 0
                // ms leaves only the colon. The date part follows the current culture.
                message = "[" + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToString("HH:mm:ss:FFF") + "] " + message + Environment.NewLine;
                if (!File.Exists(logFile))
                {
                    File.WriteAllText(logFile, message);
                }
                else
                {
                    File.AppendAllText(logFile, message);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("writeLog Exception " + ex.Message);
            }
        }
        
        public static void IncludeLogFile(string logFile, string logToBeIncluded)
        {
            try
            {
                string includedText;
                try
                {
                  includedText =  File.ReadAllText(logToBeIncluded);
                }
                catch (Exception ex)
                {
                    // A file that cannot be read is recorded in the log as a message instead of
                    // ending the include.
                    includedText = "FAILED TO READ " + logToBeIncluded + ": " + ex.Message; 
                }
                // Markers carry only minutes, unlike writeLog. No newline is added after the
                // included text, so if that text lacks a final newline the end marker joins its
                // last line.
                string startLine = "[" + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + "] Start including " + logToBeIncluded + Environment.NewLine;
                string endLine = "[" + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + "] End including " + logToBeIncluded + Environment.NewLine;
                if (!File.Exists(logFile))
                {
                    File.WriteAllText(logFile, startLine);
                }
                else
                {
                    File.AppendAllText(logFile, startLine);
                }
                if (!File.Exists(logFile))
                {
                    File.WriteAllText(logFile, includedText);
                }
                else
                {
                    File.AppendAllText(logFile, includedText);
                }
                if (!File.Exists(logFile))
                {
                    File.WriteAllText(logFile, endLine);
                }
                else
                {
                    File.AppendAllText(logFile, endLine);
                }
            }
            catch
            {
            }
        }
        public static void writeLogThreadSafe(string logFile, string message)
        {
            try
            {
                // The writer lock is held for the whole write, so calls through this method run
                // one at a time.
                locker.AcquireWriterLock(int.MaxValue);
                FileLogger.writeLog(logFile, message);
            }
            finally
            {
                locker.ReleaseWriterLock();
            }
        }
    }
}
