/*
 * Describes the quick-record presets page to the application settings dialog under the name
 * QuickRecordPage. The language provider is fetched from ServiceLocator on every use. CreatePage
 * builds an FrmQuickRecordPresets bound to the engine's SimpleRecordSettings and titles it with
 * the localized Text.
 */
namespace Engine.Forms.Settings
{
    using Engine.Utility.Language;
    using Ingest.Services;
    using Ingest.Services.UI;

    public class QuickRecordAppSettingsPanelExtension : IApplicationSettingsPageExtension
    {
        public QuickRecordAppSettingsPanelExtension()
        {
            Name = "QuickRecordPage";
        }

        public string Name { get; private set; }

        /// <summary>
        /// Looked up on every read under the Common/Preset key; assignments are ignored.
        /// </summary>
        public string Text
        {
            get
            {
                var lang = ServiceLocator.GetService<IObmenoLanguageProvider>();
                return lang.GetStatement("Common", "Preset");
            }
            set
            {
            }
        }

        /// <summary>
        /// Each call builds a new page around the settings object that engine.ApplicationSettings
        /// returns, and the page writes into that object when saved.
        /// </summary>
        public IApplicationSettingsPage CreatePage()
        {
            var lang = ServiceLocator.GetService<IObmenoLanguageProvider>();
            var engine = ServiceLocator.GetService<IIngestManager>();
            var uiService = ServiceLocator.GetService<IUserInterfaceService>();
            var encoderFactory = ServiceLocator.GetService<Engine.Encoding.IIngestEncoderFactory>();

            // Obtain a reference to the settings that reside in the engine instance.
            var settings = engine.ApplicationSettings;

            // Return a reference to the configuration panel which will be added
            // to the configuration process.
            return new FrmQuickRecordPresets(
                settings.SimpleRecordSettings, 
                engine, 
                lang, 
                encoderFactory, 
                uiService) { Caption = Text };
        }
    }
}
