/*
 * Defines log event kinds as distinct single-bit values, so several can be ORed into one filter
 * mask. Also declares a struct that carries one log record with its time, thread and source
 * module.
 */
using System.Diagnostics;

namespace PritaRex.InpCore
{
    public enum InpLogEventType
    {
        Header = 0x1,
        Info = 0x2,
        Success = 0x4,
        Warning = 0x8,
        Error = 0x10,
        Critical = 0x20,
        Exception = 0x40,
        Debug = 0x80,
        Trace = 0x100,
        Done = 0x200,
        Custom1 = 0x400,
        Custom2 = 0x800
    }

    internal struct InpLogEvent
    {
        public InpLogEventType EventType;
        public DateTime Time;
        public string Msg;
        public UInt16 ThreadID;
        public string SrcModule;
        public string SubModule;
    }
}
