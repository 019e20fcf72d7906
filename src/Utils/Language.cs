/*
 * Holds the application's translatable UI strings as properties of a singleton that WPF binds to,
 * and keeps them in step with the selected language. Load fills the properties from the current
 * language and raises PropertyChanged for every public property name. A handler on
 * G.CurrentLanguageChanged repeats this on each switch. The link and manual getters read
 * per-language entries from the Settings type by reflection, using the lowercased culture name as
 * a suffix. WriteLanguageFiles goes the other way: it gathers the English DefaultValue and German
 * attribute texts of the string properties and merges them into default.lang and de.lang.
 */
using AbFlexTrans;
using AbSettings;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using VideoCompressor.Properties;
namespace VideoCompressor.Utils
{
    /// <summary>
    /// This is the language class.
    /// The Properties names must correspond with terms in actual translation files of the lang directory
    /// and must coincide with the names of the properties in the settings 
    /// screen up your solution! Use the character '_' instead of '.' 
    ///  (e.g the entry 'SettingsView.Title' is identical with entry 'SettingsView_Title' and must equal both to 'Settings').
    /// </summary>
    public class Language : INotifyPropertyChanged
    {
        /// <summary>
        /// Runs once, before the type is first used, and registers this type as the default
        /// language type for the string-format converter's conversions, so converters can refer to
        /// these properties.
        /// </summary>
        static Language()
        {
            AbGui.Converters.StringToLocalizedStringFormatConverter.DefaultLanguageTypeToApplyToConversions = typeof(Language);
        }

        #region Video compress translation strings
        /// <summary>
        /// Each property pairs an English DefaultValue with a German attribute. These texts only
        /// feed WriteLanguageFiles, while the runtime value comes from Load. A value left empty by
        /// the language is replaced by its DefaultValue only inside WriteLanguageFiles.
        /// </summary>
        [DefaultValue("The compression of this video file was unsuccessfull (due to internal parameter incompatibilities or process termination). Please check your video file or try it with another compression degree again!"),
         German("Die Komprimierung konnte (aufgrund interner Parameter-Inkompatibilitäten bzw. Prozess-Abbruch) leider nicht durchgeführt werden. Bitte überprüfen Sie Ihre Videodatei oder versuchen Sie es mit einem anderen Komprimierungsgrad!")]
        public string CompressionUnsuccessfull { get; set; }

        [German("Die Kompression wurde nicht sauber durchgeführt!"),
         DefaultValue("The compression was not properly executed!")]
        public string CompressedfileNotfound { get; set; }

        [German("Bitte beahcten Sie, dass bei zu hohem Kompressionsgrad die Qualität erheblich beeinflusst werden könnte!"),
        DefaultValue("Please regard, that a very high compression degree could affect the video quality!")]
        public string CompressionTooHigh { get; set; }

        [German("Kompression ist zu hoch"),
        DefaultValue("Very high compression")]
        public string CompressionTooHighHint { get; set; }

        [German("Ein unerwarteter Fehler ist afgetreten! Bitte starten Sie die Anwendung neu.")
         ,DefaultValue("Unexpected error! Please restart the application.")]
        public string RebootApplication { get; set; }

        [DefaultValue("Please set the output folder"),
        German("Bitte wählen Sie den Ausgabeordner aus")]
        public string DefaultDirHint { get; set; }

        [German("Datei wurde nicht gefunden"),
         DefaultValue("File not found")]
        public string CompressedfileNotfoundHint { get; set; }

        [German("Komprimierung fehlgeschlagen!"),
         DefaultValue("Compression unsuccessfull!")]
        public string CompressionUnsuccessfullHint { get; set; }

        [German("Der Videoplayer konnte die Datei nicht richtig abspielen (Video- oder Audiospur sind evtl. fehlerhaft). Möchten Sie diese Datei konvertieren und sie dann abspielen?"),
         DefaultValue("The video player could not correctly play this file (video or audio trace are defective). Do you want to convert this file and play it?")]
        public string PlaymediaFailed { get; set; }

        [German("Fehlerhafte Datei!"),
         DefaultValue("Defective file!")]
        public string PlaymediaFailedHint { get; set; }

