/*
 * Enumerates the named commands of the Dornezo server API connector, which the other parts of this
 * partial class can use to identify requests such as calibration, mechanism and app-support
 * queries.
 */
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Controller.NativeConnectors;
using Newtonsoft.Json.Linq;
using System.Runtime.InteropServices.ComTypes;
using UnityEngine;

namespace Assets.Scripts.Controller.ServerConnectors.Executor
{
    public partial class DornezoServerAPIConnector : AbstractExecutorConnector
    {
        public enum Commands
        {
            IsAppSupported,
            IsOnline,
            OpenCalibrationConnection,
            GetCalibrationConnection,
            GetActiveCalibrationProject,
            GetCalibrationProjects,
            MachineMakerAppRunHook,
            GetAllMechanisms,
            GetMechanismParameters
        }
    }
}
