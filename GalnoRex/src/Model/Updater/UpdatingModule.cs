/*
 * Pairs a server-side RemoteModule with the installed LocalModule to decide whether to update and
 * whether a downloaded file is intact. needUpdate compares dotted version numbers part by part.
 * needUpdateAfterSilencePeriod adds a waiting time based on the build timestamps. isValid and
 * isValidMD5 check the file named by RemoteModule.Filename against the expected checksum. Both
 * modules must be set for the checks to give a positive answer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalnoRex.Model.Logger;

namespace GalnoRex.Model.Updater
{
    public class UpdatingModule
    {
        private Remote.RemoteModule remoteModule;
        private Local.LocalModule localModule;
        
        public Remote.RemoteModule RemoteModule{
            get{return remoteModule;}
            set{remoteModule = value;}
        }
        
        public Local.LocalModule LocalModule{
            get{return localModule;}
            set{localModule = value;}
        }

        private int downloadsAttempsCnt = 0;

        public int DownloadsAttempsCnt
        {
            get { return downloadsAttempsCnt; }
            set { downloadsAttempsCnt = value; }
        }

        /// <summary>
        /// Compares the hash of the file at remoteModule.Filename with the expected checksum,
        /// ignoring letter case. Unlike isValid, it checks neither for null modules nor whether the
        /// file exists first.
        /// </summary>
        public bool isValidMD5()
         {
             String downloadedHash = Md5.GetHash(remoteModule.Filename).ToLower();
             GalnoRex.Model.Logger.FileLogger.writeLog(PublicConstants.logFn, "Server: " + downloadedHash);
             GalnoRex.Model.Logger.FileLogger.writeLog(PublicConstants.logFn, "Downloaded: " + remoteModule.Md5.ToLower());
             if (!downloadedHash.Equals(remoteModule.Md5.ToLower())) return false;
             return true;
         }
        
        /// <summary>
        /// Returns false when either module is missing or the file is absent. Otherwise it returns
        /// true only if the file's hash matches the expected MD5, ignoring letter case.
        /// </summary>
        public bool isValid(){
            if (remoteModule == null) return false;
            if (localModule == null) return false;
            if (!System.IO.File.Exists(remoteModule.Filename))
            {
                GalnoRex.Model.Logger.FileLogger.writeLog(PublicConstants.logFn, "File not found: " + remoteModule.Filename);
                return false;
            }
            GalnoRex.Model.Logger.FileLogger.writeLog(PublicConstants.logFn, "File: " + remoteModule.Filename + " md5 is " + Md5.GetHash(remoteModule.Filename).ToLower());
            GalnoRex.Model.Logger.FileLogger.writeLog(PublicConstants.logFn, "Wanted md5 is: " + remoteModule.Md5.ToLower());
            if (!Md5.GetHash(remoteModule.Filename).ToLower().Equals(remoteModule.Md5.ToLower())) return false;
            GalnoRex.Model.Logger.FileLogger.writeLog(PublicConstants.logFn, "md5 is same");
            return true;
        }

        /// <summary>
        /// A five-part version drops its fourth part, so "25.2.0.7.1" becomes 25, 2, 0, 1. Any
        /// other length is returned unchanged.
        /// </summary>
        private string[] NormalizeVersion(string[] version)
        {
            List<string> lst = version.ToList();
            if (lst.Count == 5)
            {
                lst.RemoveAt(3);
            }
            return lst.ToArray();
        }

        /// <summary>
        /// Walks the local parts in order and decides at the first difference. For local "25.2.0"
        /// and remote "25.4.0", the first parts are both 25, then 4 &gt; 2 gives true. Equal
        /// versions give false, and so does a remote with extra parts beyond the local length.
        /// </summary>
        public bool needUpdate(){
            bool result = false;
            if (localModule == null || remoteModule == null) return false;
            try
            {
                // We compare versions string step by step: "25.2.0"<"25.4.0"  
                String[] localVersion = NormalizeVersion(localModule.Version.Split('.')),
                remoteVersion = NormalizeVersion(remoteModule.Version.Split('.'));
                for (int i = 0; i < localVersion.Length; i++)
                {
                    // A non-numeric part, a null version, or a remote version with fewer parts
                    // than the local one throws here. The catch then returns true, so an
                    // unreadable version leads to an update.
                    int localVersionInt = Convert.ToInt32(localVersion[i]),
                        remoteVersionInt = Convert.ToInt32(remoteVersion[i]);
                    if (remoteVersionInt > localVersionInt)
                    {
                        return true;
                    }
                    else if (remoteVersionInt < localVersionInt)
                    {
                        GalnoRex.Model.Logger.FileLogger.writeLog(PublicConstants.logFn, "No need to update ");
                        return false;
                    }
                }
                
            }
            catch (Exception e)
            {
                GalnoRex.Model.Logger.FileLogger.writeLog(PublicConstants.logFn, "Failed " + e.Message);
                result = true;
            }
            GalnoRex.Model.Logger.FileLogger.writeLog(PublicConstants.logFn, "No need to update ");
            return result;
        }
		
		/// <summary>
		/// A period of 0 returns needUpdate as it is. Otherwise, when both timestamps are present,
		/// an update is reported only if the remote build is more than the given number of seconds
		/// newer than the local one; for example, 86400 requires more than a day between them.
		/// Missing or unparseable timestamps fall back to needUpdate.
		/// </summary>
		public bool needUpdateAfterSilencePeriod(int silencePeriodAfterReleaseInSeconds){
			bool updateNeeded = needUpdate();
			if (silencePeriodAfterReleaseInSeconds == 0) return updateNeeded;
			if (!updateNeeded) return false;
			if ((remoteModule.TimeStamp != null) && (remoteModule.TimeStamp.Length > 0) && 
				(localModule.Timestamp != null) && (localModule.Timestamp.Length > 0)){
			String timestampFormat = "yyyy-MM-dd_HH-mm-ss";
			try
				{
					DateTime remoteModuleTimestamp = DateTime.ParseExact(remoteModule.TimeStamp, timestampFormat, System.Globalization.CultureInfo.InvariantCulture); // format example: 2014-02-26_13-17-25
					DateTime localModuleTimestamp = DateTime.ParseExact(localModule.Timestamp, timestampFormat, System.Globalization.CultureInfo.InvariantCulture);
					return remoteModuleTimestamp > localModuleTimestamp.AddSeconds(silencePeriodAfterReleaseInSeconds);
				}
				catch (Exception)
				{
					return updateNeeded;
				}
			} 
			else{
				return updateNeeded;
			}
		}

    }
}
