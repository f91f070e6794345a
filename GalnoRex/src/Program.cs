/*
 * Main logs the start and chooses one of two runs by the first argument. Without "update", prepare
 * loads the settings, reads the installed modules from the registry, asks the server for its
 * modules, builds the list of updates and prepares them, then shows UpdatingStatus to wait for the
 * product to close. With "update", install reloads the saved tasks and lets UpdatingStatus apply
 * them. Both runs translate the form, where a failure is only logged. The exit code is 0 on
 * success and 1 otherwise.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using GalnoRex.Model;
using GalnoRex.Model.Local;
using GalnoRex.Model.Logger;
using GalnoRex.Model.Remote;
using GalnoRex.View;

namespace GalnoRex
{
    /// <summary>
    /// Without arguments: scans the installed modules and the server, downloads the updates and
    /// hands over to an elevated copy of itself started with "update", which installs them.
    /// </summary>
    public static class Program
    {
        public static string productName = "TelbeRa";
        public static bool autoUpdatingEnabled = false;
        private static bool? insideDornezoOffice;

        [STAThread]
        static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            FileLogger.writeLog(PublicConstants.logFn, "Start " + string.Join(" ", args));

            // ToLower lets "UPDATE" or "Update" also choose install. Only the first argument is
            // checked, and any others are ignored.
            if (args.Length > 0 && args[0].ToLower().Equals("update"))
            {
                return install() ? 0 : 1;
            }
            return prepare() ? 0 : 1;
        }

        /// <summary>
        /// The copy started by Updater.startUpdate runs from the temp folder with the updater's
        /// folder as its working directory, where the temp folder and Tasks.xml are found.
        /// </summary>
        private static bool install()
        {
            // This replaces the executable's folder, the initial value, before the tasks are
            // loaded, so every later use of workingDir in this run sees the current directory.
            PublicConstants.workingDir = Directory.GetCurrentDirectory();
            Model.Updater.Updater updater = new Model.Updater.Updater().loadTasksFromXML();
            if (updater == null)
                return false;
            UpdatingStatus form = new UpdatingStatus(updater);
            // LocalModules can be null after loading. In that case localize receives a null duid.
            localize(form, updater.LocalModules == null ? null : updater.LocalModules.Duid);
            form.update();
            return true;
        }

        private static bool prepare()
        {
            UpdaterSettings.loadSettings();
            // The flag starts false, so the run stops here unless loadSettings sets it.
            if (!autoUpdatingEnabled)
            {
                FileLogger.writeLog(PublicConstants.logFn, "Auto updating is disabled in " + PublicConstants.settingsFileName);
                return false;
            }

            LocalModulesManager lmm = new LocalModulesManager();
            using (RegistryKey regKey = Registry.LocalMachine.OpenSubKey(PublicConstants.regkey))
            {
                // OpenSubKey returns null when the key is absent. The using block still disposes
                // an opened key on the early return.
                if (regKey == null || !lmm.scanRegistry(regKey))
                {
                    FileLogger.writeLog(PublicConstants.logFn, "No installed modules under HKLM\\" + PublicConstants.regkey);
                    return false;
                }
            }

            RemoteModulesManager rmm = new RemoteModulesManager();
            if (!rmm.scanServer(lmm.Duid, lmm.Build))
                return false;

            Model.Updater.Updater updater = new Model.Updater.Updater();
            updater.LocalModules = lmm;
            updater.Build = lmm.Build;
            // This is an empty string when the product is not running or its path cannot be read.
            updater.TelbeRaExeFileName = runningProductPath();
            updater.generateUpdatingModules(rmm, lmm);
            FileLogger.writeLog(PublicConstants.logFn, "Modules to update: " + updater.UpdatingModules.Count);
            // Because || short-circuits, prepareUpdate is not called when there is nothing to
            // update.
            if (updater.UpdatingModules.Count == 0 || !updater.prepareUpdate())
                return false;

            UpdatingStatus form = new UpdatingStatus(updater);
            localize(form, lmm.Duid);
            form.waitTelbeRaClose();
            return true;
        }

        private static void localize(UpdatingStatus form, string duid)
        {
            // A failed translation is logged and the update goes on.
            try
            {
                Localizer.Instance.loadTranslations(duid);
                form.localize(duid);
            }
            catch (Exception ex)
            {
                FileLogger.writeLog(PublicConstants.logFn, "Translation failed: " + ex.Message);
            }
        }

        /// <summary>
        /// The running product's executable, started again after the update.
        /// </summary>
        private static string runningProductPath()
        {
            // The first process whose MainModule can be read wins. A process that throws, for
            // example on access denied, is logged and skipped.
            foreach (Process p in Process.GetProcessesByName(productName))
            {
                try
                {
                    return p.MainModule.FileName;
                }
                catch (Exception ex)
                {
                    FileLogger.writeLog(PublicConstants.logFn, "Failed " + ex.Message);
                }
            }
            return "";
        }

        /// <summary>
        /// True when the office check page answers with the control value; asked once a run.
        /// </summary>
        public static bool IsInsideDornezoOffice()
        {
            if (insideDornezoOffice == null)
            {
                // Storing false before the request means a failure or timeout is also cached, so
                // the check is never retried in this run.
                insideDornezoOffice = false;
                try
                {
                    // The three-second timeout keeps a missing office page from stalling the run.
                    using (WebClientEx wc = new WebClientEx(new TimeSpan(0, 0, 3)))
                    {
                        string resp = wc.DownloadString(PublicConstants.IsInsideDornezoOfficeURL);
                        insideDornezoOffice = resp != null && resp.Contains(PublicConstants.IsInsideDornezoOfficeURLControlValue);
                    }
                }
                catch (Exception ex)
                {
                    FileLogger.writeLog(PublicConstants.logFn, "Office check failed: " + ex.Message);
                }
                FileLogger.writeLog(PublicConstants.logFn, "Inside office: " + insideDornezoOffice);
            }
            return insideDornezoOffice.Value;
        }
    }
}
