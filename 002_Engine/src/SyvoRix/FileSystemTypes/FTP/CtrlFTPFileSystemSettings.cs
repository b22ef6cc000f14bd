/*
 * WinForms control for entering an FTP address, user name and password, with a Connect button that
 * tries a live connection. After designer setup, the label and button texts are replaced with
 * localized statements. FormatCurrentTransferAddress normalizes the address text whenever
 * TransferAddress is read and whenever the text-changed handler runs while its flag is set. The
 * connection test builds a temporary FTPFileSystem from the raw box contents, reports success or
 * the exception message, and disposes it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Elnenor.Forms.Controls;
using Engine.Utility;
using Engine.Utility.IO;
using Engine.Utility.Language;
using Ingest.Services;
using Ingest.Services.UI;

namespace SyvoRix.FileSystemTypes.FTP
{
    public class CtrlFTPFileSystemSettings : MtsUserControl
    {
        #region Fields

        /// <summary>
        /// When false, the text-changed handler leaves the typed address unformatted.
        /// </summary>
        private bool m_UpdateAddressOnChange = true;

        private System.ComponentModel.IContainer components = null;
        private Elnenor.Forms.Controls.MtsButton m_btnConnect;
        private Elnenor.Forms.Controls.ObmenoTextBox m_ctrTxtUsername;
        private Elnenor.Forms.Controls.ObmenoTextBox m_ctrTxtPassword;
        private Elnenor.Forms.Controls.ObmenoTextBox m_ctrTxtAddress;
        private Elnenor.Forms.Controls.MtsLabel m_lblPassword;
        private Elnenor.Forms.Controls.MtsLabel m_lblUsername;
        private Elnenor.Forms.Controls.MtsLabel m_lblJobDescription;

        #endregion

        #region CTR

        public CtrlFTPFileSystemSettings() : base()
        {
            InitializeComponent();
            // Must run after InitializeComponent because it writes to the controls created there.
            // If no language provider is registered, the designer texts remain.
            UpdateLanguageDependentUIStatements(); 
            m_UpdateAddressOnChange = true;
        }

        #endregion

        #region Properties

        public string TransferAddress
        {
            get
            {
                // Reading has a side effect: the address box is rewritten with the normalized
                // address before its trimmed text is returned.
                FormatCurrentTransferAddress();
                return m_ctrTxtAddress.Text.Trim();
            }
            set
            {
                m_ctrTxtAddress.Text = value;
            }
        }

        public string UserName
        {
            get
            {
                return m_ctrTxtUsername.Text;
            }
            set
            {
                m_ctrTxtUsername.Text = value;
            }
        }

        public string Password
        {
            get
            {
                return m_ctrTxtPassword.Text;
            }
            set
            {
                m_ctrTxtPassword.Text = value;
            }
        }

        #endregion

        #region Methods

        #region GetStatement

        private void UpdateLanguageDependentUIStatements()
        {
            IObmenoLanguageProvider provider = ServiceLocator.GetService<IObmenoLanguageProvider>();
            if (provider == null) return;
            m_lblUsername.Text = provider.GetStatement("General", "CtrFTPFileSystemSettings.cs.1");
            m_lblPassword.Text = provider.GetStatement("General", "CtrFTPFileSystemSettings.cs.2");
            m_lblJobDescription.Text = provider.GetStatement("CtrlFileSystemSettings.cs", "CtrFTPFileSystemSettings.cs.4");
            m_btnConnect.Text = provider.GetStatement("CtrlFileSystemSettings.cs", "CtrFTPFileSystemSettings.cs.5"); //Connect

        }

        #endregion

        private void FormatCurrentTransferAddress()
        {
            // Normalizing is idempotent, so already formatted text comes back unchanged. Rewriting
            // the box therefore settles after one pass.
            string address = m_ctrTxtAddress.Text.Trim();

            // Format directory name -> Directory separator should be '/'.
            address = address.Replace('\\', '/');
            if (address.StartsWith("ftp:") == false && address.StartsWith("ftp://") == true)
            {
                address = address.Replace("ftp://", "ftp:");
            }
            if (address.StartsWith("ftp:") == false) address = "ftp:" + address;
            if (address.EndsWith("/") == false) address = address + "/";
            // Write formatted path to textbox.
            m_ctrTxtAddress.Text = address;
        }

        #endregion

        #region Events

        private void m_ctrTxtAddress_TextChanged(object sender, EventArgs e)
        {
            if (m_UpdateAddressOnChange == false)
            {
                return;
            }
            FormatCurrentTransferAddress();
        }

        private void m_btnCheckFTP_Click(object sender, EventArgs e)
        {
            FTPFileSystem FTP = null;
            try
            {
                FTP = new FTPFileSystem();

                // Uses the box contents directly, without address normalization. The user name is
                // trimmed here, although the UserName property is not, and the password is never
                // trimmed.
                FTP.RootDirectory = m_ctrTxtAddress.Text.Trim();
                FTP.UserName = m_ctrTxtUsername.Text.Trim();
                FTP.Password = m_ctrTxtPassword.Text;

                // A false result shows no message at all; only an exception produces the error
                // box.
                if (FTP.Connect() == true)
                {
                    // successful
                    Ingest.Services.ServiceLocator.GetService<Ingest.Services.UI.IUserInterfaceService>().MessageBox.Show(
                        Ingest.Services.ServiceLocator.GetService<Engine.Utility.Language.IObmenoLanguageProvider>().GetStatement("Elnenor", "CtrFTPFileSystemSettings.cs.6"),
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                Ingest.Services.ServiceLocator.GetService<Ingest.Services.UI.IUserInterfaceService>().MessageBox.Show(ex.Message,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs after success, failure or exception. FTP is null only if the constructor
                // itself threw.
                if (FTP != null) FTP.Dispose();
            }
        }

        #endregion

        #region Disposing

        /// <summary>
        /// Releases designer components, then lets the base control dispose its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Designer

        /// <summary>
        /// Designer-generated layout with fixed positions. The localized texts set afterwards
        /// replace the default Text values assigned here.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblUsername = new Elnenor.Forms.Controls.MtsLabel();
            this.m_lblPassword = new Elnenor.Forms.Controls.MtsLabel();
            this.m_lblJobDescription = new Elnenor.Forms.Controls.MtsLabel();
            this.m_btnConnect = new Elnenor.Forms.Controls.MtsButton();
            this.m_ctrTxtUsername = new Elnenor.Forms.Controls.ObmenoTextBox();
            this.m_ctrTxtPassword = new Elnenor.Forms.Controls.ObmenoTextBox();
            this.m_ctrTxtAddress = new Elnenor.Forms.Controls.ObmenoTextBox();
            this.SuspendLayout();
            // 
            // m_lblUsername
            // 
            this.m_lblUsername.AutoSize = true;
            this.m_lblUsername.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.m_lblUsername.Location = new System.Drawing.Point(9, 60);
            this.m_lblUsername.Name = "m_lblUsername";
            this.m_lblUsername.Size = new System.Drawing.Size(61, 14);
            this.m_lblUsername.TabIndex = 11;
            this.m_lblUsername.Text = "Username:";
            // 
            // m_lblPassword
            // 
            this.m_lblPassword.AutoSize = true;
            this.m_lblPassword.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.m_lblPassword.Location = new System.Drawing.Point(218, 60);
            this.m_lblPassword.Name = "m_lblPassword";
            this.m_lblPassword.Size = new System.Drawing.Size(58, 14);
            this.m_lblPassword.TabIndex = 9;
            this.m_lblPassword.Text = "Password:";
            // 
            // m_lblJobDescription
            // 
            this.m_lblJobDescription.AutoSize = true;
            this.m_lblJobDescription.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.m_lblJobDescription.Location = new System.Drawing.Point(9, 9);
            this.m_lblJobDescription.Name = "m_lblJobDescription";
            this.m_lblJobDescription.Size = new System.Drawing.Size(50, 14);
            this.m_lblJobDescription.TabIndex = 13;
            this.m_lblJobDescription.Text = "Address:";
            // 
            // m_btnConnect
            // 
            this.m_btnConnect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnConnect.Location = new System.Drawing.Point(408, 29);
            this.m_btnConnect.Name = "m_btnConnect";
            this.m_btnConnect.Size = new System.Drawing.Size(68, 23);
            this.m_btnConnect.TabIndex = 12;
            this.m_btnConnect.Text = "Connect";
            this.m_btnConnect.UseVisualStyleBackColor = true;
            this.m_btnConnect.Click += new System.EventHandler(this.m_btnCheckFTP_Click);
            // 
            // m_ctrTxtUsername
            // 
            this.m_ctrTxtUsername.Location = new System.Drawing.Point(104, 56);
            this.m_ctrTxtUsername.Name = "m_ctrTxtUsername";
            this.m_ctrTxtUsername.Size = new System.Drawing.Size(95, 20);
            this.m_ctrTxtUsername.TabIndex = 8;
            // 
            // m_ctrTxtPassword
            // 
            this.m_ctrTxtPassword.Location = new System.Drawing.Point(308, 57);
            this.m_ctrTxtPassword.Name = "m_ctrTxtPassword";
            this.m_ctrTxtPassword.PasswordChar = '*';
            this.m_ctrTxtPassword.Size = new System.Drawing.Size(95, 20);
            this.m_ctrTxtPassword.TabIndex = 10;
            // 
            // m_ctrTxtAddress
            // 
            this.m_ctrTxtAddress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ctrTxtAddress.Location = new System.Drawing.Point(9, 30);
            this.m_ctrTxtAddress.Name = "m_ctrTxtAddress";
            this.m_ctrTxtAddress.Size = new System.Drawing.Size(395, 20);
            this.m_ctrTxtAddress.TabIndex = 7;
            // 
            // CtrlFTPFileSystemSettings
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_lblJobDescription);
            this.Controls.Add(this.m_btnConnect);
            this.Controls.Add(this.m_ctrTxtUsername);
            this.Controls.Add(this.m_ctrTxtPassword);
            this.Controls.Add(this.m_ctrTxtAddress);
            this.Controls.Add(this.m_lblPassword);
            this.Controls.Add(this.m_lblUsername);
            this.Name = "CtrlFTPFileSystemSettings";
            this.Size = new System.Drawing.Size(485, 84);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
