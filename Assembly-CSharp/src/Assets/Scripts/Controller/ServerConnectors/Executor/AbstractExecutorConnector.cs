/*
 * Serializes a request to JSON, sends it by HTTP POST with a timeout and returns the parsed reply
 * as a dynamic value, for subclasses that talk to an executor server.
 */
using System;
using System.Threading.Tasks;
using Assets.Scripts.Common;
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Controller.Common;
using Newtonsoft.Json;

namespace Assets.Scripts.Controller.ServerConnectors.Executor
{
    public class AbstractExecutorConnector
    {
        protected static async Task<dynamic> SendRequest(string Url, dynamic Request, int TimeOutSec)
        {
            try
            {
                string JsonReq = JsonConvert.SerializeObject(Request);
                // With extended logging on, the full request and reply bodies are written to the
                // log.
                if (PublicConstants.IsExtendedLog) MLogger.Log("Send data: " + JsonReq, LogLevels.Info);

                string StrAns = await HttpUtils.Post(Url, JsonReq, TimeOutSec);
                if (PublicConstants.IsExtendedLog) MLogger.Log("answer: " + StrAns, LogLevels.Info);

                // Deserializing to object yields Json.NET token types, so callers read the fields
                // dynamically.
                return JsonConvert.DeserializeObject<object>(StrAns);
            }
            catch (Exception e)
            {
                MLogger.Error(e.Message);
                if (PublicConstants.IsExtendedLog) MLogger.Log("Stack trace: " + e.StackTrace, LogLevels.Info);
                if (PublicConstants.IsExtendedLog) MLogger.Log($"Inner: {e.InnerException}", LogLevels.Info);
                if (PublicConstants.IsExtendedLog) MLogger.Log($"HResult: {e.HResult}", LogLevels.Info);
                // Any failure in serializing, posting or parsing is logged and turned into null,
                // which callers must check before use.
                return null;
            }
        }
    }
}
