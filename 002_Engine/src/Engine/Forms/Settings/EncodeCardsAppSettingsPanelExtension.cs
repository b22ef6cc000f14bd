/*
 * Supplies the encode-card page for the application settings dialog. It reports a fixed name and a
 * localized title, and builds the page form on demand from the ingest manager's current
 * application settings.
 */
using Engine.Utility.Language;
using Ingest.Services;
using Ingest.Services.UI;

namespace Engine.Forms.Settings
{
    public class EncodeCardsAppSettingsPanelExtension : IApplicationSettingsPageExtension
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public EncodeCardsAppSettingsPanelExtension()
        {
            // Name is set only here, so every instance reports the same key.
            this.Name = "EncodeCards";
        }

        public string Name { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] private set; }

        public string Text
        { 
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // The title is looked up again on every read, so it follows the language provider
                // instead of being cached.
                return ServiceLocator.GetService<IObmenoLanguageProvider>().GetStatement("IngestEncodeSettings", "EncodingCardsSettings"); 
            }
            // Assigned values are discarded, so Text always comes from the language provider.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public IApplicationSettingsPage CreatePage()
        {
            // The services are resolved on each call, so each new page uses whatever instances the
            // locator returns at that time.
            var languageProvider = ServiceLocator.GetService<IObmenoLanguageProvider>();
            var ingestManager = ServiceLocator.GetService<IIngestManager>();
            var settings = ingestManager.ApplicationSettings;

            // The form is given the EncodeCardSettings object from the ingest manager's settings,
            // and its caption reuses Text.
            var page = new FrmEncodeCardSettings(settings.EncodeCardSettings, languageProvider) { Caption = Text };
            return page;
        }
    }
}
