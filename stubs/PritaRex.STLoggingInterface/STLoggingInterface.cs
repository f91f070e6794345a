// Stand-in for the host CAM program's COM interop types of its logging interface (namespace
// PritaRex.STLoggingInterface). Only the types and members InpCore uses; InpCore implements IST_Logger
// and hands it to the native CLData shell, which sends its log events through it.
namespace PritaRex.STLoggingInterface
{
    /// <summary> Kind of a log event; single bits, cast by InpCore to its own InpLogEventType </summary>
    public enum TST_LogEventType : ushort
    {
    }

    /// <summary> One log event sent by the native side </summary>
    public struct TST_LogItem
    {
        public TST_LogEventType EventType;
        public string Msg;
        public ushort ThreadID;
        public string SrcModule;
        public string SubModule;
    }

    /// <summary> Receiver of log events registered at a logger </summary>
    public interface IST_LogsListener
    {
    }

    /// <summary> Logger that the native side writes to </summary>
    public interface IST_Logger
    {
        void Add(TST_LogItem Event);
        bool IsIgnoreExceptionClass(string ExceptionClass);
        bool LogEventIsEnabled(TST_LogEventType EventType);
        void Start();
        void Stop();
        void RegListener(IST_LogsListener Listener);
        void UnRegListener(IST_LogsListener Listener);
        ushort LogLevel { get; set; }
        string LogLevelStr { get; set; }
        string IgnoreExceptionStr { get; set; }
    }

    /// <summary> Named by an alias in InpCore; no member of it is used </summary>
    public static class Log
    {
    }
}
