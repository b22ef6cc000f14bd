/*
 * Edits the sound alert settings through a master check box and a four-row grid. The constructor
 * copies the caller's settings into a working copy. LoadSettings then fills the grid from that
 * copy while m_LoadingCompleted is false, so the check box handler does not mark the page as
 * changed. Grid edits stay in the cells until SaveSettings reads them back into the working copy,
 * and Save then copies that over the caller's object and hands it to the sound alerter.
 * LoadSettings, SaveSettings and the click handler all rely on the same row order (encoder run,
 * encoder stop, video lost, audio lost) and column order (enabled, category, file, browse).
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Engine.Controls;
using Engine.Settings;
using Ingest.Services.UI;
using Engine.Utility.Language;
using Ingest.Services.Alerters;

using Elnenor.Forms.Controls;

namespace Engine.Forms.Settings
{
    /// <summary>
    /// Settings page for the sound alerts of the application.
    /// </summary>
    public class FrmSoundSettings : FrmMI2SettingsBase, IApplicationSettingsPage
    {
        #region Member variables

        /// <summary>
        /// Original settings, updated on save
        /// </summary>
        private MISoundAlertSettings a_oSettings;

        /// <summary>
        /// Settings to be displayed
        /// </summary>
        private MISoundAlertSettings newSettings;
        /// <summary>
        /// Display text for the encoder run row
        /// </summary>
        private string m_strEnRun;

        /// <summary>
        /// Display text for the encoder stop row
        /// </summary>
        private string m_strEnStop;

        /// <summary>
        /// Display text for the video missing row
        /// </summary>
        private string m_strVidMiss;

        /// <summary>Display text for the audio missing row</summary>
        private string m_strAudMiss;

        /// <summary>
        /// Language provider
        /// </summary>
        private IObmenoLanguageProvider lang;

        /// <summary>
        /// Receives the caller's settings object each time Save runs.
        /// </summary>
        private ISoundAlerter soundAlerter;

        /// <summary>
        /// Set by the check box and grid handlers once loading is complete; nothing in this class
        /// clears it.
        /// </summary>
        private bool m_blnSettingsChanged;

        #endregion Member variables

        #region Designer variables

        private IContainer components = null;
        private MtsGroupBox GrpSoundAlert;
        /// <summary>
        /// Column indexes used in code are 0 enabled, 1 category, 2 sound file and 3 browse,
        /// following the AddRange order in InitializeComponent.
        /// </summary>
        private ObmenoDataGridView m_dgvSound;
        private ObmenoCheckBox EnableSoundAlerts;
        private MtsDataGridViewCheckBoxColumn colEnabled;
        private ObmenoDataGridViewTextBoxColumn columnCategory;
        private ObmenoDataGridViewTextBoxColumn ColMessage;
        private MtsDataGridViewButtonColumn colBrowse;
        private Label lblInfo;

        #endregion Designer variables

        #region Public Properties

        /// <summary>
        /// Gets a value indicating whether the settings have changed
        /// </summary>
        public bool IsSettingsChanged
        {
            get
            {
                return m_blnSettingsChanged;
            }
        }

        #endregion Public Properties

        public event EventHandler BeforeSaveSettings;

        #region Constructor

        public FrmSoundSettings(MISoundAlertSettings settings, IObmenoLanguageProvider lang, ISoundAlerter soundAlerter)
        {
            // Must run first, because Language and LoadSettings write into the controls it
            // creates.
            InitializeComponent();

            this.lang = lang;
            this.soundAlerter = soundAlerter;

            // Runs before LoadSettings, which places the category strings set here into column 1.
            Language();

            a_oSettings = settings;
            newSettings = new MISoundAlertSettings(); // Make a backup of original settings
            // From here on the page reads and writes only newSettings until Save copies it back.
            a_oSettings.CopyTo(newSettings);
            this.m_dgvSound.CellContentClick += 
                     new DataGridViewCellEventHandler(dataGridViewAppsPath_CellContentClick);
            m_LoadingCompleted = false; // to prevent settings changed event to fire when 
            // Setting the check box in LoadSettings can raise CheckedChanged; with the flag still
            // false, that handler only enables the grid.
            LoadSettings();
            m_LoadingCompleted = true;  // .. loading settings

        }
        #endregion // Constructor

        #region Private Methods

        private void Language()
        {
            // With no provider, the designer texts stay and the four category labels remain null.
            if (lang == null) return;

            GrpSoundAlert.Text = lang.GetStatement("IM_SoundSettings", "Sounds");
            EnableSoundAlerts.Text = lang.GetStatement("IM_SoundSettings", "EnableSoundAlert");
            columnCategory.HeaderText = lang.GetStatement("IM_SoundSettings", "Category");
            ColMessage.HeaderText = lang.GetStatement("IM_SoundSettings", "Message");


            // Kept in fields rather than applied, because the grid rows do not exist until
            // LoadSettings adds them.
            this.m_strEnRun = lang.GetStatement("IM_SoundSettings", "IM_EnRun");
            this.m_strEnStop = lang.GetStatement("IM_SoundSettings", "IM_EnStop");
            this.m_strVidMiss = lang.GetStatement("IM_SoundSettings", "IM_VidMissing");
            this.m_strAudMiss = lang.GetStatement("IM_SoundSettings", "IM_AudMissing");

            lblInfo.Text = lang.GetStatement("IM_SoundSettings", "IM_EnalbeAlertHint");
        }

        #endregion // Private Methods


        #region IApplicationSettingsPage Implementation

        /// <summary>
        /// Order matters: SaveSettings pulls the grid into newSettings first, so skipping it would
        /// save the values loaded at construction. The caller's object is then updated and passed
        /// to the alerter.
        /// </summary>
        public void Save()
        {
            this.SaveSettings();
            newSettings.CopyTo(a_oSettings);
            soundAlerter.UpdateSettings(a_oSettings);
        }

        public bool ApplyChanges()
        {
            this.Save();
            // No validation happens here, so the page never refuses to apply.
            return true;  // Changes can always be applied ...
        }

        public void Release()
        {
        }
        #endregion // IApplicationSettingsPage Implementation
        #region Public Methods

        /// <summary>
        /// Reads rows 0 to 3 by fixed index, casting column 0 to bool and column 2 to string, so
        /// the four rows from LoadSettings must exist.
        /// </summary>
        public void SaveSettings()
        {
            newSettings.EnableSoundAlerts = EnableSoundAlerts.Checked;

            DataGridViewRow row = m_dgvSound.Rows[0];
            newSettings.EncoderRun.Enabled = (bool)row.Cells[0].Value;
            newSettings.EncoderRun.SoundFile = (string)row.Cells[2].Value;

            row = m_dgvSound.Rows[1];
            newSettings.EncoderStop.Enabled = (bool)row.Cells[0].Value;
            newSettings.EncoderStop.SoundFile = (string)row.Cells[2].Value;

            row = m_dgvSound.Rows[2];
            newSettings.VidSigLost.Enabled = (bool)row.Cells[0].Value;
            newSettings.VidSigLost.SoundFile = (string)row.Cells[2].Value;

            row = m_dgvSound.Rows[3];
            newSettings.AudSigLost.Enabled = (bool)row.Cells[0].Value;
            newSettings.AudSigLost.SoundFile = (string)row.Cells[2].Value;

        }

        #endregion // Public Methods

        #region IApplicationSettingsPage Implementation

        /// <summary>
        /// Meant to run once, from the constructor: a second call appends four more rows, while
        /// SaveSettings still reads only rows 0 to 3.
        /// </summary>
        public void LoadSettings()
        {
            // CheckedChanged fires only when the value differs. For example, a saved value of
            // false leaves the box unchecked and the grid disabled as the designer set it, while
            // true raises the handler and enables the grid.
            EnableSoundAlerts.Checked = newSettings.EnableSoundAlerts;

            this.m_dgvSound.Rows.Add(4);

            // Values fill columns 0 to 2; the browse column shows its fixed "..." text because
            // UseColumnTextForButtonValue is set.
            this.m_dgvSound.Rows[0].SetValues(new object[] { 
                    newSettings.EncoderRun.Enabled,
                    this.m_strEnRun,
                    newSettings.EncoderRun.SoundFile});
            this.m_dgvSound.Rows[1].SetValues(new object[] { 
                    newSettings.EncoderStop.Enabled, 
                    this.m_strEnStop,
                    newSettings.EncoderStop.SoundFile});
            this.m_dgvSound.Rows[2].SetValues(new object[] { 
                    newSettings.VidSigLost.Enabled, 
                    this.m_strVidMiss,
                    newSettings.VidSigLost.SoundFile});
            this.m_dgvSound.Rows[3].SetValues(new object[] { 
                    newSettings.AudSigLost.Enabled, 
                    this.m_strAudMiss,
                    newSettings.AudSigLost.SoundFile});

        }

        /// <summary>
        /// To cancel settings changes
        /// </summary>
        public void CancelChanges()
        {
            // The caller's settings are untouched unless Save runs, so discarding the page is
            // enough to drop the edits.
            Release();
        }

        #endregion // IApplicationSettingsPage Implementation

        #region Private Event Handlers

        /// <summary>
        /// Enables the sound grid when sound alerts are enabled
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_cbSound_CheckedChanged(object sender, EventArgs e)
        {
            // The grid is editable only while alerts are switched on.
            m_dgvSound.Enabled = EnableSoundAlerts.Checked;
            if (m_LoadingCompleted)
            {
                m_blnSettingsChanged = true;
            }
        }
        /// <summary>
        /// Event handler for the browse button of the sound grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridViewAppsPath_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Content clicks in the check box column count as a change.
            if (e.ColumnIndex == 0)        // Enabled check box toggled..
            {
                m_blnSettingsChanged = true;
            }
            if (e.ColumnIndex == 3)        // Browse button click..
            {
                // query selected sound file path from grid
                string currPath = (string)this.m_dgvSound.Rows[e.RowIndex].Cells[2].Value;
                // A null result leaves the cell and the changed flag as they were.
                string selectedPath = DialogHelper.SelectFile("Wav Files|*.wav", null);
                if (selectedPath != null)
                {
                    // Column 2 is read-only to the user, so this dialog is the only way the path
                    // changes.
                    this.m_dgvSound.Rows[e.RowIndex].Cells[2].Value = selectedPath;
                    m_blnSettingsChanged = true;
                }
            }
        }
        #endregion Private Event Handlers

        #region Designer Code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the grid starts disabled, and the AddRange order below fixes the column
        /// indexes the code relies on.
        /// </summary>
        private void InitializeComponent()
        {
            this.GrpSoundAlert = new MtsGroupBox();
            this.EnableSoundAlerts = new ObmenoCheckBox();
            this.m_dgvSound = new ObmenoDataGridView();
            this.colEnabled = new MtsDataGridViewCheckBoxColumn();
            this.columnCategory = new ObmenoDataGridViewTextBoxColumn();
            this.ColMessage = new ObmenoDataGridViewTextBoxColumn();
            this.colBrowse = new MtsDataGridViewButtonColumn();
            this.lblInfo = new Label();
            this.GrpSoundAlert.SuspendLayout();
            ((ISupportInitialize)(this.m_dgvSound)).BeginInit();
            this.SuspendLayout();
            // 
            // GrpSoundAlert
            // 
            this.GrpSoundAlert.Controls.Add(this.lblInfo);
            this.GrpSoundAlert.Controls.Add(this.EnableSoundAlerts);
            this.GrpSoundAlert.Controls.Add(this.m_dgvSound);
            this.GrpSoundAlert.Dock = DockStyle.Fill;
            this.GrpSoundAlert.Location = new Point(0, 0);
            this.GrpSoundAlert.Name = "GrpSoundAlert";
            this.GrpSoundAlert.Size = new Size(629, 465);
            this.GrpSoundAlert.TabIndex = 0;
            this.GrpSoundAlert.TabStop = false;
            this.GrpSoundAlert.Text = "Sound Alerts";
            // 
            // EnableSoundAlerts
            // 
            this.EnableSoundAlerts.AutoSize = true;
            this.EnableSoundAlerts.Location = new Point(12, 27);
            this.EnableSoundAlerts.Name = "EnableSoundAlerts";
            this.EnableSoundAlerts.Size = new Size(132, 18);
            this.EnableSoundAlerts.TabIndex = 1;
            this.EnableSoundAlerts.Text = "Enable sound alerts";
            this.EnableSoundAlerts.UseVisualStyleBackColor = true;
            this.EnableSoundAlerts.CheckedChanged += new EventHandler(this.m_cbSound_CheckedChanged);
            // 
            // m_dgvSound
            // 
            this.m_dgvSound.AllowUserToAddRows = false;
            this.m_dgvSound.AllowUserToDeleteRows = false;
            this.m_dgvSound.AllowUserToResizeRows = false;
            this.m_dgvSound.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.m_dgvSound.ColumnHeadersHeight = 24;
            this.m_dgvSound.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.m_dgvSound.Columns.AddRange(new DataGridViewColumn[] {
                    this.colEnabled,
                    this.columnCategory,
                    this.ColMessage,
                    this.colBrowse});
            this.m_dgvSound.Enabled = false;
            this.m_dgvSound.Location = new Point(12, 56);
            this.m_dgvSound.MultiSelect = false;
            this.m_dgvSound.Name = "m_dgvSound";
            this.m_dgvSound.RowHeadersVisible = false;
            this.m_dgvSound.RowHeadersWidth = 20;
            this.m_dgvSound.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.m_dgvSound.ShowEditingIcon = false;
            this.m_dgvSound.Size = new Size(605, 190);
            this.m_dgvSound.TabIndex = 0;
            // 
            // colEnabled
            // 
            this.colEnabled.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.colEnabled.Frozen = true;
            this.colEnabled.HeaderText = "";
            this.colEnabled.Name = "colEnabled";
            this.colEnabled.Width = 30;
            // 
            // columnCategory
            // 
            this.columnCategory.Frozen = true;
            this.columnCategory.HeaderText = "Category";
            this.columnCategory.Name = "columnCategory";
            this.columnCategory.ReadOnly = true;
            this.columnCategory.Width = 130;
            // 
            // ColMessage
            // 
            this.ColMessage.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.ColMessage.Frozen = true;
            this.ColMessage.HeaderText = "Sound File";
            this.ColMessage.Name = "ColMessage";
            this.ColMessage.ReadOnly = true;
            this.ColMessage.Width = 250;
            // 
            // colBrowse
            // 
            this.colBrowse.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.colBrowse.HeaderText = "";
            this.colBrowse.Name = "colBrowse";
            this.colBrowse.Resizable = DataGridViewTriState.False;
            this.colBrowse.Text = "...";
            this.colBrowse.UseColumnTextForButtonValue = true;
            this.colBrowse.Width = 40;
            // 
            // lblInfo
            // 
            this.lblInfo.Font = new Font("Tahoma", 9F, FontStyle.Italic, GraphicsUnit.Point, ((byte)(162)));
            this.lblInfo.Location = new Point(12, 262);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new Size(519, 53);
            this.lblInfo.TabIndex = 14;
            this.lblInfo.Text = "Enable sound alerts and select a sound file for each event.";
            // 
            // FrmSoundSettings
            // 
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.ClientSize = new Size(629, 465);
            this.Controls.Add(this.GrpSoundAlert);
            this.Name = "FrmSoundSettings";
            this.GrpSoundAlert.ResumeLayout(false);
            this.GrpSoundAlert.PerformLayout();
            ((ISupportInitialize)(this.m_dgvSound)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion Designer Code
    }
}
