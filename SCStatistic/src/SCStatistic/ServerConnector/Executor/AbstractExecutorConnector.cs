/*
 * Serializes a request object to JSON, posts it through HttpUtils.Post and returns the parsed
 * reply as a dynamic value, or null on failure.
 */
using Newtonsoft.Json;
using SCStatistic.Controller.Log;
using System;

namespace SCStatistic.ServerConnector.Executor
{
    public abstract class AbstractExecutorConnector
    {
        protected dynamic SendRequest(string Url, object Request, int TimeOutSec, ref string ErrorMessage)
        {
            try
            {
                string Json = JsonConvert.SerializeObject(Request);
                var _Result = HttpUtils.Post(Url, Json, TimeOutSec);
                // Deserializing to object yields Newtonsoft token types (a JObject for a JSON
                // object), which callers reach through dynamic.
                return JsonConvert.DeserializeObject<object>(_Result);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                Logger.Log(ex.StackTrace, LogMessageLevel.Error);
                // A null result with ErrorMessage set is how callers detect failure.
                ErrorMessage = ex.Message;
                return null;
            }
        }
    }
}
