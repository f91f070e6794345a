/*
 * Builds the list of modules the server offers for one dealer id and build. scanServer asks the
 * SOAP service whether this updater version is supported and whether updating is allowed. It then
 * recreates a temp folder, downloads the main manifest through a temporary link and reads its
 * Modules_<build> section. RemoveDuplicateModules filters those keys. Each remaining module's
 * manifest is then fetched and parsed in parallel into a RemoteModule, which is appended to the
 * shared modules list. Temporary links and manifest files are deleted once read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using GalnoRex.Model.Local;
using GalnoRex.Model.Logger;
using IxviBex.ServiceReference;
using SCStatistic.Model.Ini;
using GalnoRex.Helpers;

namespace GalnoRex.Model.Remote
{
    public class RemoteModulesManager
    {
        /// <summary>
        /// Filled only by scanServer, from several threads at once, so each Add happens under a
        /// lock on this list. The order of entries follows when each thread finishes, not the order
        /// in the manifest.
        /// </summary>
        private List<RemoteModule> modules = new List<RemoteModule>();

        public List<RemoteModule> Modules
        {
            get { return modules; }
        }

        /// <summary>
        /// Returns false when the updater version is unsupported, when canUpdate returns 0, or when
        /// an exception leaves the main download block. Failures for single modules are only
        /// logged, so true can come back with fewer modules or none.
        /// </summary>
        public bool scanServer(String duid, string build)
        {
            // Result of the operation
            bool result = true;
            FileLogger.writeLog(PublicConstants.logFn, "before DornezoSOAPServicePortTypeClient");
            DornezoSOAPServicePortTypeClient srv = new DornezoSOAPServicePortTypeClient("DornezoSOAPServiceSOAP12port_http");
            FileLogger.writeLog(PublicConstants.logFn, "after DornezoSOAPServicePortTypeClient");
            // This one ClientInfo goes with every getModuleLink and deleteLink call in the scan.
            ClientInfo ci = new ClientInfo();
            ci.clientType = "updater";
            ci.id = "some updater";
            ci.myLanguage = "russian";
            // Removing previously existed modules
            modules.Clear();

            // An empty moduleName together with mainManifestName as the file asks the service for
            // the top-level manifest in the configured container and versions folder.
            InstallationModule im = new InstallationModule();
            im.architecture = "";
            im.container = PublicConstants.containerName;
            im.versionsFolder = PublicConstants.versionsFolder;
            im.version = "";
            im.timestamp = "";
            im.status = "";
            im.moduleName = "";
            im.fileName = PublicConstants.mainManifestName;
            im.dealerId = duid;
            FileLogger.writeLog(PublicConstants.logFn, "Check is updaterSupported " + PublicConstants.myVersion);
            // Checking in the cloud if updater is supported
            try
            {
                // An exception during this check is handled the same way as an unsupported
                // version: it is logged and false is returned.
                if (!srv.isUpdaterSupported(PublicConstants.myVersion))
                {
                    FileLogger.writeLog(PublicConstants.logFn, "Unsupported updater " + PublicConstants.myVersion);
                    return false;
                }
            }
            catch (Exception e)
            {
                FileLogger.writeLog(PublicConstants.logFn, "Error scanning server: " + e.Message);
                return false;
            }

            FileLogger.writeLog(PublicConstants.logFn, "Check is updater restricted " + duid);

            // Checking in the cloud if updating has been restricted
            int updatingResult = srv.canUpdate(duid);
            // Only a result of 0 stops the scan; any other value lets it go on.
            if (updatingResult == 0)
            {
                FileLogger.writeLog(PublicConstants.logFn, "Updating restricted at server for " + duid);
                return false;
            }
            
        // Each updating session has its own temp folder
        string tempDir = PublicConstants.workingDir + PublicConstants.tempFolderName;
        // Deleting and recreating the folder throws away files from an earlier session. A failure
        // in either step is only logged and the scan continues.
        if (System.IO.Directory.Exists(tempDir))
        {
            try
            {
                System.IO.Directory.Delete(tempDir, true);
                FileLogger.writeLog(PublicConstants.logFn, "Deleted " + tempDir);
            }
            catch (Exception e)
            {
                FileLogger.writeLog(PublicConstants.logFn, e.Message);
            }
        }

        try
        {
            System.IO.Directory.CreateDirectory(tempDir);
            FileLogger.writeLog(PublicConstants.logFn, "Created " + tempDir);
        }
        catch (Exception e)
        {
            FileLogger.writeLog(PublicConstants.logFn, e.Message);
        }

        // Only the main manifest file and the module manifests it lists are needed.
        String manifestsFolder = Path.Combine(tempDir, "manifests");
        // An old manifests folder is found here mainly when deleting the temp folder above did not
        // fully succeed.
        if (System.IO.Directory.Exists(manifestsFolder))
        {
            try
            {
                System.IO.Directory.Delete(manifestsFolder, true);
                FileLogger.writeLog(PublicConstants.logFn, "Deleted " + manifestsFolder);
            }
            catch (Exception e)
            {
                FileLogger.writeLog(PublicConstants.logFn, "Failed " + e.Message);
            }
        }
        System.IO.Directory.CreateDirectory(manifestsFolder);
        FileLogger.writeLog(PublicConstants.logFn, "Created " + manifestsFolder);

        try
        {
            FileLogger.writeLog(PublicConstants.logFn, "Request temp link " + im.container + ":" + im.versionsFolder + "/" + im.moduleName + "/" + im.fileName);

            // This link is temporary. The finally below deletes it after the main manifest has
            // been handled, even if handling fails.
            String manifestLink = srv.getModuleLink(im, ci);

            FileLogger.writeLog(PublicConstants.logFn, "Got temp link " + manifestLink);

            Boolean isInsideDornezoOffice = Program.IsInsideDornezoOffice();

                // Walk the module tree: need to fetch Module_build
                if (manifestLink != null && manifestLink.Length > 0)
                {
                    String tmpFn = Path.Combine(manifestsFolder, "mainManifest.install");


                    WebClientEx webClient = new WebClientEx();

                    try
                    {
                        FileLogger.writeLog(PublicConstants.logFn, "Download " + manifestLink + " to " + tmpFn);
                        webClient.DownloadFile(manifestLink, tmpFn);

                        if (System.IO.File.Exists(tmpFn))
                        {
                            FileLogger.writeLog(PublicConstants.logFn, "Downloaded " + manifestLink + " to " + tmpFn);
                            INIFile iniFile = new INIFile(tmpFn);

                            // When build is "release_cadidat" in any letter case and the manifest
                            // has no section with exactly that name, the build becomes
                            // "release_candidat" before the Modules_ section is read.
                            if (build.ToLower().Equals("release_cadidat"))
                            {
                                if (!iniFile.DoesSectionExist(build))
                                {
                                    build = "release_candidat";
                                }
                            }
                            // A null key asks for all key names in the Modules_<build> section.
                            // Each key names a module, and its value is where that module's
                            // manifest lives.
                            String[] moduleNames = iniFile.GetPrivateProfileString("Modules_" + build, null, null, tmpFn);

                            FileLogger.writeLog(PublicConstants.logFn, "read " + "Modules_" + build);

                            moduleNames = RemoveDuplicateModules(moduleNames, isInsideDornezoOffice, build, iniFile);

                            FileLogger.writeLog(PublicConstants.logFn, "Parallel execution started");
                                // Each iteration uses its own WebClientEx, built with a
                                // three-second TimeSpan. srv, ci, iniFile and manifestsFolder are
                                // shared between iterations, and the modules list is the only
                                // thing written to, under its lock.
                                Parallel.ForEach(moduleNames, curKey => 
                                {
                                using (WebClientEx webClientEx = new WebClientEx(new TimeSpan(0, 0, 0, 3))){
                                    FileLogger.writeLogThreadSafe(PublicConstants.logFn, curKey + ": " + "Parallel moduleName is " + curKey);
                                    FileLogger.writeLogThreadSafe(PublicConstants.logFn, curKey + ": " + "Found " + curKey);
                                    // The mirror suffix is dropped in either letter case, so a
                                    // mirror entry gets the same module name and temp file name as
                                    // its main entry; for example, "Viewer_Mirror" becomes
                                    // "Viewer".
                                    String moduleName = curKey.Replace("_Mirror", "");
                                    moduleName = moduleName.Replace("_mirror", "");
                                    FileLogger.writeLogThreadSafe(PublicConstants.logFn, curKey + ": " + "ModuleName is " + moduleName);
                                    // The name becomes part of a file path. An empty name, or one
                                    // with characters that are invalid in file names, is skipped
                                    // before any download.
                                    if (moduleName.Length == 0 || moduleName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                                    {
                                        FileLogger.writeLogThreadSafe(PublicConstants.logFn, curKey + ": " + "Skipping invalid module name " + moduleName);
                                        return;
                                    }

                                    String tmpFn2 = Path.Combine(manifestsFolder, "tempManifest_" + moduleName + ".ini");
                                    // Looked up with the original key, mirror suffix included,
                                    // because that is the key stored in the section.
                                    String url = iniFile["Modules_" + build, curKey];
                                    FileLogger.writeLogThreadSafe(PublicConstants.logFn, curKey + ": " + "URL for " + moduleName + " is " + url);
                                    String moduleTempLink2 = null;
                                    try
                                    {
                                        if (url.Contains("http://"))
                                        {
                                            try
                                            {
                                                FileLogger.writeLogThreadSafe(PublicConstants.logFn, curKey + ": " + "Downloading " + url + " to " + tmpFn2);
                                                webClientEx.DownloadFile(url, tmpFn2);
                                            }
                                            catch (Exception e)
                                            {
                                                FileLogger.writeLogThreadSafe(PublicConstants.logFn, curKey + ": " + "Failed " + e.Message);
                                            }

                                        }
                                        else
                                        {
                                            try
                                            {
                                                FileLogger.writeLogThreadSafe(PublicConstants.logFn, curKey + ": " + "Request temp link from cloud ");
                                                // A path with fewer than four parts throws when
                                                // indexed. The catch below logs it, and no manifest
                                                // file is written.
                                                String[] uriParts = url.Split('/');

                                                InstallationModule tmpIm = new InstallationModule();
                                                tmpIm.architecture = "";
                                                tmpIm.container = PublicConstants.containerName;
                                                tmpIm.versionsFolder = PublicConstants.versionsFolder;
                                                tmpIm.version = "";
                                                tmpIm.timestamp = "";

                                                // parts: 0 dealer id, 1 module name, 2 status, 3 file name

                                                tmpIm.status = uriParts[2];
                                                tmpIm.moduleName = uriParts[1];
                                                tmpIm.fileName = uriParts[3];
                                                tmpIm.dealerId = uriParts[0];

                                                FileLogger.writeLogThreadSafe(PublicConstants.logFn, curKey + ": " + "Request temp link from cloud " + tmpIm.moduleName + " " + tmpIm.fileName);
                                                moduleTempLink2 = srv.getModuleLink(tmpIm, ci);

                                                FileLogger.writeLogThreadSafe(PublicConstants.logFn, curKey + ": " + "Got temp link " + moduleTempLink2);

                                                // A null or empty link means nothing is downloaded,
                                                // so the finally block finds no file and adds no
                                                // module.
                                                if (moduleTempLink2 != null && moduleTempLink2.Length > 0)
                                                {
                                                    FileLogger.writeLogThreadSafe(PublicConstants.logFn, curKey + ": " + "Downloading " + moduleTempLink2 + " to " + tmpFn2);
                                                    webClientEx.DownloadFile(moduleTempLink2, tmpFn2);
                                                }
                                            }
                                            catch (Exception e)
                                            {
                                                FileLogger.writeLogThreadSafe(PublicConstants.logFn, curKey + ": " + "Failed " + e.Message);
                                            }
                                        }
                                    }
                                    finally
                                    {
                                        // here we read modules from Modules_beta or Modules_release 
                                        // .install file located inside bin or bin64, folders on the server
                                        FileLogger.writeLogThreadSafe(PublicConstants.logFn, curKey + ": " + "Reading " + tmpFn2);

                                        // A missing file, whether from a failed download or a
                                        // skipped request, simply produces no RemoteModule for
                                        // this key.
                                        if (System.IO.File.Exists(tmpFn2))
                                        {
                                            try
                                            {
                                                FileLogger.writeLogThreadSafe(PublicConstants.logFn, curKey + ": " + "Found " + tmpFn2);


                                                INIFile iniFile2 = new INIFile(tmpFn2);

                                                // IntPtr.Size is 8 in a 64-bit process, so that
                                                // process reads the bin64 section and any other
                                                // reads bin.
                                                String binFolder = "bin";
                                                if (IntPtr.Size == 8)
                                                {
                                                    binFolder = binFolder + "64";
                                                    FileLogger.writeLogThreadSafe(PublicConstants.logFn, curKey + ": " + "x64 mode");
                                                } 
                                                
                                                    RemoteModule remoteModule = new RemoteModule();
                                                    remoteModule.Filename = moduleName + ".exe";
                                                    remoteModule.Name = moduleName;
                                                    FileLogger.writeLogThreadSafe(PublicConstants.logFn, curKey + ": " + "Name " + remoteModule.Name);
                                                    // The installer URL sets the file extension: a URL
                                                    // ending in ".msi" in any letter case gives
                                                    // moduleName + ".msi", and anything else gives
                                                    // ".exe". If fileUrl is null, ToLower throws and the
                                                    // catch below skips this module.
                                                    String fileUrl = iniFile2[binFolder, "file"];
                                                    remoteModule.Urls.Add(fileUrl);
                                                    String extension = ".exe";
                                                    if (fileUrl.ToLower().EndsWith(".msi"))
                                                    {
                                                        extension = ".msi";
                                                    }
                                                    remoteModule.Filename = moduleName + extension;
                                                    FileLogger.writeLogThreadSafe(PublicConstants.logFn, curKey + ": " + "Filename " + remoteModule.Filename);
                                                    FileLogger.writeLogThreadSafe(PublicConstants.logFn, curKey + ": " + "URL " + iniFile2[binFolder, "file"]);
                                                    remoteModule.Version = iniFile2["common", "version"];
                                                    FileLogger.writeLogThreadSafe(PublicConstants.logFn, curKey + ": " + "Version is " + remoteModule.Version);
                                                    // Without an MD5 key the expected checksum becomes
                                                    // "0", and UpdatingModule later compares that value
                                                    // with the downloaded file's hash.
                                                    if (iniFile2.DoesParameterExist(binFolder, "MD5"))
                                                    {
                                                        remoteModule.Md5 = iniFile2[binFolder, "MD5"];
                                                    }
                                                    else
                                                    {
                                                        remoteModule.Md5 = "0";
                                                    }
                                                    FileLogger.writeLogThreadSafe(PublicConstants.logFn, curKey + ": " + "md5 is " + remoteModule.Md5);

                                                    // Missing Timestamp or HotFix keys give empty
                                                    // strings. An empty TimeStamp makes
                                                    // needUpdateAfterSilencePeriod fall back to the
                                                    // plain version comparison.
                                                    if (iniFile2.DoesParameterExist("build", "Timestamp"))
                                                    {
                                                        remoteModule.TimeStamp = iniFile2["build", "Timestamp"];

                                                    }
                                                    else
                                                    {
                                                        remoteModule.TimeStamp = "";
                                                    }
                                                    FileLogger.writeLogThreadSafe(PublicConstants.logFn, curKey + ": " + "TimeStamp is " + remoteModule.TimeStamp);

                                                    if (iniFile2.DoesParameterExist("common", "HotFix"))
                                                    {
                                                        remoteModule.HotFix = iniFile2["common", "HotFix"];

                                                    }
                                                    else
                                                    {
                                                        remoteModule.HotFix = "";
                                                    }
                                                    FileLogger.writeLogThreadSafe(PublicConstants.logFn, curKey + ": " + "HotFix is " + remoteModule.HotFix);
                                                    // The lock stops parallel iterations from adding to
                                                    // the shared list at the same moment.
                                                    lock (modules) { modules.Add(remoteModule); }

                                            }
                                            catch (Exception e)
                                            {
                                            FileLogger.writeLogThreadSafe(PublicConstants.logFn, curKey + ": " + "Failed " + e.Message);
                                            }
                                        }


                                        if (moduleTempLink2 != null)
                                        {
                                            FileLogger.writeLogThreadSafe(PublicConstants.logFn, curKey + ": " + "Delete temp link " + moduleTempLink2);   
                                            srv.deleteLink(moduleTempLink2, ci);
                                        }
                                        // The per-module manifest is removed whether or not it was
                                        // parsed. File.Delete does nothing when the file does not
                                        // exist.
                                        System.IO.File.Delete(tmpFn2);
                                        FileLogger.writeLogThreadSafe(PublicConstants.logFn, curKey + ": " + "Delete temp file " + tmpFn2);
                                    }
                                }
                              });
                                FileLogger.writeLog(PublicConstants.logFn, "Parallel execution finished");
                        }

                    }
                    finally
                    {
                        // Deleting temp link
                        FileLogger.writeLog(PublicConstants.logFn, "Delete temp link " + manifestLink);
                        // Runs after the parallel loop has finished, or after the main download
                        // failed, so the main manifest link is released in every case once it has
                        // been obtained.
                        srv.deleteLink(manifestLink, ci);
                    }
                }
                                
        }
        catch (Exception e)
        {
            // Any exception from the link request, the main download or the manifest reading ends
            // the scan with false. Modules already added stay in the list.
            FileLogger.writeLog(PublicConstants.logFn, "Failed " + e.Message);
            return false;
        }

        return result;

    }

        private String[] RemoveDuplicateModules(String[] moduleNames, bool isInsideDornezoOffice, String build, INIFile iniFile)
        {
            List<String> tmpModuleNames = new List<String>();
            foreach(String moduleName in moduleNames){
                String url = iniFile["Modules_" + build, moduleName];
                if (url == null || url.Trim().Length == 0) continue; // empty string set - ignore
                if (url.Contains("http://") && !isInsideDornezoOffice) continue;
                
                String mirrorTrimmedModuleName = moduleName.Replace("_Mirror", "").Replace("_mirror", "");
                if (!tmpModuleNames.Any(n => n.Replace("_Mirror", "").Replace("_mirror", "") == mirrorTrimmedModuleName))
                {
                    tmpModuleNames.Add(moduleName);
                }

            }
            return tmpModuleNames.ToArray();
        }    
    }
}
