// Stand-in for the maker's AbSettings library (not available), written from what VideoCompressor
// calls: the log, the program's info, its settings keeper, its languages and its first start.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using AbFlexTrans;
using AbSettingsKeeper;
using AbSettingsKeeper.Managers;

namespace AbSettings
{
    /// <summary>
    /// Name, version, year and title of the program, read from its assembly attributes.
    /// </summary>
    public class ProgramInfo
    {
        public ProgramInfo(Assembly assembly)
        {
            AppName = assembly.GetName().Name;
            AppVersion = assembly.GetName().Version.ToString();
            var copyright = (AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyCopyrightAttribute));
            Year = copyright == null ? "" : copyright.Copyright;
            var title = (AssemblyTitleAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyTitleAttribute));
            ApplicationTitle = title == null ? AppName : title.Title;
        }

        public string AppName { get; }
        public string AppVersion { get; }
        public string Year { get; }
        public string ApplicationTitle { get; }
    }

    public static class G
    {
        private const string Company = "Obrotia";
        private static readonly object LogLock = new object();
        private static List<LanguageInfo> _languages;
        private static LanguageInfo _language;

        /// <summary>
        /// The program: the started executable, or this library where none is (a test runner's
        /// domain).
        /// </summary>
        public static ProgramInfo S { get; } = new ProgramInfo(Assembly.GetEntryAssembly() ?? typeof(G).Assembly);

        public static SettingsKeeper Sk { get; } = new SettingsKeeper(ManagerType.Default, S.AppName, true);

        public static event EventHandler CurrentLanguageChanged;

        /// <summary>
        /// Appends a time-stamped line to log.txt in the program's folder under the roaming
        /// application data, the folder that the settings window opens.
        /// </summary>
        public static void log(string message)
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Company, S.AppName);
            lock (LogLock)
            {
                Directory.CreateDirectory(folder);
                File.AppendAllText(Path.Combine(folder, "log.txt"), DateTime.Now.ToString("s") + " " + message + Environment.NewLine);
            }
        }

        public static void log(string title, string message, string details)
        {
            log(title + " " + message + " " + details);
        }

        public static string GetAppDirectory()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }

        public static string GetLocalAppDataLangPath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Company, S.AppName, "lang") + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// The languages of the .lang files in the program's lang folder, loaded once.
        /// </summary>
        public static List<LanguageInfo> GetLanguages()
        {
            if (_languages == null)
                _languages = Directory.GetFiles(Path.Combine(GetAppDirectory(), "lang"), "*.lang").Select(AbFlexTrans.AbFlexTrans.LoadFromFile).ToList();
            return _languages;
        }

        /// <summary>
        /// The current language, one of GetLanguages(): the one chosen last, English until one is
        /// chosen. Setting it keeps the choice and raises CurrentLanguageChanged.
        /// </summary>
        public static LanguageInfo Language
        {
            get
            {
                if (_language == null)
                {
                    string chosen = Sk.GetEntry("Language");
                    _language = GetLanguages().FirstOrDefault(l => l.LanguageCultureName == chosen)
                        ?? GetLanguages().FirstOrDefault(l => l.LanguageCultureName == "en");
                }
                return _language;
            }
            set
            {
                _language = value;
                Sk.SetEntry("Language", value.LanguageCultureName);
                CurrentLanguageChanged?.Invoke(null, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The time of the program's first start: stored then, never changed afterwards.
        /// </summary>
        public static DateTime FirstInstallDateTime
        {
            get
            {
                string stored = Sk.GetEntry("FirstInstallDateTime");
                if (stored == null)
                {
                    stored = DateTime.Now.ToString("o", CultureInfo.InvariantCulture);
                    Sk.SetEntry("FirstInstallDateTime", stored);
                }
                return DateTime.Parse(stored, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            }
        }
    }

    public static class LanguageFactory
    {
        /// <summary>
        /// Sets each public writable string property of the instance to the current language's
        /// entry for prefix + property name.
        /// </summary>
        public static void FillInstance(Type type, object instance, string prefix)
        {
            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                if (property.PropertyType == typeof(string) && property.CanWrite)
                    property.SetValue(instance, G.Language.GetEntry(prefix + property.Name), null);
            }
        }
    }

    public class LanguageManager
    {
        public static LanguageManager Instance { get; private set; }

        /// <summary>
        /// G keeps the language choice in its own settings keeper, so the one given is not kept.
        /// </summary>
        public static void InitializeLanguageManager(SettingsKeeper keeper)
        {
            Instance = new LanguageManager();
        }

        public List<LanguageInfo> GetSupportedLanguages()
        {
            return G.GetLanguages();
        }
    }
}
