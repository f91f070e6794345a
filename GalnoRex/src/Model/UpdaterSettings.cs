/*
 * Reads the auto-update flag from an INI settings file into Program.autoUpdatingEnabled, creating
 * the file or the General/AutoUpdate entry when missing. Each method catches exceptions and logs
 * them instead of rethrowing, so a failed load leaves the flag as it was.
 */
using System;
using System.IO;
using GalnoRex.Model.Logger;
using SCStatistic.Model.Ini;

namespace GalnoRex.Model
{
    public class UpdaterSettings
    {
        public static void loadSettings()
        {
            try
            {
                if (!File.Exists(PublicConstants.settingsFileName))
                {
                    // File.Create does not create folders, so a missing settings folder makes the
                    // creation fail. That failure is logged.
                    createSettingsIniFile();
                }
                INIFile file = new INIFile(PublicConstants.settingsFileName);
                Program.autoUpdatingEnabled = getAutoUpdatingSettingsParam(file);
            }
            catch (Exception)
            {
                FileLogger.writeLog(PublicConstants.logFn, "Load settings from"+ PublicConstants.settingsFileName + " error");
            }
        }

        private static void createSettingsIniFile()
        {
            try
            {
                // Disposing releases the handle at once, so the INI reader and writer can open the
                // file afterward.
                File.Create(PublicConstants.settingsFileName).Dispose();
            }
            catch (Exception ex)
            {
                FileLogger.writeLog(PublicConstants.logFn, "Failed "+ex.Message);
            }
        }

        private static bool getAutoUpdatingSettingsParam(INIFile file)
        {
            try
            {
                string val = file["General", "AutoUpdate"];
                // Only a case-insensitive "true" enables auto-update, so "1" or "yes" count as
                // off. A null value throws in ToLower, and the catch then writes AutoUpdate=False.
                return val.ToLower().Equals("true");
            }
            catch (Exception ex)
            {
                FileLogger.writeLog(PublicConstants.logFn, "Failed " + ex.Message);
                createAutoUpdSection(false);
                return false;
            }
        }

        public static void createAutoUpdSection(bool flag)
        {
            try
            {
                // bool.ToString writes "True" or "False", which the lowercase comparison above
                // reads back correctly.
                INIFile.IniWriteValue("General", "AutoUpdate", flag.ToString(), PublicConstants.settingsFileName);
            }
            catch (Exception ex)
            {
                FileLogger.writeLog(PublicConstants.logFn, "Failed " + ex.Message);
            }
        }
    }
}
