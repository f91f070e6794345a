using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using LicenseManagerLib.Model.Common;

namespace LicenseManagerGUI
{
    public partial class App
    {
        /// <summary>
        /// The licence files in the licence folders that ScanLocalFiles reads: container
        /// licences (*.stjc) and CAM licences (*.stj).
        /// </summary>
        private void GetPotentialKasLicenseFilesByType(ref List<string> containerFilesPaths, ref List<string> camFilesPaths)
        {
            containerFilesPaths.AddRange(FilesIn(PublicConstants.CONTAINER_LICENSES_DIR, ".stjc"));
            camFilesPaths.AddRange(FilesIn(PublicConstants.CAM_LICENSES_DIR, ".stj"));
        }

        // The extension is compared whole: the pattern "*.stj" would also match ".stjc" on Windows.
        private static IEnumerable<string> FilesIn(string folder, string extension)
        {
            if (!Directory.Exists(folder))
                return new string[0];
            return Directory.GetFiles(folder, "*" + extension).Where(f => string.Equals(Path.GetExtension(f), extension, StringComparison.OrdinalIgnoreCase));
        }
    }
}
