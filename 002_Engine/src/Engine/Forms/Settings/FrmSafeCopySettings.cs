/*
 * Provides a settings page where the user edits the temporary file path used by the safe copy
 * feature. The constructor copies the caller's settings into a private working copy and fills the
 * text box from that copy. Save moves the trimmed text box value into the working copy, copies the
 * working copy back onto the caller's object and passes that object to the safe copy manager.
 * CancelChanges only calls the empty Release, so the working copy is simply left behind and the
 * caller's object stays untouched.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Engine.Controls;
using Elnenor.Forms.Controls;
using Ingest.Services.UI;
using Ingest.Services;
using Ingest.Services.SafeCopy;
using Engine.Utility.Language;
using Engine.Settings;

namespace Engine.Forms.Settings
{
    public class FrmSafeCopySettings : FrmMI2SettingsBase, IApplicationSettingsPage
    {
        public bool IsSettingsChanged
        {
            get
            {
                return m_IsSettingsChanged;
            }
        }

        private System.ComponentModel.IContainer components = null;

        public event EventHandler BeforeSaveSettings = null;

        #region fields

        /// <summary>
        /// The object handed in by the caller; it is written only in Save, so edits stay out of it
        /// until then.
        /// </summary>
        ObmenoSafeCopyGeneralSettings m_MainSettings = null;
        /// <summary>
        /// Working copy that the controls load from and save into.
        /// </summary>
        ObmenoSafeCopyGeneralSettings m_Settings = null;

        private IObmenoLanguageProvider m_LanguageProvider = null;
        private IMtsSafeCopyManager m_SafeCopyManager = null;
        private bool m_IsSettingsChanged = false;

        private ObmenoTextBox obmenoTextBoxFolder;
        private MtsButton obmenoButtonSelectLogFolder;
        private MtsLabel obmenoLabelDefaultLog;
        private MtsLabel obmenoLabel1;

        #endregion

        #region constructors

        public FrmSafeCopySettings(ObmenoSafeCopyGeneralSettings sett, IObmenoLanguageProvider lang, IMtsSafeCopyManager safeCopy)
        {
            m_LanguageProvider = lang;
            m_SafeCopyManager = safeCopy;

            // InitializeComponent must run before InitLanguage, because InitLanguage writes to
            // controls that InitializeComponent creates.
            InitializeComponent();
            InitLanguage();

            m_MainSettings = sett;
            m_Settings = new ObmenoSafeCopyGeneralSettings(true);
            m_MainSettings.CopyTo(m_Settings);
            // The base class flag is false while LoadSettings fills the controls and is set to
            // true once loading is done.
            m_LoadingCompleted = false;
            LoadSettings();
            m_LoadingCompleted = true;
        }

        #endregion constructors

        #region private methods

        private void InitLanguage()
        {
            IObmenoLanguageProvider lng = m_LanguageProvider;
            // Without a provider the designer's English texts stay in place.
            if (lng == null)
                return;
            obmenoButtonSelectLogFolder.Text = lng.GetStatement("Engine", "Open Folder");
            obmenoLabelDefaultLog.Text = lng.GetStatement("Engine", "Temp File Path");
            obmenoLabel1.Text = lng.GetStatement("Engine", "TempFilType");
        }

        #endregion private methods

        #region public methods

        /// <summary>
        /// Order matters: SaveSettings first pulls the text box into the working copy, then that
        /// copy overwrites the main object, and only then is the manager given the updated main
        /// object.
        /// </summary>
        public void Save()
        {
            SaveSettings();
            m_Settings.CopyTo(m_MainSettings);
            m_SafeCopyManager.UpdateSettings(m_MainSettings);
        }

        public bool ApplyChanges()
        {
            Save();
            // The page never rejects changes, so ApplyChanges reports success after every save.
            return true;
        }

        public void Release()
        {
        }

        public void SaveSettings()
        {
            // Surrounding spaces are dropped, so " C:\Temp " is stored as "C:\Temp" and a box
            // holding only spaces stores an empty string.
            m_Settings.TempFilePath = obmenoTextBoxFolder.Text.Trim();
        }

        public void LoadSettings()
        {
            obmenoTextBoxFolder.Text = m_Settings.TempFilePath;
        }

        public void CancelChanges()
        {
            Release();
        }

        private void obmenoButtonSelectLogFolder_Click(object sender, EventArgs e)
        {
            MI2FolderSettings ff = MI2FolderSettings.SelectFolder(null);
            // A null result from the picker leaves the current path in the text box unchanged.
            if (ff == null)
                return;
            obmenoTextBoxFolder.Text = ff.Folder;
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
        /// The text box suggests file-system directories as the user types, and the button's Click
        /// is wired to the folder picker handler.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSafeCopySettings));
            this.obmenoTextBoxFolder = new Elnenor.Forms.Controls.ObmenoTextBox();
            this.obmenoButtonSelectLogFolder = new Elnenor.Forms.Controls.MtsButton();
            this.obmenoLabelDefaultLog = new Elnenor.Forms.Controls.MtsLabel();
            this.obmenoLabel1 = new Elnenor.Forms.Controls.MtsLabel();
            this.SuspendLayout();
            // 
            // obmenoTextBoxFolder
            // 
            this.obmenoTextBoxFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.obmenoTextBoxFolder.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.obmenoTextBoxFolder.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.obmenoTextBoxFolder.Location = new System.Drawing.Point(12, 36);
            this.obmenoTextBoxFolder.Name = "obmenoTextBoxFolder";
            this.obmenoTextBoxFolder.Size = new System.Drawing.Size(376, 22);
            this.obmenoTextBoxFolder.TabIndex = 0;
            // 
            // obmenoButtonSelectLogFolder
            // 
            this.obmenoButtonSelectLogFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.obmenoButtonSelectLogFolder.Cursor = System.Windows.Forms.Cursors.Hand;
            this.obmenoButtonSelectLogFolder.Location = new System.Drawing.Point(392, 34);
            this.obmenoButtonSelectLogFolder.Name = "obmenoButtonSelectLogFolder";
            this.obmenoButtonSelectLogFolder.Size = new System.Drawing.Size(77, 23);
            this.obmenoButtonSelectLogFolder.TabIndex = 4;
            this.obmenoButtonSelectLogFolder.Text = "Open Folder";
            this.obmenoButtonSelectLogFolder.Click += new System.EventHandler(this.obmenoButtonSelectLogFolder_Click);
            // 
            // obmenoLabelDefaultLog
            // 
            this.obmenoLabelDefaultLog.AutoSize = true;
            this.obmenoLabelDefaultLog.Location = new System.Drawing.Point(12, 15);
            this.obmenoLabelDefaultLog.Name = "obmenoLabelDefaultLog";
            this.obmenoLabelDefaultLog.Size = new System.Drawing.Size(103, 14);
            this.obmenoLabelDefaultLog.TabIndex = 5;
            this.obmenoLabelDefaultLog.Text = "Temp File Path";
            // 
            // obmenoLabel1
            // 
            this.obmenoLabel1.Location = new System.Drawing.Point(12, 82);
            this.obmenoLabel1.Name = "obmenoLabel1";
            this.obmenoLabel1.Size = new System.Drawing.Size(457, 88);
            this.obmenoLabel1.TabIndex = 6;
            this.obmenoLabel1.Text = resources.GetString("obmenoLabel1.Text");
            // 
            // FrmSafeCopySettings
            // 
            this.ClientSize = new System.Drawing.Size(472, 328);
            this.Controls.Add(this.obmenoLabel1);
            this.Controls.Add(this.obmenoLabelDefaultLog);
            this.Controls.Add(this.obmenoButtonSelectLogFolder);
            this.Controls.Add(this.obmenoTextBoxFolder);
            this.Name = "FrmSafeCopySettings";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
