/*
 * Loads and saves a list of skins as JSON through Newtonsoft. Load returns null for a missing file
 * or when reading or parsing throws. Save returns false when serialising or writing throws, and
 * both methods log the exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Assets.Scripts.Controller.Common;
using Newtonsoft.Json;

namespace Assets.Scripts.Model.Skins
{
    public class MechanismSkins
    {
        public List<MechanismSkin> Skins { get; set; } = new List<MechanismSkin>();
        public static MechanismSkins Load(string filename)
        {
            if (!File.Exists(filename))
                return null;
            
            try
            {
                string text = File.ReadAllText(filename);
                // Can also return null when the file content deserialises to a JSON null.
                return JsonConvert.DeserializeObject<MechanismSkins>(text);
            }
            catch (Exception e)
            {
                MLogger.Error(e);
            }

            return null;
        }
        
        public bool Save(string filename)
        {
            try
            {
                string jsonString = JsonConvert.SerializeObject(this);
                File.WriteAllText(filename, jsonString, Encoding.UTF8);
                return true;
            }
            catch (Exception e)
            {
                MLogger.Error(e);
                return false;
            }
        }
    }
}
