using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Engine;
using Engine.Encoding;
using Engine.Forms.Settings;
using Engine.Forms.Storage;
using Engine.Settings;
using Engine.Utility.Language;
using Ingest.Services;
using Xunit;

namespace SyvoRix.Tests
{
    public class SettingsPagesTests
    {
        /// <summary>A control of a page, as the user reaches it.</summary>
        static T Field<T>(object page, string name)
        {
            return (T)page.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
        }

        /// <summary>
        /// The windows read their texts from the registered language, as the program registers it
        /// at its start: here a language without texts, so each window shows its keys.
        /// </summary>
        static void EnsureLanguage()
        {
            if (ServiceLocator.GetService<IObmenoLanguageProvider>() != null) return;
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            File.WriteAllText(Path.Combine(dir, "Languages.dat"), "<LanguageList><Language Code=\"en\" Name=\"English\" File=\"en.lng\"/></LanguageList>");
            File.WriteAllText(Path.Combine(dir, "en.lng"), "<Language Code=\"en\"><Packages></Packages></Language>");
            var language = new ObmenoMultiLanguage(dir, "Languages.dat");
            language.LoadLanguage("en");
            try { ServiceLocator.RegisterService<IObmenoLanguageProvider>(language); } catch (ArgumentException) { }
        }

        [Fact]
        public void PlaybackPageAppliesTheChosenPlayerAndCancelLeavesTheSettings()
        {
            string player = Path.GetTempFileName();
            // The page edits the application settings' playback part, as its extension hands it on;
            // the settings' folders follow the program folder, which the start sets first.
            if (ModuleSettings.SyvoRixAppFolder == null)
                ModuleSettings.SyvoRixAppFolder = Path.Combine(Path.GetTempPath(), "settings-pages-tests");
            var app = new ApplicationSettings();
            var settings = app.PlaybackSettings;

            using (var page = new FrmMI2PlaybackSettings(settings, null))
            {
                // LoadSettings shows the stored choice, the system's player.
                Assert.True(Field<RadioButton>(page, "rbMediaplayerclassic").Checked);
                Field<RadioButton>(page, "rbChoose").Checked = true;
                Field<TextBox>(page, "tbPlayer").Text = player;
                page.CancelChanges();
            }
            Assert.Equal(MIPlaybackSettings.PlaybackOption.SistemDeafult, settings.PlayerChoice);
            Assert.Null(settings.PlayerPath);

            using (var page = new FrmMI2PlaybackSettings(settings, null))
            {
                Field<RadioButton>(page, "rbChoose").Checked = true;
                Field<TextBox>(page, "tbPlayer").Text = player;
                Assert.True(page.ApplyChanges());
            }
            Assert.Equal(MIPlaybackSettings.PlaybackOption.UserSelected, app.PlaybackSettings.PlayerChoice);
            Assert.Equal(player, app.PlaybackSettings.PlayerPath);

            // A page opened again shows what was applied.
            using (var page = new FrmMI2PlaybackSettings(settings, null))
                Assert.True(Field<RadioButton>(page, "rbChoose").Checked);
        }

        [Fact]
        public void PlaybackPageFallsBackToTheSystemPlayerWhenTheChosenOneDoesNotExist()
        {
            var settings = new MIPlaybackSettings();
            using (var page = new FrmMI2PlaybackSettings(settings, null))
            {
                Field<RadioButton>(page, "rbChoose").Checked = true;
                Field<TextBox>(page, "tbPlayer").Text = Path.Combine(Path.GetTempPath(), "no-such-player.exe");
                Assert.True(page.ApplyChanges());
            }
            Assert.Equal(MIPlaybackSettings.PlaybackOption.SistemDeafult, settings.PlayerChoice);
        }
    

        [Fact]
        public void TagsBuilderPreviewsTheNameWithItsTagsExpanded()
        {
            EnsureLanguage();
            using (var frm = new FrmMI2Tags(null))
            {
                DateTime now = DateTime.Now;
                frm.SourceName = "clip_[YEAR][MONTH]_[NOSUCHTAG]";
                // The name keeps its tags; the preview shows their values, and a tag nobody
                // knows is marked as missing.
                Assert.Equal("clip_[YEAR][MONTH]_[NOSUCHTAG]", frm.SourceName);
                Assert.Equal("clip_" + now.Year + now.Month.ToString("00") + "_Default.DB_TAG_MISSING", Field<TextBox>(frm, "txtPreview").Text);

                frm.SourceName = "take";
                Assert.Equal("take", Field<TextBox>(frm, "txtPreview").Text);
            }
        }
    

        // The DV page's audio compression list keeps its 'None' choice first, not the label's text.
        [Fact]
        public void DvCompressionPageListsNoneAsItsFirstAudioChoice()
        {
            EnsureLanguage();
            using (var page = new FrmMI2DVCompressionSettings())
                Assert.Equal("None", Field<ComboBox>(page, "comboBoxUseAudioCompression").Items[0]);
        }

        // A language without the time-difference text gives its key, which has no action marker:
        // the output page still opens, the whole text on the check box.
        [Fact]
        public void OutputPageOpensWithALanguageThatLacksTheTimeDifferenceText()
        {
            EnsureLanguage();
            if (ModuleSettings.SyvoRixAppFolder == null)
                ModuleSettings.SyvoRixAppFolder = Path.Combine(Path.GetTempPath(), "settings-pages-tests");
            var app = new ApplicationSettings();
            IIngestManager manager = Answering.Create<IIngestManager>((name, args) => name == "get_ApplicationSettings" ? app : null);
            using (var page = new FrmMI2SettingsOutput(ServiceLocator.GetService<IObmenoLanguageProvider>(), manager))
                Assert.Equal("Info", Field<CheckBox>(page, "m_ChkFileLimitation").Text);
        }

        [Fact]
        public void EncoderSettingsWindowSavesItsPagesOnOkAndLeavesTheEncoderOnCancel()
        {
            EnsureLanguage();
            if (ModuleSettings.SyvoRixAppFolder == null)
                ModuleSettings.SyvoRixAppFolder = Path.Combine(Path.GetTempPath(), "settings-pages-tests");
            var snapshot = new MtsEncoderSnapshotSettings();
            IIngestEncoder encoder = Answering.Create<IIngestEncoder>((name, args) => name == "get_SnapshotSettings" ? snapshot : null);

            foreach (bool ok in new[] { false, true })
            {
                // Built as CommandRouter.ShowEncoderSettings builds it, with the snapshot page.
                using (var window = new FrmMI2Settings(ServiceLocator.GetService<IObmenoLanguageProvider>(), null, null))
                {
                    var page = new FrmSnapshotSettings(encoder);
                    window.AddSetting(page);
                    window.Show();
                    Application.DoEvents();
                    Field<ComboBox>(page, "mtbFileName").Text = "take_[DATE]";
                    Field<Button>(window, ok ? "cmdOK" : "cmdCancel").PerformClick();
                    Assert.Equal(ok ? DialogResult.OK : DialogResult.Cancel, window.DialogResult);
                }
                Assert.Equal(ok ? "take_[DATE]" : "%N", snapshot.ImageFileName);
            }
        }
    }
}
