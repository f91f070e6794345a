using System;
using System.Threading;
using LicenseManagerLib.Controller.Log;
using Newtonsoft.Json;

namespace LicenseManagerLib.Controller.ServerConnector.Executor
{
    public abstract class AbstractExecutorConnector
    {
        /// <summary>
        /// Serializes the request, posts it and parses the reply; on any failure returns null and
        /// sets ErrorMessage.
        /// </summary>
        protected dynamic SendRequest(string Url, object Request, int TimeOutSec, ref string ErrorMessage, CancellationToken token = default(CancellationToken))
        {
            try
            {
                string Json = JsonConvert.SerializeObject(Request);
                var _Result = HttpUtils.Post(Url, Json, TimeOutSec, token);
                return JsonConvert.DeserializeObject<object>(_Result);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                ErrorMessage = ex.Message;
                return null;
            }
        }
    }
}