        [DefaultValue("This video file either has no content or is defective!"),
        German("Diese Videodatei hat entweder keinen Inhalt oder ist defekt!")]
        public string FilelengthIsNull { get; set; }
        [German("Defekte Datei"),
        DefaultValue("Defective file")]
        public string FilelengthIsNullHint { get; set; }

        [DefaultValue("Please wait.."), German("Bitte warten..")]
        public string LoadHintForPopup { get; set; }

        [DefaultValue("Play video"),German("Video abspielen")]
        public string PlayToolTip { get; set; }

        [German("Programm schließen"),
        DefaultValue("Close program")]
        public string CloseProgramToolTip { get; set; }

        [DefaultValue("Contact us for this program"),
        German("Kontaktieren Sie uns für dieses Programm")]
        public string HelpToolTip { get; set; }

        [German("Video zum Programm einfügen"),
        DefaultValue("Add video to the program")]
        public string AddToolTip { get; set; }

        [German("Video komprimieren"),
        DefaultValue("Compress video file")]
        public string CompressToolTip { get; set; }

        [DefaultValue("Settings"),
        German("Einstellungen")]
        public string SettingsToolTip { get; set; }

        [German("Video entfernen/Komprimierung beenden"),
         DefaultValue("Remove video/Cancel compression")]
        public string CloseToolTip { get; set; }

        [DefaultValue("No, i don't want to buy the Full version"),
        German("Nein, ich möchte nicht die Vollversion kaufen")]
        public string NoUpgradeHint { get; set; }

        [German("Tag(e) bis zum Ablauf!")
         ,DefaultValue("day(s) left to expiration!")]
        public string ResttimeNotification2 { get; set; }

        [German("Nein, ich behalte doch die Testversion"),
        DefaultValue("No, i keep rather the Test version")]
        public string NoFullUpgradeLink { get; set; }

        [DefaultValue("Yes, i want to get the Full version"),
        German("Ja, ich will die Vollversion")]
        public string FullUpgradeButtonText { get; set; }

        [German("Sie benutzen die Testversion des VideoCompressor. Diese Version ist nur 30 Tage gültig. Möchten Sie die Vollversion erhalten?"),
         DefaultValue("You are using the Test version of the VideoCompressor. This version is only available for 30 days. Do you want to get the full version?")]
        public string ResttimeNotificationText { get; set; }

        [German("Noch  "),DefaultValue("Just")]
        public string ResttimeNotification1 { get; set; }

        [DefaultValue("Your 30-days Test version is no longer available! In order to use furthermore this program please purchase the Full version. "),
        German("Die 30-Tage Testversion ist leider schon abgelaufen! Um das Programm weiterhin nutzen zu können kaufen Sie bitte die Vollversion.")]
        public string VersionExpiredHint { get; set; }

        [DefaultValue("Conversion failed"),
        German("Konvertierung fehlgeschlagen")]
        public string ConversionFailedHint { get; set; }

        [DefaultValue("Missing language?"),
        German("Fehlende Sprache?")]
        public string LanguageMissing { get; set; }

        [German("Sprache ändern"),
        DefaultValue("Change language")]
        public string ChangeLanguage { get; set; }

        [DefaultValue("Look for updates automatically"),
        German("Automatisch Updates suchen")]
        public string AutomaticallyLookForUpdates { get; set; }

        [DefaultValue("Yor 30 days version is already expired. Please upgrade to the full version if you want to use the programm further more."),
        German("Die 30 Tage der Testversion sind abgelaufen. Bitte kaufen Sie das Programm, wenn Sie es weiter verwenden wollen.")]
        public string Sorry30daysUp { get; set; }

        [German("Log-Datei anzeigen"),
        DefaultValue("Show Log file")]
        public string ShowLogFile { get; set; }

        [German("Updates manuell suchen"),
        DefaultValue("Search updates manually")]
        public string CheckForUpdates { get; set; }

        [DefaultValue("Compression was optimized by: "),
        German("Die Komprimierung ist optimiert um: ")]
        public string CompressionOptimized { get; set; }

        [DefaultValue("Compressed file has the size: "),
        German("Die komprimierte Datei hat die Größe: ")]
        public string CompressionSuccessfull { get; set; }

        [German("Sie weicht von Ihrer Zielgröße um: "),
         DefaultValue("It differs from your target size about: ")]
        public string CompressionSuccessfullHint { get; set; }

