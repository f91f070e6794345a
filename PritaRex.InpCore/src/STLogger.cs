/*
 * Adapts the IST_Logger interface onto InpLog. While enabled, Add forwards each item with its own
 * thread id and module names, and Start and Stop switch forwarding on and off. LogEventIsEnabled
 * tests the event type as a bit against the LogLevel mask, and IsIgnoreExceptionClass checks a
 * name against a fixed list of exception class names.
 */
using PritaRex.STLoggingInterface;
using PritaRex.STDefLib;
using System.Runtime.InteropServices;

namespace PritaRex.InpCore
{
    internal class STLogger : IST_Logger
    {
        #region Interface implementation
        public void Add([ComAliasName("PritaRex.STLoggingInterface.TST_LogItem")] TST_LogItem Event)
        {
            if (!fEnabled)
                return;
            // The event type is cast by number, so both enums need the same values for the labels
            // to match.
            InpLog.AddEvent((InpLogEventType)Event.EventType,
                Event.Msg, Event.ThreadID, Event.SrcModule, Event.SubModule);
        }

        public bool IsIgnoreExceptionClass(string ExceptionClass)
        {
            // True when Pos finds the given class name within the fixed ignore list below.
            return (STDef.Pos(ExceptionClass, IgnoreExceptionStr) >= 0);
        }

        public bool LogEventIsEnabled([ComAliasName("PritaRex.STLoggingInterface.TST_LogEventType")] TST_LogEventType EventType)
        {
            if (!fEnabled)
                return false;
            // Each event type is tested as a bit of the mask. The default 3711 is 0xE7F, so types
            // whose values fall on bits 0-6 and 9-11 pass.
            return (fLogLevel & (ushort)EventType) != 0;
        }

        public void Start()
        {
            fEnabled = true;
        }

        public void Stop()
        {
            fEnabled = false;
        }

        public void RegListener(IST_LogsListener Listener)
        {
        }

        public void UnRegListener(IST_LogsListener Listener)
        {
        }
        #endregion

        public STLogger()
        {
            this.fLogLevel = 3711;
        }

        #region Properties
        private ushort fLogLevel;

        [DispId(0x60010003)]
        [ComAliasName("PritaRex.STLoggingInterface.TST_LogLevel")]
        public ushort LogLevel
        {
            get
            {
                return this.fLogLevel;
            }
            set
            {
                this.fLogLevel = value;
            }
        }

        [DispId(0x60010005)]
        public string LogLevelStr
        {
            get;
            set;
        }

        private bool fEnabled = true;

        [DispId(0x60010007)]
        public string IgnoreExceptionStr
        {
            get
            {
                return "TMathLibError, EMathLibError, ESGMError, EsgmSubtractError, EInnerCurve, ESolverError, _TExitDllException, EFaceCacheTriangulatorError, EECTriangulatorError, ETurn180, ETooManyLoops, ECannotFindPointToClose, EBadLoop, ESTArea, ESplitLineConstructingError, EIntCurve, ESyntaxError, EOddIntersPoint, ERangeError, EMetods, EECTriagulatorError";
            }
            // Assignments are ignored; the getter always returns the same fixed list.
            set { }
        }
        #endregion
    }
}
