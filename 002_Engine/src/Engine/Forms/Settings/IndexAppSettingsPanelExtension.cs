/*
 * Registers the index settings page. Its title is looked up in the language provider on every
 * read, and CreatePage gets the language provider, ingest manager and index manager from the
 * service locator to build a new FrmIndexSettings. The page receives the IndexSettings object of
 * the ingest manager's application settings, and its Save copies edits back into that object.
 */
using Ingest.Services;
using Ingest.Services.UI;
using Engine.Utility.Language;
using Ingest.Services.Indexer;
using Engine.Settings;

namespace Engine.Forms.Settings
{

    public class IndexAppSettingsPanelExtension : IApplicationSettingsPageExtension
    {

        public IndexAppSettingsPanelExtension()
        {
            this.Name = "Engine.Forms.Settings.IndexAppSettingsPanelExtension";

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
                return lang.GetStatement("Engine.Forms.Settings.FrmIndexSettings", "Text");
            }
            // Assignments are discarded, so the title always follows the current language.
            set
            {

            }
        }



        public IApplicationSettingsPage CreatePage()
        {
            IObmenoLanguageProvider objLang = ServiceLocator.GetService<IObmenoLanguageProvider>();
            IIngestManager objDriveMgr = ServiceLocator.GetService<IIngestManager>();
            IMtsIndexManager objIndexMgr = ServiceLocator.GetService<IMtsIndexManager>();
            ApplicationSettings sett = objDriveMgr.ApplicationSettings;
            FrmIndexSettings objIndexSett = new FrmIndexSettings(sett.IndexSettings, objLang, objIndexMgr);
            // The page caption is the same localized title that Text returns.
            objIndexSett.Caption = this.Text;
            return objIndexSett;
        }

    }

}
