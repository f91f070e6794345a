/*
 * Reads and writes statistic settings stored in an INI file, with a flag file in the temp
 * directory as fallback. LoadSetting returns an empty string rather than null when the file,
 * section or key is missing or on any error, and then substitutes the flag file's text. Every
 * failure is logged and swallowed. CollectStatistic maps the stored value to a bool by exact
 * comparison with "1".
 */
using SCStatistic.Controller.Log;
using SCStatistic.Model.Common;
using SCStatistic.Model.Ini;
using System;
using System.IO;
using System.Text;

namespace SCStatistic.Model.Settings
{
    public class Settings
    {
		public static string LoadSetting(string file, string section, string key)
		{
			string result = "";

			try
			{
                if (File.Exists(file))
				{
					INIFile settings = new INIFile(file);

					if (settings.DoesSectionExist(section) && settings.DoesParameterExist(section, key))
					{
						result = settings[section, key];
					}
				}
				
			}
			catch (Exception ex) { Logger.Error(ex); }

            // Guards the Length check below against a null coming from the indexer.
            if(result == null)
            {
                result = "";
            }

            // read from the temp flag file if the setting is empty
            if (result.Length == 0)
            {
                result = LoadUsageStatsFlag();
            }

            return result;
		}

		private static void SaveSetting(string file, string section, string key, string value)
		{
			try
			{
				INIFile.IniWriteValue(section, key, value, file);
			}
			catch (Exception ex) { Logger.Error(ex); }

		}

		public static bool CollectStatistic
		{
            // Any value other than exactly "1" reads as false, including the flag file's text when
            // the key is empty.
            get { return "1".Equals(LoadSetting(PublicConstants.Dsk.CAM_FILENAME, PublicConstants.Dsk.STATISTIC_SECTION, PublicConstants.Dsk.COLLECT_STATISTIC_KEY)); }

            set {
                SaveSetting(PublicConstants.Dsk.CAM_FILENAME, PublicConstants.Dsk.STATISTIC_SECTION, PublicConstants.Dsk.COLLECT_STATISTIC_KEY, value ? "1" : "0");
			}
		}

        public static string LoadUsageStatsFlag()
        {
            string result = "";
            try
            {
                // Built from the current temp folder plus a constant file name; SaveUsageStatsFlag
                // builds the same path, so the two stay paired.
                var path = Path.GetTempPath() + "\\" + PublicConstants.INSTALLATOR_USAGE_STATS_FLAG_TEMP_FILE;
                if (File.Exists(path))
                {
                    result = File.ReadAllText(path, Encoding.UTF8);
                }
            }
            catch (Exception ex) { Logger.Error(ex); }

            return result;
        }

        public static void SaveUsageStatsFlag(string message)
        {
            try
            {
                File.WriteAllText(Path.GetTempPath() + "\\" + PublicConstants.INSTALLATOR_USAGE_STATS_FLAG_TEMP_FILE, message, Encoding.UTF8);
            }
            catch (Exception ex) { Logger.Error(ex); }

        }
    }
}
