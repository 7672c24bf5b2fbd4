using System;
using System.IO;

namespace RevigoControls.Utils
{
    /// <summary>
    /// Reads values from an ini file of [section] headers and key=value lines.
    /// </summary>
    public class IniFile
    {
        private readonly string path;

        public IniFile(string path_)
        {
            path = path_;
        }

        /// <summary>
        /// Returns the value of key in section, or null when the file, section or key is absent.
        /// </summary>
        public string GetValue(string section, string key)
        {
            if (!File.Exists(path))
                return null;

            string current = null;
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                    current = line.Substring(1, line.Length - 2).Trim();
                else if (string.Equals(current, section, StringComparison.OrdinalIgnoreCase) && line.Contains("="))
                {
                    int eq = line.IndexOf('=');
                    if (string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                        return line.Substring(eq + 1).Trim();
                }
            }
            return null;
        }
    }
}