        [DefaultValue("Show file"),
        German("Datei anzeigen")]
        public string ShowFileText { get; set; }

        [DefaultValue("The conversion to .avi format was unsuccessfull! Please try again."),
        German("Die Konvertierung zu .avi-Format war nicht erfolgreich! Bitte wiederholen Sie den Vorgang.")]
        public string ConversionFailed { get; set; }

        [German("Größe: "),
        DefaultValue("Size: ")]
        public string SizeHint { get; set; }

        [DefaultValue("Incompatible file!"),
        German("Unkompatible Datei!")]
        public string NotSupportedFileHint { get; set; }

        [German("Das Datei-Format wird nicht vom Video-Player unterstützt! Möchten Sie die Datei zum Abspielen in ein passendes Format konvertieren? "),
         DefaultValue("The file format is not supported from the video player! Do you want to convert the file to a supported format to be played?")]
        public string NotSupportedFile { get; set; }

        [DefaultValue("Estimated target size: "),
        German("Geschätzte Zielgröße: ")]
        public string OutputSizeHint { get; set; }

        [DefaultValue("Output folder"),
        German("Ausgabeordner")]
        public string OutputFolder { get; set; }

        [DefaultValue("Compression level:"),
        German("Komprimierungsgrad:")]
        public string CompressionHint { get; set; }

        [German("Datei fehlt!"),
        DefaultValue("File missed!")]
        public string ProcessNotFoundHint { get; set; }

        [DefaultValue("Ffmpeg library was unsuccessfully installed or was removed!"),
        German("Ffmpeg-Bibliothek wurde nicht richtig installiert oder entfernt!")]
        public string ProcessNotFound { get; set; }

        [German("Auflösung"),
        DefaultValue("Resolution")]
        public string ResolutionHint { get; set; }

        [German("Niedrig"),
        DefaultValue("Low")]
        public string LowCompression { get; set; }

        [German("Mittle"),
        DefaultValue("Middle")]
        public string MiddleCompression { get; set; }

        [German("Hoch"),
        DefaultValue("High")]
        public string HighCompression { get; set; }

        [German("Eine Datei mit dem selben Namen ist bereits eingefügt worden!"),
         DefaultValue("A file with the same name is already added!")]
        public string FileExists { get; set; }

        [German("Die ausgewählte Datei ist möglicherweise kein Video!"),
         DefaultValue("Selected file is maybe not a video file!")]
        public string NoVideo { get; set; }

        [DefaultValue("Wrong file format"),
        German("Falsches Dateiformat")]
        public string NoVideoHint { get; set; }

        [DefaultValue("Duplicated file"),
        German("Doppelter Dateinamen")]
        public string FileExistsHint { get; set; }

        [German("Komprimieren"),
        DefaultValue("Compress")]
        public string Compress { get; set; }

        [DefaultValue("This video file is already added to the program!"),
        German("Das Video existiert schon auf der Programm-Oberfläche!")]
        public string SameVideoExists { get; set; }

        [DefaultValue("Add video"),
        German("Video einfügen")]
        public string AddVideo { get; set; }

        [German("Keine Updates gefunden"),
        DefaultValue("No update was found")]
        public string NoUpdateFound { get; set; }

        [DefaultValue("Ok"),
        German("Ok")]
        public string MsgBox_OK { get; set; }

        // Settings
        [German("Einstellungen"),
        DefaultValue("Settings")]
        public string SettingsView_Title { get; set; }
        #endregion

        /// <summary>
        /// Builds the Settings property name from the language suffix, e.g. culture name "DE" gives
        /// "BuyLink_de", and reads it from C.S. If no such property exists, GetProperty returns
        /// null, and the resulting exception, like any other, yields an empty string.
        /// </summary>
        public string GetBuyLink()
        {
            try
            {
                return (string)typeof(VideoCompressor.Properties.Settings).GetProperty("BuyLink_" + GetLanguageShortLettersLowercase()).GetValue(C.S, null);
            }
            catch (Exception e)
            {
                return "";
            }
        }

        
        /// <summary>
        /// Same reflective lookup as GetBuyLink with the "WebsiteLink_" prefix; any failure returns
        /// an empty string.
        /// </summary>
        public string GetProgramWebsiteLink()
        {
            try
            {
                return (string)typeof(VideoCompressor.Properties.Settings).GetProperty("WebsiteLink_" + GetLanguageShortLettersLowercase()).GetValue(C.S, null);
            }
            catch (Exception e)
            {
                return "";
            }
        }

