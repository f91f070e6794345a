/*
 * Shows a small top-most form that tracks three update stages (waiting, updating, finishing) by
 * switching each label's enabled state and bold font, while the work runs on two
 * BackgroundWorkers. waitTelbeRaClose starts a worker that polls three named mutexes until none is
 * owned and then calls updater.startUpdate. update starts the main worker, which waits on the same
 * mutexes, creates them itself, kills related processes, uninstalls old modules and installs new
 * ones from the Updater's module list, writes registry values, may send one event message,
 * releases the mutexes and relaunches the executable. When that worker completes, the form shows
 * the finishing stage for five seconds and closes. The Updater passed to the constructor supplies
 * every module list, file name and flag the workers use.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Newtonsoft.Json;
using GalnoRex.Model;
using GalnoRex.Model.Logger;

namespace GalnoRex.View
{
    public partial class UpdatingStatus : Form
    {
        /// <summary>
        /// Supplied by the constructor; if it is null, update() closes the form at once instead of
        /// starting any work.
        /// </summary>
        private GalnoRex.Model.Updater.Updater updater;

        public UpdatingStatus(GalnoRex.Model.Updater.Updater aUpdater)
        {
            components = null;
            InitializeComponent();
            updater = aUpdater;
        }

        private void UpdatingStatus_Load(object sender, EventArgs e)
        {
            // Pins the form to the bottom-right corner of the working area of its screen; e.g. a
            // working area ending at right 1920 and bottom 1040 with a 217x112 form gives a
            // location of (1703, 928).
            Rectangle workingArea = Screen.GetWorkingArea(this);
            this.Location = new Point(workingArea.Right - Size.Width,
                                      workingArea.Bottom - Size.Height);
        }

        /// <summary>
        /// duid is only written to the log; if any lookup throws, the error is logged and the texts
        /// from the designer stay as they are.
        /// </summary>
        public void localize(string duid)
        {
            try
            {
                FileLogger.writeLog(PublicConstants.logFn, "Localize UpdatingStatus form to:" + duid);
                Text = Localizer.Instance.getTranslated(Localizer.rsTelbeRaUpdate);
                labelWait.Text = Localizer.Instance.getTranslated(Localizer.rsClose);
                labelFinishing.Text = Localizer.Instance.getTranslated(Localizer.rsFinish);
                labelUpdating.Text = Localizer.Instance.getTranslated(Localizer.rsUpdating);
            }
            catch (Exception ex)
            {
                FileLogger.writeLog(PublicConstants.logFn, "Failed:" + ex.Message);
            }
        }

        public void update()
        {
            if (updater == null)
            {
                Close();
                return;
            }

            // The worker starts before ShowDialog because ShowDialog blocks the caller until the
            // form closes; the worker's completion handler calls Close, which ends the dialog.
            backgroundWorkerUpdate.RunWorkerAsync();
            Font currentFont = labelWait.Font;
            labelWait.Font = new Font(currentFont, FontStyle.Regular);
            labelWait.Enabled = false;
            labelUpdating.Enabled = true;
            currentFont = labelUpdating.Font;
            labelUpdating.Font = new Font(currentFont, FontStyle.Bold);

            ShowDialog();
        }

        /// <summary>
        /// Blocks the caller in ShowDialog while the worker polls; the completion handler starts
        /// the update but does not close this form itself.
        /// </summary>
        public void waitTelbeRaClose()
        {
            backgroundWorkerWaitTelbeRa.RunWorkerAsync();
            ShowDialog();
        }

        /// <summary>
        /// Sets the same label state as update() but shows the form modelessly and starts no
        /// worker, so the call returns at once.
        /// </summary>
        public void showInitializing()
        {
            Font currentFont = labelWait.Font;
            labelWait.Font = new Font(currentFont, FontStyle.Regular);
            labelWait.Enabled = false;
            labelUpdating.Enabled = true;
            currentFont = labelUpdating.Font;
            labelUpdating.Font = new Font(currentFont, FontStyle.Bold);
            Show();
        }

        private void backgroundWorkerWaitTelbeRa_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Checks every 100 ms with no time limit, so this loop does not end while any of the
            // three mutexes stays owned.
            while (CommonUtils.IsMutexOwned(PublicConstants.camMutex) ||
                    CommonUtils.IsMutexOwned(PublicConstants.camMutex1) ||
                    CommonUtils.IsMutexOwned(PublicConstants.camMutex2))
            {
                System.Threading.Thread.Sleep(100);
            }
        }

        /// <summary>
        /// BackgroundWorker raises this on the thread that started it, so the labels can be changed
        /// here; updater must be non-null, as nothing checks it.
        /// </summary>
        private void backgroundWorkerWaitTelbeRa_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            Font currentFont = labelWait.Font;
            labelWait.Font = new Font(currentFont, FontStyle.Regular);
            labelWait.Enabled = false;

            updater.startUpdate();
        }

        /// <summary>
        /// Resolves the local host name, connects over TCP to the first address returned on the
        /// given port, sends the message as UTF-8, makes two zero-length sends and shuts the socket
        /// down. Every exception is swallowed, so a port with no listener leaves no trace in the
        /// log.
        /// </summary>
        private void sendSocketMessage(int port, string message)
        {
            try
            {
                IPHostEntry ipHostInfo = Dns.GetHostEntry(Dns.GetHostName());
                // The socket's address family is taken from this first entry, so it works whether
                // the list begins with an IPv4 or an IPv6 address.
                IPAddress ipAddress = ipHostInfo.AddressList[0];
                IPEndPoint localEndPoint = new IPEndPoint(ipAddress, port);

                Socket sender = new Socket(ipAddress.AddressFamily, SocketType.Stream, ProtocolType.Tcp);

                try
                {
                    sender.Connect(localEndPoint);
                    byte[] msg = Encoding.UTF8.GetBytes(message);

                    int bytesSent = sender.Send(msg);
                    msg = Encoding.UTF8.GetBytes("");
                    bytesSent = sender.Send(msg);
                    sender.Send(msg);

                    sender.Shutdown(SocketShutdown.Both);
                    sender.Close();
                }
                catch (ArgumentNullException ex)
                {
                }
                catch (SocketException ex)
                {
                }
                catch (Exception ex)
                {
                }               
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Ends helper processes in three steps: it kills every process with either of the two
        /// names, sends "close" to ports 9091 and 9090, then kills javaw processes whose executable
        /// path contains the product name. Each kill has its own try, so one failure is logged and
        /// the loop goes on to the next process.
        /// </summary>
        private void killCAMChildProcs()
        {
            FileLogger.writeLog(PublicConstants.logFn, "Find and kill ContainerManager.exe");
            Process[] procsContainerManager;
            procsContainerManager = Process.GetProcessesByName("ContainerManager");
            foreach (Process p in procsContainerManager)
            {
                try
                {
                    p.Kill();
                    FileLogger.writeLog(PublicConstants.logFn, "kill ContainerManager");
                }
                catch (Exception e)
                {
                    FileLogger.writeLog(PublicConstants.logFn, "Failed to kill ContainerManager: " + e.Message);
                }
            }

            FileLogger.writeLog(PublicConstants.logFn, "Find and kill SCContainerManager.exe");
            Process[] procsSCContainerManager;
            procsSCContainerManager = Process.GetProcessesByName("SCContainerManager");
            foreach (Process p in procsSCContainerManager)
            {
                try
                {
                    p.Kill();
                    FileLogger.writeLog(PublicConstants.logFn, "kill SCContainerManager");
                }
                catch (Exception e)
                {
                    FileLogger.writeLog(PublicConstants.logFn, "Failed to kill SCContainerManager: " + e.Message);
                }
            }

            sendSocketMessage(9091, "close");
            sendSocketMessage(9090, "close");

            Process[] procsSCAutoFollowerV1;
            procsSCAutoFollowerV1 = Process.GetProcessesByName("javaw");
            foreach (Process p in procsSCAutoFollowerV1)
            {
                try
                {
                    string fp;
                    // Reading MainModule can throw for a process this one is not allowed to
                    // inspect; the catch below logs it and moves on to the next javaw.
                    fp = p.MainModule.FileName;
                    string prodName = "TelbeRa";
                    if (Program.productName != null)
                        prodName = Program.productName;
                    // Both sides are lowercased, so the match ignores case and succeeds on any
                    // part of the full path.
                    if (fp.ToLower().Contains(prodName.ToLower()))
                    {
                        p.Kill();
                        FileLogger.writeLog(PublicConstants.logFn, "kill javaw");
                    }
                }
                catch (Exception e)
                {
                    FileLogger.writeLog(PublicConstants.logFn, "Failed to kill javaw: " + e.Message);
                }
            }
        }

        /// <summary>
        /// Main update sequence, run off the UI thread: it waits until the three mutexes are free,
        /// checking once a second and repainting the form between checks, then claims them and
        /// updates the modules. Old modules are uninstalled before new ones are installed, and the
        /// mutexes are released before the executable is started again.
        /// </summary>
        private void backgroundWorkerUpdate_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // wait telbera close
            while (CommonUtils.IsMutexOwned(PublicConstants.camMutex) ||
                    CommonUtils.IsMutexOwned(PublicConstants.camMutex1) ||
                    CommonUtils.IsMutexOwned(PublicConstants.camMutex2))
            {
                System.Threading.Thread.Sleep(1000);
                this.Invalidate();
                this.Refresh();
            }

            // Kept null until created, so the release steps at the end skip any mutex that was
            // never created.
            Mutex md = null;
            Mutex md1 = null;
            Mutex md2 = null;

            try
            {
                // Created with initial ownership requested; if one constructor throws, the ones
                // after it stay null and are skipped when the mutexes are released.
                md = new Mutex(true, PublicConstants.camMutex);
                md1 = new Mutex(true, PublicConstants.camMutex1);
                md2 = new Mutex(true, PublicConstants.camMutex2);
            }
            catch (Exception ex)
            {

            }

            FileLogger.writeLog(PublicConstants.logFn, "Kill child procs");
            killCAMChildProcs();

            // The restore file is generated after the helper processes are gone and before any
            // uninstaller runs.
            updater.GenerateRestoreFile();

            FileLogger.writeLog(PublicConstants.logFn, "Uninstall old modules: " + updater.UpdatingModules.Count);

            // remove old modules
            updater.PrepareForUninstall();
            foreach (GalnoRex.Model.Updater.UpdatingModule um in updater.UpdatingModules)
            {
                // If the new installer file is missing, the old module is left installed, so a
                // module is never removed without its replacement being present.
                if (!File.Exists(um.RemoteModule.Filename))
                {
                    FileLogger.writeLog(PublicConstants.logFn, "Installer not found for " + um.LocalModule.Name + ": (" + um.RemoteModule.Filename + ") - skip uninstalling to keep old module");
                }
                else if (um.LocalModule != null)
                {
                    ProcessStartInfo pi = new ProcessStartInfo();
                    bool startInstall = true;
                    // Each module gets its own temp log name from a new GUID; msiexec writes its
                    // verbose log there, and afterwards the file is merged into the main log and
                    // deleted.
                    string loginstFN = Path.GetTempPath() + Guid.NewGuid().ToString() + ".txt";
                    if (um.LocalModule.InstallerTechnology == GalnoRex.Model.InstallerTechnologies.InstallerTechnology.NSIS)
                    {
                        pi.FileName = um.LocalModule.FilenarmeUninst;
                        string wdir = "";
                        try
                        {
                            // If the directory cannot be taken from the uninstaller path, wdir
                            // stays "" and an empty _?= value is passed.
                            wdir = Path.GetDirectoryName(um.LocalModule.FilenarmeUninst);
                        }
                        catch (Exception ex)
                        {
                            FileLogger.writeLog(PublicConstants.logFn, "Error unknown uninstaller for module " + um.LocalModule.Name);
                            // unknown uninstaller
                        }


                        // Replaces everything from the first "_?=" to the end of the line with the
                        // uninstaller's own directory; e.g. "/S _?=D:\Old" with the uninstaller in
                        // C:\App becomes "/S _?=C:\App". For NSIS uninstallers, _?= makes them run
                        // in place, so the wait below covers the whole uninstall.
                        if (um.LocalModule.CmdLnUninst.Contains("_?="))
                        {
                            FileLogger.writeLog(PublicConstants.logFn, "Found working directory ?= in " + um.LocalModule.CmdLnUninst);
                            string cmdl = um.LocalModule.CmdLnUninst;
                            cmdl = cmdl.Remove(cmdl.IndexOf("_?="));
                            cmdl += "_?=" + wdir;
                            FileLogger.writeLog(PublicConstants.logFn, "New working directory ?= in " + cmdl);
                            pi.Arguments = cmdl;
                        }
                        else
                        {
                            FileLogger.writeLog(PublicConstants.logFn, "Unknown working directory ?= in " + um.LocalModule.CmdLnUninst);
                            pi.Arguments = um.LocalModule.CmdLnUninst + " _?=" + wdir;
                            FileLogger.writeLog(PublicConstants.logFn, "New working directory ?= in " + pi.Arguments);
                        }

                        // Prepends the updater version as a quoted argument; e.g. version 3 with
                        // "/S _?=C:\App" gives "\"/VERSION=3\" /S _?=C:\App".
                        pi.Arguments = "\"/VERSION=" + PublicConstants.updaterVers.ToString() + "\" " + pi.Arguments;
                    }
                    else if (um.LocalModule.InstallerTechnology == GalnoRex.Model.InstallerTechnologies.InstallerTechnology.MSI)
                    {
                        string productCode = um.LocalModule.ProductCode;
                        FileLogger.writeLog(PublicConstants.logFn, "Check installer teechnology: MSI");
                        FileLogger.writeLog(PublicConstants.logFn, "Check is module really installed: " + productCode);
                        // msiexec is started only when the product code is found installed;
                        // otherwise startInstall becomes false and the module is skipped.
                        startInstall = GalnoRex.Helpers.MsiGUIDChecker.IsModuleInstalled(productCode);
                        if (startInstall)
                        {
                            FileLogger.writeLog(PublicConstants.logFn, "Module is installed: " + productCode);
                            pi.FileName = "msiexec";
                            pi.Arguments = "/x " + productCode + " /qb /quiet" + " /lv \"" + loginstFN + "\"";
                            pi.UseShellExecute = true;
                        }
                        else
                        {
                            FileLogger.writeLog(PublicConstants.logFn, "Module is not really installed: " + productCode);
                            FileLogger.writeLog(PublicConstants.logFn, "Skip: " + productCode);
                        }
                    }
                    else
                    {
                        FileLogger.writeLog(PublicConstants.logFn, "Unknown installer technology, skip uninstall");
                        startInstall = false;      // unknow
                    }
                    // The Process object is created in every branch but started only when
                    // startInstall is true.
                    Process p = new Process { StartInfo = pi };
                    try
                    {
                        if (startInstall)
                        {
                            p.Start();
                            FileLogger.writeLog(PublicConstants.logFn, "Execute " + pi.FileName);
                            FileLogger.writeLog(PublicConstants.logFn, "Args " + pi.Arguments);
                            // WaitForExit blocks until the process ends; the loop repeats for as
                            // long as ProcessScaner still reports the id as running.
                            while (ProcessScaner.isProcessWorking(p.Id))
                            {
                                p.WaitForExit();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        FileLogger.writeLog(PublicConstants.logFn, "Failed Uninstall: " + ex.Message);
                    }
                    // The merge of the temp log runs whether or not the uninstaller started, and
                    // only if the file exists.
                    try
                    {
                        if (File.Exists(loginstFN))
                        {
                            FileLogger.IncludeLogFile(PublicConstants.logFn, loginstFN);
                            File.Delete(loginstFN);
                        }
                    }
                    catch (Exception ex)
                    {
                        FileLogger.writeLog(PublicConstants.logFn, "Failed: " + ex.Message);
                    }
                }
            }

            FileLogger.writeLog(PublicConstants.logFn, "Install new modules: " + updater.UpdatingModules.Count);
            // setup new files
            updater.PrepareForInstall();
            // FixInstallCMDLines runs after PrepareForInstall and before CmdLnInst is read in the
            // loop below.
            updater.FixInstallCMDLines();
            foreach (GalnoRex.Model.Updater.UpdatingModule um in updater.UpdatingModules)
            {
                string loginstFN = Path.GetTempPath() + Guid.NewGuid().ToString() + ".txt";
                ProcessStartInfo pi = new ProcessStartInfo();
                pi.FileName = um.RemoteModule.Filename;

                pi.Arguments = um.LocalModule.CmdLnInst;
                pi.UseShellExecute = false;
                pi.CreateNoWindow = true;

                // MSI packages run through the shell with a verbose log added; other installers
                // run directly with no window.
                if (um.RemoteModule.InstallerTechnology == InstallerTechnologies.InstallerTechnology.MSI)
                {
                    pi.UseShellExecute = true;
                    pi.Arguments = pi.Arguments + " /lv \"" + loginstFN + "\"";
                }

                Process p = new Process { StartInfo = pi };
                try
                {
                    p.Start();
                    FileLogger.writeLog(PublicConstants.logFn, "Execute " + pi.FileName);
                    FileLogger.writeLog(PublicConstants.logFn, "Args " + pi.Arguments);
                    while (ProcessScaner.isProcessWorking(p.Id))
                    {
                        p.WaitForExit();
                    }
                    // Registry values are written only when the installer exits with code 0, so a
                    // failed install keeps the old version, timestamp and technology recorded.
                    if (p.ExitCode == 0)
                    {
                        FileLogger.writeLog(PublicConstants.logFn, "Write registry keys ");
                        RegistryKey rkpLocal = Registry.LocalMachine.OpenSubKey(um.LocalModule.RegistryKey);
                        Registry.SetValue(um.LocalModule.RegistryKey, "version", um.RemoteModule.Version);
                        Registry.SetValue(um.LocalModule.RegistryKey, "timestamp", um.RemoteModule.TimeStamp);
                        Registry.SetValue(um.LocalModule.RegistryKey, "technology", InstallerTechnologies.ToString(um.RemoteModule.InstallerTechnology));
                    }
                    // Nested inside the outer try, so if Start throws, the outer catch logs it and
                    // this log merge is skipped.
                    try
                    {
                        if (System.IO.File.Exists(loginstFN))
                        {
                            FileLogger.IncludeLogFile(PublicConstants.logFn, loginstFN);
                            System.IO.File.Delete(loginstFN);
                        }
                    }
                    catch (Exception ex)
                    {
                        FileLogger.writeLog(PublicConstants.logFn, "Failed: " + ex.Message);
                    }
                }
                catch (Exception ex)
                {
                    FileLogger.writeLog(PublicConstants.logFn, "Failed install: " + ex.Message);
                }
            }
            try
            {
                // Unless InsideDornezoTechOffice is set, sends one event message for the first
                // module whose local name is "kernel" (case-insensitive); break stops after that
                // one, and any failure is only logged.
                if (!updater.InsideDornezoTechOffice)
                {
                    foreach (GalnoRex.Model.Updater.UpdatingModule um in updater.UpdatingModules)
                    {
                        if (um.LocalModule.Name.ToLower().Equals("kernel"))
                        {
                            string eventMess = "Updated TelbeRa Kernel " + um.LocalModule.Version + " to " + um.RemoteModule.Version;
                            LicenceService.LicenseServicePortTypeClient client = new LicenceService.LicenseServicePortTypeClient("LicenseServiceSOAP12port_http");
                            client.addEventLogMessage_AnySide("updater", eventMess, PublicConstants.updaterVers.ToString(), 0, "YOUR-APP-ID");
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                FileLogger.writeLog(PublicConstants.logFn, "Error: " + ex.Message);
            }
            // Each mutex that was created is released and closed here, before the executable is
            // started again.
            if (md != null)
            {
                md.ReleaseMutex();
                md.Close();
            }

            if (md2 != null)
            {
                md2.ReleaseMutex();
                md2.Close();
            }

            if (md1 != null)
            {
                md1.ReleaseMutex();
                md1.Close();
            }

            // The executable is started through explorer.exe with its path quoted, and only when
            // the name is non-empty and the file exists.
            if (updater.TelbeRaExeFileName != null && updater.TelbeRaExeFileName.Length > 0)
            {
                if (File.Exists(updater.TelbeRaExeFileName))
                {
                    try
                    {
                        Process.Start("explorer.exe", "\"" + updater.TelbeRaExeFileName + "\"");
                        FileLogger.writeLog(PublicConstants.logFn, updater.TelbeRaExeFileName);
                    }
                    catch (Exception ex)
                    {
                        FileLogger.writeLog(PublicConstants.logFn, "Failed to start" + ex.Message);
                    }
                }
            }
        }

        private void backgroundWorkerUpdate_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
        }

        /// <summary>
        /// Runs on the UI thread once the update worker ends: it marks the finishing stage,
        /// repaints, then holds the UI thread for five seconds so that stage stays visible before
        /// Close ends the ShowDialog in update().
        /// </summary>
        private void backgroundWorkerUpdate_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            Font currentFont = labelUpdating.Font;
            labelUpdating.Font = new Font(currentFont, FontStyle.Regular);
            labelUpdating.Enabled = false;
            labelFinishing.Enabled = true;
            labelFinishing.Font = new Font(currentFont, FontStyle.Bold);
            Invalidate();
            this.Refresh();
            System.Threading.Thread.Sleep(5000);
            Close();
        }

        private void button2_Click(System.Object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// With ControlBox false the title bar shows no buttons, including close.
        /// </summary>
        public void disableClose()
        {
            ControlBox = false;
        }
    }
}
