/*
 * Provides a settings page for indexing: whether to index video, and whether index results go
 * beside each file or into one common folder whose path the user can type or browse to. The
 * constructor copies the supplied settings into a private working copy and fills the controls from
 * that copy. The inherited loading flag is false while the controls are being filled. Edits stay
 * on the controls until Save, which writes them into the working copy, copies that onto the
 * original object and hands it to the index manager.
 */
using System;
using System.Windows.Forms;
using Engine.Settings;
using Engine.Utility.Language;
using Ingest.Services.Indexer;
using Ingest.Services.UI;

namespace Engine.Forms.Settings
{

    public class FrmIndexSettings : FrmMI2SettingsBase, IApplicationSettingsPage
    {
        #region Private And Protected Members

        /// <summary>
        /// Settings object given by the caller; it is written only during Save, so edits dropped by
        /// CancelChanges never reach it.
        /// </summary>
        private MIIndexSettings m_IndexOrgSetts = null;
        /// <summary>
        /// Working copy created in the constructor; the controls are loaded from this object and
        /// saved back into it.
        /// </summary>
        private MIIndexSettings m_IndexSetts = null;
        private IObmenoLanguageProvider m_LangLoader = null;
        private IMtsIndexManager m_indexMng;
        bool m_SettingsChanged = false;

        #endregion


        #region Public Methods And Properties

        public bool IsSettingsChanged { get { return m_SettingsChanged; } }

        public event EventHandler BeforeSaveSettings;

        public FrmIndexSettings(MIIndexSettings sett, IObmenoLanguageProvider lang, IMtsIndexManager indexMng)
        {

            m_LangLoader = lang;
            m_indexMng = indexMng;
            InitializeComponent();
            // Labels are localized before the settings are loaded; with no language provider the
            // designer texts stay.
            LoadInterfaceText();
            m_IndexOrgSetts = sett;
            // Creates the working copy and copies the original into it in one expression, so the
            // controls never edit the original object directly.
            m_IndexOrgSetts.CopyTo(m_IndexSetts = new MIIndexSettings());
            // The inherited loading flag is false only while LoadSettings fills the controls, and
            // is set true once they hold the stored values.
            this.m_LoadingCompleted = false;
            LoadSettings();
            this.m_LoadingCompleted = true;


        }

        #endregion

        #region Private Methods And Properties

        private void radCertainFolder_CheckedChanged(object sender, EventArgs e)
        {
            // The path box and browse button are usable only while the common-folder option is
            // checked; both start disabled in the designer.
            this.TxtCommIndexFolderPath.Enabled = BtnSelCommIndexFolder.Enabled = this.RadSaAfterOperEnd.Checked;
        }

        private void LoadInterfaceText()
        {

            IObmenoLanguageProvider objLang = m_LangLoader;

            if (objLang == null)
                return;

            this.GroupResStorageSett.Text = objLang.GetStatement("Engine.Forms.Settings.FrmIndexSettings", "GroupResStorageSett");
            this.ChEnableVideoIndex.Text = objLang.GetStatement("Engine.Forms.Settings.FrmIndexSettings", "ChEnableVideoIndex");
            this.RadSaToLocalFolder.Text = objLang.GetStatement("Engine.Forms.Settings.FrmIndexSettings", "RadSaToLocalFolder");
            this.RadSaAfterOperEnd.Text = objLang.GetStatement("Engine.Forms.Settings.FrmIndexSettings", "RadSaAfterOperEnd");

        }

        public void LoadSettings()
        {
            this.ChEnableVideoIndex.Checked = this.m_IndexSetts.EnableVideoIndexCreation;
            // Checking this radio button raises CheckedChanged, which enables the path controls;
            // if the value stays false, the designer default keeps the same-directory option
            // checked.
            this.RadSaAfterOperEnd.Checked = this.m_IndexSetts.SaveToCommonIndexFolder;
            this.TxtCommIndexFolderPath.Text = this.m_IndexSetts.CommonIndexFolderPath;

        }



        public void Save()
        {
            this.SaveSettings();
            // Order matters: control values reach the working copy first, then the original
            // object, and only then is the index manager updated, so it receives the new values.
            this.m_IndexSetts.CopyTo(this.m_IndexOrgSetts);
            this.m_indexMng.UpdateSettings(this.m_IndexOrgSetts);

        }


        public bool ApplyChanges()
        {
            // Always reports success; Save has no failure path here.
            this.Save();
            return true;
        }


        public void SaveSettings()
        {
            m_IndexSetts.EnableVideoIndexCreation = this.ChEnableVideoIndex.Checked;
            m_IndexSetts.SaveToCommonIndexFolder = this.RadSaAfterOperEnd.Checked;
            // Surrounding spaces are removed, so a path of only spaces is stored as an empty
            // string.
            m_IndexSetts.CommonIndexFolderPath = this.TxtCommIndexFolderPath.Text.Trim();
        }


        public void Release()
        {

        }


        /// <summary>
        /// Release is empty, so cancelling only drops the working copy; the original settings
        /// object keeps its values.
        /// </summary>
        public void CancelChanges()
        {
            this.Release();
        }




        #endregion

        #region Events

