/*
 * Asks the server whether this app is supported and turns the reply into a bool, with any failure
 * counting as unsupported.
 */
using System;
using System.Threading.Tasks;
using Assets.Scripts.Common;
using Assets.Scripts.Controller.Common;
using Newtonsoft.Json;

namespace Assets.Scripts.Controller.ServerConnectors.Executor
{
    public partial class DornezoServerAPIConnector : AbstractExecutorConnector
    {
        public async Task<bool> IsAppSupported()
        {
            // Stays false unless a reply is read, and is returned when any step below throws.
            var retValue = false;
            try
            {
                var request = new
                {
                    method = "IsAppSupported",
                    data = new
                    {
                        apiKey = PublicConstants.DORNEZO_SERVER_API_IS_APP_SUPPORTED_API_KEY,
                        appName = "MachineMakerBeta"
                    }
                };

                var task = SendRequest(
                    PublicConstants.DORNEZO_SERVER_API_PUBLIC_URL,
                    request,
                    3);
                
                dynamic ans = await task;

                // The reply is dynamic, so this call binds at run time; a reply that won't parse
                // throws into the catch.
                var ansTemplate = JsonConvert.DeserializeObject<AnsTemplate>(ans);

                // The && short-circuits, so value is read only when success is true; a missing
                // value then throws and yields false.
                return await Task.FromResult(ansTemplate.success &&
                                             ansTemplate.value.isSupported);
            }
            catch (Exception e)
            {
                // The error is logged, not rethrown, so the caller gets false instead of an
                // exception.
                MLogger.Error(e);
            }

            return await Task.FromResult(retValue);
        }
    }
}
