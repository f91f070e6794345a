using System;
using System.Collections.Generic;
using System.Reflection;
using PritaRex.SCPostprocessor;

namespace PritaRex.SCPostprocessor.Tests
{
    /// <summary> Interface fake that answers each call through a handler (method name, args) </summary>
    public class Fake : DispatchProxy
    {
        private Func<string, object[], object> fHandler;

        public static T Of<T>(Func<string, object[], object> handler)
        {
            T res = Create<T, Fake>();
            ((Fake)(object)res).fHandler = handler;
            return res;
        }

        protected override object Invoke(MethodInfo targetMethod, object[] args) { return fHandler(targetMethod.Name, args); }
    }

    /// <summary> Log receiver that keeps the messages </summary>
    public class LogRecorder : IPostprocessingLogReceiver
    {
        public List<string> Messages = new List<string>();

        public void AddMessage(LogMessageType messageType, string msg) { Messages.Add(messageType + ": " + msg); }

        public MsgClickedBtn MessageBox(string message, string caption, MsgType messageType, MsgBtnSet buttons, MsgDefBtn defaultButton)
        { return MsgClickedBtn.OK; }
    }
}
