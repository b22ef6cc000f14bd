/*
 * Offers the disk wake-up page as a settings page extension with a fixed name and a translated
 * title, and builds the form on demand. CreatePage takes the language provider and ingest manager
 * from the service locator. It passes the application settings' own DiskWakeUp object to the form,
 * so the form's Save writes into the live application settings.
 */
using Engine;
using Engine.Utility.Language;
using Engine.Forms.Settings;
using Ingest.Services.UI;

namespace Ingest.Services.DiskAwaker
{
    class TertiarySettingsPage : IApplicationSettingsPageExtension
    {
        public TertiarySettingsPage() {
            Name = @"FrmDiskWakeUpSettingsExtension";
        }

        string m_name;

        public string Name
        {
            get { return m_name; }
            private set
            {
                m_name = value;
            }
        }

        public string Text
        {
            get
            {
                // Reuses the form's group box key, resolved again on every read.
                return ServiceLocator.GetService<IObmenoLanguageProvider>().GetStatement("mister.win.dialog.dlg_sett_disk_wake_up", "groupbox_options");
            }
            // Assigned values are discarded.
            set { }
        }

        public IApplicationSettingsPage CreatePage()
        {
            var lp = ServiceLocator.GetService<IObmenoLanguageProvider>();
            var eng = ServiceLocator.GetService<IIngestManager>();
            var appSettings = eng.ApplicationSettings;

            // Creates default settings on first use so the form never receives null.
            if (appSettings.DiskWakeUp == null) { appSettings.DiskWakeUp = new Engine.DiskWakeUpSettings(); }
            var frm = new FrmDiskWakeUpSettings(appSettings.DiskWakeUp, lp);
            frm.Caption = Text;
            return frm;
        }
    }
}
