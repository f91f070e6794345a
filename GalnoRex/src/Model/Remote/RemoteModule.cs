/*
 * Describes one module offered by the server: name, version, checksum, download URLs, local file
 * name, build timestamp and hot-fix text. RemoteModulesManager fills these from each module
 * manifest, and UpdatingModule compares them with the installed LocalModule.
 */
using System;
using System.Collections.Generic;
using GalnoRex.Model.Local;

namespace GalnoRex.Model.Remote
{
    public class RemoteModule
    {
        private List<String> urls = new List<string>();
        private String name;
        private String version;
        private String md5;
        private String filename = null;
        private String timeStamp = "";
        private String hotFix = "";

        public String Name
        {
            get { return name; }
            set { name = value; }
        }

        public String Version
        {
            get { return version; }
            set { version = value; }
        }

        public String Md5
        {
            get { return md5; }
            set { md5 = value; }
        }

        /// <summary>
        /// The list has only a getter, so callers add URLs to it instead of replacing it.
        /// </summary>
        public List<String> Urls
        {
            get { return urls; }
        }

        public String Filename
        {
            get { return filename; }
            set { filename = value; }
        }

        public String TimeStamp
        {
            get { return timeStamp; }
            set { timeStamp = value; }
        }

        public String HotFix
        {
            get { return hotFix; }
            set { hotFix = value; }
        }
        /// <summary>
        /// Worked out from Filename. A name ending in ".msi" in any letter case, for example
        /// "Tool.MSI", gives MSI. Every other name, including a null Filename, gives NSIS.
        /// </summary>
        public InstallerTechnologies.InstallerTechnology InstallerTechnology
        {
            get
            {
                if (Filename != null)
                {
                    if (Filename.ToLower().EndsWith(".msi"))
                    {
                        return InstallerTechnologies.InstallerTechnology.MSI;
                    }
                }
                return InstallerTechnologies.InstallerTechnology.NSIS;
            }
        }

        public RemoteModule() { 
        
        }
    }
}
