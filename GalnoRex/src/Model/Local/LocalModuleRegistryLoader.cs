/*
 * Copies one component's registry values into a LocalModule and reports whether every read
 * succeeded.
 */
using System;
using Microsoft.Win32;
using Newtonsoft.Json;
using GalnoRex.Model.Logger;

namespace GalnoRex.Model.Local
{
    public static class LocalModuleRegistryLoader
    {
        /// <summary>
        /// Scans the registry key that the installer provides for this module.
        /// </summary>
        static public bool loadFromRegistryKey(RegistryKey rk, LocalModule lm)
        {
            bool result = false;
            // A null key or a null module returns false without touching anything.
            if (rk != null && lm != null)
            {
                try
                {
                    // GetValue returns null for a missing value, and Convert.ToString turns null
                    // into an empty string, so absent entries become empty fields rather than
                    // errors.
                    lm.CmdLnInst = Convert.ToString(rk.GetValue("CmdLine"));
                    lm.CmdLnUninst = Convert.ToString(rk.GetValue("uninstallParameters"));
                    lm.FilenarmeUninst = Convert.ToString(rk.GetValue("Remote"));
                    lm.Timestamp = Convert.ToString(rk.GetValue("timestamp"));
                    lm.Version = Convert.ToString(rk.GetValue("version"));
                    lm.RegistryKey = rk.Name;
                    lm.ProductCode = Convert.ToString(rk.GetValue("ProductCode"));
                    lm.InstallerTechnology = InstallerTechnologies.FromString(Convert.ToString(rk.GetValue("technology")));

                    FileLogger.writeLog(PublicConstants.logFn, "Loaded " + lm.ToString());
                    result = true;
                }
                catch (Exception) { result = false; }


            }
            return result;
        }


    }
}
