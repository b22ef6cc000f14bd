/*
 * Shows host, root directory, user name and password fields as string properties, so a caller can
 * fill the control from a settings object and read the edited values back. The Settings property
 * holds the full settings object, and the Settings button passes it to a modal advanced dialog.
 * Label texts are replaced by localized ones during construction when a language provider is
 * registered.
 */
using System;
using System.Windows.Forms;

using Engine.Utility.Language;
using Ingest.Services;

namespace Elnenor.Ingest.SolriNoSupport
{
    /// <summary>
    /// Provides a user control where you can manage the settings.
    /// </summary>
    internal partial class CtrlFCFileSystemSettings : Forms.Controls.MtsUserControl
    {
        #region Fields

        private bool m_LoadingCompleted;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates new CtrlFCFileSystemSettings.
        /// </summary>
        public CtrlFCFileSystemSettings()
        {
            InitializeComponent();

            // Runs after InitializeComponent because it overwrites the label texts the designer
            // has just set. Without a language provider, the designer's texts stay.
            loadLanguageTexts();

            m_LoadingCompleted = true;
        }

        #endregion

        #region Properties

        public string UserName
        {
            get { return m_txtUsername.Text; }
            set { m_txtUsername.Text = value; }
        }

        public string Password
        {
            get { return m_txtPassword.Text; }
            set { m_txtPassword.Text = value; }
        }

        public string Host
        {
            // Only Host and RootDirectory are trimmed on read. User name and password are returned
            // exactly as typed.
            get { return m_txtHost.Text.Trim(); }
            set { m_txtHost.Text = value; }
        }

        public string RootDirectory
        {
            get
            {
                // Reading this property rewrites the text box, trimmed and with forward slashes
                // turned into backslashes, so media/in is shown as media\in afterwards. Blank text
                // is left unchanged.
                fixRootDirectoryName();
                return m_txtDirectory.Text.Trim();
            }
            set { m_txtDirectory.Text = value; }
        }

        /// <summary>
        /// Gets or sets the file system settings object.
        /// </summary>
        internal FCFileSystemSettings Settings { get; set; }

        #endregion

        #region Privates

        private void loadLanguageTexts()
        {
            IObmenoLanguageProvider lp = ServiceLocator.GetService<IObmenoLanguageProvider>();
            if (lp == null)
                return;

            m_lblHost.Text = lp.GetStatement("TransferSettings", "Host");
            m_lblDirectory.Text = lp.GetStatement("TransferSettings", "RootDir");
            m_lblUser.Text = lp.GetStatement("General", "UserName");
            m_lblPass.Text = lp.GetStatement("General", "Password");

            m_btnSettings.Text = lp.GetStatement("General", "Settings");
        }

        private void fixRootDirectoryName()
        {
            string directory = m_txtDirectory.Text.Trim();
            if (string.IsNullOrEmpty(directory) == true)
                return;

            directory = directory.Replace('/', '\\');
            m_txtDirectory.Text = directory;
        }
        #endregion

        #region Events Handling

        private void m_btnSettings_Click(object sender, EventArgs e)
        {
            // The control never assigns Settings itself, so the dialog receives whatever the owner
            // assigned.
            FrmAdvancedSettings frmSettings = new FrmAdvancedSettings(Settings);
            frmSettings.StartPosition = FormStartPosition.CenterParent;
            frmSettings.Owner = this.FindForm();

            frmSettings.ShowDialog();
            // ShowDialog returns only when the dialog closes. A form shown modally is not disposed
            // on close, so it is disposed explicitly here.
            frmSettings.Dispose();
        }

        #endregion

    }
}
