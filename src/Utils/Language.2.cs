/*
 * Holds the program's display texts as string properties, each carrying an English default and a
 * German translation in attributes, and looks up per-language links from settings by reflection.
 * One shared instance is kept in a static field. Load fills the properties through LanguageFactory
 * and then raises PropertyChanged for every public property name, so bound views refresh. Handlers
 * on G.CurrentLanguageChanged repeat this when the language switches. The lowercased culture name
 * drives both the English and German checks and the suffix of the settings property names read for
 * links and the manual. WriteLanguageFiles reloads the current entries, fills empty ones with the
 * English defaults and merges the attribute texts back into the English and German .lang files.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using AbFlexTrans;

using AbSettings;
using AbSettingsKeeper;
using AbSettingsKeeper.Managers;
using VideoCompressor.Properties;
using MessageBox = System.Windows.MessageBox;

namespace VideoCompressor.Utils
{
  public class Language : INotifyPropertyChanged
  {
    /// <summary>
    /// Backing field for Instance. It is assigned both by the Instance getter and by every run of
    /// the public constructor, so the last Language constructed becomes the shared one.
    /// </summary>
    private static Language _instance;


    /// <summary>
    /// A static constructor runs before the first instance is created or any static member is used.
    /// The converter therefore already knows to resolve its strings against this type before any
    /// view binds through it.
    /// </summary>
    static Language()
    {
      AbGui.Converters.StringToLocalizedStringFormatConverter
        .DefaultLanguageTypeToApplyToConversions = typeof(Language);
    }


    #region Language properties

    /// <summary>
    /// In every text property below, DefaultValue holds the English text and German holds the
    /// German one. The property value itself is set by Load and may later be replaced by an entry
    /// from the active language. WriteLanguageFiles only considers a property if it has exactly one
    /// of a given attribute.
    /// </summary>
    [DefaultValue("The compression of this video file was unsuccessfull (due to internal parameter incompatibilities or process termination). Please check your video file or try it with another compression degree again!")]
    [German("Die Komprimierung konnte (aufgrund interner Parameter-Inkompatibilitäten bzw. Prozess-Abbruch) leider nicht durchgeführt werden. Bitte überprüfen Sie Ihre Videodatei oder versuchen Sie es mit einem anderen Komprimierungsgrad!")]
    public string CompressionUnsuccessfull { get; set; }


    [DefaultValue("The compression was not properly executed!")]
    [German("Die Kompression wurde nicht sauber durchgeführt!")]
    public string CompressedfileNotfound { get; set; }


    [DefaultValue("Please regard, that a very high compression degree could affect the video quality!")]
    [German("Bitte beahcten Sie, dass bei zu hohem Kompressionsgrad die Qualität erheblich beeinflusst werden könnte!")]
    public string CompressionTooHigh { get; set; }

    [German("Kompression ist zu hoch")]
    [DefaultValue("Very high compression")]
    public string CompressionTooHighHint { get; set; }

    [German("Ein unerwarteter Fehler ist afgetreten! Bitte starten Sie die Anwendung neu.")]
    [DefaultValue("Unexpected error! Please restart the application.")]
    public string RebootApplication { get; set; }

    [German("Bitte wählen Sie den Ausgabeordner aus")]
    [DefaultValue("Please set the output folder")]
    public string DefaultDirHint { get; set; }

    [German("Datei wurde nicht gefunden")]
    [DefaultValue("File not found")]
    public string CompressedfileNotfoundHint { get; set; }

    [German("Komprimierung fehlgeschlagen!")]
    [DefaultValue("Compression unsuccessfull!")]
    public string CompressionUnsuccessfullHint { get; set; }

    [German("Der Videoplayer konnte die Datei nicht richtig abspielen (Video- oder Audiospur sind evtl. fehlerhaft). Möchten Sie diese Datei konvertieren und sie dann abspielen?")]
    [DefaultValue("The video player could not correctly play this file (video or audio trace are defective). Do you want to convert this file and play it?")]
    public string PlaymediaFailed { get; set; }

    [German("Fehlerhafte Datei!")]
    [DefaultValue("Defective file!")]
    public string PlaymediaFailedHint { get; set; }

    [DefaultValue("This video file either has no content or is defective!")]
    [German("Diese Videodatei hat entweder keinen Inhalt oder ist defekt!")]
    public string FilelengthIsNull { get; set; }

    [DefaultValue("Defective file")]
    [German("Defekte Datei")]
    public string FilelengthIsNullHint { get; set; }

    [German("Bitte warten..")]
    [DefaultValue("Please wait..")]
    public string LoadHintForPopup { get; set; }

    [German("Video abspielen")]
    [DefaultValue("Play video")]
    public string PlayToolTip { get; set; }

    [DefaultValue("Close program")]
    [German("Programm schließen")]
    public string CloseProgramToolTip { get; set; }

    [German("Kontaktieren Sie uns für dieses Programm")]
    [DefaultValue("Contact us for this program")]
    public string HelpToolTip { get; set; }

    [German("Video zum Programm einfügen")]
    [DefaultValue("Add video to the program")]
    public string AddToolTip { get; set; }

    [German("Video komprimieren")]
    [DefaultValue("Compress video file")]
    public string CompressToolTip { get; set; }

    [DefaultValue("Settings")]
    [German("Einstellungen")]
    public string SettingsToolTip { get; set; }

    [German("Video entfernen/Komprimierung beenden")]
    [DefaultValue("Remove video/Cancel compression")]
    public string CloseToolTip { get; set; }

    [German("Nein, ich möchte nicht die Vollversion kaufen")]
    [DefaultValue("No, i don't want to buy the Full version")]
    public string NoUpgradeHint { get; set; }

    [German("Tag(e) bis zum Ablauf!")]
    [DefaultValue("day(s) left to expiration!")]
    public string ResttimeNotification2 { get; set; }

    [DefaultValue("No, i keep rather the Test version")]
    [German("Nein, ich behalte doch die Testversion")]
    public string NoFullUpgradeLink { get; set; }

    [DefaultValue("Yes, i want to get the Full version")]
    [German("Ja, ich will die Vollversion")]
    public string FullUpgradeButtonText { get; set; }

    [DefaultValue("You are using the Test version of the VideoCompressor. This version is only available for 30 days. Do you want to get the full version?")]
    [German("Sie benutzen die Testversion des VideoCompressor. Diese Version ist nur 30 Tage gültig. Möchten Sie die Vollversion erhalten?")]
    public string ResttimeNotificationText { get; set; }

    [German("Noch  ")]
    [DefaultValue("Just")]
    public string ResttimeNotification1 { get; set; }

    [DefaultValue("Your 30-days Test version is no longer available! In order to use furthermore this program please purchase the Full version. ")]
    [German("Die 30-Tage Testversion ist leider schon abgelaufen! Um das Programm weiterhin nutzen zu können kaufen Sie bitte die Vollversion.")]
    public string VersionExpiredHint { get; set; }

    [German("Konvertierung fehlgeschlagen")]
    [DefaultValue("Conversion failed")]
    public string ConversionFailedHint { get; set; }

    [DefaultValue("Missing language?")]
    [German("Fehlende Sprache?")]
    public string LanguageMissing { get; set; }

    [DefaultValue("Change language")]
    [German("Sprache ändern")]
    public string ChangeLanguage { get; set; }

    [DefaultValue("Look for updates automatically")]
    [German("Automatisch Updates suchen")]
    public string AutomaticallyLookForUpdates { get; set; }


    [German("Die 30 Tage der Testversion sind abgelaufen. Bitte kaufen Sie das Programm, wenn Sie es weiter verwenden wollen.")]
    [DefaultValue("Yor 30 days version is already expired. Please upgrade to the full version if you want to use the programm further more.")]
    public string Sorry30daysUp { get; set; }


    [German("Log-Datei anzeigen")]
    [DefaultValue("Show Log file")]
    public string ShowLogFile { get; set; }

    [German("Sie müssen evtl. das Programm neu starten damit die Änderungen vorgenommen werden!")]
    [DefaultValue("You should restart the program to set changes!")]
    public string RootFolderChanged { get; set; }

    [DefaultValue("Please restart the program")]
    [German("Bitte Programm neu starten")]
    public string RootFolderChangedHint { get; set; }

    [DefaultValue("Search updates manually")]
    [German("Updates manuell suchen")]
    public string CheckForUpdates { get; set; }

    [German("Die Komprimierung ist optimiert um: ")]
    [DefaultValue("Compression was optimized by: ")]
    public string CompressionOptimized { get; set; }

    [DefaultValue("Compressed file has the size: ")]
    [German("Die komprimierte Datei hat die Größe: ")]
    public string CompressionSuccessfull { get; set; }

    [DefaultValue("It differs from your target size about: ")]
    [German("Sie weicht von Ihrer Zielgröße um: ")]
    public string CompressionSuccessfullHint { get; set; }

    [German("Datei anzeigen")]
    [DefaultValue("Show file")]
    public string ShowFileText { get; set; }

    [German("Die Konvertierung zu .avi-Format war nicht erfolgreich! Bitte wiederholen Sie den Vorgang.")]
    [DefaultValue("The conversion to .avi format was unsuccessfull! Please try again.")]
    public string ConversionFailed { get; set; }

    [German("Größe: ")]
    [DefaultValue("Size: ")]
    public string SizeHint { get; set; }

    [German("Unkompatible Datei!")]
    [DefaultValue("Incompatible file!")]
    public string NotSupportedFileHint { get; set; }

    [DefaultValue("The file format is not supported from the video player! Do you want to convert the file to a supported format to be played?")]
    [German("Das Datei-Format wird nicht vom Video-Player unterstützt! Möchten Sie die Datei zum Abspielen in ein passendes Format konvertieren? ")]
    public string NotSupportedFile { get; set; }

    [German("Geschätzte Zielgröße: ")]
    [DefaultValue("Estimated target size: ")]
    public string OutputSizeHint { get; set; }

    [DefaultValue("Output folder")]
    [German("Ausgabeordner")]
    public string OutputFolder { get; set; }

    [German("Komprimierungsgrad:")]
    [DefaultValue("Compression level:")]
    public string CompressionHint { get; set; }

    [German("Datei fehlt!")]
    [DefaultValue("File missed!")]
    public string ProcessNotFoundHint { get; set; }

    [German("Ffmpeg-Bibliothek wurde nicht richtig installiert oder entfernt!")]
    [DefaultValue("Ffmpeg library was unsuccessfully installed or was removed!")]
    public string ProcessNotFound { get; set; }

    [DefaultValue("Resolution")]
    [German("Auflösung")]
    public string ResolutionHint { get; set; }

    [DefaultValue("Low")]
    [German("Niedrig")]
    public string LowCompression { get; set; }

    [German("Mittle")]
    [DefaultValue("Middle")]
    public string MiddleCompression { get; set; }

    [DefaultValue("High")]
    [German("Hoch")]
    public string HighCompression { get; set; }

    [DefaultValue("A file with the same name is already added!")]
    [German("Eine Datei mit dem selben Namen ist bereits eingefügt worden!")]
    public string FileExists { get; set; }

    [German("Die ausgewählte Datei ist möglicherweise kein Video!")]
    [DefaultValue("Selected file is maybe not a video file!")]
    public string NoVideo { get; set; }

    [DefaultValue("Wrong file format")]
    [German("Falsches Dateiformat")]
    public string NoVideoHint { get; set; }

    [DefaultValue("Duplicated file")]
    [German("Doppelter Dateinamen")]
    public string FileExistsHint { get; set; }

    [German("Komprimieren")]
    [DefaultValue("Compress")]
    public string Compress { get; set; }

    [DefaultValue("This video file is already added to the program!")]
    [German("Das Video existiert schon auf der Programm-Oberfläche!")]
    public string SameVideoExists { get; set; }

    [DefaultValue("Add video")]
    [German("Video einfügen")]
    public string AddVideo { get; set; }

    [DefaultValue("No update was found")]
    [German("Keine Updates gefunden")]
    public string NoUpdateFound { get; set; }

    [German("Ok")]
    [DefaultValue("Ok")]
    public string MsgBox_OK { get; set; }

    [German("Einstellungen")]
    [DefaultValue("Settings")]
    public string SettingsView_Title { get; set; }


    /// <summary>
    /// Reads a settings property named "BuyLink_" plus the lowercased culture name, for example
    /// "BuyLink_de" when the culture name is "DE". If the culture name is null, the concatenation
    /// gives just "BuyLink_".
    /// </summary>
    public string GetBuyLink()
    {
      try
      {
        return (string) typeof(Settings).GetProperty("BuyLink_" + GetLanguageShortLettersLowercase()).GetValue(C.S, null);
      }
      catch (Exception ex)
      {
        // Any failure yields an empty string instead of an exception. This includes GetProperty
        // finding no matching property, which then throws on the GetValue call. Callers must treat
        // empty as "no link".
        return string.Empty;
      }
    }

    /// <summary>
    /// Same reflection lookup as GetBuyLink, using the "WebsiteLink_" prefix, with the same
    /// empty-string result on any failure.
    /// </summary>
    public string GetProgramWebsiteLink()
    {
      try
      {
        return
          (string) typeof (Settings).GetProperty("WebsiteLink_" + GetLanguageShortLettersLowercase()).GetValue(C.S, null);
      }
      catch (Exception ex)
      {
        return string.Empty;
      }
    }

    /// <summary>
    /// Same lookup again, using the "WebSiteCompany_" prefix. The capital S in the prefix must
    /// match the settings property name exactly, because GetProperty is case-sensitive here.
    /// </summary>
    public string GetCompanyWebsiteLink()
    {
      try
      {
        return
          (string)
            typeof (Settings).GetProperty("WebSiteCompany_" + GetLanguageShortLettersLowercase())
              .GetValue(C.S, null);
      }
      catch (Exception ex)
      {
        return string.Empty;
      }
    }

    /// <summary>
    /// Returns the manual's name for the current language from the settings property "ManualName_"
    /// plus the culture suffix, or an empty string when that lookup fails.
    /// </summary>
    public string GetManualName()
    {
      try
      {
        string str = "ManualName_" + GetLanguageShortLettersLowercase();
        var v = (string) typeof (Settings).GetProperty(str).GetValue(C.S, null);
        return v;
      }
      catch (Exception ex)
      {
        return string.Empty;
      }
    }


    /// <summary>
    /// True only when GetManualName returns a non-empty value. Each read repeats the reflection
    /// lookup, so a language change is reflected without caching.
    /// </summary>
    public bool HasManual { get { return !string.IsNullOrEmpty(GetManualName()); } }


    #endregion Language properties


    #region INotifyPropertyChanged Member

    public event PropertyChangedEventHandler PropertyChanged;

    public string VersionInfo
    {
      get { return C.VersionInfo; }
    }

    /// <summary>
    /// Creates the shared instance lazily on first access. The constructor already stores itself in
    /// _instance and registers its own language-change handler. An instance created here therefore
    /// ends up with two handlers, and both call Load when the language changes.
    /// </summary>
    public static Language Instance
    {
      get
      {
        if (_instance == null)
        {
          _instance = new Language();
          G.CurrentLanguageChanged += delegate
          {
            _instance.Load();
          };
        }

        return _instance;
      }
      // Private, so outside code can replace the shared instance only by constructing a new
      // Language.
      private set { _instance = value; }
    }
    public LanguageInfo LanguageInfo
    {
      get { return G.Language; }
    }

    /// <summary>
    /// This is an exact match on the whole lowercased culture name. "EN" gives true, but "en-US"
    /// gives "en-us" and therefore false.
    /// </summary>
    public bool IsEnglish()
    {
      return !string.IsNullOrEmpty(GetLanguageShortLettersLowercase()) && GetLanguageShortLettersLowercase() == "en";
    }

    /// <summary>
    /// Exact match on "de", following the same rule as IsEnglish. A null culture name gives false
    /// because of the IsNullOrEmpty check.
    /// </summary>
    public bool IsGerman()
    {
      return !string.IsNullOrEmpty(GetLanguageShortLettersLowercase()) && GetLanguageShortLettersLowercase() == "de";
    }

    /// <summary>
    /// Goes through Instance, so calling this before any Language exists constructs the shared
    /// instance and runs Load.
    /// </summary>
    public static bool IsGermanStatic()
    {
      return !string.IsNullOrEmpty(Instance.GetLanguageShortLettersLowercase()) && Instance.GetLanguageShortLettersLowercase() == "de";
    }

    /// <summary>
    /// Returns null when G.Language or its culture name is null. The Is* checks guard against this
    /// null, while the link getters pass it into their name concatenation.
    /// </summary>
    public string GetLanguageShortLettersLowercase()
    {
      if (G.Language == null || G.Language.LanguageCultureName == null)
      {
        return null;
      }

      return G.Language.LanguageCultureName.ToLower();
    }

    #endregion

    /// <summary>
    /// This field initializer runs before the constructor body, so the Load call there can already
    /// notify every name. The list holds all public instance properties, including read-only ones
    /// such as HasManual, VersionInfo and LanguageInfo, so those refresh too.
    /// </summary>
    private string[] m_properties = typeof(Language).GetProperties(BindingFlags.Instance | BindingFlags.Public).Select(item => item.Name).ToArray();

    /// <summary>
    /// Any construction, for example one made by a view, replaces the shared instance. It then
    /// subscribes a handler that reloads the texts and raises a second round of change
    /// notifications.
    /// </summary>
    public Language()
    {
      Load();
      _instance = this;
      // The anonymous delegate is never removed. The event keeps every constructed instance
      // reachable and reloading on each language change.
      G.CurrentLanguageChanged += delegate
      {
        Load();
        allPropertyChanged();
      };
    }

    /// <summary>
    /// The null check covers the case where no view has subscribed yet, which is the case during
    /// the Load call inside the constructor.
    /// </summary>
    private void NotifyPropertyChanged(string info)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(info));
      }
    }

    /// <summary>
    /// Raises one PropertyChanged event per name in m_properties rather than one event for all
    /// properties. Listeners receive as many events as there are public instance properties.
    /// </summary>
    private void allPropertyChanged()
    {
      foreach (string prop in m_properties)
      {
        NotifyPropertyChanged(prop);
      }
    }

    /// <summary>
    /// Fills this object's properties through LanguageFactory.FillInstance for the Language type,
    /// passing an empty string as the third argument. It then notifies every property so bindings
    /// pick up the new texts.
    /// </summary>
    public void Load()
    {
      LanguageFactory.FillInstance(typeof(Language), this, "");
      allPropertyChanged();
    }

    /// <summary>
    /// With fromApplication false, the LanguageManager is re-initialized with a registry-backed
    /// SettingsKeeper inside the loop, once for each qualifying property.
    /// </summary>
    public void WriteLanguageFiles(bool fromApplication = false)
    {
      try
      {
        Dictionary<string, string> EnglishAttributeEntries = new Dictionary<string, string>();
        Dictionary<string, string> GermanAttributeEntries = new Dictionary<string, string>();
        // Only public string properties with a setter are processed. This leaves out VersionInfo,
        // LanguageInfo and HasManual, which have no setter or are not strings.
        foreach (string prop in m_properties)
        {
          if (typeof(Language).GetProperty(prop).PropertyType == typeof(string) && typeof(Language).GetProperty(prop).CanWrite)
          {
            // Overwrites the property with the active language's entry for the same name. The
            // read-back below then decides whether the English default has to fill the gap.
            typeof(Language).GetProperty(prop).SetValue(this, G.Language.GetEntry(prop), null);
            if (!fromApplication)
            {
              LanguageManager.InitializeLanguageManager(new SettingsKeeper(ManagerType.Registry, G.S.AppName, true));
              LanguageManager.Instance.GetSupportedLanguages();
            }
            var val = (string)typeof(Language).GetProperty(prop).GetValue(this, null);
            object[] attribsEnglish = typeof(Language).GetProperty(prop).GetCustomAttributes(typeof(DefaultValueAttribute), false);
            object[] attribsGerman = typeof(Language).GetProperty(prop).GetCustomAttributes(typeof(GermanAttribute), false);

            string EnglishDefaultValue = null;
            if (attribsEnglish.Length == 1)
            {
              var defaultValAttri = (DefaultValueAttribute)attribsEnglish[0];
              EnglishDefaultValue = (string)defaultValAttri.Value;
              // A null or empty entry means the active language has no text for this property. The
              // English DefaultValue is then written into the property and a log line names the
              // property.
              if (string.IsNullOrEmpty(val))
              {
                G.log(string.Format("PROPERTY {0} NOT SET! Replacing with DefaultValue ", prop));
                typeof(Language).GetProperty(prop).SetValue(this, EnglishDefaultValue, null);
              }
              // The English map always receives the attribute text, whether or not the live value
              // was replaced. The German map likewise always receives the German attribute text,
              // so the files get the texts from the code, not the loaded entries.
              EnglishAttributeEntries.Add(prop, (string)((DefaultValueAttribute)attribsEnglish[0]).Value);
            }
            if (attribsGerman.Length == 1)
            {
              GermanAttributeEntries.Add(prop, ((GermanAttribute)attribsGerman[0]).Value);
            }
          }
        }
        writeAttributeValuesToLangFiles(EnglishAttributeEntries, GermanAttributeEntries);
      }
      catch (Exception ex)
      {
        // Logs the exception and rethrows it. On any failure the files may be partly written, and
        // the final change notification does not happen.
        G.log(ex.Message);
        throw;
      }
      allPropertyChanged();
    }

    /// <summary>
    /// Each map is merged into its language file only when the map is non-empty and the source file
    /// exists under the current directory's lang folder. Otherwise that language is skipped
    /// silently.
    /// </summary>
    private void writeAttributeValuesToLangFiles(Dictionary<string, string> EnglishAttributeEntries, Dictionary<string, string> GermanAttributeEntries)
    {
      // Path.Combine is given a single string that is already concatenated, so the path is simply
      // the current directory followed by "\lang\default.lang".
      string defaultLangPath = Path.Combine(Directory.GetCurrentDirectory() + @"\lang\default.lang");
      if (EnglishAttributeEntries.Count > 0 && File.Exists(defaultLangPath))
      {

        LanguageInfo languageInfo = AbFlexTrans.AbFlexTrans.LoadFromFile(defaultLangPath);

        foreach (var item in EnglishAttributeEntries)
        {
          // Keys whose lowercased name ends in "immutable" or "nochange" are only added when the
          // file has no value for them yet, so any existing text is kept. For example,
          // "TitleNoChange" becomes "titlenochange", which matches. All other keys are overwritten
          // with the attribute text.
          if (item.Key.ToLower().EndsWith("immutable") || item.Key.ToLower().EndsWith("nochange"))
          {
            string entry = languageInfo.GetEntry(item.Key);
            if (string.IsNullOrEmpty(entry))
            {
              languageInfo.Entries.Add(item.Key, item.Value);
            }
          }
          else
          {
            languageInfo.Entries[item.Key] = item.Value;
          }
        }
        // The merged result is written to a path relative to the current directory, two levels up.
        // This is not the lang folder it was read from, so the source file stays unchanged.
        string loadPath = @"../../default.lang";
        AbFlexTrans.AbFlexTrans.WriteToFile(languageInfo, loadPath);
      }
      // The German file goes through the same merge rules as the English one, reading from the
      // lang folder and writing to "../../de.lang".
      string germanLangPath = Path.Combine(Directory.GetCurrentDirectory() + @"\lang\de.lang");
      if (GermanAttributeEntries.Count > 0 && File.Exists(germanLangPath))
      {
        string germanPath = Directory.GetCurrentDirectory() + @"\lang\de.lang";
        LanguageInfo languageInfo = AbFlexTrans.AbFlexTrans.LoadFromFile(germanPath);

        foreach (var item in GermanAttributeEntries)
        {
          if (item.Key.ToLower().EndsWith("immutable") || item.Key.ToLower().EndsWith("nochange"))
          {
            string entry = languageInfo.GetEntry(item.Key);
            if (string.IsNullOrEmpty(entry))
            {
              languageInfo.Entries.Add(item.Key, item.Value);
            }
          }
          else
          {
            languageInfo.Entries[item.Key] = item.Value;
          }
        }
        string loadPath = @"../../de.lang";
        AbFlexTrans.AbFlexTrans.WriteToFile(languageInfo, loadPath);
      }
    }
  }


}
