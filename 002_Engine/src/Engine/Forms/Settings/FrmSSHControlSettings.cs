/*
 * Provides an application settings page for SSH control, where a form edits a working copy of an
 * SSHControlSettings object and writes it back to the original only on save. The constructor
 * localizes the labels, clones the original into the copy, then has LoadSettings fill any empty
 * RSA or DSS key with a generated one and push the values into the controls. Save reads the
 * controls into the copy, copies the copy over the original and calls RaiseChanged on it. A
 * separate extension class resolves the language provider and ingest manager from the service
 * locator and builds the page over the manager's SSH settings.
 */
using Engine.Settings;
using Engine.Utility.Language;
using Ingest.Services;
using Ingest.Services.UI;
using Elnenor.Forms;
using Elnenor.Forms.Controls;
using System;
using System.Drawing;
using System.Windows.Forms;
using Elnenor.SSH;

namespace Engine.Forms.Settings
{
    public class FrmSSHControlSettings : FrmMI2SettingsBase, IApplicationSettingsPage
    {
        private IObmenoLanguageProvider _language;
        private IIngestManager _manager;
        private bool _isSettingsChanged;
        /// <summary>
        /// The settings object passed in; this page writes to it only in Save.
        /// </summary>
        public SSHControlSettings m_Original;
        /// <summary>
        /// Working copy that LoadSettings and SaveSettings read and write, keeping edits away from
        /// m_Original until Save.
        /// </summary>
        public SSHControlSettings m_Copy;

        private System.ComponentModel.IContainer components = null;
        private MtsGroupBox grpSSH;
        private MtsNumericUpDown numPort;
        private MtsLabel lblPort;
        private ObmenoCheckBox chkEnabled;
        private ObmenoTextBox txtUserName;
        private MtsLabel lblDSSKey;
        private ObmenoTextBox txtDSSKeyData;
        private MtsLabel lblRSAKey;
        private ObmenoTextBox txtRSAKeyData;
        private MtsLabel lblPassword;
        private ObmenoTextBox txtPassword;
        private MtsLabel lblUserName;
        private MtsButton btnRSAGenerateKey;
        private MtsButton btnDSSGenerateKey;

        public bool IsSettingsChanged
        {
            get
            {
                return _isSettingsChanged;
            }
        }



        public FrmSSHControlSettings(SSHControlSettings _settings, IObmenoLanguageProvider lang, IIngestManager mng)
        {
            _language = lang;
            _manager = mng;
            // Must run before LanguageChange and LoadSettings, because both set properties on the
            // controls created here.
            InitializeComponent();
            LanguageChange();

            m_Original = _settings;

            // The copy is made before LoadSettings, so generated keys land in the copy and the
            // original stays unchanged until Save.
            m_Original.CopyTo(m_Copy = new SSHControlSettings());
            LoadSettings();
        }

        private void LanguageChange()
        {
            var lang = _language;
            // Without a provider, the English texts set in InitializeComponent stay in place.
            if (lang == null)
                return;

            chkEnabled.Text = lang.GetStatement("General", "Enabled");
            grpSSH.Text = lang.GetStatement("SSHControlAppSettingsPanelExtension", "SSH Control");
            lblPort.Text = lang.GetStatement("General", "Port");
            lblUserName.Text = lang.GetStatement("General", "User Name");
            lblPassword.Text = lang.GetStatement("General", "Password");
            lblRSAKey.Text = lang.GetStatement("SSHControlAppSettingsPanelExtension", "RSA Key");
            lblDSSKey.Text = lang.GetStatement("SSHControlAppSettingsPanelExtension", "DSS Key");
        }


        /// <summary>
        /// The order is needed: controls go into the copy first, then the copy goes into the
        /// original, and only then is the change raised, so listeners see the final values.
        /// </summary>
        public void Save()
        {
            SaveSettings();
            m_Copy.CopyTo(m_Original);
            m_Original.RaiseChanged();
        }

        public bool ApplyChanges()
        {
            this.Save();
            return true;
        }

        public void Release()
        {

        }

        public void SaveSettings()
        {
            m_Copy.Enabled = chkEnabled.Checked;
            m_Copy.Port = System.Convert.ToInt32(numPort.Value);
            m_Copy.UserName = txtUserName.Text;
            m_Copy.Password = txtPassword.Text;
            m_Copy.RSAKeyData = txtRSAKeyData.Text;
            m_Copy.DSSKeyData = txtDSSKeyData.Text;
    
        }

