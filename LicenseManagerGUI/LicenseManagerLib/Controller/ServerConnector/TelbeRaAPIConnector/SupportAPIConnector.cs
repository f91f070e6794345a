using System;
using System.Threading.Tasks;
using LicenseManagerLib.Controller.Log;
using LicenseManagerLib.Controller.ServerConnector.Executor;
using LicenseManagerLib.Model.Common;
using LicenseManagerLib.Model.Requests;
using LicenseManagerLib.Model.Responses;
using LicenseManagerLib.Model.User;
using Newtonsoft.Json.Linq;

namespace LicenseManagerLib.Controller.ServerConnector.TelbeRaAPIConnector
{
    /// <summary>
    /// Sends a user's support message with the public API's sendSupportMessagePublic_v2 command.
    /// </summary>
    public class SupportAPIConnector : AbstractExecutorConnector
    {
        public static SupportAPIConnector Instance { get; } = new SupportAPIConnector(PublicConstants.URL_SPRUTSERVERAPI_PUBLIC_ENCRYPTED);

        public string PublicAPIUrl { get; private set; }

        public SupportAPIConnector(string publicApiUrl)
        {
            PublicAPIUrl = publicApiUrl;
        }

        public Task<Response> SendSupportMessage(User user, SupportMessageInfo info)
        {
            return Task.Run(() =>
            {
                string message = "";
                var request = new
                {
                    Method = "sendSupportMessagePublic_v2",
                    value = new { login = user?.Login, licId = info.licId, replyTo = info.replyTo, setMailDefault = info.setMailDefault, message = info.message }
                };
                var response = SendRequest(PublicAPIUrl, request, 30, ref message);
                try
                {
                    if (response != null)
                        return ((JObject)response).ToObject<Response>();
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                    message = ex.Message;
                }
                return new Response { success = false, message = message };
            });
        }
    }
}
