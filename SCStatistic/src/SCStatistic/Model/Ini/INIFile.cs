using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace SCStatistic.Model.Ini
{
    /// <summary>
    /// Managed reader and writer of INI files, named after the Win32 profile API.
    /// Section and key names are matched without regard to letter case; lines starting
    /// with ';' or '#' are comments. The file is read once, when the object is made.
    /// </summary>
    public class INIFile
    {
        private readonly Dictionary<string, Dictionary<string, string>> sections =
            new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, List<string>> keyOrder =
            new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

        public INIFile(string path)
        {
            string section = null;
            foreach (var raw in File.ReadAllLines(path))
            {
                var line = raw.Trim();
                if (line.Length == 0 || line[0] == ';' || line[0] == '#') continue;
                if (line[0] == '[' && line.EndsWith("]"))
                {
                    section = line.Substring(1, line.Length - 2).Trim();
                    if (!sections.ContainsKey(section))
                    {
                        sections[section] = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                        keyOrder[section] = new List<string>();
                    }
                    continue;
                }
                int eq = line.IndexOf('=');
                if (section == null || eq <= 0) continue;
                var key = line.Substring(0, eq).Trim();
                var value = line.Substring(eq + 1).Trim();
                if (value.Length >= 2 && value[0] == '"' && value[value.Length - 1] == '"')
                    value = value.Substring(1, value.Length - 2);
                // Like the Win32 API, the first of two equal keys wins.
                if (!sections[section].ContainsKey(key))
                {
                    sections[section][key] = value;
                    keyOrder[section].Add(key);
                }
            }
        }

        /// <summary>
        /// The value of the key, or null when the section or key is missing.
        /// </summary>
        public string this[string section, string key]
        {
            get
            {
                Dictionary<string, string> keys;
                string value;
                return sections.TryGetValue(section, out keys) && keys.TryGetValue(key, out value) ? value : null;
            }
        }

        public bool DoesSectionExist(string section)
        {
            return sections.ContainsKey(section);
        }

        public bool DoesParameterExist(string section, string key)
        {
            return this[section, key] != null;
        }

        /// <summary>
        /// With a null key, returns the key names of the section in file order (empty when
        /// the section is missing); otherwise the key's value, or the default, as one item.
        /// The file argument is kept for the Win32 form of the call; this object's file is read.
        /// </summary>
        public string[] GetPrivateProfileString(string section, string key, string defaultValue, string file)
        {
            if (key == null)
            {
                List<string> keys;
                return keyOrder.TryGetValue(section, out keys) ? keys.ToArray() : new string[0];
            }
            return new[] { this[section, key] ?? defaultValue ?? "" };
        }

        /// <summary>
        /// Sets the key in the file, adding the section or the file when missing.
        /// </summary>
        public static void IniWriteValue(string section, string key, string value, string file)
        {
            var lines = File.Exists(file) ? File.ReadAllLines(file).ToList() : new List<string>();
            int sectionLine = -1, end = lines.Count;
            for (int i = 0; i < lines.Count; i++)
            {
                var line = lines[i].Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    if (sectionLine >= 0) { end = i; break; }
                    if (string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase))
                        sectionLine = i;
                }
            }
            var entry = key + "=" + value;
            if (sectionLine < 0)
            {
                lines.Add("[" + section + "]");
                lines.Add(entry);
            }
            else
            {
                int at = -1;
                for (int i = sectionLine + 1; i < end; i++)
                {
                    int eq = lines[i].IndexOf('=');
                    if (eq > 0 && string.Equals(lines[i].Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase)) { at = i; break; }
                }
                if (at >= 0) lines[at] = entry;
                else
                {
                    // After the section's last non-empty line.
                    int insert = end;
                    while (insert > sectionLine + 1 && lines[insert - 1].Trim().Length == 0) insert--;
                    lines.Insert(insert, entry);
                }
            }
            File.WriteAllLines(file, lines, new UTF8Encoding(false));
        }
    }
}
