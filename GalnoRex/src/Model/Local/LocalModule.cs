/*
 * Stores the text fields and installer technology that describe one module. Each field has a
 * get/set property, and ToString joins every field into a single name=value line.
 */
using System;
using Newtonsoft.Json;
using Microsoft.Win32;
using GalnoRex.Model.Logger;


namespace GalnoRex.Model.Local
{
    /// <summary>
    /// One installed module as read from its registry subkey; the strings stay null until loaded,
    /// except productCode, which starts empty.
    /// </summary>
    public class LocalModule
    {
        /// <summary>
        /// Leaves every field at its initializer, so a new instance holds null strings, an empty
        /// product code and NSIS until the properties are set.
        /// </summary>
        public LocalModule()
        {
        }

        /// <summary>
        /// Name
        /// </summary>
        private string name;
        /// <summary>
        /// The uninstall file name, both command lines, the timestamp and the version are kept as
        /// plain strings, with no parsing or format check.
        /// </summary>
        private string filenarmeUninst;
        private string cmdLnInst;
        private string cmdLnUninst;
        private string timestamp;
        private string version;

        private string registryKey = null;

        /// <summary>
        /// This field is public as well as backing ProductCode, so code that writes it directly and
        /// code that uses the property see the same value.
        /// </summary>
        public string productCode = "";

        /// <summary>
        /// NSIS is the default when nothing has been loaded from the registry.
        /// </summary>
        private InstallerTechnologies.InstallerTechnology installerTechnology = InstallerTechnologies.InstallerTechnology.NSIS;
        /// <summary>
        /// Every property passes straight through to its field with no validation, so null or empty
        /// values are accepted and stored as given.
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public string FilenarmeUninst
        {
            get
            {
                return filenarmeUninst;
            }
            set
            {
                filenarmeUninst = value;
            }
        }
        public string CmdLnInst
        {
            get
            {
                return cmdLnInst;
            }
            set
            {
                cmdLnInst = value;
            }
        }
        public string CmdLnUninst
        {
            set
            {
                cmdLnUninst = value;
            }
            get
            {
                return cmdLnUninst;
            }
        }
        public string Timestamp
        {
            get
            {
                return timestamp;
            }
            set
            {
                timestamp = value;
            }
        }
        public string Version
        {
            get
            {
                return version;
            }
            set
            {
                version = value;
            }
        }

        public string RegistryKey
        {
            get { return registryKey; }
            set { registryKey = value; }
        }

        
        public string ProductCode
        {
            get { return productCode; }
            set { productCode = value; }
        }

        public GalnoRex.Model.InstallerTechnologies.InstallerTechnology InstallerTechnology
        {
            get { return installerTechnology; }
            set { installerTechnology = value; }
        }

        /// <summary>
        /// This hides object.ToString rather than overriding it, so it only runs when called
        /// through a LocalModule reference.
        /// </summary>
        public string ToString()
        {
            // Null fields concatenate as empty text, so an unloaded module gives "name=;
            // filenameUninst=; cmdLnInst=; CmdLnUninst=; TimeStamp=; version=; registryKey=;
            // InstallerTechnology=NSIS; ProductCode=".
            return "name=" + name + "; filenameUninst=" + filenarmeUninst + "; cmdLnInst=" + cmdLnInst + "; CmdLnUninst=" + 
                cmdLnUninst + "; TimeStamp=" + timestamp + "; version=" + version + "; registryKey=" + registryKey +
                "; InstallerTechnology=" + installerTechnology.ToString() + "; ProductCode=" + productCode;
        }
    }
}
