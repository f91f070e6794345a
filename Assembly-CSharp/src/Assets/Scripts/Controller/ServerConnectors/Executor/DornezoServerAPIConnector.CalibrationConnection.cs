/*
 * Fetches a calibration connection record from the server's public API by its identifier and maps
 * the reply onto a CalibrationConnection, returning null instead of throwing whenever the request
 * or the mapping fails.
 */
using System;
using Assets.Scripts.Common;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.ServerConnectors.Secure;
using Assets.Scripts.Model.Calibration;
using System.Threading.Tasks;

namespace Assets.Scripts.Controller.ServerConnectors.Executor
{
    public partial class DornezoServerAPIConnector : AbstractExecutorConnector
    {
        /**
         * Метод запрашивает на сервере подключение калибровки с указанным идентификатором по URL, что зашит в PublicConstants.DORNEZO_SERVER_API_PUBLIC_URL
         * <param name="connectionId"> Идентификатор подключения калибровки</param>
         * <param name="timeOutSec"> Таймаут ожидания ответа в секундах</param>
         */
        public static async Task<CalibrationConnection> GetCalibrationConnection(string connectionId, int timeOutSec = 10)
        {
            // Stays null unless the success branch runs, so callers detect failure by checking for
            // null.
            CalibrationConnection connection = null;
            try
            {
                // The query pairs the command name with the connection id under the
                // robot-calibration API key.
                var queryParam = new Query<string, ValueParam<string, string>>(
                    Commands.GetCalibrationConnection.ToString(),
                    new ValueParam<string, string>(PublicConstants.APIKEY_ROBOT_CALIBRATION, connectionId));

                // The reply is dynamic, so the member reads below are bound at run time.
                dynamic response = await SendRequest(PublicConstants.DORNEZO_SERVER_API_PUBLIC_URL, queryParam, timeOutSec);
                if (response != null && response.success)
                {
                    connection = new CalibrationConnection
                    {
                        Id = response.id.value,
                        CreatedTimestamp = response.createdTimestamp.value,
                        LastUpdatedTimestamp = response.lastUpdatedTimestamp.value,
                        ActiveProjectId = response.activeProjectId.value
                    };
                }
                else if (response != null)
                {
                    // A reply that arrived but reports no success is only logged.
                    MLogger.Log(GetResponseMsg(response));
                }
            }
            catch (Exception e)
            {
                // Exceptions from the request or the field mapping are logged and not rethrown.
                MLogger.Error(e);
            }
            return connection;
        }
    }
}
