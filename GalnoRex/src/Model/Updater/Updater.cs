/*
 * Finds which installed modules have newer remote builds, downloads their installers into a temp
 * folder, and hands the install to a copy of the running executable. The generateUpdatingModules
 * overloads pair each remote module with a local one by name and fill the shared updatingModules
 * list, so they must run before any other method reads that list. prepareUpdate fetches each
 * installer from a direct URL or from a short-lived link issued by the SOAP installer service,
 * publishes a 0–100 percentage in progress, and checks MD5. startUpdate writes the whole object to
 * Tasks.xml, which loadTasksFromXML reads back into a new instance, then starts the copied
 * executable elevated with the argument "update". The remaining methods reorder the list, rewrite
 * installer command lines and write a restore batch file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Net;
using System.Threading;
using GalnoRex.Helpers;
using System.Xml.Serialization;
using GalnoRex.Model.Local;
using GalnoRex.Model.Remote;
using GalnoRex.Model.Logger;
using InstallerService = IxviBex.ServiceReference;

namespace GalnoRex.Model.Updater
{
    /// <summary>
    /// Holds the update job: the modules to update plus the settings the second process needs, all
    /// written to and read back from Tasks.xml through XmlSerializer.
    /// </summary>
    public class Updater
    {
        /// <summary>
        /// Starts true and is set to false in prepareUpdate only when a file fetched through a
        /// service-issued link passes its MD5 check.
        /// </summary>
        private bool insideDornezoTechOffice = true;
        /// <summary>
        /// Needed by FixInstallCMDLines for the Duid in the TRANSFORMS argument, and by
        /// GenerateRestoreFile, which skips its work when this is null.
        /// </summary>
        private LocalModulesManager localModules;
        private String build = "release";
        /// <summary>
        /// Path of an executable whose directory's parent is where GenerateRestoreFile writes
        /// restore.bat; nothing is written if the file does not exist.
        /// </summary>
        private String telbeRaExeFileName = "";
        
        /// <summary>
        /// Public read/write properties like this one are what XmlSerializer writes to Tasks.xml,
        /// so they survive the hand-off to the second process.
        /// </summary>
        public bool InsideDornezoTechOffice
        {
            get { return insideDornezoTechOffice; }
            set { insideDornezoTechOffice = value; }
        }
        public String Build
        {
            get { return build; }
            set { build = value; }
        }
        public String TelbeRaExeFileName
        {
            get { return telbeRaExeFileName; }
            set { telbeRaExeFileName = value; }
        }
        public LocalModulesManager LocalModules
        {
            get { return localModules; }
            set { localModules = value; }
        }

        /// <summary>
        /// The download progress handler in prepareUpdate writes a 0–100 percentage here. Because
        /// both this public field and the Progress property are public, XmlSerializer writes the
        /// value twice.
        /// </summary>
        public int progress = 0;
        public int Progress
        {
            get { return progress; }
            set { progress = value; }
        }
        
        /// <summary>
        /// Every method below reads or reorders this one list. It is created here and never
        /// replaced, so callers of UpdatingModules see later changes.
        /// </summary>
        private List<UpdatingModule> updatingModules = new List<UpdatingModule>();
        /// <summary>
        /// Get-only, but XmlSerializer can still serialize a List through its getter and fill it on
        /// deserialization, so the module list travels in Tasks.xml.
        /// </summary>
        public List<UpdatingModule> UpdatingModules
        {
            get { return updatingModules; }
        }

        /// <summary>
        /// Builds the full list, then narrows it to the kernel alone when one is present. If a
        /// kernel entry exists, the list is cleared and the kernel is added back only when
        /// needUpdateAfterSilencePeriod returns true for the given seconds, so the result is either
        /// just the kernel or empty. If there is no kernel entry, every other update is kept
        /// unchanged.
        /// </summary>
        public void generateUpdatingModules(RemoteModulesManager rmm, LocalModulesManager lmm, int silencePeriodAfterReleaseInSeconds)
        {
            generateUpdatingModules(rmm, lmm);
            UpdatingModule kernelUM = null;
            // Matches the local module's name, lowercased, against "kernel", so "Kernel" or
            // "KERNEL" also count. The first match wins.
            foreach (UpdatingModule um in updatingModules)
            {
                if (um.LocalModule.Name.ToLower().Equals("kernel"))
                {
                    kernelUM = um;
                    break;
                }
            }
            if(kernelUM != null)
            {
                updatingModules.Clear();
                if(kernelUM.needUpdateAfterSilencePeriod(silencePeriodAfterReleaseInSeconds))
                {
                    FileLogger.writeLog(PublicConstants.logFn, "NeedUpdateAfterSilencePeriod kernelUM: true");
                    updatingModules.Add(kernelUM);
                }
            }
        }

        /// <summary>
        /// Appends to updatingModules without clearing it first, so a second call adds the same
        /// modules again. A remote module goes in only when needUpdate says so. The kernel is then
        /// moved to the end of the list.
        /// </summary>
        public void generateUpdatingModules( RemoteModulesManager rmm, LocalModulesManager lmm )
        {
            foreach ( RemoteModule rm in rmm.Modules )
            {
                UpdatingModule um = new UpdatingModule();
                um.RemoteModule = rm;

                FileLogger.writeLog(PublicConstants.logFn, "Search local module for " + rm.Name + " " + rm.Version);
                
                // The first local module whose name equals the remote name, ignoring case, is
                // paired. With no match, LocalModule keeps whatever a new UpdatingModule has by
                // default, and needUpdate decides with that.
                foreach ( LocalModule lm in lmm.Modules )
                {
                    if ( lm.Name.ToLower().Equals( rm.Name.ToLower() ) )
                    {
                        um.LocalModule = lm;
                        FileLogger.writeLog(PublicConstants.logFn, "Found local module for " + lm.Name + " " + lm.Version);
                        break;
                    }
                }

                FileLogger.writeLog(PublicConstants.logFn, "Check is need to update");

                if( um.needUpdate() )
                {
                    FileLogger.writeLog(PublicConstants.logFn, "Need update " + rm.Name);
                    updatingModules.Add(um);
                }
            }

            // Remove followed by Add moves the kernel entry behind every other module. For example
            // [kernel, a, b] becomes [a, b, kernel]. Only the first kernel found is moved.
            UpdatingModule kernelBufer = null;
            foreach (UpdatingModule um in updatingModules)
            {
                if (um.LocalModule.Name.ToLower().Equals("kernel"))
                {
                    kernelBufer = um;
                    break;
                }
            }
            if (kernelBufer != null)
            {
                updatingModules.Remove(kernelBufer);
                updatingModules.Add(kernelBufer);
            }
        }

        /// <summary>
        /// Downloads every module in updatingModules into temp\&lt;name&gt;\&lt;name&gt;.exe or
        /// .msi and returns true only when isValid holds for every module afterwards. An empty list
        /// returns true. Download and service errors are logged and do not stop the loop, so a
        /// false result is the only sign of failure.
        /// </summary>
        public Boolean prepareUpdate()
        {
            bool result = false;
          
            // The client is built from a named endpoint configuration, which is why startUpdate
            // also copies the .config file next to the relaunched executable.
            InstallerService.DornezoSOAPServicePortTypeClient srv = new InstallerService.DornezoSOAPServicePortTypeClient("DornezoSOAPServiceSOAP12port_http");
            InstallerService.ClientInfo ci = new InstallerService.ClientInfo();

            ci.clientType = "updater";
            ci.id = "some updater";
            ci.myLanguage = "russian";

            string tempFolder = PublicConstants.workingDir + PublicConstants.tempFolderName;
            
            bool isDownloading = false;

            // Computed before any download starts, using HEAD requests. If it comes out zero or
            // negative, progress stays at 0 for the whole run.
            long allBytesToDownload = getTotalBytesToDownload(updatingModules, srv, ci);
            long curBytesDownloaded = 0;
            long lastBytesReceived = 0;

            // Step of the outer loop. The retry code sets it to 0 so the same module index is
            // processed again, and to 1 to move on. It is shared across modules, so it stays 0
            // until a found file or an exhausted retry count sets it back to 1.
            int modifyIndexForeach = 1;
            for(int i=0;i<updatingModules.Count;i+=modifyIndexForeach)
            {
                UpdatingModule curM = updatingModules[i];
                bool errorInDownload = false;

                // Captured by both event handlers. It holds the bytes received so far for the
                // current transfer and is subtracted from the running total if that transfer
                // fails.
                long moduleBytesDownloaded = 0;

                using (WebClientEx wc = new WebClientEx())
                {
                    // Adds only the growth since the last event to the cross-module total.
                    // Example: total 2000, events at 500 and then 1200 bytes add 500 and then 700,
                    // giving 1200 bytes and 1200*100/2000 = 60 percent. The result is capped at
                    // 100.
                    wc.DownloadProgressChanged += (s, e) =>
                    {
                        moduleBytesDownloaded = e.BytesReceived;
                        curBytesDownloaded += Math.Abs(moduleBytesDownloaded - lastBytesReceived);
                        lastBytesReceived = e.BytesReceived;
                        int percentage = 0;
                        if(allBytesToDownload > 0)
                        {
                            percentage = (int)((curBytesDownloaded * 100) / allBytesToDownload);
                            if (percentage > 100)
                                percentage = 100;
                        }
                        progress = percentage;
                    };


                    // On error, the bytes this transfer contributed are taken back out of the
                    // total and errorInDownload is raised for the waiting loop to handle. On
                    // success, isDownloading is cleared, which ends the wait. lastBytesReceived is
                    // reset in both cases so the next transfer's first event is counted from zero.
                    wc.DownloadFileCompleted += (s, e) =>
                    {
                        FileLogger.writeLog(PublicConstants.logFn, "Called DownloadFileCompleted for " + curM.RemoteModule.Name);
                        if (e.Error != null)
                        {
                            curBytesDownloaded = curBytesDownloaded - moduleBytesDownloaded;
                            FileLogger.writeLog(PublicConstants.logFn, "[wcl.DownloadFileCompleted] error: " + e.Error.Message);
                            errorInDownload = true;
                        }
                        else
                            isDownloading = false;
                        lastBytesReceived = 0;
                    };


                    // Each module gets its own folder named after the remote module, under a temp
                    // folder built by plain string concatenation of workingDir and tempFolderName.
                    String tempPath = Path.Combine(tempFolder, curM.RemoteModule.Name);

                    // Clears leftovers from an earlier run. If the delete fails, the failure is
                    // only logged, and CreateDirectory then leaves the existing folder in place.
                    if (System.IO.Directory.Exists(tempPath))
                    {
                        try
                        {
                            System.IO.Directory.Delete(tempPath, true);
                            FileLogger.writeLog(PublicConstants.logFn, "Deleted: " + tempPath);
                        }
                        catch (Exception ex)
                        {
                            FileLogger.writeLog(PublicConstants.logFn, "Failed " + ex.Message);
                        }
                    }
                    System.IO.Directory.CreateDirectory(tempPath);
                    FileLogger.writeLog(PublicConstants.logFn, "Created: " + tempPath);

                    // MSI packages get .msi and every other installer technology gets .exe. The
                    // extension matters because the same file path is later handed to install
                    // steps and to the MD5 check.
                    String defExt = ".exe";
                    if (curM.RemoteModule.InstallerTechnology == InstallerTechnologies.InstallerTechnology.MSI)
                    {
                        defExt = ".msi";
                    }

                    String filename = Path.Combine(tempPath, curM.RemoteModule.Name + defExt);
                    // found marks that a service-issued link was used for this module. downloaded
                    // marks a file that passed MD5 and stops the remaining URLs from being tried.
                    bool found = false;
                    bool downloaded = false;
                    try
                    {
                        // URLs are tried in order until one yields a file with a valid MD5. Each
                        // attempt writes to the same filename, overwriting the previous one.
                        foreach (String url in curM.RemoteModule.Urls)
                        {
                            if (downloaded)
                                break;

                            errorInDownload = false;

                            
                            String tempLink = null;
                            if( url.Contains("http://") )
                            { 
                                //direct link
                                try
                                {
                                    // Direct links are skipped entirely unless
                                    // Program.IsInsideDornezoOffice() returns true.
                                    if(!Program.IsInsideDornezoOffice())
                                        continue;

                                    FileLogger.writeLog(PublicConstants.logFn, "Download " + url + " to " + filename);
                                    isDownloading = true;
                                    wc.DownloadFileAsync(new System.Uri(url), filename);

                                   // Blocks by polling every 100 ms until a completion handler or
                                   // the error branch clears isDownloading. On error it waits 5 s,
                                   // ends the wait, and either schedules a retry of this module
                                   // (up to three, counted in DownloadsAttempsCnt) by setting the
                                   // loop step to 0, or gives up by setting it to 1.
                                   while (isDownloading == true)
                                    {
                                        if (errorInDownload == true)
                                        {
                                            Thread.Sleep(5000);
                                            FileLogger.writeLog(PublicConstants.logFn, "Error in download file process");
                                            isDownloading = false;
                                           
                                            if (curM.DownloadsAttempsCnt < 3)
                                            {
                                                modifyIndexForeach = 0;
                                                curM.DownloadsAttempsCnt++;
                                                FileLogger.writeLog(PublicConstants.logFn, "Try download file again. Download attemp is " + curM.DownloadsAttempsCnt.ToString() + "/3");
                                            }
                                            else
                                                modifyIndexForeach = 1;
                                        }
                                        Thread.Sleep(100);
                                    }

                                }
                                catch(Exception ex)
                                {
                                    FileLogger.writeLog(PublicConstants.logFn, "Failed " + ex.Message);
                                }
                            }
                            else
                            {
                                //get temp link
                                try
                                {
                                    //dealerId/moduleName/status/fileName
                                    string[] parts = url.Split('/');

                                    InstallerService.InstallationModule im = new InstallerService.InstallationModule();
                                    im.architecture = "";
                                    im.container = PublicConstants.containerName;
                                    im.versionsFolder = PublicConstants.versionsFolder;
                                    im.version = "";
                                    im.timestamp = "";
                                    im.status = parts[2];
                                    im.moduleName = parts[1];
                                    im.fileName = parts[3];
                                    im.dealerId = parts[0];
                                    FileLogger.writeLog(PublicConstants.logFn, "Generating temp link " + im.moduleName + " " + im.fileName);
                                    // The service turns the storage path into a temporary URL. It
                                    // is used only if it is non-empty and starts with "http" in
                                    // any letter case.
                                    tempLink = srv.getModuleLink(im, ci);

                                    FileLogger.writeLog(PublicConstants.logFn, "Got temp link " + tempLink);

                                    if (tempLink != null && tempLink.Length > 0 && tempLink.ToLower().StartsWith("http"))
                                    {
                                        found = true;
                                        FileLogger.writeLog(PublicConstants.logFn, "Download " + tempLink + " to " + filename);
                                        isDownloading = true;
                                        wc.DownloadFileAsync(new System.Uri(tempLink), filename);

                                        // The same retry wait as in the direct-link branch, here
                                        // for a download from the temporary link.
                                        while (isDownloading == true)
                                        {
                                            if (errorInDownload == true)
                                            {
                                                Thread.Sleep(5000);
                                                FileLogger.writeLog(PublicConstants.logFn, "Error in download file process");
                                                isDownloading = false;

                                                if (curM.DownloadsAttempsCnt < 3)
                                                {
                                                    modifyIndexForeach = 0;
                                                    curM.DownloadsAttempsCnt++;
                                                    FileLogger.writeLog(PublicConstants.logFn, "Try download file again. Download attemp is " + curM.DownloadsAttempsCnt.ToString() + "/3");
                                                }
                                                else
                                                    modifyIndexForeach = 1;
                                            }
                                            Thread.Sleep(100);
                                        }

                                    }
                                }
                                catch (Exception ex)
                                {
                                    FileLogger.writeLog(PublicConstants.logFn, "Failed " + ex.Message);
                                }
                            }

                            //delete temp link
                            if (tempLink != null)
                            {
                                try
                                {
                                    FileLogger.writeLog(PublicConstants.logFn, "Delete temp link " + tempLink);
                                    srv.deleteLink(tempLink, ci);
                                }
                                catch (Exception ex)
                                {
                                    FileLogger.writeLog(PublicConstants.logFn, "Failed " + ex.Message);
                                }
                            }

                            // A failed transfer moves on to the next URL without checking the
                            // file. The outer loop may still revisit this module if a retry was
                            // scheduled.
                            if (errorInDownload == true)
                                continue;
                            
                            FileLogger.writeLog(PublicConstants.logFn, "File downloaded");

                            FileLogger.writeLog(PublicConstants.logFn, "Search " + filename);
                            // A missing file, for example after a direct link was skipped or no
                            // temp link came back, falls through to the next URL with nothing
                            // recorded.
                            if (System.IO.File.Exists(filename) == true)
                            {
                                modifyIndexForeach = 1;
                                FileLogger.writeLog(PublicConstants.logFn, "Found " + filename);
                                // Records the local path on the remote module so that isValidMD5
                                // and later install steps can find the file.
                                curM.RemoteModule.Filename = filename;
                                
                                FileLogger.writeLog(PublicConstants.logFn, "Check md5 " + filename);
                                if (curM.isValidMD5() == true)
                                {
                                   
                                        FileLogger.writeLog(PublicConstants.logFn, "MD5 is valid ");
                                        downloaded = true;
                                    // Clears the office flag only when the valid file came through
                                    // a service-issued link. A valid direct download leaves it
                                    // unchanged.
                                    if (found == true)
                                        insideDornezoTechOffice = false;
                                }
                                else
                                {
                                    FileLogger.writeLog(PublicConstants.logFn, "MD5 is NOT valid ");
                                    // On an MD5 mismatch, only the file length is logged. The loop
                                    // then tries the next URL, which overwrites the same file.
                                    FileInfo fi = new FileInfo(filename);
                                    FileLogger.writeLog(PublicConstants.logFn, "Downloaded file length: " + fi.Length.ToString() + System.Environment.NewLine);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        FileLogger.writeLog(PublicConstants.logFn, "Error: " + ex.Message);
                    }
                }
            }
            //end download files
            //is all valid?
            bool isAllValid = true;
            FileLogger.writeLog(PublicConstants.logFn, "MD5 checking again");
            // A second pass over all modules. isValid decides the result, and the first invalid
            // module stops the check and makes the method return false.
            foreach ( UpdatingModule m in updatingModules )
            {                
                if ( m.isValid() == false )
                {
                    FileLogger.writeLog(PublicConstants.logFn, "Invalid module " + m.RemoteModule.Name);
                    isAllValid = false;
                    break;
                }
            }

            if( isAllValid == true )
            {
                FileLogger.writeLog(PublicConstants.logFn, "Ready to update");
                result = true;
            }

            return result;
        }
        /// <summary>
        /// Sums the server-reported sizes of the first URL per module that answers a HEAD request.
        /// Direct links are sized only when Program.IsInsideDornezoOffice() returns true, and
        /// service paths go through a temporary link that is deleted again afterwards. The sum is
        /// used only to scale progress.
        /// </summary>
        private long getTotalBytesToDownload(List<UpdatingModule> updatingModules, InstallerService.DornezoSOAPServicePortTypeClient srv, 
            InstallerService.ClientInfo ci)
        {
            FileLogger.writeLog(PublicConstants.logFn, "Calculate total downloads size");

            long totalBytes = 0;
            try
            {
                foreach (UpdatingModule um in updatingModules)
                {
                    bool found = false;
                    foreach (String url in um.RemoteModule.Urls)
                    {
                        if (found)
                            break;

                        // The inner loop chooses the branch by url2, but the direct branch sends
                        // its HEAD request to url from the outer loop. found ends both loops after
                        // the first size is added.
                        foreach (String url2 in um.RemoteModule.Urls)
                        {
                            if (found)
                                break;

                            String tempLink = null;
                            if (url2.Contains("http://"))
                            {
                                try
                                {
                                    if (!Program.IsInsideDornezoOffice())
                                        continue;

                                    
                                    //direct link
                                    if(url.Contains("http"))
                                    {
                                        FileLogger.writeLog(PublicConstants.logFn, "Request size of:");

                                        HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
                                        req.Method = "HEAD";

                                        using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
                                        {
                                            // ContentLength is -1 when the server sends no length,
                                            // and that value is added as it is.
                                            totalBytes += resp.ContentLength;
                                            found = true;
                                            FileLogger.writeLog(PublicConstants.logFn, "Got size:" + resp.ContentLength.ToString());
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    FileLogger.writeLog(PublicConstants.logFn, "Failed " + ex.Message);
                                }
                            }
                            else
                            {
                                //get temp link
                                try
                                {
                                    //dealerId/moduleName/status/fileName
                                    string[] parts = url2.Split('/');

                                    InstallerService.InstallationModule im = new InstallerService.InstallationModule();
                                    im.architecture = "";
                                    im.container = PublicConstants.containerName;
                                    im.versionsFolder = PublicConstants.versionsFolder;
                                    im.version = "";
                                    im.timestamp = "";
                                    im.status = parts[2];
                                    im.moduleName = parts[1];
                                    im.fileName = parts[3];
                                    im.dealerId = parts[0];
                                    FileLogger.writeLog(PublicConstants.logFn, "Generating temp link " + im.moduleName + " " + im.fileName);
                                    tempLink = srv.getModuleLink(im, ci);
                                    FileLogger.writeLog(PublicConstants.logFn, "Got temp link " + tempLink);

                                    // Unlike prepareUpdate, any non-empty link is tried here,
                                    // without checking that it starts with "http".
                                    if (tempLink != null && tempLink.Length > 0)
                                    {
                                        try
                                        {
                                            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(tempLink);
                                            req.Method = "HEAD";

                                            using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
                                            {
                                                totalBytes += resp.ContentLength;
                                                found = true;
                                                FileLogger.writeLog(PublicConstants.logFn, "Got size:" + resp.ContentLength.ToString());
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            FileLogger.writeLog(PublicConstants.logFn, "Failed " + ex.Message);
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    FileLogger.writeLog(PublicConstants.logFn, "Failed " + ex.Message);
                                }
                            }

                            //delete temp link
                            if (tempLink != null)
                            {
                                FileLogger.writeLog(PublicConstants.logFn, "Delete temp link " + tempLink);
                                srv.deleteLink(tempLink, ci);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                FileLogger.writeLog(PublicConstants.logFn, "Error " + ex.Message);
            }

            return totalBytes;
        }

        /// <summary>
        /// Writes Tasks.xml, copies the running executable and its .config into the temp folder as
        /// galnorex&lt;updaterVers&gt;.exe, and launches that copy elevated with the argument
        /// "update". The application then exits in every path that does not throw. If saving the
        /// tasks fails, nothing is launched but the app still exits.
        /// </summary>
        public void startUpdate()
        {
            try
            {
                FileLogger.writeLog(PublicConstants.logFn, "Start update");

                if ( this.saveTasksToXML() == true )
                {
                    string tempFolder = PublicConstants.workingDir + PublicConstants.tempFolderName;
                    string newPathToUpdater = tempFolder + "\\" + "galnorex" + PublicConstants.updaterVers.ToString() + ".exe";                    
                    ProcessStartInfo startUpdater = new ProcessStartInfo();

                    try
                    {
                        FileLogger.writeLog(PublicConstants.logFn, "Copy " + Process.GetCurrentProcess().MainModule.FileName + " to " + newPathToUpdater);
                        // The copy runs in place of the installed executable, presumably so that
                        // the installed files can be replaced. A failed copy is only logged, and
                        // the launch is still attempted, which then fails or starts a stale copy.
                        System.IO.File.Copy(Process.GetCurrentProcess().MainModule.FileName, newPathToUpdater, true);
                        FileLogger.writeLog(PublicConstants.logFn, "Copied " +Process.GetCurrentProcess().MainModule.FileName + " to " + newPathToUpdater);
                    }
                    catch(Exception ex)
                    {
                        FileLogger.writeLog(PublicConstants.logFn, "Failed " + ex.Message);
                    }
                    try
                    {
                        // The copied executable needs its own .config beside it, for example for
                        // the named SOAP endpoint used in prepareUpdate.
                        System.IO.File.Copy(Process.GetCurrentProcess().MainModule.FileName + ".config", newPathToUpdater + ".config", true);
                        FileLogger.writeLog(PublicConstants.logFn, "Copied " + Process.GetCurrentProcess().MainModule.FileName + ".config" + " to " + newPathToUpdater + ".config");
                    }
                    catch(Exception ex)
                    {
                        FileLogger.writeLog(PublicConstants.logFn, "Failed " + ex.Message);
                    }

                    // The "runas" verb only takes effect through the shell, so UseShellExecute
                    // must be true. It asks Windows for administrator rights.
                    startUpdater.UseShellExecute = true;
                    startUpdater.WorkingDirectory = PublicConstants.workingDir;
                    startUpdater.FileName = newPathToUpdater;  //copy to temp
                    startUpdater.Verb = "runas";
                    startUpdater.Arguments = "update";
                    try
                    {
                        FileLogger.writeLog(PublicConstants.logFn, "Execute " + startUpdater.FileName);
                        FileLogger.writeLog(PublicConstants.logFn, "Args " + startUpdater.Arguments);
                        // If the user declines elevation or the file is missing, Process.Start
                        // throws. That is logged, and the app exits without running the update.
                        Process.Start(startUpdater);
                    }
                    catch (Exception ex)
                    {
                        FileLogger.writeLog(PublicConstants.logFn, "Failed " + ex.Message);
                        Application.Exit();
                        return;
                    }
                }
                
                Application.Exit();
            }
            catch (Exception ex)
            {
                FileLogger.writeLog(PublicConstants.logFn, "Failed " + ex.Message);
            }
        }

        /// <summary>
        /// Serializes this whole object, including its public fields and properties and the module
        /// list, to temp\Tasks.xml. An existing file is truncated. Returns false, after logging, on
        /// any exception.
        /// </summary>
        public Boolean saveTasksToXML()
        {
            Boolean result = false;
            try
            {
                string tempFolder = PublicConstants.workingDir + PublicConstants.tempFolderName;
                XmlSerializer serializer = new XmlSerializer(this.GetType());
                Stream fs = new FileStream(Path.Combine(tempFolder, "Tasks.xml"), FileMode.Create, FileAccess.Write, FileShare.None);
                serializer.Serialize(fs, this);
                fs.Close();
                FileLogger.writeLog(PublicConstants.logFn, "Saving tasks to " + Path.Combine(tempFolder, "Tasks.xml"));
                result = true;
            }
            catch (Exception ex)
            {
                FileLogger.writeLog(PublicConstants.logFn, "Failed " + ex.Message);
                result = false;
            }

            return result;
        }
        

        //call it when update.exe run
        public Updater loadTasksFromXML()
        {
            FileLogger.writeLog(PublicConstants.logFn, "Loading updating tasks");
            Updater result = null;
            try
            {
                string tempFolder = PublicConstants.workingDir + PublicConstants.tempFolderName;
                XmlSerializer serializer = new XmlSerializer(this.GetType());
                // FileShare.None locks the file while it is read, so a concurrent writer or reader
                // fails instead of seeing a partial file.
                Stream fs = new FileStream(Path.Combine(tempFolder, "Tasks.xml"), FileMode.Open, FileAccess.Read, FileShare.None);

                result = (Updater)serializer.Deserialize(fs);
                fs.Close();

                FileLogger.writeLog(PublicConstants.logFn, "loaded " + Path.Combine(tempFolder, "Tasks.xml"));
            }
            catch (Exception ex)
            {
                result = null;
                FileLogger.writeLog(PublicConstants.logFn, "Failed " + ex.Message);
            }

            FileLogger.writeLog(PublicConstants.logFn, "End loading updating tasks");

            return result;
        }

        /// <summary>
        /// Compares LocalModule.Name with the wanted name, ignoring case, and returns the first
        /// match or null. A null wanted name throws.
        /// </summary>
        public UpdatingModule getByModuleName(string wantedModuleName)
        {
            foreach(UpdatingModule um in updatingModules)
            {
                if(um.LocalModule.Name.ToLower().Equals(wantedModuleName.ToLower()))
                {
                    return um;
                }
            }

            return null;
        }

        /// <summary>
        /// Moves kernel and then author to the end, so the list ends ...kernel, author. For example
        /// [author, a, kernel, b] becomes [a, b, kernel, author]. A module that is absent is simply
        /// not moved.
        /// </summary>
        public void PrepareForUninstall()
        {
            UpdatingModule moduleKernel = getByModuleName("kernel");
            UpdatingModule moduleAuthor = getByModuleName("author");
            if (moduleKernel != null)
            {
                updatingModules.Remove(moduleKernel);
                updatingModules.Add(moduleKernel);
            }

            if (moduleAuthor != null)
            {
                updatingModules.Remove(moduleAuthor);
                updatingModules.Add(moduleAuthor);
            }
        }

        /// <summary>
        /// Adapts each local install command line to the remote installer technology. When the
        /// technology changes between NSIS and MSI, the line is converted with ArgumentsConverter.
        /// For MSI targets, standard Windows Installer properties are then appended if they are
        /// missing.
        /// </summary>
        public void FixInstallCMDLines()
        {
            foreach (UpdatingModule um in updatingModules)
            {
                if (um.LocalModule.InstallerTechnology == InstallerTechnologies.InstallerTechnology.NSIS)
                {
                    if (um.RemoteModule.InstallerTechnology == InstallerTechnologies.InstallerTechnology.MSI)
                    {
                        um.LocalModule.CmdLnInst = ArgumentsConverter.ConvertInstallCmdNsis2Msi(um.LocalModule.CmdLnInst);
                    }
                }
                else
                    if (um.LocalModule.InstallerTechnology == InstallerTechnologies.InstallerTechnology.MSI)
                    {
                       if(um.RemoteModule.InstallerTechnology == InstallerTechnologies.InstallerTechnology.NSIS)
                       {
                           um.LocalModule.CmdLnInst = ArgumentsConverter.ConvertInstallCmdMsi2Nsis(um.LocalModule.CmdLnInst);
                       }
                    }

                if (um.RemoteModule.InstallerTechnology == InstallerTechnologies.InstallerTechnology.MSI)
                {
                    string cmdLn = um.LocalModule.CmdLnInst;
                    // The Contains checks are case-sensitive substring tests, so a line that
                    // already has a property in other casing gets a second copy. Example: "/qn"
                    // with Duid "abc" becomes /qn MSINEWINSTANCE=1 TRANSFORMS=":abc"
                    // REINSTALLMODE=maus.
                    if(!cmdLn.Contains("MSINEWINSTANCE=1"))
                    {
                        cmdLn += " MSINEWINSTANCE=1";
                    }

                    if(!cmdLn.Contains("TRANSFORMS="))
                    {
                        // In Windows Installer, a transform name starting with a colon refers to a
                        // transform stored inside the package, here one named after the Duid of
                        // localModules.
                        cmdLn += " TRANSFORMS=\":" + localModules.Duid + "\"";
                    }

                    if (!cmdLn.Contains("REINSTALLMODE=maus"))
                    {
                        cmdLn += " REINSTALLMODE=maus";
                    }

                    um.LocalModule.CmdLnInst = cmdLn;
                }
            }
        }

        /// <summary>
        /// Inserts kernel and then author at the front, so author ends up first. For example [a,
        /// kernel, b, author] becomes [author, kernel, a, b].
        /// </summary>
        public void PrepareForInstall()
        {
            UpdatingModule moduleKernel = getByModuleName("kernel");
            UpdatingModule moduleAuthor = getByModuleName("author");
            if (moduleKernel != null)
            {
                updatingModules.Remove(moduleKernel);
                updatingModules.Insert(0, moduleKernel);
            }

            if (moduleAuthor != null)
            {
                updatingModules.Remove(moduleAuthor);
                updatingModules.Insert(0, moduleAuthor);
            }
        }

        /// <summary>
        /// Writes restore.bat only when the kernel is among the updating modules, localModules is
        /// set, and the file named by telbeRaExeFileName exists. Any exception is logged and
        /// swallowed.
        /// </summary>
        public void GenerateRestoreFile()
        {
            FileLogger.writeLog(PublicConstants.logFn, "GenerateRestoreFile");
      
            try
            {
                bool kernelFound = false;
                foreach (UpdatingModule um in updatingModules)
                {
                    if (um.LocalModule.Name.ToLower().Equals("kernel"))
                    {
                        kernelFound = true;
                        break;
                    }
                }

                if(!kernelFound)
                {
                    FileLogger.writeLog(PublicConstants.logFn, "Kernel is not updating at this time, skip");
                    return;
                }


                if (this.localModules == null)
                {
                    FileLogger.writeLog(PublicConstants.logFn, "Local modules is unknown, skip");
                    return;
                }

                if (System.IO.File.Exists(this.telbeRaExeFileName))
                {
                    FileInfo fi =   new FileInfo(this.telbeRaExeFileName);
                    DirectoryInfo diFrom = fi.Directory;
                    // The batch file goes in the parent of the executable's directory. For
                    // example, for X\Y\app.exe it is written to X\restore.bat.
                    String modelsDir = diFrom.Parent.FullName;
                    String restorePath = modelsDir + "\\restore.bat";
                    String restoreLink = PublicConstants.RestoreURL + "?duid=" + this.localModules.Duid;
                    String restoreModules = "";
                    // Lists every installed module, not just the updating ones, as name=version
                    // with the name lowercased. Entries with a null name or version are skipped.
                    foreach(LocalModule lm in this.localModules.Modules)
                    {
                        if (lm.Name == null || lm.Version == null)
                            continue;
                        // In a cmd batch file, ^& is an escaped ampersand, so start receives one
                        // URL such as <RestoreURL>?duid=D&kernel=1.2&author=3.0 instead of
                        // treating & as a command separator.
                        restoreModules += "^&" + lm.Name.ToLower() + "=" + lm.Version;
                    }

                    // If no module qualifies, no file is written and any existing restore.bat is
                    // left as it is. Otherwise WriteAllText replaces the file.
                    if (restoreModules.Length > 0)
                    {
                        String restoreFormat = "start \"\" " + restoreLink + restoreModules; 
                        System.IO.File.WriteAllText(restorePath, restoreFormat);
                        FileLogger.writeLog(PublicConstants.logFn, "saved " + restoreFormat + " to " + restorePath);
                    } 
                }
                else
                {
                    FileLogger.writeLog(PublicConstants.logFn, "" + this.telbeRaExeFileName + "not found, skip");
                }
            }
            catch (Exception ex)
            {
                FileLogger.writeLog(PublicConstants.logFn, "error " + ex.Message);
            }
        }
    }
}
