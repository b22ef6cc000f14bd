/*
 * Supplies the general settings page to the settings dialog. Name holds a fixed language key. Text
 * is looked up through the language provider from the service locator each time it is read.
 * CreatePage builds a FrmMI2ApplicationSettingsGeneral over the general section of the ingest
 * manager's application settings, passes it the manager too, and gives it Text as its caption.
 */
using Ingest.Services;
using Ingest.Services.UI;
using Engine.Utility.Language;

namespace Engine.Forms.Settings
{
    public class GeneralAppSettingsPanelExtension : Ingest.Services.UI.IApplicationSettingsPageExtension
    {
        public GeneralAppSettingsPanelExtension()
        {
            // Name stays the untranslated key; only Text is localized.
            this.Name = LanguageConstants.GENERAL_TITLE;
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
                return ServiceLocator.GetService<IObmenoLanguageProvider>().GetStatement(LanguageConstants.GENERAL_TITLE, LanguageConstants.GENERAL_TITLE);
            }
            // The setter discards any value, so Text always comes from the language provider.
            set
            {
                // Not allowed to be changed here
            }
        }

        public IApplicationSettingsPage CreatePage()
        {
            IObmenoLanguageProvider languageProvider = ServiceLocator.GetService<IObmenoLanguageProvider>();
            IIngestManager ingestManager = ServiceLocator.GetService<IIngestManager>();
            FrmMI2ApplicationSettingsGeneral frmGeneral = new FrmMI2ApplicationSettingsGeneral(ingestManager.ApplicationSettings.General, languageProvider, ingestManager);
            frmGeneral.Caption = this.Text;
            return frmGeneral;
        }
    }
}
