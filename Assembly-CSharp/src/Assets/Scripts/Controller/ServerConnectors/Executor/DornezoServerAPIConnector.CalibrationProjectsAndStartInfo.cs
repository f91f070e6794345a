/*
 * Two static helpers on a partial connector class build anonymous command objects and post them to
 * the public server URL through SendRequest. GetCalibrationProjects repeats its request until a
 * successful response arrives or cancellation is requested, then converts the response value into
 * a list of calibration projects. Any exception is logged, and null is returned. SendStartInfo
 * posts a run notification and logs the server's message when the request fails.
 */
using Assets.Scripts.Common;
using Assets.Scripts.Model.Calibration;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Assets.Scripts.Controller.Common;

namespace Assets.Scripts.Controller.ServerConnectors.Executor
{
    public partial class DornezoServerAPIConnector : AbstractExecutorConnector
    {
        public static async Task<List<CalibrationProject>> GetCalibrationProjects(string connectionId, CancellationToken cancelToken, bool lastUpdatedTimeRequest = false, int timeOutSec = 10)
        {
            List<CalibrationProject> result = null;

            try
            {
                // There is no delay between attempts, so a null or failed response is resent at
                // once. Only success or cancellation ends the loop, and cancellation before any
                // success leaves result null.
                while (!cancelToken.IsCancellationRequested)
                {
                    var command = new { Command = Commands.GetCalibrationProjects.ToString(), Data = new { Key = PublicConstants.APIKEY_ROBOT_CALIBRATION, ConnectionId = connectionId, RequestLastUpdatedTime = lastUpdatedTimeRequest } };
                    var response = await SendRequest(PublicConstants.DORNEZO_SERVER_API_PUBLIC_URL, command, timeOutSec);

                    if (response != null && response.success)
                    {
                        // If value is not a JArray, the cast throws, the catch below logs it, and
                        // the method returns null.
                        result = ((JArray)response.value).ToObject<List<CalibrationProject>>();
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                MLogger.Error(ex);
            }
            return result;
        }

        private static string GetResponseMsg(dynamic response)
        {
            try
            {
                // A dynamic member access on a null response, or on one with no message, throws at
                // run time, so the caller gets null instead.
                return (string)response.message;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// машинных прогонов что был запущен
        /// </summary>
        /// <param name="licenseId">id лицензии</param>
        /// <param name="lcid">Языковой код(например  RU_ru)</param>
        /// <param name="version">Версия Studia</param>
        public static async void SendStartInfo(int licenseId, string lcid, string version, int timeOutSec = 10)
        {
            try
            {
                // The method is async void, so callers cannot await it or catch its exceptions;
                // this try block is the only place where errors are handled.
                var command = new { Command = Commands.MachineMakerAppRunHook.ToString(), Data = new { licenseId, version, lcid } };
                var response = await SendRequest(PublicConstants.DORNEZO_SERVER_API_PUBLIC_URL, command, timeOutSec);

                if (response == null || !response.success)
                {
                    MLogger.Log(GetResponseMsg(response));
                }
            }
            catch (Exception ex)
            {
                MLogger.Error(ex);
            }
        }


    }
}
