/*
 * Lets the user edit a MtsAvidMediaSettings object through a working copy. The constructor copies
 * the caller's settings into a private instance and fills the controls from it with LoadSettings.
 * Save reads the controls back into the copy and then copies the copy over the caller's object.
 * CancelChanges only calls the empty Release, so the caller's object keeps its values. Ticking or
 * clearing the structure checkbox enables or disables every other control in the group.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Elnenor.Forms.Controls;
using Engine.Settings;
using Engine.Utility.Language;
using Ingest.Services.UI;

namespace Engine.Forms.Settings
{
    public class FrmAvidMediaSettings : FrmMI2SettingsBase, IFrmMI2SettingsBase
    {
        /// <summary>
        /// Caller-owned settings; the form writes to them only in Save.
        /// </summary>
        private MtsAvidMediaSettings m_orgSettings;
        /// <summary>
        /// Working copy that the controls are loaded from and saved into.
        /// </summary>
        private MtsAvidMediaSettings m_Settings;

        private IObmenoLanguageProvider m_LangProvider;
        private IUserInterfaceService m_UIService;

        private System.ComponentModel.IContainer components;

        public event EventHandler BeforeSaveSettings;

        /// <summary>
        /// Initializes a new instance of the FrmAvidMediaSettings class.
        /// </summary>
        public FrmAvidMediaSettings(MtsAvidMediaSettings sett, IObmenoLanguageProvider lang, IUserInterfaceService uiServ)
            : base()
        {
            m_LangProvider = lang;
            m_UIService = uiServ;
            #region Auto InitializeComponent
            InitializeComponent();
            #endregion

            // Must follow InitializeComponent because it sets text on the created controls; with a
            // null provider the designer text stays.
            ReloadLanguage();

            m_orgSettings = sett;

            m_Settings = new MtsAvidMediaSettings();
            m_orgSettings.CopyTo(m_Settings);

            // Lowered while LoadSettings fills the controls and raised again once it returns.
            this.m_LoadingCompleted = false;
            LoadSettings();
            this.m_LoadingCompleted = true;
        }

        private void ReloadLanguage()
        {
            IObmenoLanguageProvider lang = this.m_LangProvider;
            if (lang == null)
                return;

            SR_Browse.Text = lang.GetStatement("ButtonBrowse", "&Browse");
            SR_CommonGrp.Text = lang.GetStatement("CommonSettings", "CommonSettings");
            SR_DirLbl.Text = lang.GetStatement("CommonSettings", "MediaFolder");
            SR_FilesNLbl.Text = lang.GetStatement("CommonSettings", "FilesPerSubfolder");
            SR_StrucChk.Text = lang.GetStatement("CommonSettings", "AVC");
        }

        /// <summary>
        /// Save the form to use
        /// </summary>
        public void Save()
        {
            SaveSettings();
            // SaveSettings must run first, or the original would receive stale values from before
            // the user's edits.
            m_Settings.CopyTo(m_orgSettings);
        }

        public void Release()
        {

        }

        /// <summary>
        /// Save the settings
        /// </summary>
        public void SaveSettings()
        {
            m_Settings.AvidCompatibleStructure = SR_StrucChk.Checked;
            m_Settings.MediaFolder = SR_FilesCombo.Text;
            // The control's range is 1 to 5000, set in InitializeComponent, so the decimal-to-int
            // cast cannot overflow.
            m_Settings.MaxFilesPerSubFolder = (int)SR_FilesN.Value;
            m_Settings.AAFFolder = SR_AAFCombo.Text;
        }

        /// <summary>
        /// Load the settings
        /// </summary>
        public void LoadSettings()
        {
            // The designer default is checked, so loading false raises CheckedChanged and disables
            // the rest of the group; loading true changes nothing and raises no event.
            SR_StrucChk.Checked = m_Settings.AvidCompatibleStructure;
            SR_FilesCombo.Text = m_Settings.MediaFolder;
            SR_FilesN.Value = m_Settings.MaxFilesPerSubFolder;
            SR_AAFCombo.Text = m_Settings.AAFFolder;
        }

        public void CancelChanges()
        {
            Release();
        }

        private void SR_Browse_Click(object sender, EventArgs e)
        {
            // A null result leaves the combo text as it was.
            MI2FolderSettings folder = MI2FolderSettings.SelectFolder(null);

            if (folder == null)
                return;

            SR_FilesCombo.Text = folder.Folder;
        }

        /// <summary>
        /// Its button and combo are hidden in the designer, so this handler is reachable only if
        /// they are made visible.
        /// </summary>
        private void SR_BrowseAAF_Click(object sender, EventArgs e)
        {
            MI2FolderSettings folder = MI2FolderSettings.SelectFolder(null);

            if (folder == null)
                return;

            SR_AAFCombo.Text = folder.Folder;
        }

        private void SR_StrucChk_CheckedChanged(object sender, EventArgs e)
        {
            bool enabled = SR_StrucChk.Checked;

            // Goes through every child of the group, hidden AAF controls included, so clearing the
            // box disables both combos, both buttons, the labels and the number field.
            for (int i = 0; i < SR_CommonGrp.Controls.Count; i++)
            {
                Control control = SR_CommonGrp.Controls[i];

                if (control != SR_StrucChk)
                    control.Enabled = enabled;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form-Designer generated code
        private void InitializeComponent()
        {
            this.SR_CommonGrp = new MtsGroupBox();
            this.SR_StrucChk = new ObmenoCheckBox();
            this.SR_AAFCombo = new MtsComboBox();
            this.SR_AAFLbl = new MtsLabel();
            this.SR_BrowseAAF = new MtsButton();
            this.SR_FilesN = new MtsNumericUpDown();
            this.SR_FilesNLbl = new MtsLabel();
            this.SR_FilesCombo = new MtsComboBox();
            this.SR_DirLbl = new MtsLabel();
            this.SR_Browse = new MtsButton();
            this.SR_CommonGrp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SR_FilesN)).BeginInit();
            this.SuspendLayout();
            // 
            // SR_CommonGrp
            // 
            this.SR_CommonGrp.Controls.Add(this.SR_StrucChk);
            this.SR_CommonGrp.Controls.Add(this.SR_AAFCombo);
            this.SR_CommonGrp.Controls.Add(this.SR_AAFLbl);
            this.SR_CommonGrp.Controls.Add(this.SR_BrowseAAF);
            this.SR_CommonGrp.Controls.Add(this.SR_FilesN);
            this.SR_CommonGrp.Controls.Add(this.SR_FilesNLbl);
            this.SR_CommonGrp.Controls.Add(this.SR_FilesCombo);
            this.SR_CommonGrp.Controls.Add(this.SR_DirLbl);
            this.SR_CommonGrp.Controls.Add(this.SR_Browse);
            this.SR_CommonGrp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SR_CommonGrp.Location = new System.Drawing.Point(0, 0);
            this.SR_CommonGrp.Name = "SR_CommonGrp";
            this.SR_CommonGrp.Size = new System.Drawing.Size(663, 490);
            this.SR_CommonGrp.TabIndex = 0;
            this.SR_CommonGrp.TabStop = false;
            this.SR_CommonGrp.Text = "Common Settings";
            // 
            // SR_StrucChk
            // 
            this.SR_StrucChk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.SR_StrucChk.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.SR_StrucChk.Checked = true;
            this.SR_StrucChk.CheckState = System.Windows.Forms.CheckState.Checked;
            this.SR_StrucChk.Location = new System.Drawing.Point(8, 27);
            this.SR_StrucChk.Name = "SR_StrucChk";
            this.SR_StrucChk.Size = new System.Drawing.Size(647, 41);
            this.SR_StrucChk.TabIndex = 20;
            this.SR_StrucChk.Text = "AVC-Compatible: Structure media folder in \"%Year%\\%Month%\\%Day%\\%Genre%\\%Artist%" +
        "\"";
            this.SR_StrucChk.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.SR_StrucChk.UseVisualStyleBackColor = true;
            this.SR_StrucChk.CheckedChanged += new System.EventHandler(this.SR_StrucChk_CheckedChanged);
            // 
            // SR_AAFCombo
            // 
            this.SR_AAFCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.SR_AAFCombo.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.SR_AAFCombo.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.SR_AAFCombo.Location = new System.Drawing.Point(192, 151);
            this.SR_AAFCombo.Name = "SR_AAFCombo";
            this.SR_AAFCombo.Size = new System.Drawing.Size(378, 22);
            this.SR_AAFCombo.TabIndex = 18;
            this.SR_AAFCombo.Visible = false;
            // 
            // SR_AAFLbl
            // 
            this.SR_AAFLbl.AutoSize = true;
            this.SR_AAFLbl.Location = new System.Drawing.Point(4, 157);
            this.SR_AAFLbl.Name = "SR_AAFLbl";
            this.SR_AAFLbl.Size = new System.Drawing.Size(66, 14);
            this.SR_AAFLbl.TabIndex = 17;
            this.SR_AAFLbl.Text = "AAF Folder:";
            this.SR_AAFLbl.Visible = false;
            // 
            // SR_BrowseAAF
            // 
            this.SR_BrowseAAF.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SR_BrowseAAF.Cursor = System.Windows.Forms.Cursors.Hand;
            this.SR_BrowseAAF.Location = new System.Drawing.Point(578, 150);
            this.SR_BrowseAAF.Name = "SR_BrowseAAF";
            this.SR_BrowseAAF.Size = new System.Drawing.Size(77, 23);
            this.SR_BrowseAAF.TabIndex = 19;
            this.SR_BrowseAAF.Text = "&Browse";
            this.SR_BrowseAAF.Visible = false;
            this.SR_BrowseAAF.Click += new System.EventHandler(this.SR_BrowseAAF_Click);
            // 
            // SR_FilesN
            // 
            this.SR_FilesN.Location = new System.Drawing.Point(192, 105);
            this.SR_FilesN.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.SR_FilesN.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.SR_FilesN.Name = "SR_FilesN";
            this.SR_FilesN.Size = new System.Drawing.Size(86, 22);
            this.SR_FilesN.TabIndex = 16;
            this.SR_FilesN.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            // 
            // SR_FilesNLbl
            // 
            this.SR_FilesNLbl.AutoSize = true;
            this.SR_FilesNLbl.Location = new System.Drawing.Point(6, 111);
            this.SR_FilesNLbl.Name = "SR_FilesNLbl";
            this.SR_FilesNLbl.Size = new System.Drawing.Size(88, 14);
            this.SR_FilesNLbl.TabIndex = 15;
            this.SR_FilesNLbl.Text = "Files/Subfolder:";
            // 
            // SR_FilesCombo
            // 
            this.SR_FilesCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.SR_FilesCombo.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.SR_FilesCombo.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.SR_FilesCombo.Location = new System.Drawing.Point(192, 77);
            this.SR_FilesCombo.Name = "SR_FilesCombo";
            this.SR_FilesCombo.Size = new System.Drawing.Size(379, 22);
            this.SR_FilesCombo.TabIndex = 5;
            // 
            // SR_DirLbl
            // 
            this.SR_DirLbl.AutoSize = true;
            this.SR_DirLbl.Location = new System.Drawing.Point(5, 83);
            this.SR_DirLbl.Name = "SR_DirLbl";
            this.SR_DirLbl.Size = new System.Drawing.Size(102, 14);
            this.SR_DirLbl.TabIndex = 4;
            this.SR_DirLbl.Text = "Default Directory:";
            // 
            // SR_Browse
            // 
            this.SR_Browse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SR_Browse.Cursor = System.Windows.Forms.Cursors.Hand;
            this.SR_Browse.Location = new System.Drawing.Point(579, 76);
            this.SR_Browse.Name = "SR_Browse";
            this.SR_Browse.Size = new System.Drawing.Size(77, 23);
            this.SR_Browse.TabIndex = 6;
            this.SR_Browse.Text = "&Browse";
            this.SR_Browse.Click += new System.EventHandler(this.SR_Browse_Click);
            // 
            // FrmAvidMediaSettings
            // 
            this.ClientSize = new System.Drawing.Size(663, 490);
            this.Controls.Add(this.SR_CommonGrp);
            this.Name = "FrmAvidMediaSettings";
            this.SR_CommonGrp.ResumeLayout(false);
            this.SR_CommonGrp.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SR_FilesN)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private MtsGroupBox SR_CommonGrp;
        private MtsComboBox SR_FilesCombo;
        private MtsLabel SR_DirLbl;
        private MtsButton SR_Browse;
        private MtsNumericUpDown SR_FilesN;
        private MtsLabel SR_FilesNLbl;
        private MtsComboBox SR_AAFCombo;
        private MtsLabel SR_AAFLbl;
        private MtsButton SR_BrowseAAF;
        private ObmenoCheckBox SR_StrucChk;
    }
}
