/*
 * Adds an "Actions" page to the application settings dialog. The constructor fixes the page key.
 * Text reads the localized caption from the language provider on each access. CreatePage takes the
 * ingest manager's current application settings and builds an FrmMI2Actions editor over their
 * Actions list, using that same caption.
 */
using Ingest.Services.UI;
using Ingest.Services;
using Engine.Utility.Language;

namespace Engine.Forms.Settings
{
    using Engine.Settings;
    using Ingest.Services;
    using Ingest.Services.UI;

    public class ActionsAppSettingsPanelExtension : IApplicationSettingsPageExtension
    {
        string m_Name;

        public ActionsAppSettingsPanelExtension()
        {
            Name = "FrmSettings.Application.Actions";
        }

        public string Name
        {
            get { return m_Name; }
            private set { m_Name = value; }
        }

        public string Text
        {
            get { return ServiceLocator.GetService<IObmenoLanguageProvider>().GetStatement("Actions", "FrmSettings.Application.Actions"); }
            // Assignments are ignored, so the caption always comes from the language provider.
            set { }
        }

        public IApplicationSettingsPage CreatePage()
        {
            IObmenoLanguageProvider Lang = ServiceLocator.GetService<IObmenoLanguageProvider>();
            IIngestManager ingestservice = ServiceLocator.GetService<IIngestManager>();
            ApplicationSettings appSet = ingestservice.ApplicationSettings;
            FrmMI2Actions page = new FrmMI2Actions(appSet.Actions, Lang);
            page.Caption = Text;
            return page;
        }
    }
}
