/*
 * Singleton that tracks one calibration connection on the server through
 * DornezoServerAPIConnector. FirstInit restores the connection whose id is stored in settings.
 * OpenConnection creates a connection when none is open and saves its id, and UpdateConnection
 * fetches it again. IsConnectionDataUpdated compares the server's LastUpdatedTimestamp with the
 * last one seen to report changes. The project queries need an open connection and otherwise
 * return null or an empty list.
 */
using Assets.Scripts.Common;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.ServerConnectors.Executor;
using Assets.Scripts.Model.Calibration;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Assets.Scripts.Controller.Context
{
    public class TCPCalibrationContext
    {
        public static TCPCalibrationContext Instance { get; } = new TCPCalibrationContext();

        /// <summary>
        /// Highest connection timestamp seen so far. It starts at 0, so the first successful update
        /// that brings a positive stamp reports a change.
        /// </summary>
        private long m_LastUpdatedTimestamp;
        private CalibrationConnection m_Connection;
        private List<CalibrationProject> m_Projects = new List<CalibrationProject>();

        public bool IsConnectionOpened => m_Connection && m_Connection.IsInitialized;
        public string ConnectionId => IsConnectionOpened ? m_Connection.Id : "";
        public string ActiveProjectId => IsConnectionOpened ? m_Connection.ActiveProjectId : "";

        /// <summary>
        /// True only when the update succeeds and the server timestamp is newer than the stored
        /// one. For example, stored 100 and server 120 gives true and stores 120; a second call
        /// that sees 120 again gives false.
        /// </summary>
        public async Task<bool> IsConnectionDataUpdated()
        {
            bool result = false;

            if (await UpdateConnection())
            {
                if (m_LastUpdatedTimestamp < m_Connection.LastUpdatedTimestamp)
                {
                    result = true;
                    m_LastUpdatedTimestamp = m_Connection.LastUpdatedTimestamp;

                    MLogger.Log("Connection " + m_Connection.Id + " updated");
                }
            }

            return result;
        }

        public async Task<bool> OpenConnection()
        {
            bool success = true;

            // An already open connection is kept and reported as success without contacting the
            // server.
            if (IsConnectionOpened)
                return success;

            m_Connection = await DornezoServerAPIConnector.OpenCalibrationConnection();
            MLogger.Log("Connection opened id:" + m_Connection.Id);

            success = IsConnectionOpened;
            // Only an initialized connection gets its id written to the settings file.
            if (success)
                SaveCalibrationConnectionId();

            return success;
        }

        public async Task<bool> UpdateConnection()
        {
            bool success = false;

            if (!IsConnectionOpened)
                return success;

            // The object fetched here replaces the old one, so if it comes back uninitialized the
            // connection counts as closed afterwards.
            m_Connection = await DornezoServerAPIConnector.GetCalibrationConnection(m_Connection.Id);
            success = IsConnectionOpened;

            return success;
        }

        public async Task<CalibrationProject> GetActiveProject()
        {
            if (IsConnectionOpened)
                return await DornezoServerAPIConnector.GetActiveCalibrationProject(m_Connection.Id, new CancellationTokenSource().Token);

            return null;
        }

        /// <summary>
        /// Returns a copy of the fetched list. A null server result becomes an empty list, and on
        /// error the copy is emptied and the error is logged.
        /// </summary>
        public async Task<List<CalibrationProject>> GetCalibrationProjects()
        {
            List<CalibrationProject> projects = new List<CalibrationProject>();

            try
            {
                if (!IsConnectionOpened)
                    return projects;

                m_Projects = await DornezoServerAPIConnector.GetCalibrationProjects(m_Connection.Id, new CancellationTokenSource().Token);
                if (m_Projects == null)
                    m_Projects = new List<CalibrationProject>();

                projects.AddRange(m_Projects);
            }
            catch (Exception ex)
            {
                projects.Clear();
                MLogger.Error(ex);
            }

            return projects;
        }

        /// <summary>
        /// Runs the lookup of the stored connection id on the thread pool and returns that task;
        /// the connection properties reflect the stored id only after the task completes.
        /// </summary>
        public Task FirstInit()
        {
            try
            {
                return Task.Run(async () =>
                {
                    m_Connection = await DornezoServerAPIConnector.GetCalibrationConnection(SettingsContext.Instance.Settings.CalibrationConnectionId);
                });
            }
            catch (Exception ex)
            {
                MLogger.Error(ex);
            }

            return null;
        }

        /// <summary>
        /// Writes the id to the settings file, not only to memory, so a later FirstInit can restore
        /// it.
        /// </summary>
        public void SaveCalibrationConnectionId()
        {
            if (IsConnectionOpened)
            {
                SettingsContext.Instance.Settings.CalibrationConnectionId = m_Connection.Id;
                SettingsContext.Instance.Settings.Save(PublicConstants.SETTINGS_FILEPATH);
            }
        }
    }
}
