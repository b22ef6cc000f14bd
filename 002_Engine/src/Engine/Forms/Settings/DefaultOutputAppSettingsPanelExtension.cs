/*
 * Provides the "Output" page of the application settings dialog. Text reads its title from the
 * language service each time it is read. CreatePage builds an FrmMI2SettingsOutput around the
 * output section of the current application settings and uses the same title as its caption.
 */
using Engine.Utility.Language;
using IngestCoreLib;
using Ingest;
using Ingest.Services;
using Ingest.Services.UI;
using System.Windows.Forms;

namespace Engine.Forms.Settings
{
    public class DefaultOutputAppSettingsPanelExtension : IApplicationSettingsPageExtension
    {
        #region Implement IApplicationSettingsPageExtension

        public string Name { get; private set; }

        /// <summary>
        /// The setter discards any value. The getter asks the language provider on every read, so
        /// the title follows the active language.
        /// </summary>
        public string Text
        {
            get
            {
                return ServiceLocator.GetService<IObmenoLanguageProvider>().GetStatement("SGIN_WRD_642_DEF_TRG", "Output");
            }
            set
            {
                
            }
        }

        public IApplicationSettingsPage CreatePage()
        {
            var languageProvider = ServiceLocator.GetService<IObmenoLanguageProvider>();
            var appContext = ServiceLocator.GetService<IIngestManager>();
            var settings = appContext.ApplicationSettings;
            FrmMI2SettingsOutput page = new FrmMI2SettingsOutput(settings.Output, languageProvider, appContext);
            // Reusing Text keeps the page caption the same as the label this extension shows in
            // the dialog.
            page.Caption = Text;

            return page;
        }
        #endregion Implement IApplicationSettingsPageExtension
    }
}
