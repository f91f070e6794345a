using System;

namespace PritaRex.SCPostprocessor
{
    /// <summary> Kind of a postprocessing log message </summary>
    public enum LogMessageType
    {
        Info,
        Warning,
        Error
    }

    /// <summary> Message box icon; the values are the Win32 MessageBox style bits the host ORs together </summary>
    public enum MsgType : uint
    {
        None = 0,
        Error = 0x10,
        Question = 0x20,
        Warning = 0x30,
        Info = 0x40
    }

    /// <summary> Message box buttons (Win32 MessageBox style values) </summary>
    public enum MsgBtnSet : uint
    {
        OK = 0,
        OKCancel = 1,
        AbortRetryIgnore = 2,
        YesNoCancel = 3,
        YesNo = 4,
        RetryCancel = 5
    }

    /// <summary> Default message box button (Win32 MessageBox style values) </summary>
    public enum MsgDefBtn : uint
    {
        Button1 = 0,
        Button2 = 0x100,
        Button3 = 0x200
    }

    /// <summary> Clicked message box button (Win32 MessageBox results) </summary>
    public enum MsgClickedBtn : uint
    {
        None = 0,
        OK = 1,
        Cancel = 2,
        Abort = 3,
        Retry = 4,
        Ignore = 5,
        Yes = 6,
        No = 7
    }

    /// <summary>
    /// Receives the postprocessing messages; the host sets one through Log.Receiver.
    /// </summary>
    public interface IPostprocessingLogReceiver
    {
        void AddMessage(LogMessageType messageType, string msg);

        MsgClickedBtn MessageBox(string message, string caption,
            MsgType messageType, MsgBtnSet buttons, MsgDefBtn defaultButton);
    }

    /// <summary>
    /// Postprocessing log: every message goes to the receiver the host has set; with no receiver
    /// the message is dropped.
    /// </summary>
    public static class Log
    {
        public static IPostprocessingLogReceiver Receiver { get; set; }

        public static void Info(string msg) { Receiver?.AddMessage(LogMessageType.Info, msg); }

        public static void Warning(string msg) { Receiver?.AddMessage(LogMessageType.Warning, msg); }

        public static void Error(string msg) { Receiver?.AddMessage(LogMessageType.Error, msg); }

        /// <summary> Logs the exception message as an error </summary>
        public static void Exception(Exception exc) { Error(exc.Message); }
    }
}
