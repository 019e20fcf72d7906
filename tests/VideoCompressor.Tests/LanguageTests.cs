/*
 * Checks the language state shared through G and Language.Instance. Switching G.Language must
 * change Language.Instance's texts and raise PropertyChanged. WriteLanguageFiles must write each
 * text that has a DefaultValue to default.lang, write its German attribute to de.lang, and refill
 * entries that the current language lacks. Both tests put back, in finally blocks, the
 * program-wide state they change.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using AbFlexTrans;
using AbSettings;
using VideoCompressor.Utils;
using Xunit;

namespace VideoCompressor.Tests
{
    /// <summary>
    /// Both tests change the program-wide language, so they share this class and run one after
    /// the other.
    /// </summary>
    public class LanguageTests
    {
        [Fact]
        public void TextsFollowTheChosenLanguage()
        {
            // Single throws unless the lang folder holds exactly one language per culture, so a
            // missing or duplicate en or de file fails here.
            var english = G.GetLanguages().Single(l => l.LanguageCultureName == "en");
            var german = G.GetLanguages().Single(l => l.LanguageCultureName == "de");
            var changed = new List<string>();
            try
            {
                G.Language = english;
                Assert.Equal("Add video", Language.Instance.AddVideo);

                // Subscribed only after English is set, so the recorded names come from the switch
                // to German alone.
                Language.Instance.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
                G.Language = german;
                Assert.Equal("Video einfügen", Language.Instance.AddVideo);
                Assert.True(Language.Instance.IsGerman());
                Assert.Contains("AddVideo", changed);
            }
            finally
            {
                // The choice is kept across runs.
                G.Language = english;
            }
        }

        [Fact]
        public void WriteLanguageFilesWritesEveryTextAndFillsMissingEntries()
        {
            string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // The test reads the written files from root, two levels above this working folder.
            string work = Path.Combine(root, "bin", "Debug");
            Directory.CreateDirectory(Path.Combine(work, "lang"));
            File.WriteAllText(Path.Combine(work, "lang", "default.lang"), "LanguageName=English\nLanguageCultureName=en\n");
            File.WriteAllText(Path.Combine(work, "lang", "de.lang"), "LanguageName=Deutsch\nLanguageCultureName=de\n");
            string before = Directory.GetCurrentDirectory();
            LanguageInfo current = G.Language;
            string kept = current.GetEntry("AddVideo");
            current.Entries.Remove("AddVideo");
            try
            {
                Directory.SetCurrentDirectory(work);
                Language.Instance.WriteLanguageFiles(true);
                Assert.Equal("Add video", Language.Instance.AddVideo);
            }
            finally
            {
                Directory.SetCurrentDirectory(before);
                current.Entries["AddVideo"] = kept;
            }

            var english = AbFlexTrans.AbFlexTrans.LoadFromFile(Path.Combine(root, "default.lang"));
            var german = AbFlexTrans.AbFlexTrans.LoadFromFile(Path.Combine(root, "de.lang"));
            var texts = typeof(Language).GetProperties().Where(p => p.GetCustomAttribute<DefaultValueAttribute>() != null).ToList();
            // The count of texts carrying DefaultValue, which must change whenever a text is added
            // or removed.
            Assert.Equal(61, texts.Count);
            foreach (PropertyInfo text in texts)
            {
                Assert.Equal(text.GetCustomAttribute<DefaultValueAttribute>().Value, english.GetEntry(text.Name));
                Assert.Equal(text.GetCustomAttribute<GermanAttribute>().Value, german.GetEntry(text.Name));
            }
            Directory.Delete(root, true);
        }
    }
}
