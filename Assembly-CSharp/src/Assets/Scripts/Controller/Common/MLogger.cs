/*
 * Static logger that writes messages to the Unity console, or to a file as well. Log prefixes a
 * UTC timestamp and the level, drops levels not listed in EnabledLogLevels, and then dispatches on
 * CurrentLogMethod. File output starts only after SwitchLogToFile succeeds, and SwitchLogToUnity
 * switches back while leaving LogFileName set. All of this state is static and shared by every
 * caller.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Controller.Common
{
    public class MLogger
    {
        public static string LogFileName { get; private set; } = null;
        public static LogMethods CurrentLogMethod { get; private set; } = LogMethods.Unity;
        /// <summary>
        /// Messages whose level is missing from this array are dropped without notice; the array is
        /// public, so callers can replace it.
        /// </summary>
        public static LogLevels[] EnabledLogLevels = new LogLevels[3] {LogLevels.Info, LogLevels.Warning, LogLevels.Error};

        /// <summary>
        /// An existing file is appended to unless Clear is set; with Clear it is deleted, and the
        /// first write recreates it. A missing file is created empty. Any IO failure returns false
        /// and leaves the mode and file name unchanged.
        /// </summary>
        public static bool SwitchLogToFile(string FileName, bool Clear)
        {
            try
            {
                if (File.Exists(FileName))
                {
                    if (Clear)
                    {
                        File.Delete(FileName);
                    }
                }
                else
                    File.Create(FileName).Dispose();

                CurrentLogMethod = LogMethods.File;
                LogFileName = FileName;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static void SwitchLogToUnity()
        {
            CurrentLogMethod = LogMethods.Unity;
        }

        /// <summary>
        /// The message and stack trace are joined by one space; inner exceptions are not included.
        /// </summary>
        public static void Error(Exception exception)
        {
            Log(exception.Message + " " + exception.StackTrace, LogLevels.Error, true);
        }

        public static void Error(string errorMessage)
        {
            Log(errorMessage, LogLevels.Error, true);
        }

        /// <summary>
        /// Print message to current output with current output mode and level
        /// </summary>
        /// <param name="Message">Message to write to log</param>
        /// <param name="Level">Level of message</param>
        /// <param name="AddTimeStamp">Add <i>Date/Time</i> to log message</param>
        public static void Log(string Message, LogLevels Level = LogLevels.Info, bool AddTimeStamp = true)
        {
            try
            {
                if(AddTimeStamp)
                {
                    // The invariant culture keeps the stamp's format the same under any locale; a
                    // Warning "Loaded" becomes "[stamp] [Warning] Loaded".
                    string timeStamp = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
                    Message = $"[{timeStamp}] [{Level.ToString()}] " + Message;
                }

                // The timestamp is built before this filter, even for messages that end up
                // dropped.
                if (EnabledLogLevels.Contains(Level))
                {
                    switch (CurrentLogMethod)
                    {
                        case LogMethods.Unity:
                            switch (Level)
                            {
                                case LogLevels.Warning:
                                    Debug.LogWarning(Message);
                                    break;

                                case LogLevels.Error:
                                    Debug.LogError(Message);
                                    break;

                                default:
                                    Debug.Log(Message);
                                    break;
                            }

                            break;
                        
                        case LogMethods.File:
                            // File mode also echoes every message to the console, but always
                            // through Debug.Log whatever its level.
                            Debug.Log(Message);
                            // AppendAllText opens and closes the file for each message and creates
                            // it if it is missing.
                            File.AppendAllText(LogFileName, Message + Environment.NewLine);
                            
                            break;
                    }
                }
            }
            catch (Exception exp)
            {
                // Any failure, including a failed file write, goes to the Unity console, so Log
                // never throws to its caller.
                Debug.LogError(exp);
            }
        }
    }
}
