using System;

using Forms = System.Windows.Forms;

using Engine.Utility.UI;

namespace Elnenor.Ingest.SolriNoSupport
{
    /// <summary>
    /// Provides a <see cref="IGenericSettingsUIProvider"/> for FCFileSystem type.
    /// </summary>
    internal class FCFileSystemSettingsUIProvider : IGenericSettingsUIProvider
    {
        private string m_SerializedSettings;
        private CtrlFCFileSystemSettings m_ctrlSettinsPanel;

        #region IGenericSettingsUIProvider Members

        /// <summary>
        /// Gets a value indicating whether this <see cref="IGenericSettingsUIProvider"/> supports 
        /// in-place settings panel (a user-control) or not.
        /// </summary>
        public bool SupportsInplacePanel
        {
            get { return true; }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="IGenericSettingsUIProvider"/> supports 
        /// full-featured, external window or not.
        /// </summary>
        public bool SupportsExternalWindow
        {
            get { return false; }
        }

        /// <summary>
        /// Gets or sets the serialized settings data.
        /// </summary>
        public string SerializedSettings
        {
            get 
            {
                // Pulls the current panel values into the string before returning it. Once a panel
                // exists, the getter reflects what the user typed, not the last value assigned.
                readSettingsFromPanel();
                return m_SerializedSettings;
            }
            set
            {
                m_SerializedSettings = value;

                // Before the panel exists, the string is only stored. GetSettingsPanel loads it
                // into the panel when it creates it.
                if (m_ctrlSettinsPanel != null)
                    putSettingsToPanel();
            }
        }

        /// <summary>
        /// Retrieves an UI element assigned with the settings.
        /// </summary>
        /// <returns>An UI element that is usable to modify the settings.</returns>
        public object GetSettingsPanel()
        {
            if (m_ctrlSettinsPanel == null)
            {
                m_ctrlSettinsPanel = new CtrlFCFileSystemSettings();
                putSettingsToPanel();
            }

            return m_ctrlSettinsPanel;
        }

        /// <summary>
        /// Opens an external UI window related to the settings.
        /// </summary>
        /// <param name="asDialog">True if the window has to be opened as dialog, false if not.</param>
        public void ShowExternalWindow(bool asDialog)
        {
            throw new NotSupportedException("External window is not supported.");
        }

        #endregion

        #region Privates

        private void putSettingsToPanel()
        {
            // Empty or unreadable text yields a default settings object instead of null.
            FCFileSystemSettings s = FCFileSystemSettings.Deserialize(m_SerializedSettings);
            if (s == null)
                s = new FCFileSystemSettings();
            m_ctrlSettinsPanel.Host = s.Host;
            m_ctrlSettinsPanel.RootDirectory = s.RootDirectory;
            m_ctrlSettinsPanel.UserName = s.UserName;
            m_ctrlSettinsPanel.Password = s.Password;

            // The panel keeps the whole deserialized object, so values edited in the advanced
            // dialog survive. readSettingsFromPanel overwrites only the four text fields on it
            // before serializing.
            m_ctrlSettinsPanel.Settings = s;
        }

        private void readSettingsFromPanel()
        {
            if (m_ctrlSettinsPanel != null)
            {
                FCFileSystemSettings s = m_ctrlSettinsPanel.Settings;
                s.Host = m_ctrlSettinsPanel.Host;
                // Reading RootDirectory also rewrites '/' to '\' in the panel's text box.
                s.RootDirectory = m_ctrlSettinsPanel.RootDirectory;
                s.UserName = m_ctrlSettinsPanel.UserName;
                s.Password = m_ctrlSettinsPanel.Password;

                m_SerializedSettings = s.SerializeToBase64String();
            }
        }
        #endregion
    }
}
