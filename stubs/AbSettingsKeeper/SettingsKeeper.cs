// Stand-in for the maker's AbSettingsKeeper library (not available): a small key/value store kept
// in a plain text file, one key=value a line, written from what VideoCompressor calls.
using System;
using System.Collections.Generic;
using System.IO;
using AbSettingsKeeper.Managers;

namespace AbSettingsKeeper.Managers
{
    /// <summary>
    /// Where the settings are kept. This stand-in knows only the plain file.
    /// </summary>
    public enum ManagerType
    {
        Default
    }
}

namespace AbSettingsKeeper
{
    /// <summary>
    /// Keeps the settings of one program in settings.txt, in the program's folder under the
    /// roaming application data (the folder that also holds its log).
    /// </summary>
    public class SettingsKeeper
    {
        private readonly string _file;
        private readonly Dictionary<string, string> _entries = new Dictionary<string, string>();

        /// <param name="writeThrough">This stand-in always writes every change through.</param>
        public SettingsKeeper(ManagerType type, string appName, bool writeThrough)
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Obrotia", appName);
            Directory.CreateDirectory(folder);
            _file = Path.Combine(folder, "settings.txt");
            if (File.Exists(_file))
            {
                foreach (string line in File.ReadAllLines(_file))
                {
                    int split = line.IndexOf('=');
                    if (split > 0)
                        _entries[line.Substring(0, split)] = line.Substring(split + 1);
                }
            }
        }

        /// <summary>
        /// The stored value, or null when the key was never set.
        /// </summary>
        public string GetEntry(string key)
        {
            string value;
            return _entries.TryGetValue(key, out value) ? value : null;
        }

        public void SetEntry(string key, string value)
        {
            _entries[key] = value;
            var lines = new List<string>();
            foreach (var entry in _entries)
                lines.Add(entry.Key + "=" + entry.Value);
            File.WriteAllLines(_file, lines);
        }
    }
}
