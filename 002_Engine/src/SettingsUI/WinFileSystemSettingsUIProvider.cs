/*
 * Connects serialized WinFileSystemSettings to the path editor panel of a settings dialog that
 * embeds the panel in place. Serialized text is loaded into the panel when the panel is first
 * requested, or when text is assigned after that. Reading SerializedSettings first writes the
 * panel's current path back, so once the panel exists the value includes unsaved edits.
 */
using System;
using Engine.Utility.UI;
using Engine.Utility;

namespace SettingsUI
{
    class WinFileSystemSettingsUIProvider : IGenericSettingsUIProvider
    {
        public bool SupportsInplacePanel
        {
            get { return true; }
        }
        public bool SupportsExternalWindow
        {
            get { return false; }
        }

        /// <summary>
        /// Until a panel exists, this holds exactly what was assigned and is returned unchanged.
        /// </summary>
        private string _serializedSettings;
        public string SerializedSettings
        {
            get
            {
                SaveToSettings();
                return _serializedSettings;
            }
            set
            {
                _serializedSettings = value;
                if (_panel != null)
                {
                    LoadFromSettings();
                }
            }
        }

        private SyvoRix.FileSystemTypes.Windows.CtrlWinFileSystemSettings _panel;

        public object GetSettingsPanel()
        {
            if (_panel == null)
            {
                _panel = new SyvoRix.FileSystemTypes.Windows.CtrlWinFileSystemSettings();
                LoadFromSettings();
            }
            return _panel;
        }

        private void LoadFromSettings()
        {
            SyvoRix.FileSystemTypes.Windows.WinFileSystemSettings settings = SyvoRix.FileSystemTypes.Windows.WinFileSystemSettings.Deserialize(_serializedSettings);
            // Empty or unreadable input shows the default settings' address in the panel.
            if (settings == null)
                settings = new SyvoRix.FileSystemTypes.Windows.WinFileSystemSettings();

            _panel.TransferPath = settings.Address;
        }

        private void SaveToSettings()
        {
            if (_panel != null)
            {
                // A fresh settings object is built each time, so only the path survives a round
                // trip.
                SyvoRix.FileSystemTypes.Windows.WinFileSystemSettings settings = new SyvoRix.FileSystemTypes.Windows.WinFileSystemSettings();
                settings.Address = _panel.TransferPath;
                _serializedSettings = settings.SerializeToBase64String();
            }
        }

        public void ShowExternalWindow(bool modal)
        {
            throw new NotSupportedException();
        }
    }
}
