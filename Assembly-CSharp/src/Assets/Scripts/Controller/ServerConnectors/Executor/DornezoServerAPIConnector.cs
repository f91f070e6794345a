/*
 * Checks whether the public server API answers and opens a calibration connection on it, each by
 * building a request object and passing it to the shared SendRequest with a URL and a timeout in
 * seconds. Both methods catch and log every exception instead of throwing, so callers see failure
 * only as false or a default connection.
 */
using Assets.Scripts.Common;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Model.Calibration;
using System;
using System.Threading.Tasks;
using Assets.Scripts.Controller.ServerConnectors.Secure;

namespace Assets.Scripts.Controller.ServerConnectors.Executor
{
    public partial class DornezoServerAPIConnector : AbstractExecutorConnector
    {
        public static async Task<bool> IsOnline()
        {
            var isOnline = false;

            try
            {
                var reqData = new EmptyDataRequest<string>(Commands.IsOnline.ToString());
                // A fixed 3-second timeout keeps the check short.
                var responseData = await SendRequest(PublicConstants.DORNEZO_SERVER_API_PUBLIC_URL, reqData, 3);
                // Reachability rests only on getting a non-null response; its success flag and
                // content are not checked.
                isOnline = responseData != null;
            }
            catch (Exception ex)
            {
                MLogger.Error(ex);
            }

            return await Task.FromResult(isOnline);
        }

        public static async Task<CalibrationConnection> OpenCalibrationConnection(int timeOutSec = 10)
        {
            CalibrationConnection connection = default;

            try
            {
                var reqData = new DataRequest<string, ApiKeyData<string>>(Commands.OpenCalibrationConnection.ToString(), new ApiKeyData<string>(PublicConstants.APIKEY_ROBOT_CALIBRATION));
                var responseData = await SendRequest(PublicConstants.DORNEZO_SERVER_API_PUBLIC_URL, reqData, timeOutSec);

                // The response fields are copied into a new connection only when the server
                // reports success; a failure response is logged, and a null response leaves the
                // default.
                if (responseData != null && (bool)responseData.success)
                {
                    connection = new CalibrationConnection
                    {
                        Id = responseData.value.id,
                        CreatedTimestamp = responseData.value.createdTimestamp,
                        LastUpdatedTimestamp = responseData.value.lastUpdatedTimestamp,
                        ActiveProjectId = responseData.value.activeProjectId
                    };
                }
                else if (responseData != null)
                {
                    MLogger.Log(GetResponseMsg(responseData));
                }
            }
            catch (Exception ex)
            {
                MLogger.Error(ex);
            }

            return connection;
        }
    }
}
