namespace SyvoRix.Plugin {
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Runtime.CompilerServices;

    internal class PluginModule : Engine.Extensibility.IPluginModule {
        private Engine.Extensibility.IPluginHost host;
        private List<Engine.Extensibility.PluginInfo> plugins;
        private ReadOnlyCollection<Engine.Extensibility.PluginInfo> readOnlyPlugins;

        public string Name {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return Resources2.CryptoHelper.DecryptPayloadText(0x429E);
            }
        }

        public string Description {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return "";
            }
        }

        public IList<Engine.Extensibility.PluginInfo> Plugins {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return readOnlyPlugins;
            }
        }

        public Engine.Extensibility.IPluginHost PluginHost {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return host;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Initialize(Engine.Extensibility.IPluginHost e) {
            host = e;

            // Plugin registrations
            plugins = new List<Engine.Extensibility.PluginInfo>();
            readOnlyPlugins = plugins.AsReadOnly();
            var launcherPlugin = ExternalAppLauncher.ExternalAppLauncherPlugin.GetPluginInfo();
            launcherPlugin.OwnerModule = this;
            if (e.RegisterPlugin(launcherPlugin)) {
                plugins.Add(launcherPlugin);
            }

            var overlayPlugin = Engine.Extensibility.Plugins.SetOverlayValuePlugin.GetPluginInfo();
            overlayPlugin.OwnerModule = this;
            if (e.RegisterPlugin(overlayPlugin)) {
                plugins.Add(overlayPlugin);
            }

            // Register application settings page extensions
            var uiService = Ingest.Services.ServiceLocator.GetService<Ingest.Services.UI.IUserInterfaceService>();
            var settingsWindowManager = uiService.ApplicationSettingsWindowManager;
            settingsWindowManager.RegisterPage(new Engine.Forms.Settings.GeneralAppSettingsPanelExtension());
            settingsWindowManager.RegisterPage(new Engine.Forms.Settings.StorageManagementAppSettingsPanelExtension());
            settingsWindowManager.RegisterPage(new Engine.Forms.Settings.DefaultPresetsAppSettingsPanelExtension());
            settingsWindowManager.RegisterPage(new Engine.Forms.Settings.QuickRecordAppSettingsPanelExtension());
            settingsWindowManager.RegisterPage(new Engine.Forms.Settings.DefaultOutputAppSettingsPanelExtension());
            settingsWindowManager.RegisterPage(new Engine.Forms.Settings.ActionsAppSettingsPanelExtension());
            settingsWindowManager.RegisterPage(new Engine.Forms.Settings.PlaybackAppSettingsPanelExtension());
            settingsWindowManager.RegisterPage(new Engine.Forms.Settings.RemoteConnectionAppSettingsPanelExtension());
            settingsWindowManager.RegisterPage(new Engine.Forms.Settings.SSHControlAppSettingsPanelExtension());
            settingsWindowManager.RegisterPage(new Engine.Forms.Settings.MetadataAppSettingsPanelExtension());
            settingsWindowManager.RegisterPage(new Engine.Forms.Settings.IndexAppSettingsPanelExtension());
            settingsWindowManager.RegisterPage(new Engine.Forms.Settings.HotkeyAppSettingsPanelExtension());
            settingsWindowManager.RegisterPage(new Engine.Forms.Settings.SecurityAppSettingsPanelExtension());
            settingsWindowManager.RegisterPage(new Engine.Forms.Settings.SoundAppSettingsPanelExtension());
            settingsWindowManager.RegisterPage(new Engine.Forms.Settings.EMailAppSettingsPanelExtension());
            settingsWindowManager.RegisterPage(new Engine.Forms.Settings.SafeCopyAppSettingsPanelExtension());
            settingsWindowManager.RegisterPage(new Engine.Forms.Settings.EncodeCardsAppSettingsPanelExtension());
            settingsWindowManager.RegisterPage(new Engine.Forms.Settings.FormatsAppSettingsPanelExtension());
            settingsWindowManager.RegisterPage(new Engine.Forms.Settings.DatabaseAppSettingsPanelExtension());
            settingsWindowManager.RegisterPage(new SnapshotSettingsPanels.SnapshotAppSettingsPanelExtension());
            settingsWindowManager.RegisterPage(new WarningSettingsPlugin.SecondarySettingsPage());
            settingsWindowManager.RegisterPage(new Ingest.Services.DiskAwaker.TertiarySettingsPage());
            return true;
        }
    }
}
