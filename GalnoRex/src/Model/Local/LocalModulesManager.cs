/*
 * Keeps the list of locally installed modules found under one product registry key, together with
 * the dealer id and build read from it. scanRegistry rebuilds the list from the Components subkeys
 * through LocalModuleRegistryLoader, then fills blank install command lines from other modules.
 * SaveLocalModulesInfo writes the current list to a JSON file. Modules returns the internal list
 * itself, so a caller that changes it changes this manager.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using Microsoft.Win32;
using Newtonsoft.Json;
using GalnoRex.Model.Logger;

namespace GalnoRex.Model.Local
{
    public class LocalModulesManager
    {
        private List<LocalModule> modules = new List<LocalModule>();
        private string duid;
        private string build;

        public string Duid
        {
            get { return duid; }
            set { duid = value; }
        }

        public string Build
        {
            get { return build; }
            set { build = value; }
        }

        public List<LocalModule> Modules
        {
            get
            {
                return this.modules;
            }
        }

   


        /// <summary>
        /// In TelbeRa 4.0 some commands lines in registry are empty.
        /// Backward compatibility.
        /// </summary>
        private void fixEmptyCmdLines()
        {
            // Each module with a null or blank install command line takes its line from the first
            // module in list order that has a non-blank line and the same installer technology.
            // With no such donor the line stays blank. A module filled earlier in the loop can
            // donate to later ones.
            foreach (LocalModule current in modules)
            {
                if (current.CmdLnInst == null || current.CmdLnInst.Trim().Length == 0)
                {
                    foreach (LocalModule donor in modules)
                    {
                        if (donor.CmdLnInst != null && donor.CmdLnInst.Trim().Length > 0)
                        {
                            if (current.InstallerTechnology == donor.InstallerTechnology)
                            {
                                current.CmdLnInst = donor.CmdLnInst;
                                FileLogger.writeLog(PublicConstants.logFn, "Suitable donor is " + donor.Name + ". New CmdLine for " + current.Name + " is " + current.CmdLnInst);
                                break;
                            }
                        }
                    }
                }
            }
        }


        public bool scanRegistry(RegistryKey regKey)
        {

            bool result = true;
            // A missing DealerID becomes an empty string, so ToLower cannot fail. Two particular
            // ids are shortened to Ru and En, compared without regard to case.
            duid = Convert.ToString(regKey.GetValue("DealerID"));
            if (duid.ToLower().Equals("ru_dornezo"))
            {
                duid = "Ru";
            }
            if (duid.ToLower().Equals("en_dornezo"))
            {
                duid = "En";
            }
            build = Convert.ToString(regKey.GetValue("SelectedBuild")).ToLower();

            FileLogger.writeLog(PublicConstants.logFn,"Dealer id is "  +  duid);
            FileLogger.writeLog(PublicConstants.logFn, "build is " + build);
            this.modules.Clear();


            try
            {
                RegistryKey compKey = regKey.OpenSubKey("Components");
                if(compKey != null)
                {
                    FileLogger.writeLog(PublicConstants.logFn, "Found components key " + build);
                    string[] components = compKey.GetSubKeyNames();

                    foreach (string module in components)
                    {
                        FileLogger.writeLog(PublicConstants.logFn,"Scan " + module);
                        LocalModule lm = new LocalModule();
                        lm.Name = module;
                        RegistryKey key = compKey.OpenSubKey(module);
                        FileLogger.writeLog(PublicConstants.logFn, "Scan " + module);
                        if (LocalModuleRegistryLoader.loadFromRegistryKey(key, lm))
                        {
                            // A component named main, in any letter case, is stored as Kernel.
                            if (lm.Name.ToLower().Equals("main"))
                            {
                                lm.Name = "Kernel"; 
                            }
                            modules.Add(lm);
                        }
                        key.Close();
                    }
                }
                // When Components is missing, compKey is null here, so this call throws and
                // scanRegistry returns false with the list left empty by the Clear above.
                compKey.Close();
            }
            catch (Exception ex)
            {
                result = false;
                FileLogger.writeLog(PublicConstants.logFn, ex.Message);
            }
            // Runs even after an exception, over whatever modules were added before it.
            fixEmptyCmdLines();
            return result;
        }

        /// <summary>
        /// Saves the duid and build passed in, not the fields of the same names. The JSON has DUID,
        /// PRODUCT, BUILD and a MODULES array of objects with NAME, TIMESTAMP and VERSION.
        /// </summary>
        public bool SaveLocalModulesInfo(string duid, string product,string build)
        {
            bool result = true;
            try
            {
                string localModsFname = PublicConstants.settingsFolder + "/LocalModules.dat";

                List<object> modList = new List<object>();

                var inst = new { DUID = duid, PRODUCT = product, BUILD = build,MODULES = modList };

                foreach (LocalModule current in this.modules)
                {
                    modList.Add(new { NAME = current.Name, TIMESTAMP = current.Timestamp, VERSION = current.Version });

                }
                
                string jsonString = JsonConvert.SerializeObject(inst);
                
                // Any previous file is copied to LocalModules.dat_old, overwriting an older copy,
                // before the new JSON replaces it.
                if(File.Exists(localModsFname))
                    File.Copy(localModsFname, localModsFname + "_old", true);
                
                File.WriteAllText(localModsFname, jsonString, Encoding.UTF8);
            }
            catch (Exception ex)
            {
                result = false;
                FileLogger.writeLog(PublicConstants.logFn, ex.Message);
            }

            return result;
        }
    }
}