        public void LoadSettings()
        {
            // A missing key is generated into the copy, so a Save with no edits still stores that
            // generated key in the original.
            if(string.IsNullOrEmpty(m_Copy.RSAKeyData))
            {
                m_Copy.RSAKeyData = KeyUtils.GeneratePrivateKey(SSHConstants.RSA);
            }

            if (string.IsNullOrEmpty(m_Copy.DSSKeyData))
            {
                m_Copy.DSSKeyData = KeyUtils.GeneratePrivateKey(SSHConstants.DSS);
            }

            chkEnabled.Checked = m_Copy.Enabled;
            numPort.Value = m_Copy.Port;
            txtUserName.Text = m_Copy.UserName;
            txtPassword.Text = m_Copy.Password;
            txtRSAKeyData.Text = m_Copy.RSAKeyData;
            txtDSSKeyData.Text = m_Copy.DSSKeyData;


            // When the manager reports main type 0, the checkbox is cleared and the whole page
            // disabled; a later Save then stores Enabled as false.
            if (_manager.GetMainType() == 0)
            {
                chkEnabled.Checked = false;
                Enabled = false;
            }
        }

        /// <summary>
        /// Nothing is reverted here; because edits live only in the controls and m_Copy, skipping
        /// Save leaves m_Original as it was.
        /// </summary>
        public void CancelChanges()
        {
            Release();
        }

        /// <summary>
        /// Only the text box changes; the new key reaches m_Copy when SaveSettings runs.
        /// </summary>
        private void btnRSAGenerateKey_Click(object sender, EventArgs e)
        {
            txtRSAKeyData.Text = KeyUtils.GeneratePrivateKey(SSHConstants.RSA);
        }

        private void btnDSSGenerateKey_Click(object sender, EventArgs e)
        {
            txtDSSKeyData.Text = KeyUtils.GeneratePrivateKey(SSHConstants.DSS);
        }

