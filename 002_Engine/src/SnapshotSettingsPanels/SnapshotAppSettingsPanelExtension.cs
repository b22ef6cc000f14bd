/*
 * Describes the snapshot page for the settings dialog under the fixed key "Logo". Text reads the
 * localized "&Snapshot" statement on every access and ignores assignments. CreatePage resolves the
 * language provider, ingest manager and user interface service from ServiceLocator, then builds a
 * FrmSnapshotGeneralSettings over the manager's SnapshotGeneralSettings object, captioned with
 * that title.
 */
using Engine;
using Ingest.Services;
using Ingest.Services.UI;
using Engine.Controls;
using Engine.Forms.Settings;

namespace SnapshotSettingsPanels
{
    class SnapshotAppSettingsPanelExtension : IApplicationSettingsPageExtension
    {
        public SnapshotAppSettingsPanelExtension()
        {
            Name = "Logo";
        }

        public string Name { get; private set; }

        public string Text
        {
            get { return ServiceLocator.GetService<Engine.Utility.Language.IObmenoLanguageProvider>().GetStatement("&Snapshot", "&Snapshot"); }
            set { }
        }

        public IApplicationSettingsPage CreatePage()
        {
            var lang = ServiceLocator.GetService<Engine.Utility.Language.IObmenoLanguageProvider>();
            var engineManager = ServiceLocator.GetService<IIngestManager>();
            var UI = ServiceLocator.GetService<IUserInterfaceService>();
            var settings = engineManager.ApplicationSettings;
            var page = new FrmSnapshotGeneralSettings(settings.SnapshotGeneralSettings, lang,UI);
            page.Caption = Text;
            
            return page;
        }

    }
}
