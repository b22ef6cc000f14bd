using Engine;
using Engine.Forms.Settings;

namespace WarningSettingsPlugin
{
    using Ingest.Services;
    using Ingest.Services.UI;

    /// <summary>
    /// Represents a factory that creates the warning settings page.
    /// </summary>
    internal class SecondarySettingsPage : IApplicationSettingsPageExtension
    {
        private string _name;

        public SecondarySettingsPage()
        {
            // Fixed key for this page, so every instance carries the same name.
            this.Name = "Ingest.Services.WarningIcons";
        }

        public string Name
        {
            get
            {
                return this._name;
            }
            private set
            {
                this._name = value;
            }
        }

        /// <summary>
        /// Gets the name of the application settings page, which will be shown in the user interface.
        /// </summary>
        public string Text
        {
            get
            {
                // Resolved on every read, so the caption follows the current language; a missing
                // provider throws a null reference here.
                var lange = ServiceLocator.GetService<Engine.Utility.Language.IObmenoLanguageProvider>();
                return lange.GetStatement(Engine.Utility.Language.MtsLanguageLayer.APPLICATION, Engine.Utility.Language.MtsLanguageLayer.APPLICATION);
            }
            // Writes are ignored because the text always comes from the language provider.
            set
            {
            }
        }

        /// <summary>
        /// Creates an application settings page.
        /// </summary>
        /// <returns>An application settings page.</returns>
        public IApplicationSettingsPage CreatePage()
        {
            var lang = ServiceLocator.GetService<Engine.Utility.Language.IObmenoLanguageProvider>();
            var manager = ServiceLocator.GetService<IIngestManager>();
            Engine.ApplicationSettings apSett = manager.ApplicationSettings;
            // The page is handed the live warning settings object, so applying the page changes
            // the manager's settings in place.
            FrmWarningSettings frmWarning = new FrmWarningSettings(apSett.WarningSettings, lang);
            // The caption uses the same statement as the page's group box title.
            frmWarning.Caption = Text;
            return frmWarning;
        }
    }
}
