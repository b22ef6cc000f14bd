/*
 * Registers the safe copy settings page with the application settings dialog under the fixed name
 * "Engine". Its Text is looked up through the language provider on every read, and any value
 * assigned to it is ignored. CreatePage resolves the language provider, ingest manager and safe
 * copy manager from ServiceLocator. It then builds a FrmSafeCopySettings around the
 * SafeCopySettings object of the current application settings, so saving the page writes into that
 * shared object.
 */
using System.Windows.Forms;
using Ingest.Services;
using Ingest.Services.UI;
using Engine.Forms.Settings;
using Engine.Utility.Language;

namespace Engine.Forms.Settings
{
    public class SafeCopyAppSettingsPanelExtension : IApplicationSettingsPageExtension
    {
        public string Name
        {
            get;
            private set;
        }

        public string Text
        {
            get
            {
                // The language provider is resolved again on every read, so the caption follows
                // whichever provider is registered at that moment.
                IObmenoLanguageProvider lng = ServiceLocator.GetService<IObmenoLanguageProvider>();
                return lng.GetStatement("Engine", "Engine");
            }

            set
            {
            }
        }

        public SafeCopyAppSettingsPanelExtension()
        {
            Name = "Engine";
        }

        /// <summary>
        /// Each call builds a new page; the page's caption is taken from Text at creation time.
        /// </summary>
        public IApplicationSettingsPage CreatePage()
        {
            IObmenoLanguageProvider lng = ServiceLocator.GetService<IObmenoLanguageProvider>();
            IIngestManager csm = ServiceLocator.GetService<IIngestManager>();
            ApplicationSettings sett = csm.ApplicationSettings;
            FrmSafeCopySettings panel = new FrmSafeCopySettings(sett.SafeCopySettings, lng, ServiceLocator.GetService<Ingest.Services.SafeCopy.IMtsSafeCopyManager>());
            panel.Caption = Text;
            return panel;
        }
    }
}