        /// <summary>
        /// Same lookup with the "WebSiteCompany_" prefix and the same empty-string fallback.
        /// </summary>
        public string GetCompanyWebsiteLink()
        {
            try
            {
                return (string)typeof(VideoCompressor.Properties.Settings).GetProperty("WebSiteCompany_" + GetLanguageShortLettersLowercase()).GetValue(C.S, null);
            }
            catch (Exception e)
            {
                return "";
            }
        }

        /// <summary>
        /// Same lookup with the "ManualName_" prefix. HasManual relies on the empty-string fallback
        /// to report false when no manual setting exists for the language.
        /// </summary>
        public string GetManualName()
        {
            try
            {
                string prop = "ManualName_" + GetLanguageShortLettersLowercase();
                string res = (string)typeof(VideoCompressor.Properties.Settings).GetProperty(prop).GetValue(C.S, null);
                return res;
            }
            catch (Exception e)
            {
                return "";
            }
        }

        public bool HasManual
        {
            get
            {
                return !string.IsNullOrEmpty(GetManualName());
            }
        }

        /// <summary>
        /// Raised by NotifyPropertyChanged; bindings on this instance listen to it to refresh their
        /// texts after a language switch.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// returns the version info string of the current version.
        /// </summary>
        public string VersionInfo
        {
            get
            {
                // Passes C.VersionInfo through. Being read-only, it is skipped by
                // WriteLanguageFiles although it is a string property.
                return C.VersionInfo;
            }
        }

        /// <summary>
        /// Backing field of the singleton. The constructor also assigns it, so the most recently
        /// constructed Language becomes the instance.
        /// </summary>
        private static Language _instance;
        /// <summary>
        /// singleton pattern.
        /// </summary>
        public static Language Instance
        {
            get
            {
                // Created lazily on first access. The handler attached here reloads the instance
                // on each G.CurrentLanguageChanged, in addition to the handler the constructor
                // attaches.
                if (_instance == null)
                {
                    _instance = new Language();
                    G.CurrentLanguageChanged += (param0, param1) => 
                    {
                        _instance.Load();
                    };
                }
                return _instance;
            }

            private set
            {
                _instance = value;
            }
        }

        public LanguageInfo LanguageInfo
        {
            get
            {
                // Exposes the language object whose culture name GetLanguageShortLettersLowercase
                // reads.
                return AbSettings.G.Language;
            }
        }

        public bool IsEnglish()
        {
            // Compares the whole lowercased culture name, so "EN" matches, but "en-US" becomes
            // "en-us" and does not. A null name fails the null-or-empty test first.
            return (!string.IsNullOrEmpty(GetLanguageShortLettersLowercase()) && GetLanguageShortLettersLowercase() == "en");
        }

        
        public bool IsGerman()
        {
            return (!string.IsNullOrEmpty(GetLanguageShortLettersLowercase()) && GetLanguageShortLettersLowercase() == "de");
        }
        public static bool IsGermanStatic()
        {
            // Goes through Instance, so calling it creates and loads the singleton if none exists
            // yet.
            return (!string.IsNullOrEmpty(Instance.GetLanguageShortLettersLowercase()) && Instance.GetLanguageShortLettersLowercase() == "de");
        }

        public string GetLanguageShortLettersLowercase()
        {
            // Returns null when no language is selected or it has no culture name. In the Settings
            // lookups, string concatenation turns that null into an empty suffix.
            if (AbSettings.G.Language == null || AbSettings.G.Language.LanguageCultureName == null)
                return null;
            // Lowercases the full culture name without cutting off a region part, e.g. "DE"
            // becomes "de".
            return AbSettings.G.Language.LanguageCultureName.ToLower();
        }

        // get an array of all property names of this class
        private string[] m_properties = typeof(Language).GetProperties(BindingFlags.Instance | BindingFlags.Public).Select(item => item.Name).ToArray();

