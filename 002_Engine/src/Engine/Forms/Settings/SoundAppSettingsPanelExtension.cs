/*
 * Describes the sound alert page for the application settings dialog under the fixed key
 * "SoundAlert". Text looks up the localized page title on every read, and CreatePage resolves the
 * language provider, ingest manager and sound alerter from ServiceLocator. It then builds a
 * FrmSoundSettings over the manager's SoundAlertSettings object, captioned with that same title.
 */
using Engine;
using Ingest.Services;
using Ingest.Services.UI;
using Engine.Controls;
using Engine.Forms.Settings;
using Ingest.Services.Alerters;

namespace Engine.Forms.Settings
{
    public class SoundAppSettingsPanelExtension: IApplicationSettingsPageExtension
    {
        public SoundAppSettingsPanelExtension()
        {
            Name = "SoundAlert";
        }

        public string Name { get; private set; }

        public string Text
        {
            get { return ServiceLocator.GetService<Engine.Utility.Language.IObmenoLanguageProvider>().GetStatement("IM_SoundSettings", "Sounds"); }
            // Assignments are ignored, so the title always comes from the language provider.
            set { }
        }

        public IApplicationSettingsPage CreatePage()
        {
            var lang = ServiceLocator.GetService<Engine.Utility.Language.IObmenoLanguageProvider>();
            var engineManager = ServiceLocator.GetService<IIngestManager>();
            var settings = engineManager.ApplicationSettings;
            var soundAlerter = ServiceLocator.GetService<ISoundAlerter>();
            // The page keeps this object and edits its own copy, writing back into it only when
            // Save runs.
            var page = new FrmSoundSettings(settings.SoundAlertSettings, lang, soundAlerter);
            page.Caption = Text;

            return page;
        }
    }
}
