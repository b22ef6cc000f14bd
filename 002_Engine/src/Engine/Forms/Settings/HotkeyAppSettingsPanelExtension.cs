/*
 * Registers the hotkey settings page. Its title is read from the language provider on each access.
 * CreatePage builds a new FrmHotkeySettings from the hotkey part of the application settings held
 * by the ingest manager, with both services looked up through the service locator.
 */
using Ingest.Services;
using Ingest.Services.UI;
using Engine.Utility.Language;

namespace Engine.Forms.Settings
{

    public class HotkeyAppSettingsPanelExtension : IApplicationSettingsPageExtension
    {

        public HotkeyAppSettingsPanelExtension()
        {
            // Fixed identifier, assigned only here.
            this.Name = "Engine.Forms.Settings.HotkeyAppSettingsPanelExtension";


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
                IObmenoLanguageProvider lang = ServiceLocator.GetService<IObmenoLanguageProvider>();
                return lang.GetStatement("Engine.Forms.Settings.FrmHotkeySettings", "Text");
            }
            // Assignments are ignored; the title always comes from the language provider.
            set
            {

            }
        }


        public IApplicationSettingsPage CreatePage()
        {
            IObmenoLanguageProvider objLang = ServiceLocator.GetService<IObmenoLanguageProvider>();
            IIngestManager objDriveMgr = ServiceLocator.GetService<IIngestManager>();
            Engine.ApplicationSettings sett = objDriveMgr.ApplicationSettings;
            FrmHotkeySettings objHotkeySett = new FrmHotkeySettings(sett.HotkeySettings, objLang);
            objHotkeySett.Caption = this.Text;
            return objHotkeySett;
        }

    }

}