        private void BtnSelCommIndexFolder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            dlg.ShowNewFolderButton = true;
            // The dialog opens on the current path only when the box is non-blank and names an
            // existing directory; otherwise it opens at its default location.
            if (!string.IsNullOrEmpty(this.TxtCommIndexFolderPath.Text.Trim()) && System.IO.Directory.Exists(this.TxtCommIndexFolderPath.Text))
            {
                dlg.SelectedPath = this.TxtCommIndexFolderPath.Text.Trim();
            }
            // Cancelling the dialog leaves the typed path unchanged.
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                this.TxtCommIndexFolderPath.Text = dlg.SelectedPath;
            }
            dlg.Dispose();
        }

        #endregion
        #region Designer generated code

        private System.ComponentModel.IContainer components = null;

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
            GroupResStorageSett = new Elnenor.Forms.Controls.MtsGroupBox();
            BtnSelCommIndexFolder = new Elnenor.Forms.Controls.MtsButton();
            TxtCommIndexFolderPath = new Elnenor.Forms.Controls.ObmenoTextBox();
            RadSaAfterOperEnd = new Elnenor.Forms.Controls.MtsRadioButton();
            RadSaToLocalFolder = new Elnenor.Forms.Controls.MtsRadioButton();
            ChEnableVideoIndex = new Elnenor.Forms.Controls.ObmenoCheckBox();
            GroupResStorageSett.SuspendLayout();
            SuspendLayout();
            // 
            // GroupResStorageSett
            // 
            GroupResStorageSett.Controls.Add(BtnSelCommIndexFolder);
            GroupResStorageSett.Controls.Add(TxtCommIndexFolderPath);
            GroupResStorageSett.Controls.Add(RadSaAfterOperEnd);
            GroupResStorageSett.Controls.Add(RadSaToLocalFolder);
            GroupResStorageSett.Controls.Add(ChEnableVideoIndex);
            GroupResStorageSett.Dock = DockStyle.Fill;
            GroupResStorageSett.Location = new System.Drawing.Point(0, 0);
            GroupResStorageSett.Name = "GroupResStorageSett";
            GroupResStorageSett.Size = new System.Drawing.Size(483, 324);
            GroupResStorageSett.TabIndex = 0;
            GroupResStorageSett.TabStop = false;
            GroupResStorageSett.Text = "groupBox2";
            // 
            // BtnSelCommIndexFolder
            // 
            BtnSelCommIndexFolder.Enabled = false;
            BtnSelCommIndexFolder.Location = new System.Drawing.Point(447, 101);
            BtnSelCommIndexFolder.Name = "BtnSelCommIndexFolder";
            BtnSelCommIndexFolder.Size = new System.Drawing.Size(33, 23);
            BtnSelCommIndexFolder.TabIndex = 5;
            BtnSelCommIndexFolder.Text = "...";
            BtnSelCommIndexFolder.UseVisualStyleBackColor = true;
            BtnSelCommIndexFolder.Click += BtnSelCommIndexFolder_Click;
            // 
            // TxtCommIndexFolderPath
            // 
            TxtCommIndexFolderPath.Enabled = false;
            TxtCommIndexFolderPath.Location = new System.Drawing.Point(10, 102);
            TxtCommIndexFolderPath.Name = "TxtCommIndexFolderPath";
            TxtCommIndexFolderPath.Size = new System.Drawing.Size(432, 22);
            TxtCommIndexFolderPath.TabIndex = 4;
            // 
            // RadSaAfterOperEnd
            // 
            RadSaAfterOperEnd.AutoSize = true;
            RadSaAfterOperEnd.Location = new System.Drawing.Point(10, 78);
            RadSaAfterOperEnd.Name = "RadSaToLocalFolder";
            RadSaAfterOperEnd.Size = new System.Drawing.Size(222, 18);
            RadSaAfterOperEnd.TabIndex = 3;
            RadSaAfterOperEnd.TabStop = true;
            RadSaAfterOperEnd.Text = "In the following index common folder";
            RadSaAfterOperEnd.UseVisualStyleBackColor = true;
            RadSaAfterOperEnd.CheckedChanged += radCertainFolder_CheckedChanged;
            // 
            // RadSaToLocalFolder
            // 
            RadSaToLocalFolder.AutoSize = true;
            RadSaToLocalFolder.Checked = true;
            RadSaToLocalFolder.Location = new System.Drawing.Point(10, 52);
            RadSaToLocalFolder.Name = "RadSaAfterOperEnd";
            RadSaToLocalFolder.Size = new System.Drawing.Size(203, 18);
            RadSaToLocalFolder.TabIndex = 2;
            RadSaToLocalFolder.TabStop = true;
            RadSaToLocalFolder.Text = "In the same directory as the file";
            RadSaToLocalFolder.UseVisualStyleBackColor = true;
            // 
            // ChEnableVideoIndex
            // 
            ChEnableVideoIndex.AutoSize = true;
            ChEnableVideoIndex.Location = new System.Drawing.Point(10, 22);
            ChEnableVideoIndex.Name = "ChEnableVideoIndex";
            ChEnableVideoIndex.Size = new System.Drawing.Size(143, 18);
            ChEnableVideoIndex.TabIndex = 1;
            ChEnableVideoIndex.Text = "Index video if possible";
            // 
            // FrmIndexSettings
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7f, 14f);
            AutoScaleMode = AutoScaleMode.Font;
            Caption = "groupBox2";
            ClientSize = new System.Drawing.Size(483, 324);
            Controls.Add(GroupResStorageSett);
            Name = "groupBox2";
            Text = "groupBox2";
            GroupResStorageSett.ResumeLayout(false);
            GroupResStorageSett.PerformLayout();
            ResumeLayout(false);

        }
        private Elnenor.Forms.Controls.MtsGroupBox GroupResStorageSett;
        private Elnenor.Forms.Controls.ObmenoCheckBox ChEnableVideoIndex;
        private Elnenor.Forms.Controls.MtsButton BtnSelCommIndexFolder;
        private Elnenor.Forms.Controls.ObmenoTextBox TxtCommIndexFolderPath;
        private Elnenor.Forms.Controls.MtsRadioButton RadSaToLocalFolder;
        private Elnenor.Forms.Controls.MtsRadioButton RadSaAfterOperEnd;
        #endregion

    }

}
