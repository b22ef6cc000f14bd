namespace Engine.Forms.Settings
{
    using Engine.Utility.Language;
    using Ingest.Services;
    using Ingest.Services.UI;

    /// <summary>
    /// Settings-dialog extension for the security page; Name is the fixed key "SecurityPage" and
    /// Text is the localized caption.
    /// </summary>
    public class SecurityAppSettingsPanelExtension : IApplicationSettingsPageExtension
    {
        public SecurityAppSettingsPanelExtension()
        {
            Name = "SecurityPage";
        }

        public string Name { get; private set; }

        public string Text
        {
            get
            {
                // Resolved on every read, so the caption follows the current language provider
                // rather than a cached string.
                var lang = ServiceLocator.GetService<IObmenoLanguageProvider>();
                return lang.GetStatement("Common", "Security");
            }
            // Assignments are ignored; the caption always comes from the language provider.
            set
            {
            }
        }

        /// <summary>
        /// Builds a new page on each call from services resolved now; the page gets the Text
        /// caption.
        /// </summary>
        public IApplicationSettingsPage CreatePage()
        {
            var lang = ServiceLocator.GetService<IObmenoLanguageProvider>();
            var engine = ServiceLocator.GetService<IIngestManager>();
            var uiService = ServiceLocator.GetService<IUserInterfaceService>();
            var securityController = ServiceLocator.GetService<Engine.Security.ISecurityController>();

            // Obtain a reference to the settings that reside in the engine instance.
            var settings = engine.ApplicationSettings;

            // Return a reference to the configuration panel which will be added
            // to the configuration process.
            return new FrmMI2SecuritySettings(lang, engine, uiService, securityController) { Caption = Text };
        }
    }
}
