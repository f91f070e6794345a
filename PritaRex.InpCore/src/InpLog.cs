/*
 * Writes application log events to the console and, after Initialize, to a per-run file holding
 * one JSON-like record per event. Every public entry point goes through AddEvent, which stamps the
 * time and writes to both targets. Without a file, as before Initialize, after UnInitialize or
 * after a failed Initialize, events go to the console only. Initialize also deletes .log files
 * older than 360 hours from the target folder.
 */
using System;
using System.IO;
using System.Text.Json;

namespace PritaRex.InpCore
{
    static class InpLog
    {
        /// <summary>
        /// Synchronized, auto-flushing writer; null whenever file output is off.
        /// </summary>
        private static TextWriter file;

        public static void Exception(Exception e)
        {
            AddEvent(InpLogEventType.Exception, e.Message + ". " + e.StackTrace);
        }

        public static void Error(string Msg)
        {
            AddEvent(InpLogEventType.Error, Msg);
        }

        public static void Warning(string Msg)
        {
            AddEvent(InpLogEventType.Warning, Msg);
        }

        public static void Info(string Msg)
        {
            AddEvent(InpLogEventType.Info, Msg);
        }

        public static void AddEvent(InpLogEventType eventType, string Msg)
        {
            // The managed thread id is cast to ushort, so ids above 65535 wrap around.
            AddEvent(eventType, Msg, (ushort)System.Threading.Thread.CurrentThread.ManagedThreadId, "InpCore.dll", "");
        }

        public static void AddEvent(InpLogEventType eventType, string Msg, ushort ThreadID, string SrcModule, string SubModule)
        {
            InpLogEvent info;
            info.Time = DateTime.Now;
            info.EventType = eventType;
            info.Msg = Msg;
            info.ThreadID = ThreadID;
            info.SrcModule = SrcModule;
            info.SubModule = SubModule;
            WriteToConsole(info);
            WriteToFile(info);
        }

        /// <summary>
        /// Event types not listed give an empty label.
        /// </summary>
        private static string EventTypeToString(InpLogEventType evt)
        {
            string res = "";

            switch (evt)
            {
                case InpLogEventType.Header:
                    res = "HEADER";
                    break;
                case InpLogEventType.Info:
                    res = "INFO";
                    break;
                case InpLogEventType.Success:
                    res = "SUCC";
                    break;
                case InpLogEventType.Warning:
                    res = "WARN";
                    break;
                case InpLogEventType.Error:
                    res = "ERROR";
                    break;
                case InpLogEventType.Critical:
                    res = "CRITICAL";
                    break;
                case InpLogEventType.Exception:
                    res = "EXCEPT";
                    break;
                case InpLogEventType.Debug:
                    res = "DEBUG";
                    break;
                case InpLogEventType.Trace:
                    res = "TRACE";
                    break;
                case InpLogEventType.Done:
                    res = "DONE";
                    break;
                case InpLogEventType.Custom1:
                    res = "CUST1";
                    break;
                case InpLogEventType.Custom2:
                    res = "CUST2";
                    break;
            }

            return res;
        }

        private static void WriteToConsole(InpLogEvent ev)
        {
            Console.WriteLine("LOG: " + ev.Time.ToString("dd-MM-yyyy H:mm:ss.fff ") + EventTypeToString(ev.EventType) + " " + ev.Msg);
        }

        private static void WriteToFile(InpLogEvent ev)
        {
            if (file == null)
                return;
            string dt = ev.Time.ToString("dd-MM-yyyy H:mm:ss.fff");
            int tid = ev.ThreadID;
            string mid = ev.SrcModule;
            string smid = ev.SubModule;
            string ev_str = EventTypeToString(ev.EventType);
            string msg = "";
            // A message containing "{" or starting with a quote is inserted raw as the JSON value;
            // anything else is serialized as a JSON string. So Done becomes "Done" with quotes and
            // escaping, and a null message becomes null.
            if (!String.IsNullOrEmpty(ev.Msg) && (ev.Msg.Contains("{") || ev.Msg.StartsWith("\"")))
                msg = ev.Msg;
            else
                msg = JsonSerializer.Serialize(ev.Msg);
            // Example record: {"DT": "<time>", "TID": 7, "MID": "InpCore.dll", "SMID": "",
            // "Event": "INFO", "Msg": then a new line and a tab before "Done"}.
            string s = "{\"DT\": \"" + dt + "\", \"TID\": " + tid + ", \"MID\": \"" + mid + "\", \"SMID\": \"" + smid + "\", \"Event\": \"" + ev_str + "\", \"Msg\": " + Environment.NewLine + "\t" + msg + "}";
            // The asynchronous write is not awaited; the synchronized writer orders writes from
            // different threads.
            file.WriteLineAsync(s);
        }

        internal static string LogFileName { get; set; }

        /// <summary>
        /// Any failure (bad path, no rights, file locked) leaves file null, so logging continues on
        /// the console only.
        /// </summary>
        internal static void Initialize(string logFileName)
        {
            try
            {
                LogFileName = logFileName;
                ClearOldFiles();
                string dirname = Path.GetDirectoryName(LogFileName);
                if (!Directory.Exists(dirname))
                    Directory.CreateDirectory(dirname);
                file = TextWriter.Synchronized(new StreamWriter(LogFileName) { AutoFlush = true });
            }
            catch
            {
                file = null;
            }
        }

        internal static void UnInitialize()
        {
            if (file != null)
            {
                file.Dispose();
                file = null;
            }
        }

        /// <summary>
        /// 360 hours is 15 days. Only *.log files in the log file's own folder are checked, by
        /// creation time, and any error ends the cleanup silently.
        /// </summary>
        private static void ClearOldFiles()
        {
            try
            {
                string dirname = Path.GetDirectoryName(LogFileName);
                if (!Directory.Exists(dirname))
                    return;

                string[] files = Directory.GetFiles(dirname, "*.log");
                DateTime dtNow = DateTime.Now;
                TimeSpan backupEpoch = new TimeSpan(360, 0, 0);
                foreach (string cur_file in files)
                {
                    if (TimeSpan.Compare(dtNow - File.GetCreationTime(cur_file), backupEpoch) > 0)
                    {
                        File.Delete(cur_file);
                    }
                }
            }
            catch
            {
            }
        }
    }
}
