// Stand-in for the maker's AbFlexTrans library (not available): translations in plain text .lang
// files, written from what VideoCompressor calls. A file holds LanguageName and
// LanguageCultureName first, then one key=value a line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace AbFlexTrans
{
    /// <summary>
    /// One language: its name, its culture name and its texts by key.
    /// </summary>
    public class LanguageInfo
    {
        public string LanguageName { get; set; }
        public string LanguageCultureName { get; set; }
        public Dictionary<string, string> Entries { get; } = new Dictionary<string, string>();

        /// <summary>
        /// The text for the key, or null when the language has none.
        /// </summary>
        public string GetEntry(string key)
        {
            string value;
            return Entries.TryGetValue(key, out value) ? value : null;
        }

        /// <summary>
        /// Lists show a language by its name.
        /// </summary>
        public override string ToString()
        {
            return LanguageName;
        }
    }

    /// <summary>
    /// Reads and writes .lang files.
    /// </summary>
    public static class AbFlexTrans
    {
        private const string NameKey = "LanguageName";
        private const string CultureKey = "LanguageCultureName";

        public static LanguageInfo LoadFromFile(string path)
        {
            var info = new LanguageInfo();
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                int split = line.IndexOf('=');
                if (split <= 0)
                    continue;
                string key = line.Substring(0, split);
                string value = line.Substring(split + 1);
                if (key == NameKey)
                    info.LanguageName = value;
                else if (key == CultureKey)
                    info.LanguageCultureName = value;
                else
                    info.Entries[key] = value;
            }
            return info;
        }

        public static void WriteToFile(LanguageInfo info, string path)
        {
            var lines = new List<string> { NameKey + "=" + info.LanguageName, CultureKey + "=" + info.LanguageCultureName };
            foreach (var entry in info.Entries)
                lines.Add(entry.Key + "=" + entry.Value);
            File.WriteAllLines(path, lines, new UTF8Encoding(false));
        }
    }

    /// <summary>
    /// The German text of a translatable property, written to de.lang.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class GermanAttribute : Attribute
    {
        public GermanAttribute(string value)
        {
            Value = value;
        }

        public string Value { get; }
    }
}
