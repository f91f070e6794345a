using System;
using System.Collections.Generic;
using System.IO;
using LicenseManagerLib.Controller.Log;
using Newtonsoft.Json;

namespace LicenseManagerLib.Model.Dongle
{
    /// <summary>A licence dongle plugged into this PC and the server accounts tied to it.</summary>
    public class Dongle
    {
        public string Id { get; set; }
        public string Type { get; set; }
        public List<string> Users { get; set; } = new List<string>();

        public bool IsConstainsUser(string login)
        {
            return Users.Exists(u => string.Equals(u, login, StringComparison.OrdinalIgnoreCase));
        }
    }

    public static class DongleDataSaver
    {
        /// <summary>
        /// Writes the dongle's data to folder as Dongle_&lt;id&gt;.json, for support to read.
        /// </summary>
        public static bool Save(Dongle dongle, string folder)
        {
            try
            {
                Directory.CreateDirectory(folder);
                File.WriteAllText(Path.Combine(folder, "Dongle_" + dongle.Id + ".json"), JsonConvert.SerializeObject(dongle, Formatting.Indented));
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return false;
            }
        }
    }
}
