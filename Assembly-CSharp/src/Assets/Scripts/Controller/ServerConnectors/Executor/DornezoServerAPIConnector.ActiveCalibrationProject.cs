/*
 * Polls the server API for the active calibration project of a connection. Each pass sends the
 * command name, the calibration API key and the connection id, then copies the reply's fields into
 * a new CalibrationProject. Polling stops on the first successful reply, on cancellation, or on
 * any exception, which is logged; the last two cases yield null.
 */
using Assets.Scripts.Common;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Model.Calibration;
using UnityEngine;
using System;
using System.Threading.Tasks;
using System.Threading;
using UnityEngine.Events;
using Newtonsoft.Json.Linq;

namespace Assets.Scripts.Controller.ServerConnectors.Executor
{
    public partial class DornezoServerAPIConnector : AbstractExecutorConnector
    {
        public static async Task<CalibrationProject> GetActiveCalibrationProject(string connectionId, CancellationToken cancelToken, int timeOutSec = 10) {
            CalibrationProject project = null;
            try {
                // Cancellation is checked only between requests, and the token is not handed to
                // SendRequest, so a request in flight runs until its own timeout.
                while (!cancelToken.IsCancellationRequested) {
                    var request = new { method = DornezoServerAPIConnector.Commands.GetActiveCalibrationProject.ToString(), body = new { key = PublicConstants.APIKEY_ROBOT_CALIBRATION, connectionId = connectionId } };
                    dynamic result = await SendRequest(PublicConstants.DORNEZO_SERVER_API_PUBLIC_URL, request, timeOutSec);

                    // A null or unsuccessful reply makes the loop send the same request again at
                    // once, with no delay between tries.
                    if (result != null && result.success) {
                        CalibrationProject newProject = new CalibrationProject();
                        // Values are converted from the dynamic reply at runtime, so a missing or
                        // mistyped field throws, which ends polling.
                        newProject.Id = result.value.id;
                        newProject.ConnectionId = result.value.connectionId;
                        newProject.Name = result.value.name;
                        newProject.CreatedTimestamp = result.value.createdTimestamp;
                        newProject.LastUpdatedTimestamp = result.value.lastUpdatedTimestamp;
                        
                        newProject.ShortToolLength = result.value.shortToolLength;
                        newProject.LongToolLength = result.value.longToolLength;
                        
                        newProject.ShortProbeX = result.value.shortProbeX;
                        newProject.ShortProbeY = result.value.shortProbeY;
                        newProject.ShortProbeZ = result.value.shortProbeZ;

                        newProject.LongProbeX = result.value.longProbeX;
                        newProject.LongProbeY = result.value.longProbeY;
                        newProject.LongProbeZ = result.value.longProbeZ;

                        // Assigned only after every field is filled, so a half-built project is
                        // never returned.
                        project = newProject;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                MLogger.Error(ex);
            }
            return project;
        }
    }
}
