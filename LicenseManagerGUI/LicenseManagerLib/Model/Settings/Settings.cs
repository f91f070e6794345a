/*
 * Keeps the licence manager's user settings in one JSON file, re-reading it on every getter and
 * doing a full read, change and write on every setter. Each change runs through Change under one
 * lock, so two changes from this process cannot drop each other's fields. A missing, unreadable or
 * null file gives defaults, and read or write errors are logged, not thrown. NetLockServerInfo
 * uses EnsureFile and RemoveInvalidLicenses to create the file and prune failed-licence entries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LicenseManagerLib.Controller.Log;
using LicenseManagerLib.Model.Netlock;
using Newtonsoft.Json;

namespace LicenseManagerLib.Model.Settings
{
    /// <summary>
    /// The licence manager's user settings, kept as JSON in
    /// %APPDATA%\LicenseManager\settings.json (the folder can be changed with Folder).
    /// </summary>
    public static class Settings
    {
        private class Data
        {
            /// <summary>
            /// Applies when the file lacks this key; an explicit null in the file is replaced by an
            /// empty NetLockServerInfo in the getter.
            /// </summary>
            public NetLockServerInfo NetLockServerInfo { get; set; } = new NetLockServerInfo("127.0.0.1", 10099);
            // The window's size and state as plain numbers: System.Windows is loaded only by WindowSettings.
            public double? WindowWidth { get; set; }
            public double? WindowHeight { get; set; }
            public int WindowState { get; set; }
            public bool StartOnEachRun { get; set; }
            public Dictionary<string, bool> Filters { get; set; } = new Dictionary<string, bool>();
            /// <summary>Licence id to the network server it failed on.</summary>
            public Dictionary<long, NetLockServerInfo> InvalidLicenses { get; set; } = new Dictionary<long, NetLockServerInfo>();
        }

        private static readonly object sync = new object();

        public static string Folder { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "LicenseManager");

        private static string FileName
        {
            get { return Path.Combine(Folder, "settings.json"); }
        }

        private static Data Load()
        {
            try
            {
                // A file containing only null deserializes to null, so the ?? below still yields
                // defaults.
                if (File.Exists(FileName))
                    return JsonConvert.DeserializeObject<Data>(File.ReadAllText(FileName)) ?? new Data();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return new Data();
        }

        private static void Change(Action<Data> change)
        {
            lock (sync)
            {
                // The file is loaded fresh inside the lock, so fields written since the last read
                // are kept and only the changed field differs.
                Data data = Load();
                change(data);
                try
                {
                    // Does nothing when the folder exists; on first save it creates it so the
                    // write does not fail.
                    Directory.CreateDirectory(Folder);
                    File.WriteAllText(FileName, JsonConvert.SerializeObject(data, Formatting.Indented));
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }
        }

        internal static void EnsureFile()
        {
            // An empty change writes the defaults; an existing file, even an unreadable one, is
            // left alone.
            if (!File.Exists(FileName))
                Change(d => { });
        }

        internal static void RemoveInvalidLicenses(Predicate<NetLockServerInfo> match)
        {
            Change(d =>
            {
                // The pairs are copied first because removing from a Dictionary while enumerating
                // it throws; entries without a server are dropped as well.
                foreach (var pair in new List<KeyValuePair<long, NetLockServerInfo>>(d.InvalidLicenses))
                    if (pair.Value == null || match(pair.Value))
                        d.InvalidLicenses.Remove(pair.Key);
            });
        }

        public static NetLockServerInfo NetLockServerInfo
        {
            get { return Load().NetLockServerInfo ?? new NetLockServerInfo(); }
            set { Change(d => d.NetLockServerInfo = value); }
        }

        public static WindowSettings WindowSettings
        {
            get
            {
                Data data = Load();
                return new WindowSettings { Width = data.WindowWidth, Height = data.WindowHeight, State = (System.Windows.WindowState)data.WindowState };
            }
            set { Change(d => { d.WindowWidth = value.Width; d.WindowHeight = value.Height; d.WindowState = (int)value.State; }); }
        }

        public static bool StartOnEachRun
        {
            get { return Load().StartOnEachRun; }
            set { Change(d => d.StartOnEachRun = value); }
        }

        public static bool LoadFilterValue(string name, bool defaultValue)
        {
            bool value;
            return Load().Filters.TryGetValue(name, out value) ? value : defaultValue;
        }

        public static void SaveFilterValue(string name, bool value)
        {
            // The indexer adds a new name or overwrites the stored value.
            Change(d => d.Filters[name] = value);
        }
    }
}
