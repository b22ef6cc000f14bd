/*
 * Supplies the playback settings page to the settings dialog. Name holds a fixed language key.
 * Text is translated through the language provider from the service locator on every read.
 * CreatePage resolves the language provider and ingest manager and builds a FrmMI2PlaybackSettings
 * over the playback section of the manager's application settings.
 */
using Ingest.Services;
using Ingest.Services.UI;
using Engine.Utility.Language;

namespace Engine.Forms.Settings
{
    public class PlaybackAppSettingsPanelExtension : Ingest.Services.UI.IApplicationSettingsPageExtension
    {
        public PlaybackAppSettingsPanelExtension()
        {
            this.Name = LanguageConstants.PLAYBACK;
        }

        public string Name
        {
            get;
            private set;
        }

        public string Text
        {
            get
            {
                // The key pair matches the one FrmMI2PlaybackSettings uses for its group box
                // title.
                return ServiceLocator.GetService<IObmenoLanguageProvider>().GetStatement(LanguageConstants.APPLICATION_SETTINGS, LanguageConstants.PLAYBACK);
            }
            // The setter discards any value, so Text always reflects the current language.
            set
            {
                // Not allowed to be changed here
            }
        }

        public IApplicationSettingsPage CreatePage()
        {
            IObmenoLanguageProvider languageProvider = ServiceLocator.GetService<IObmenoLanguageProvider>();
            IIngestManager ingestManager = ServiceLocator.GetService<IIngestManager>();
            ApplicationSettings applicationSettings = ingestManager.ApplicationSettings;
            FrmMI2PlaybackSettings frmMI2PlaybackSettings = new FrmMI2PlaybackSettings(applicationSettings.PlaybackSettings, languageProvider);
            // The page's Save copies edited values onto applicationSettings.PlaybackSettings.
            // Unlike the general page, the translated text goes to the form's Text rather than a
            // Caption property.
            frmMI2PlaybackSettings.Text = this.Text;
            return frmMI2PlaybackSettings;
        }
    }
}
