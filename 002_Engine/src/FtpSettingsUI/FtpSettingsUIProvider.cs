/*
 * Exposes the FTP settings editor as an in-place panel and keeps the settings as one serialized
 * string. Until GetSettingsPanel creates the control, SerializedSettings only stores and returns
 * the string. Once the control exists, reading rebuilds the string from the control's current
 * values, and writing pushes the new values into the control. External windows are not offered.
 */
using System;
using Engine.Utility.UI;
using Elnenor.Forms.Controls;
using SyvoRix.FileSystemTypes.FTP;

namespace FtpSettingsUI
{
    class FtpSettingsUIProvider : IGenericSettingsUIProvider
    {
        #region Fields

        /// <summary>
        /// Last known serialized form. After the panel exists it can lag behind user edits until
        /// the getter is read again.
        /// </summary>
        private string m_SerializedSettings = null;
        /// <summary>
        /// Created lazily by GetSettingsPanel and reused on later calls.
        /// </summary>
        private CtrlFTPFileSystemSettings m_CtrlFileSystemSettings = null;

        #endregion

        #region Properties

        /// <summary>
        /// The provider supports in-place instead of modally windows (ModalForm)
        /// </summary>
        public bool SupportsInplacePanel
        {
            get { return true; }
        }

        /// <summary>
        /// The provider supports external modally windows (ModalForm) instead of inplace panels
        /// </summary>
        public bool SupportsExternalWindow
        {
            get { return false; }
        }

        public string SerializedSettings
        {
            get
            {
                if (m_CtrlFileSystemSettings != null)
                {
                    FTPFileSystemSettings settings = new FTPFileSystemSettings();
                    // Reading TransferAddress also normalizes the text in the address box.
                    settings.Address = m_CtrlFileSystemSettings.TransferAddress;
                    settings.UserName = m_CtrlFileSystemSettings.UserName;
                    settings.Password = m_CtrlFileSystemSettings.Password;
                    m_SerializedSettings = settings.SerializeToBase64String();
                }
                return m_SerializedSettings;
            }
            set
            {
                m_SerializedSettings = value;
                if (m_CtrlFileSystemSettings != null)
                {
                    DeserializeSettings();
                }
            }
        }

        #endregion

        #region Methods

        public object GetSettingsPanel()
        {
            if (m_CtrlFileSystemSettings == null)
            {
                m_CtrlFileSystemSettings = new CtrlFTPFileSystemSettings();
                // Loads any string set earlier, so a value assigned before the panel existed still
                // appears in it.
                DeserializeSettings();
            }
            return m_CtrlFileSystemSettings;
        }

        public void ShowExternalWindow(bool modal)
        {
            // Always throws, in line with SupportsExternalWindow returning false.
            throw new NotSupportedException("This provider does not support external modally windows (ModalForm) instead of inplace panels");
        }

        private void DeserializeSettings()
        {
            FTPFileSystemSettings settings = FTPFileSystemSettings.Deserialize(m_SerializedSettings);
            // Null or unreadable input falls back to a default settings object, whose values are
            // then written to the control.
            if (settings == null) settings = new FTPFileSystemSettings();

            m_CtrlFileSystemSettings.TransferAddress = settings.Address;
            m_CtrlFileSystemSettings.UserName = settings.UserName;
            m_CtrlFileSystemSettings.Password = settings.Password;
        }

        #endregion

    }// End of class.
}// End of namespace.
