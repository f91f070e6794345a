/*
 * Holds the updater's shared constants: version numbers, file and folder names, mutex names, a
 * registry key and download addresses. Many strings are built from updaterVers or camVers, so
 * changing one number renames them together. Fields are set once when the class initializes, while
 * logFn is recomputed on each read.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace GalnoRex.Model
{
    public static class PublicConstants
    {
        public static readonly int protocolVersion = 4;
        public static readonly int myVersion = 3;
        public static readonly int updaterVers = 16;
        public static readonly int camVers = 16;

        public static readonly string updaterstatus = "rl";

        public static readonly string containerName = "private";
        public static readonly string versionsFolder = "version-16";
        public static string logFn
        {
            // GetTempPath ends with a separator, so this yields, for example, the temp folder plus
            // "GalnoRexLog16.txt".
            get { return Path.GetTempPath() + "GalnoRexLog" + updaterVers.ToString() + ".txt"; }
        }

        public static readonly string dealerManifestName = "DealersManifestSOAP.ini";
        public static readonly string mainManifestName = "manifest.install";
        /// <summary>
        /// Static initializers run in textual order, so fields used here, like updaterVers, must
        /// stay declared above. With updaterVers at 16 this gives "GalnoRex16".
        /// </summary>
        public static readonly string tempFolderName = "GalnoRex" + updaterVers;
        /// <summary>
        /// The folder of the running executable, captured at class initialization. It is not
        /// readonly, so other code can reassign it.
        /// </summary>
        public static string workingDir = Path.GetDirectoryName(Application.ExecutablePath);

        public static readonly string parametersFileName = "GalnoRex" + updaterVers + "Parameters.ini";
      
        public static readonly string settingsFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)+ "/Dornezo Technology/TelbeRa/Version " + camVers+ "/";
        /// <summary>
        /// Depends on settingsFolder being initialized first. If it were declared below, the null
        /// would concatenate as empty and leave just "UpdaterSettings.ini".
        /// </summary>
        public static readonly string settingsFileName = settingsFolder + "UpdaterSettings.ini";

        public static readonly string updaterMutex = "Updater" + updaterVers + "_[B69E3781-67AE-4F71-97BF-D508A03E2786]";

        /// <summary>
        /// The query suffix is a random number from 0 to 999, picked once at class initialization,
        /// so every read in one process sees the same URL.
        /// </summary>
        public static readonly string updaterURL = "https://download.vendor.example/download/app/AppUpdater" + updaterVers + "/" + updaterstatus + "/GalnoRex.exe?" + new Random().Next(1000).ToString();

        public static readonly string updaterConfigURL = "https://download.vendor.example/download/app/AppUpdater" + updaterVers + "/" + updaterstatus + "/GalnoRex.exe.config?" + new Random().Next(1000).ToString();


        public static readonly string criticalsURL = "https://download.vendor.example/download/app/AppUpdaterCommon/Criticals.txt?" + new Random().Next(1000).ToString();

        public static readonly string RestoreURL = "https://webservices.vendor.example/Restore";

        public static readonly string updaterAppDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Dornezo Technology\\TelbeRa\\Version " + camVers + "\\updater";
        public static readonly string regkey = "SOFTWARE\\Dornezo Technology\\TelbeRa " + camVers;
        public static readonly string camMutex = "TelbeRa" + camVers + "_[390AD47B-22C4-43CC-9CE0-E1EA057DF0AD]";
        /// <summary>
        /// One mutex name in three spellings, differing only in prefix: none, "Global/" and
        /// "Global\". Windows object naming treats only the backslash form as the global namespace
        /// prefix.
        /// </summary>
        public static readonly string camMutex1 = "Global/TelbeRa" + camVers + "_[390AD47B-22C4-43CC-9CE0-E1EA057DF0AD]";
        public static readonly string camMutex2 = "Global\\TelbeRa" + camVers + "_[390AD47B-22C4-43CC-9CE0-E1EA057DF0AD]";

        /// <summary>
        /// Like workingDir, these two are public and not readonly.
        /// </summary>
        public static string IsInsideDornezoOfficeURL = "http://builder.office.vendor.example/checkinternal.html?nocache";
        public static string IsInsideDornezoOfficeURLControlValue = "{D19D01D9-F823-444E-A24D-035140AD7823}";
    }
}