        public event EventHandler BeforeSaveSettings;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.grpSSH = new MtsGroupBox();
            this.btnDSSGenerateKey = new MtsButton();
            this.btnRSAGenerateKey = new MtsButton();
            this.lblDSSKey = new MtsLabel();
            this.txtDSSKeyData = new ObmenoTextBox();
            this.lblRSAKey = new MtsLabel();
            this.txtRSAKeyData = new ObmenoTextBox();
            this.lblPassword = new MtsLabel();
            this.txtPassword = new ObmenoTextBox();
            this.lblUserName = new MtsLabel();
            this.txtUserName = new ObmenoTextBox();
            this.chkEnabled = new ObmenoCheckBox();
            this.numPort = new MtsNumericUpDown();
            this.lblPort = new MtsLabel();
            this.grpSSH.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPort)).BeginInit();
            this.SuspendLayout();
            // 
            // grpSSH
            // 
            this.grpSSH.Controls.Add(this.btnDSSGenerateKey);
            this.grpSSH.Controls.Add(this.btnRSAGenerateKey);
            this.grpSSH.Controls.Add(this.lblDSSKey);
            this.grpSSH.Controls.Add(this.txtDSSKeyData);
            this.grpSSH.Controls.Add(this.lblRSAKey);
            this.grpSSH.Controls.Add(this.txtRSAKeyData);
            this.grpSSH.Controls.Add(this.lblPassword);
            this.grpSSH.Controls.Add(this.txtPassword);
            this.grpSSH.Controls.Add(this.lblUserName);
            this.grpSSH.Controls.Add(this.txtUserName);
            this.grpSSH.Controls.Add(this.chkEnabled);
            this.grpSSH.Controls.Add(this.numPort);
            this.grpSSH.Controls.Add(this.lblPort);
            this.grpSSH.Dock = DockStyle.Fill;
            this.grpSSH.Location = new Point(0, 0);
            this.grpSSH.Name = "grpSSH";
            this.grpSSH.Size = new Size(602, 407);
            this.grpSSH.TabIndex = 0;
            this.grpSSH.TabStop = false;
            this.grpSSH.Text = "SSH Control";
            // 
            // btnDSSGenerateKey
            // 
            this.btnDSSGenerateKey.Cursor = Cursors.Hand;
            this.btnDSSGenerateKey.FlatStyle = FlatStyle.Popup;
            this.btnDSSGenerateKey.Image = SyvoRix.Properties.Resources.refresh;
            this.btnDSSGenerateKey.Location = new Point(15, 288);
            this.btnDSSGenerateKey.Margin = new Padding(3, 2, 3, 2);
            this.btnDSSGenerateKey.Name = "btnDSSGenerateKey";
            this.btnDSSGenerateKey.Size = new Size(65, 36);
            this.btnDSSGenerateKey.TabIndex = 82;
            this.btnDSSGenerateKey.Click += new EventHandler(this.btnDSSGenerateKey_Click);
            // 
            // btnRSAGenerateKey
            // 
            this.btnRSAGenerateKey.Cursor = Cursors.Hand;
            this.btnRSAGenerateKey.FlatStyle = FlatStyle.Popup;
            this.btnRSAGenerateKey.Image = SyvoRix.Properties.Resources.refresh;
            this.btnRSAGenerateKey.Location = new Point(15, 164);
            this.btnRSAGenerateKey.Margin = new Padding(3, 2, 3, 2);
            this.btnRSAGenerateKey.Name = "btnRSAGenerateKey";
            this.btnRSAGenerateKey.Size = new Size(65, 36);
            this.btnRSAGenerateKey.TabIndex = 81;
            this.btnRSAGenerateKey.Click += new EventHandler(this.btnRSAGenerateKey_Click);
            // 
            // lblDSSKey
            // 
            this.lblDSSKey.AutoSize = true;
            this.lblDSSKey.Location = new Point(12, 262);
            this.lblDSSKey.Name = "lblDSSKey";
            this.lblDSSKey.Size = new Size(53, 14);
            this.lblDSSKey.TabIndex = 11;
            this.lblDSSKey.Text = "DSS Key";
            // 
            // txtDSSKeyData
            // 
            this.txtDSSKeyData.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtDSSKeyData.Location = new Point(96, 258);
            this.txtDSSKeyData.Multiline = true;
            this.txtDSSKeyData.Name = "txtDSSKeyData";
            this.txtDSSKeyData.ScrollBars = ScrollBars.Vertical;
            this.txtDSSKeyData.Size = new Size(494, 108);
            this.txtDSSKeyData.TabIndex = 10;
            // 
            // lblRSAKey
            // 
            this.lblRSAKey.AutoSize = true;
            this.lblRSAKey.Location = new Point(12, 135);
            this.lblRSAKey.Name = "lblRSAKey";
            this.lblRSAKey.Size = new Size(53, 14);
            this.lblRSAKey.TabIndex = 9;
            this.lblRSAKey.Text = "RSA Key";
            // 
            // txtRSAKeyData
            // 
            this.txtRSAKeyData.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtRSAKeyData.Location = new Point(96, 131);
            this.txtRSAKeyData.Multiline = true;
            this.txtRSAKeyData.Name = "txtRSAKeyData";
            this.txtRSAKeyData.ScrollBars = ScrollBars.Vertical;
            this.txtRSAKeyData.Size = new Size(494, 108);
            this.txtRSAKeyData.TabIndex = 8;
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new Point(12, 107);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new Size(58, 14);
            this.lblPassword.TabIndex = 7;
            this.lblPassword.Text = "Password";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new Point(96, 103);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new Size(160, 22);
            this.txtPassword.TabIndex = 6;
            // 
            // lblUserName
            // 
            this.lblUserName.AutoSize = true;
            this.lblUserName.Location = new Point(12, 79);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new Size(70, 14);
            this.lblUserName.TabIndex = 5;
            this.lblUserName.Text = "User Name";
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new Point(96, 75);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new Size(160, 22);
            this.txtUserName.TabIndex = 4;
            // 
            // chkEnabled
            // 
            this.chkEnabled.AutoSize = true;
            this.chkEnabled.Location = new Point(15, 22);
            this.chkEnabled.Name = "chkEnabled";
            this.chkEnabled.Size = new Size(69, 18);
            this.chkEnabled.TabIndex = 1;
            this.chkEnabled.Text = "Enabled";
            this.chkEnabled.UseVisualStyleBackColor = true;
            // 
            // numPort
            // 
            this.numPort.Location = new Point(96, 47);
            this.numPort.Maximum = new decimal(new int[] { 65000, 0, 0, 0 });
            this.numPort.Name = "numPort";
            this.numPort.Size = new Size(120, 22);
            this.numPort.TabIndex = 2;
            this.numPort.Value = new decimal(new int[] { 22, 0, 0, 0 });
            // 
            // lblPort
            // 
            this.lblPort.AutoSize = true;
            this.lblPort.Location = new Point(12, 51);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new Size(30, 14);
            this.lblPort.TabIndex = 0;
            this.lblPort.Text = "Port";
            // 
            // FrmSSHControlSettings
            // 
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.ClientSize = new Size(602, 407);
            this.Controls.Add(this.grpSSH);
            this.Name = "FrmSSHControlSettings";
            this.grpSSH.ResumeLayout(false);
            this.grpSSH.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPort)).EndInit();
            this.ResumeLayout(false);
        }
    }


    public class SSHControlAppSettingsPanelExtension : IApplicationSettingsPageExtension
    {
        public SSHControlAppSettingsPanelExtension()
        {
            Name = "SSHControlAppSettingsPanelExtension";
        }

        private string _ext;


        public string Name { get { return _ext; } private set { _ext = value; } }

        /// <summary>
        /// Each read looks the provider up again, so the caption follows the current language; the
        /// setter discards assigned values.
        /// </summary>
        public string Text
        {
            get
            {
                return ServiceLocator.GetService<IObmenoLanguageProvider>().GetStatement("SSHControlAppSettingsPanelExtension", "SSH Control");
            }
            set
            {

            }
        }

        /// <summary>
        /// The page is built over mng.ApplicationSettings.SSHSettings, so its Save writes straight
        /// into the manager's settings object.
        /// </summary>
        public IApplicationSettingsPage CreatePage()
        {
            var ser = ServiceLocator.GetService<IObmenoLanguageProvider>();
            var mng = ServiceLocator.GetService<IIngestManager>();
            var clientSet = mng.ApplicationSettings;
            FrmSSHControlSettings panel = new FrmSSHControlSettings(clientSet.SSHSettings, ser, mng);
            panel.Caption = Text;
            return panel;
        }
    }
}
