// Stand-in for the WMI query part of System.Management, which Mono leaves unimplemented.
// It answers queries on Win32_OperatingSystem from what the running system reports; it holds
// no native resources, so disposing its objects does nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementObject : IDisposable
    {
        private readonly Dictionary<string, object> properties;
        internal ManagementObject(Dictionary<string, object> properties_) { properties = properties_; }
        public object this[string propertyName] { get { return properties[propertyName]; } }
        public void Dispose() { }
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private readonly List<ManagementObject> objects;
        internal ManagementObjectCollection(List<ManagementObject> objects_) { objects = objects_; }
        public IEnumerator GetEnumerator() { return objects.GetEnumerator(); }
        public void Dispose() { }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        private readonly string query;
        public ManagementObjectSearcher(string queryString) { query = queryString; }
        public void Dispose() { }

        /// <summary>Runs "SELECT p1, p2 FROM class"; classes other than Win32_OperatingSystem have no instances.</summary>
        public ManagementObjectCollection Get()
        {
            Match m = Regex.Match(query, @"^\s*SELECT\s+(.+?)\s+FROM\s+(\w+)\s*$", RegexOptions.IgnoreCase);
            if (!m.Success) throw new ManagementException("Invalid query: " + query);
            var result = new List<ManagementObject>();
            if (m.Groups[2].Value.Equals("Win32_OperatingSystem", StringComparison.OrdinalIgnoreCase))
            {
                var all = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
                {
                    { "Caption", OsCaption() }, { "Version", Environment.OSVersion.Version.ToString() }
                };
                var selected = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                foreach (string p in m.Groups[1].Value.Split(',').Select(s => s.Trim()))
                {
                    if (p == "*") selected = all;
                    else if (all.ContainsKey(p)) selected[p] = all[p];
                    else throw new ManagementException("Invalid property: " + p);
                }
                result.Add(new ManagementObject(selected));
            }
            return new ManagementObjectCollection(result);
        }

        private static string OsCaption()
        {
            const string osRelease = "/etc/os-release";
            if (File.Exists(osRelease))
                foreach (string line in File.ReadAllLines(osRelease))
                    if (line.StartsWith("PRETTY_NAME="))
                        return line.Substring(12).Trim('"');
            return Environment.OSVersion.VersionString;
        }
    }

    public class ManagementException : Exception
    {
        public ManagementException(string message) : base(message) { }
    }
}