        /// <summary>
        /// constructor. loads the language from the currently selected language in the settings keeper.
        /// </summary>
        public Language()
        {
            // Field initializers such as m_properties run before this body, so Load can already
            // raise notifications for every property name.
            Load();
            _instance = this;
            // Each language change reloads the texts. Load itself raises all notifications, and
            // allPropertyChanged raises them once more.
            G.CurrentLanguageChanged += (param0, param1) =>
            {
                Load();
                this.allPropertyChanged();
            };
        }

        /// <summary>
        /// notifies WPF property changed events
        /// </summary>
        /// <param name="info">the name of the property that has changed.</param>
        private void NotifyPropertyChanged(string info)
        {
            // With no subscribers the event is null and nothing is raised.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// calls the NotifyPropertyChanged() event for all members of this class.
        /// </summary>
        private void allPropertyChanged()
        {
            // m_properties lists every public instance property, so non-string ones such as
            // HasManual and LanguageInfo, and the read-only VersionInfo, are announced too.
            foreach (string item in m_properties)
            {
                this.NotifyPropertyChanged(item);
            }
        }
        /// <summary>
        /// loads the translation from the currently selected language file.
        /// </summary>
        public void Load()
        {
            // Fills this instance's properties through AbSettings.LanguageFactory for the current
            // language. The notifications must follow so that already bound WPF elements show the
            // new strings.
            AbSettings.LanguageFactory.FillInstance(typeof(Language), this, "");

            // notify changes
            allPropertyChanged();
        }

        /// <summary>
        /// collects the default and German values of all translatable properties of this class
        /// and writes them to the language files.
        /// </summary>
        public void WriteLanguageFiles(bool fromApplication = false)
        {
            try
            {
                Dictionary<string, string> EnglishAttributeEntries = new Dictionary<string, string>();
                Dictionary<string, string> GermanAttributeEntries = new Dictionary<string, string>();

                foreach (string propertyName in m_properties)
                {
                    // Only writable string properties count as translation entries; this skips
                    // VersionInfo (read-only), HasManual and LanguageInfo.
                    if (typeof(Language).GetProperty(propertyName).PropertyType != typeof(string))
                        continue;
                    if (!typeof(Language).GetProperty(propertyName).CanWrite)
                        continue;

                    // Sets the property from the current language's entry of the same name, so the
                    // check below sees what the current language supplies.
                    typeof(Language).GetProperty(propertyName).SetValue(this, G.Language.GetEntry(propertyName), null);

                    // When fromApplication is false, a language manager is initialized with a
                    // default settings keeper for G.S.AppName and its supported languages are
                    // queried. This happens once per property, inside the loop.
                    if (!fromApplication)
                    {
                        LanguageManager.InitializeLanguageManager(new AbSettingsKeeper.SettingsKeeper(AbSettingsKeeper.Managers.ManagerType.Default
                            , G.S.AppName, true));
                        LanguageManager.Instance.GetSupportedLanguages();

                    }

                    // Read back through reflection after the set above, so the value reflects what
                    // the property now holds.
                    string StringValue = (string)typeof(Language).GetProperty(propertyName).GetValue(this, null);

                    // get the default value attributes
                    object[] DefAttrs = typeof(Language).GetProperty(propertyName).GetCustomAttributes(typeof(System.ComponentModel.DefaultValueAttribute), false);
                    object[] GAttrs = typeof(Language).GetProperty(propertyName).GetCustomAttributes(typeof(GermanAttribute), false);

                    string DefVal = null;

                    // Exactly one DefaultValue attribute is expected. A property without one is
                    // neither defaulted nor written to default.lang.
                    if (DefAttrs.Length == 1)
                    {
                        // get the value of the default value attribute
                        DefaultValueAttribute inDefAttrs = (DefaultValueAttribute)DefAttrs[0];
                        // The cast assumes the DefaultValue on these properties holds a string.
                        DefVal = (string)inDefAttrs.Value;

                        // if the actual value is empty
                        if (string.IsNullOrEmpty(StringValue))
                        {
                            // set it to the default value
                            G.log(string.Format("PROPERTY {0} NOT SET! Replacing with DefaultValue ", propertyName));
                            typeof(Language).GetProperty(propertyName).SetValue(this, DefVal, null);
                        }
                        // Dictionary.Add would throw on a repeated key; each property name occurs
                        // once in m_properties.
                        EnglishAttributeEntries.Add(propertyName, (string)((DefaultValueAttribute)DefAttrs[0]).Value);
                    }

                    // German texts are collected independently, so a property may appear in one
                    // dictionary and not the other.
                    if (GAttrs.Length == 1)
                    {
                        GermanAttributeEntries.Add(propertyName, ((GermanAttribute)GAttrs[0]).Value);
                    }
                }
                // Both files are merged only after every property is processed.
                writeAttributeValuesToLangFiles(EnglishAttributeEntries, GermanAttributeEntries);
            }
            catch (Exception e)
            {
                // Exceptions are logged and rethrown, so the closing allPropertyChanged runs only
                // when the whole pass succeeded.
                G.log(e.Message);
                throw;
            }
            // notify changes
            allPropertyChanged();
            return;
        }

        /// <summary>
        /// Merges the collected texts into the lang files found under the current working directory
        /// and writes each result to a path two levels above it.
        /// </summary>
        private void writeAttributeValuesToLangFiles(Dictionary<string, string> EnglishAttributeEntries, Dictionary<string, string> GermanAttributeEntries)
        {
            // Paths are built from the working directory, not the assembly location. Path.Combine
            // with a single argument just returns that concatenated string.
            string assemblyFolder = Directory.GetCurrentDirectory();
            // default.lang Datei ins Poject kopieren
            string DefaultLangFilePath = Path.Combine(assemblyFolder + @"\lang\default.lang");

            // Nothing is written when there are no English entries or lang\default.lang is absent.
            if (EnglishAttributeEntries.Count > 0 && File.Exists(DefaultLangFilePath))
            {
                LanguageInfo InfInst = AbFlexTrans.AbFlexTrans.LoadFromFile(DefaultLangFilePath);

                foreach (KeyValuePair<string, string> entry in EnglishAttributeEntries)
                {
                    // Keys ending in "immutable" or "nochange" (any case) are only added when the
                    // file has no text for them yet, so existing text is kept. All other keys are
                    // overwritten with the attribute text.
                    if (entry.Key.ToLower().EndsWith("immutable") || entry.Key.ToLower().EndsWith("nochange"))
                    {
                        //check if key exists, we don't want to overwrite it!
                        string existingContent = InfInst.GetEntry(entry.Key);
                        if (string.IsNullOrEmpty(existingContent))
                        {
                            InfInst.Entries.Add(entry.Key, entry.Value);
                        }

                    }
                    else
                        InfInst.Entries[entry.Key] = entry.Value;

                }

                // The merged file is written to default.lang two directories above the working
                // directory, not back to the file it was read from.
                string dbg = "../../default.lang";
                AbFlexTrans.AbFlexTrans.WriteToFile(InfInst, dbg);
            }
            // de.lang Datei ins Poject kopieren
            string deLangFilePath = Path.Combine(assemblyFolder + @"\lang\de.lang");

            // Same merge for the German texts, guarded by their own count and by the presence of
            // lang\de.lang.
            if (GermanAttributeEntries.Count > 0 && File.Exists(deLangFilePath))
            {
                // Recomputes the same path as deLangFilePath.
                string LangFilePath = Directory.GetCurrentDirectory() + @"\lang\de.lang";
                LanguageInfo InfInst_de = AbFlexTrans.AbFlexTrans.LoadFromFile(LangFilePath);

                foreach (KeyValuePair<string, string> entry in GermanAttributeEntries)
                {
                    if (entry.Key.ToLower().EndsWith("immutable") || entry.Key.ToLower().EndsWith("nochange"))
                    {
                        //check if key exists, we don't want to overwrite it!
                        string existingContent = InfInst_de.GetEntry(entry.Key);
                        if (string.IsNullOrEmpty(existingContent))
                        {
                            InfInst_de.Entries.Add(entry.Key, entry.Value);
                        }

                    }
                    else
                        InfInst_de.Entries[entry.Key] = entry.Value;

                }

                // Written two directories above the working directory, like default.lang.
                string dbg = "../../de.lang";
                AbFlexTrans.AbFlexTrans.WriteToFile(InfInst_de, dbg);
            }
            return;
        }
    }
}
