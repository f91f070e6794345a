/*
 * Singleton that holds the application settings. LoadAppSettings reads the settings file, falls
 * back to defaults, upgrades version-0 data and searches for the CAM executable when the stored
 * path does not exist. SaveAppSettings writes the current Settings back.
 */
using Assets.Scripts.Common;
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Model.Application;
using System.IO;

namespace Assets.Scripts.Controller.Context
{
    public class SettingsContext
    {
        public static SettingsContext Instance { get; } = new SettingsContext();

        public Settings Settings { get; set; } = new Settings();

        private SettingsContext()
        {

        }

        public void LoadAppSettings()
        {
            Settings appSettings = Settings.Load(PublicConstants.SETTINGS_FILEPATH);
            if (appSettings == null)
                appSettings = new Settings();

            // Version 0 data gets the wheel zoom direction set and Version raised to 1; the change
            // reaches the file only when a later save writes it.
            if (appSettings.Version == 0)
            {
                appSettings.WheelZoomDirection = WheelZoomDirection.ScrollDownZoomOut;
                appSettings.Version = 1; // FIX SETTINGS FILE
            }

            Settings = appSettings;

            Settings currentSettings = Settings;

            // When the stored executable path does not exist, a new search runs and its result is
            // saved at once, together with any version upgrade made above.
            if (!File.Exists(currentSettings.TelbeRaExeFilePath))
            {
                currentSettings.TelbeRaExeFilePath = CAMUtils.FindCAM();
                currentSettings.Save(PublicConstants.SETTINGS_FILEPATH);
            }
        }

        public void SaveAppSettings()
        {
            Settings.Save(PublicConstants.SETTINGS_FILEPATH);
        }
    }
}
