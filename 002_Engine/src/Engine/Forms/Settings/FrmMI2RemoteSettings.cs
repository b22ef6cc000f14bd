/*
 * Edits the remote-connection settings through a working copy. The constructor copies the supplied
 * settings object and fills the controls from that copy. Save writes the controls back into the
 * copy, copies it onto the original and raises the original's change notification, so the original
 * only changes through Save. The charset combo is bound to the system's encodings, so its selected
 * value is a code page number. The extension class builds the page from services obtained through
 * ServiceLocator.
 */
using Engine.Utility.Language;
using Ingest.Services;
using Ingest.Services.UI;
using Elnenor.Forms.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Engine.Forms.Settings {
    public class FrmMI2RemoteSettings : FrmMI2SettingsBase, IApplicationSettingsPage {
        /// <summary>
        /// The caller's settings object, which is overwritten only in Save; m_Copy is the working
        /// copy the controls read and write.
        /// </summary>
        public Engine.Settings.MI2RemoteSettings m_Original;
        public Engine.Settings.MI2RemoteSettings m_Copy;
        private IObmenoLanguageProvider m_LanguageProvider;
        private IIngestManager m_IngestManager;
        private bool _isSettingsChanged;
        private EventHandler m_BeforeSaveSettingsEventHandler;

        private IContainer components;
        private MtsGroupBox grpRemote;
        private MtsNumericUpDown numUpDownPortNumber;
        private MtsLabel label1;
        private ObmenoCheckBox mtsCheckBox1;
        private ObmenoTextBox tbPassword;
        private ObmenoCheckBox isPswOn;
        private MtsComboBox comboCharSets;
        private MtsLabel label2;

        public event EventHandler BeforeSaveSettings {
            add { this.m_BeforeSaveSettingsEventHandler = (EventHandler)System.Delegate.Combine((System.Delegate)this.m_BeforeSaveSettingsEventHandler, (System.Delegate)value); }
            remove { this.m_BeforeSaveSettingsEventHandler = (EventHandler)System.Delegate.Remove((System.Delegate)this.m_BeforeSaveSettingsEventHandler, (System.Delegate)value); }
        }
        public bool IsSettingsChanged {
            get { return _isSettingsChanged; }
        }
        /// <summary>
        /// InitializeComponent must run before AdaptLanguage and LoadSettings because both touch
        /// the controls, and FillCodePages must run before LoadSettings so the combo has data to
        /// select from.
        /// </summary>
        public FrmMI2RemoteSettings(Engine.Settings.MI2RemoteSettings _settings, IObmenoLanguageProvider lang, IIngestManager mng) {
            m_LanguageProvider = lang;
            m_IngestManager = mng;
            InitializeComponent();
            AdaptLanguage(null);
            m_Original = _settings;
            m_Original.CopyTo(m_Copy = new Engine.Settings.MI2RemoteSettings());
            FillCodePages();
            LoadSettings();
        }

        private void AdaptLanguage(object sender) {
            // Without a provider the designer placeholder texts stay on the controls.
            if (m_LanguageProvider == null) return;
            mtsCheckBox1.Text = m_LanguageProvider.GetStatement("General", "Active");
            grpRemote.Text = m_LanguageProvider.GetStatement("RemoteConnection", "title");
            label1.Text = m_LanguageProvider.GetStatement("RemoteConnection", "PortNumber");
            isPswOn.Text = m_LanguageProvider.GetStatement("RemoteConnection", "RemotePsw");
            label2.Text = m_LanguageProvider.GetStatement("RemoteConnection", "CodePage");
        }

        /// <summary>
        /// The order matters: controls go into the copy first, then the copy onto the original, and
        /// only then do listeners get notified.
        /// </summary>
        public void Save() {
            SaveSettings();
            m_Copy.CopyTo(m_Original);
            m_Original.RaiseChanged();
        }
        /// <summary>
        /// Saving has no failure path here, so this always reports success.
        /// </summary>
        public bool ApplyChanges() {
            this.Save();
            return true;
        }
        public void Release() {
        }

        public void SaveSettings() {
            m_Copy.Enabled = mtsCheckBox1.Checked;
            m_Copy.PortNumber = Convert.ToInt32(numUpDownPortNumber.Value);
            m_Copy.PasswordIsEnabled = isPswOn.Checked;
            m_Copy.Password = tbPassword.Text;
            // With nothing selected, the copy keeps its previous charset.
            if (comboCharSets.SelectedValue != null)
                m_Copy.Charset = (int)comboCharSets.SelectedValue;
        }
        public void LoadSettings() {
            mtsCheckBox1.Checked = m_Copy.Enabled;
            // The control only accepts 30000 to 65000, so a stored port outside that range makes
            // this assignment throw.
            numUpDownPortNumber.Value = m_Copy.PortNumber;
            isPswOn.Checked = m_Copy.PasswordIsEnabled;
            tbPassword.Text = m_Copy.Password;
            // A code page the combo cannot select is ignored, leaving the first entry chosen by
            // FillCodePages.
            try {
                comboCharSets.SelectedValue = m_Copy.Charset;
            } catch { }

            //Disable all remote connection component if there isn't a main station
            if (m_IngestManager.GetMainType() == 0) {
                this.mtsCheckBox1.Checked = false;
                this.Enabled = false;
            }
        }

        public void CancelChanges() {
            Release();
        }
        private void FillCodePages() {
            this.comboCharSets.Items.Clear();
            List<EncodingInfo> encodingInfos = System.Text.Encoding.GetEncodings().ToList();
            // Sorting by display name orders the list alphabetically for the user; values stay
            // code page numbers.
            encodingInfos.Sort((e, m) => e.DisplayName.CompareTo(m.DisplayName));
            comboCharSets.DisplayMember = "DisplayName";
            comboCharSets.ValueMember = "CodePage";
            // DisplayMember and ValueMember are set first so binding uses them, making
            // SelectedValue an int code page as SaveSettings expects.
            comboCharSets.DataSource = encodingInfos;
            comboCharSets.SelectedIndex = 0;
        }

        private void isPswOn_CheckedChanged(object sender, EventArgs e) {
            // The designer starts the box disabled; LoadSettings setting isPswOn fires this only
            // if the value actually changes.
            tbPassword.Enabled = isPswOn.Checked;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.grpRemote = new MtsGroupBox();
            this.comboCharSets = new MtsComboBox();
            this.label2 = new MtsLabel();
            this.tbPassword = new ObmenoTextBox();
            this.isPswOn = new ObmenoCheckBox();
            this.mtsCheckBox1 = new ObmenoCheckBox();
            this.numUpDownPortNumber = new MtsNumericUpDown();
            this.label1 = new MtsLabel();
            this.grpRemote.SuspendLayout();
            ((ISupportInitialize)this.numUpDownPortNumber).BeginInit();
            this.SuspendLayout();
            // 
            // grpRemote
            // 
            this.grpRemote.Controls.Add(this.comboCharSets);
            this.grpRemote.Controls.Add(this.label2);
            this.grpRemote.Controls.Add(this.tbPassword);
            this.grpRemote.Controls.Add(this.isPswOn);
            this.grpRemote.Controls.Add(this.mtsCheckBox1);
            this.grpRemote.Controls.Add(this.numUpDownPortNumber);
            this.grpRemote.Controls.Add(this.label1);
            this.grpRemote.Dock = DockStyle.Fill;
            this.grpRemote.Location = new Point(0, 0);
            this.grpRemote.Name = "grpRemote";
            this.grpRemote.Size = new Size(482, 286);
            this.grpRemote.TabIndex = 0;
            this.grpRemote.TabStop = false;
            this.grpRemote.Text = "grpRemote";
            // 
            // comboCharSets
            // 
            this.comboCharSets.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboCharSets.FormattingEnabled = true;
            this.comboCharSets.Location = new Point(149, 120);
            this.comboCharSets.Name = "comboCharSets";
            this.comboCharSets.Size = new Size(250, 22);
            this.comboCharSets.TabIndex = 5;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 124);
            this.label2.Name = "label2";
            this.label2.Size = new Size(82, 14);
            this.label2.TabIndex = 4;
            this.label2.Text = "label2";
            // 
            // tbPassword
            // 
            this.tbPassword.Enabled = false;
            this.tbPassword.Location = new Point(150, 84);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.PasswordChar = '*';
            this.tbPassword.Size = new Size(120, 22);
            this.tbPassword.TabIndex = 4;
            // 
            // isPswOn
            // 
            this.isPswOn.AutoSize = true;
            this.isPswOn.Location = new Point(15, 86);
            this.isPswOn.Name = "isPswOn";
            this.isPswOn.Size = new Size(117, 18);
            this.isPswOn.TabIndex = 3;
            this.isPswOn.Text = "isPswOn";
            this.isPswOn.UseVisualStyleBackColor = true;
            this.isPswOn.CheckedChanged += new EventHandler(this.isPswOn_CheckedChanged);
            // 
            // mtsCheckBox1
            // 
            this.mtsCheckBox1.AutoSize = true;
            this.mtsCheckBox1.Location = new Point(15, 22);
            this.mtsCheckBox1.Name = "mtsCheckBox1";
            this.mtsCheckBox1.Size = new Size(69, 18);
            this.mtsCheckBox1.TabIndex = 1;
            this.mtsCheckBox1.Text = "mtsCheckBox1";
            this.mtsCheckBox1.UseVisualStyleBackColor = true;
            // 
            // numUpDownPortNumber
            // 
            this.numUpDownPortNumber.Location = new Point(96, 47);
            this.numUpDownPortNumber.Maximum = new decimal(new int[] { 65000, 0, 0, 0 });
            this.numUpDownPortNumber.Minimum = new decimal(new int[] { 30000, 0, 0, 0 });
            this.numUpDownPortNumber.Name = "numUpDownPortNumber";
            this.numUpDownPortNumber.Size = new Size(120, 22);
            this.numUpDownPortNumber.TabIndex = 2;
            this.numUpDownPortNumber.Value = new decimal(new int[] { 32105, 0, 0, 0 });
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 51);
            this.label1.Name = "label1";
            this.label1.Size = new Size(56, 14);
            this.label1.TabIndex = 0;
            this.label1.Text = "label1";
            // 
            // FrmMI2RemoteSettings
            // 
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.ClientSize = new Size(482, 286);
            this.Controls.Add(this.grpRemote);
            this.Name = "FrmMI2RemoteSettings";
            this.grpRemote.ResumeLayout(false);
            this.grpRemote.PerformLayout();
            ((ISupportInitialize)this.numUpDownPortNumber).EndInit();
            this.ResumeLayout(false);
        }
    }
    /// <summary>
    /// Registers the remote-connection page under a fixed name and creates it on demand.
    /// </summary>
    public class RemoteConnectionAppSettingsPanelExtension : IApplicationSettingsPageExtension {
        public RemoteConnectionAppSettingsPanelExtension() {
            this.Name = "RemoteConnectionPanel";
        }
        public string Name { get; private set; }
        /// <summary>
        /// The caption is looked up on every read, and assignments are ignored.
        /// </summary>
        public string Text
        { get { return ServiceLocator.GetService<IObmenoLanguageProvider>().GetStatement("RemoteConnection", "title"); } set { } }

        public IApplicationSettingsPage CreatePage() {
            var lang = ServiceLocator.GetService<IObmenoLanguageProvider>();
            var mng = ServiceLocator.GetService<IIngestManager>();
            var settings = mng.ApplicationSettings;
            // The page receives the application's own RemoteSettings object, which its Save
            // overwrites in place.
            FrmMI2RemoteSettings ctrl = new FrmMI2RemoteSettings(settings.RemoteSettings, lang, mng);
            ctrl.Caption = this.Text;
            return ctrl;
        }
    }

}
