/*
 * Provides a settings page for snapshots with a send-as-email check box and an editable grid of
 * email addresses. Like the safe copy page, it edits a working copy made from the caller's
 * settings and copies it back only in Save. The check box moves into the working copy in
 * SaveSettings. The grid is bound to a BindingList wrapped around the working copy's EmailList, so
 * added, edited and removed rows go straight into that list without any explicit save step. Save
 * notifies no manager; it only copies the working copy onto the caller's object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Engine.Controls;
using Elnenor.Forms.Controls;
using Ingest.Services.UI;
using Engine.Utility.Language;
using Engine.Settings;

namespace Engine.Forms.Settings
{
    public class FrmSnapshotGeneralSettings : FrmMI2SettingsBase, IApplicationSettingsPage
    {
        #region public properties

        public bool IsSettingsChanged
        {
            get
            {
                return m_IsSettingsChanged;
            }
        }

        #endregion public properties

        #region events

        public event EventHandler BeforeSaveSettings = null;

        #endregion events

        #region private fields

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The caller's settings object; it changes only when Save copies the working copy onto it.
        /// </summary>
        ObmenoSnapshotGeneralSettings m_MainSettings = null;
        ObmenoSnapshotGeneralSettings m_Settings = null;

        /// <summary>
        /// Wraps the working copy's EmailList rather than copying it, which makes grid edits land
        /// directly in m_Settings.
        /// </summary>
        BindingList<ObmenoEmailAdressItem> m_Emails = null;

        private IObmenoLanguageProvider m_LanguageProvider = null;
        private IUserInterfaceService m_UIService = null;
        private bool m_IsSettingsChanged = false;

        private MtsGroupBox obmenoGroupBoxMain;
        private ObmenoCheckBox obmenoCheckBoxSendAsEmail;
        private MtsGroupBox obmenoGroupBoxBillingEmail;
        private ObmenoDataGridView obmenoDataGridViewEmail;
        private ObmenoDataGridViewTextBoxColumn obmenoDataGridViewTextBoxColumnGridEmailLogin;

        #endregion private fields

        #region constructors

        public FrmSnapshotGeneralSettings(ObmenoSnapshotGeneralSettings sett, IObmenoLanguageProvider lang,
            IUserInterfaceService uiServ)
        {
            m_LanguageProvider = lang;
            m_UIService = uiServ;

            InitializeComponent();
            // Turning off column generation keeps the grid to the single designer column; this has
            // to happen before LoadSettings assigns the DataSource.
            obmenoDataGridViewEmail.AutoGenerateColumns = false;
            InitLanguage();

            m_MainSettings = sett;
            m_Settings = new ObmenoSnapshotGeneralSettings();
            m_MainSettings.CopyTo(m_Settings);
            // The base class flag is false while the controls are filled and is set to true
            // afterwards.
            m_LoadingCompleted = false;
            LoadSettings();
            m_LoadingCompleted = true;
        }

        #endregion constructors

        #region private methods

        private void InitLanguage()
        {
            IObmenoLanguageProvider lng = m_LanguageProvider;
            if (lng == null)
                return;
            obmenoGroupBoxMain.Text = lng.GetStatement("Engine", "Engine");
            obmenoCheckBoxSendAsEmail.Text = lng.GetStatement("Engine", "Send As Email");
            obmenoGroupBoxBillingEmail.Text = lng.GetStatement("Engine", "Email List");
            obmenoDataGridViewTextBoxColumnGridEmailLogin.HeaderText = lng.GetStatement("Engine", "Email");
        }

        #endregion private methods

        #region public methods

        public void Save()
        {
            SaveSettings();
            m_Settings.CopyTo(m_MainSettings);
        }

        public bool ApplyChanges()
        {
            Save();
            return true;
        }

        public void Release()
        {
        }

        public void SaveSettings()
        {
            // Only the check box needs transferring here, because the email rows already live in
            // m_Settings through the binding.
            m_Settings.SendAsEmail = obmenoCheckBoxSendAsEmail.Checked;
        }

        public void LoadSettings()
        {
            obmenoCheckBoxSendAsEmail.Checked = m_Settings.SendAsEmail;
            // Each call builds a fresh BindingList and attaches the AddingNew handler to that new
            // instance.
            m_Emails = new BindingList<ObmenoEmailAdressItem>(m_Settings.EmailList);
            m_Emails.AddingNew += new AddingNewEventHandler(m_Emails_AddingNew);
            m_Emails.AllowEdit = true;
            // AllowNew lets the grid show a new-row line, and the rows it creates come from
            // m_Emails_AddingNew.
            m_Emails.AllowNew = true;
            m_Emails.AllowRemove = true;
            obmenoDataGridViewEmail.DataSource = m_Emails;
        }

        public void CancelChanges()
        {
            Release();
        }

        /// <summary>
        /// Gives each new grid row an item whose Address starts as an empty string.
        /// </summary>
        void m_Emails_AddingNew(object sender, AddingNewEventArgs e)
        {
            ObmenoEmailAdressItem item = new ObmenoEmailAdressItem();
            item.Address = "";
            e.NewObject = item;
        }

        #endregion public methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// The main group box fills the form, and the grid fills the email group box with one
        /// column whose DataPropertyName is "Email".
        /// </summary>
        private void InitializeComponent()
        {
            this.obmenoGroupBoxMain = new Elnenor.Forms.Controls.MtsGroupBox();
            this.obmenoGroupBoxBillingEmail = new Elnenor.Forms.Controls.MtsGroupBox();
            this.obmenoDataGridViewEmail = new Elnenor.Forms.Controls.ObmenoDataGridView();
            this.obmenoDataGridViewTextBoxColumnGridEmailLogin = new Elnenor.Forms.Controls.ObmenoDataGridViewTextBoxColumn();
            this.obmenoCheckBoxSendAsEmail = new Elnenor.Forms.Controls.ObmenoCheckBox();
            this.obmenoGroupBoxMain.SuspendLayout();
            this.obmenoGroupBoxBillingEmail.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.obmenoDataGridViewEmail)).BeginInit();
            this.SuspendLayout();
            // 
            // obmenoGroupBoxMain
            // 
            this.obmenoGroupBoxMain.Controls.Add(this.obmenoGroupBoxBillingEmail);
            this.obmenoGroupBoxMain.Controls.Add(this.obmenoCheckBoxSendAsEmail);
            this.obmenoGroupBoxMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.obmenoGroupBoxMain.Location = new System.Drawing.Point(0, 0);
            this.obmenoGroupBoxMain.Name = "obmenoGroupBoxMain";
            this.obmenoGroupBoxMain.Size = new System.Drawing.Size(663, 490);
            this.obmenoGroupBoxMain.TabIndex = 0;
            this.obmenoGroupBoxMain.TabStop = false;
            this.obmenoGroupBoxMain.Text = "Snapshot Settings";
            // 
            // obmenoGroupBoxBillingEmail
            // 
            this.obmenoGroupBoxBillingEmail.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.obmenoGroupBoxBillingEmail.Controls.Add(this.obmenoDataGridViewEmail);
            this.obmenoGroupBoxBillingEmail.Location = new System.Drawing.Point(12, 68);
            this.obmenoGroupBoxBillingEmail.Name = "obmenoGroupBoxBillingEmail";
            this.obmenoGroupBoxBillingEmail.Size = new System.Drawing.Size(642, 306);
            this.obmenoGroupBoxBillingEmail.TabIndex = 1;
            this.obmenoGroupBoxBillingEmail.TabStop = false;
            this.obmenoGroupBoxBillingEmail.Text = "Email List";
            // 
            // obmenoDataGridViewEmail
            // 
            this.obmenoDataGridViewEmail.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.obmenoDataGridViewEmail.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.obmenoDataGridViewTextBoxColumnGridEmailLogin});
            this.obmenoDataGridViewEmail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.obmenoDataGridViewEmail.Location = new System.Drawing.Point(3, 18);
            this.obmenoDataGridViewEmail.Name = "obmenoDataGridViewEmail";
            this.obmenoDataGridViewEmail.Size = new System.Drawing.Size(636, 285);
            this.obmenoDataGridViewEmail.TabIndex = 1;
            // 
            // obmenoDataGridViewTextBoxColumnGridEmailLogin
            // 
            this.obmenoDataGridViewTextBoxColumnGridEmailLogin.DataPropertyName = "Email";
            this.obmenoDataGridViewTextBoxColumnGridEmailLogin.HeaderText = "Email";
            this.obmenoDataGridViewTextBoxColumnGridEmailLogin.Name = "obmenoDataGridViewTextBoxColumnGridEmailLogin";
            this.obmenoDataGridViewTextBoxColumnGridEmailLogin.Width = 350;
            // 
            // obmenoCheckBoxSendAsEmail
            // 
            this.obmenoCheckBoxSendAsEmail.AutoSize = true;
            this.obmenoCheckBoxSendAsEmail.Location = new System.Drawing.Point(12, 29);
            this.obmenoCheckBoxSendAsEmail.Name = "obmenoCheckBoxSendAsEmail";
            this.obmenoCheckBoxSendAsEmail.Size = new System.Drawing.Size(104, 18);
            this.obmenoCheckBoxSendAsEmail.TabIndex = 0;
            this.obmenoCheckBoxSendAsEmail.Text = "Send As Email";
            this.obmenoCheckBoxSendAsEmail.UseVisualStyleBackColor = true;
            // 
            // FrmSnapshotGeneralSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.ClientSize = new System.Drawing.Size(663, 490);
            this.Controls.Add(this.obmenoGroupBoxMain);
            this.Name = "FrmSnapshotGeneralSettings";
            this.obmenoGroupBoxMain.ResumeLayout(false);
            this.obmenoGroupBoxMain.PerformLayout();
            this.obmenoGroupBoxBillingEmail.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.obmenoDataGridViewEmail)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
