/*
 * Lets the user edit the general application settings on a working copy and writes that copy back
 * to the caller's settings object only when Save or ApplyChanges runs. The constructor builds the
 * controls and localizes their captions. It then clones the passed settings, fills the language
 * and vumeter lists, and pushes the clone into the controls through LoadSettings while
 * m_LoadingCompleted is false. SaveSettings reads every control back into the clone, and Save then
 * copies the clone over the original. The video preview mode skips the clone: it is read from and
 * written to MIRegistrySettings directly. During SaveSettings the file naming history list is also
 * cleared, or told to reload, straight away. Check-box and radio handlers enable dependent
 * controls and keep full screen and minimize on startup mutually exclusive.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Elnenor.Forms.Controls;
using Engine.Settings;
using Engine.Tools;
using Engine.Utility.Language;
using Ingest.Services.UI;
using IngestCoreLib;

namespace Engine.Forms.Settings
{
    /// <summary>
    ///  Represents the general application settings page.
    /// </summary>
    public class FrmMI2ApplicationSettingsGeneral : FrmMI2SettingsBase, IApplicationSettingsPage
    {
        /// <summary>
        /// The caller's settings object. In this class it is written only by Save, which copies the
        /// clone into it, and SaveSettings reads it to detect a change in DisableFileNamingHistory.
        /// </summary>
        private MI2ApplicationGeneralSettings _optionsGeneral;
        private ObmenoCheckBox cbxLoadPlayer;
        private ObmenoCheckBox cbxBatchCapture;
        private ObmenoCheckBox cbxScheduler;
        private ObmenoCheckBox cbIngestedFilesList;
        private ObmenoCheckBox cbxReports;
        private MtsLabel lbRamUsageWarning;
        /// <summary>
        /// Designer range is 40 to 98 with 80 as the start value, so a stored RamLimit outside that
        /// range makes the Value assignment in LoadSettings throw ArgumentOutOfRangeException.
        /// </summary>
        private MtsNumericUpDown numRamLmit;
        private MtsGroupBox grpGroupBoxUnHandEx;
        private ObmenoCheckBox chkLunhandedException;
        private MtsComboBox comboBoxActions;
        private MtsGroupBox grpGroupBox1;
        private ObmenoCheckBox cbxLoadMetadata;
        private MtsGroupBox lbDefProjFolder;
        private ObmenoTextBox txtDefProjFolder;
        private MtsButton btnDefProjFolderBrowse;
        private MtsComboBox comboBox1;
        private MtsLabel lbUILanguage;
        private ObmenoCheckBox cbxLoadBatchRecorder;
        private ObmenoCheckBox chkShowActionButton;
        /// <summary>
        /// Holds the start, stop, pause and split check boxes and starts disabled;
        /// chkShowActionButton_CheckedChanged switches it on and off.
        /// </summary>
        private MtsPanel grpActionButton;
        private ObmenoCheckBox cbxShowStart;
        private ObmenoCheckBox chkShowSplit;
        private ObmenoCheckBox chkShowPause;
        private ObmenoCheckBox chkShowStop;
        private ObmenoCheckBox chkShowButtonsOnProfiles;
        private ObmenoCheckBox chkShowToolbar;
        private MtsTabControl tabControl;
        private TabPage tabPageGeneral;
        private TabPage tabPageView;
        private ObmenoCheckBox chkDontAskProjSaveQuestion;
        private MtsLabel label6;
        private MtsGroupBox GroupBox1;
        private MtsRadioButton rbtLastProject;
        private MtsRadioButton rbtNewProject;
        private MtsRadioButton rbtNone;
        private MtsButton btnLastProjectBeowser;
        private ObmenoTextBox txtLastProjectPath;
        private ObmenoCheckBox cbRenameCurrentFile;
        private ObmenoCheckBox chkDisabledNamingHistory;
        private TabPage tabPageProject;
        private MtsComboBox comboBoxVumeter;
        private MtsLabel lbVumeter;
        private MtsComboBox cmbPlaybackMode;
        private MtsLabel lbCaptureVidPreviewMode;
        /// <summary>
        /// Working copy that all controls load from and save to, so edits never reach
        /// _optionsGeneral until Save calls CopyTo.
        /// </summary>
        private MI2ApplicationGeneralSettings _optionsGeneralClon;
        /// <summary>
        /// May be null: LocalizeResources and LoadComboVumeter return early in that case and leave
        /// the designer texts and an empty vumeter list.
        /// </summary>
        private IObmenoLanguageProvider m_Language;
        /// <summary>
        /// Supplies the list of configured actions, the main application type and the current
        /// default project folder used by the project file dialog.
        /// </summary>
        private IIngestManager m_Ingest;
        private ObmenoCheckBox chkStartWithFullscrean;
        private ObmenoCheckBox chkMinimize;
        private ObmenoCheckBox chkShowPreviewToolbar;
        private MtsLabel lbLogLevel;
        private MtsComboBox comboBoxLogLevel;
        private MtsLabel lbLogFolder;
        private ObmenoTextBox txtxLogFolder;
        private MtsButton btnOpenLogFolder;
        private bool m_SettingsChanged;

        #region IApplicationSettings Properties

        /// <summary>
        ///  Occurs before the changes are saved
        /// </summary>
        public event EventHandler BeforeSaveSettings;

        /// <summary>
        /// Returns true is some setting has been changed
        /// </summary>
        public bool IsSettingsChanged => m_SettingsChanged;

        #endregion

        /// <summary>
        /// Default contructor
        /// </summary>
        public FrmMI2ApplicationSettingsGeneral(MI2ApplicationGeneralSettings _optionsGeneral, IObmenoLanguageProvider lang, IIngestManager mng)
        {
            // Must come first because every later step sets properties on controls created here.
            InitializeComponent();

            this.m_Language = lang;
            this.m_Ingest = mng;

            // Overwrites the designer captions with statements from the language provider before
            // any values are loaded.
            LocalizeResources();

            this._optionsGeneral = _optionsGeneral;
            // Creates the clone and fills it from the caller's settings, so the later steps work
            // only on the copy.
            _optionsGeneral.CopyTo(_optionsGeneralClon = new MI2ApplicationGeneralSettings());
            // The flag is held false while the controls are filled, so their change events fire
            // during loading, and it is set back to true once LoadSettings returns.
            m_LoadingCompleted = false;

            // Both lists must be filled before LoadSettings, which selects a language by scanning
            // comboBox1's items and a vumeter placement through SelectedValue on the bound list.
            LoadLanguages();
            LoadComboVumeter();

            this.LoadSettings();

            m_LoadingCompleted = true;
        }

        /// <summary>
        /// Builds the three tabs. Some start states matter later: grpActionButton,
        /// txtLastProjectPath and its browse button start disabled, and rbtNone starts checked.
        /// cbxLoadPlayer and chkShowButtonsOnProfiles are hidden but are still loaded and saved.
        /// </summary>
        private void InitializeComponent()
        {
            this.chkShowButtonsOnProfiles = new ObmenoCheckBox();
            this.chkShowToolbar = new ObmenoCheckBox();
            this.grpActionButton = new MtsPanel();
            this.chkShowSplit = new ObmenoCheckBox();
            this.chkShowPause = new ObmenoCheckBox();
            this.chkShowStop = new ObmenoCheckBox();
            this.cbxShowStart = new ObmenoCheckBox();
            this.chkShowActionButton = new ObmenoCheckBox();
            this.cbxLoadBatchRecorder = new ObmenoCheckBox();
            this.comboBox1 = new MtsComboBox();
            this.lbUILanguage = new MtsLabel();
            this.lbDefProjFolder = new MtsGroupBox();
            this.btnDefProjFolderBrowse = new MtsButton();
            this.txtDefProjFolder = new ObmenoTextBox();
            this.cbxLoadMetadata = new ObmenoCheckBox();
            this.grpGroupBox1 = new MtsGroupBox();
            this.numRamLmit = new MtsNumericUpDown();
            this.lbRamUsageWarning = new MtsLabel();
            this.grpGroupBoxUnHandEx = new MtsGroupBox();
            this.chkLunhandedException = new ObmenoCheckBox();
            this.comboBoxActions = new MtsComboBox();
            this.cbxScheduler = new ObmenoCheckBox();
            this.cbIngestedFilesList = new ObmenoCheckBox();
            this.cbxReports = new ObmenoCheckBox();
            this.cbxBatchCapture = new ObmenoCheckBox();
            this.cbxLoadPlayer = new ObmenoCheckBox();
            this.tabControl = new MtsTabControl();
            this.tabPageGeneral = new TabPage();
            this.btnOpenLogFolder = new MtsButton();
            this.lbLogFolder = new MtsLabel();
            this.txtxLogFolder = new ObmenoTextBox();
            this.lbLogLevel = new MtsLabel();
            this.comboBoxLogLevel = new MtsComboBox();
            this.chkDisabledNamingHistory = new ObmenoCheckBox();
            this.cbRenameCurrentFile = new ObmenoCheckBox();
            this.label6 = new MtsLabel();
            this.tabPageView = new TabPage();
            this.chkShowPreviewToolbar = new ObmenoCheckBox();
            this.chkMinimize = new ObmenoCheckBox();
            this.chkStartWithFullscrean = new ObmenoCheckBox();
            this.cmbPlaybackMode = new MtsComboBox();
            this.lbCaptureVidPreviewMode = new MtsLabel();
            this.comboBoxVumeter = new MtsComboBox();
            this.lbVumeter = new MtsLabel();
            this.tabPageProject = new TabPage();
            this.GroupBox1 = new MtsGroupBox();
            this.btnLastProjectBeowser = new MtsButton();
            this.txtLastProjectPath = new ObmenoTextBox();
            this.rbtLastProject = new MtsRadioButton();
            this.rbtNewProject = new MtsRadioButton();
            this.rbtNone = new MtsRadioButton();
            this.chkDontAskProjSaveQuestion = new ObmenoCheckBox();
            this.grpActionButton.SuspendLayout();
            this.lbDefProjFolder.SuspendLayout();
            this.grpGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.numRamLmit).BeginInit();
            this.grpGroupBoxUnHandEx.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabPageGeneral.SuspendLayout();
            this.tabPageView.SuspendLayout();
            this.tabPageProject.SuspendLayout();
            this.GroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // chkShowButtonsOnProfiles
            // 
            this.chkShowButtonsOnProfiles.Location = new Point(7, 240);
            this.chkShowButtonsOnProfiles.Name = "chkShowButtonsOnProfiles";
            this.chkShowButtonsOnProfiles.Size = new Size(504, 28);
            this.chkShowButtonsOnProfiles.TabIndex = 16;
            this.chkShowButtonsOnProfiles.Text = "Show buttons on profiles";
            this.chkShowButtonsOnProfiles.UseVisualStyleBackColor = false;
            this.chkShowButtonsOnProfiles.Visible = false;
            // 
            // chkShowToolbar
            // 
            this.chkShowToolbar.Location = new Point(7, 240);
            this.chkShowToolbar.Name = "chkShowToolbar";
            this.chkShowToolbar.Size = new Size(504, 28);
            this.chkShowToolbar.TabIndex = 16;
            this.chkShowToolbar.Text = "Show toolbar in full screen mode";
            this.chkShowToolbar.UseVisualStyleBackColor = false;
            // 
            // grpActionButton
            // 
            this.grpActionButton.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.grpActionButton.Controls.Add(this.chkShowSplit);
            this.grpActionButton.Controls.Add(this.chkShowPause);
            this.grpActionButton.Controls.Add(this.chkShowStop);
            this.grpActionButton.Controls.Add(this.cbxShowStart);
            this.grpActionButton.Enabled = false;
            this.grpActionButton.Location = new Point(7, 201);
            this.grpActionButton.Name = "grpActionButton";
            this.grpActionButton.Size = new Size(508, 31);
            this.grpActionButton.TabIndex = 15;
            // 
            // chkShowSplit
            // 
            this.chkShowSplit.AutoSize = true;
            this.chkShowSplit.Location = new Point(317, 6);
            this.chkShowSplit.Name = "chkShowSplit";
            this.chkShowSplit.Size = new Size(49, 18);
            this.chkShowSplit.TabIndex = 3;
            this.chkShowSplit.Text = "MemOptNG10";
            this.chkShowSplit.UseVisualStyleBackColor = true;
            // 
            // chkShowPause
            // 
            this.chkShowPause.AutoSize = true;
            this.chkShowPause.Location = new Point(211, 6);
            this.chkShowPause.Name = "chkShowPause";
            this.chkShowPause.Size = new Size(58, 18);
            this.chkShowPause.TabIndex = 2;
            this.chkShowPause.Text = "MemOptNG9";
            this.chkShowPause.UseVisualStyleBackColor = true;
            // 
            // chkShowStop
            // 
            this.chkShowStop.AutoSize = true;
            this.chkShowStop.Location = new Point(114, 6);
            this.chkShowStop.Name = "chkShowStop";
            this.chkShowStop.Size = new Size(52, 18);
            this.chkShowStop.TabIndex = 1;
            this.chkShowStop.Text = "MemOptNG8";
            this.chkShowStop.UseVisualStyleBackColor = true;
            // 
            // cbxShowStart
            // 
            this.cbxShowStart.AutoSize = true;
            this.cbxShowStart.Location = new Point(20, 6);
            this.cbxShowStart.Name = "cbxShowStart";
            this.cbxShowStart.Size = new Size(53, 18);
            this.cbxShowStart.TabIndex = 0;
            this.cbxShowStart.Text = "MemOptNG7";
            this.cbxShowStart.UseVisualStyleBackColor = true;
            // 
            // chkShowActionButton
            // 
            this.chkShowActionButton.Location = new Point(6, 173);
            this.chkShowActionButton.Name = "chkShowActionButton";
            this.chkShowActionButton.Size = new Size(312, 28);
            this.chkShowActionButton.TabIndex = 14;
            this.chkShowActionButton.Text = "Show action buttons in full screen mode";
            this.chkShowActionButton.UseVisualStyleBackColor = false;
            this.chkShowActionButton.CheckedChanged += new EventHandler(this.chkShowActionButton_CheckedChanged);
            // 
            // cbxLoadBatchRecorder
            // 
            this.cbxLoadBatchRecorder.Location = new Point(6, 149);
            this.cbxLoadBatchRecorder.Name = "cbxLoadBatchRecorder";
            this.cbxLoadBatchRecorder.Size = new Size(312, 28);
            this.cbxLoadBatchRecorder.TabIndex = 13;
            this.cbxLoadBatchRecorder.Text = "Load batch recorder";
            this.cbxLoadBatchRecorder.UseVisualStyleBackColor = false;
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new Point(107, 11);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new Size(168, 22);
            this.comboBox1.TabIndex = 12;
            // 
            // lbUILanguage
            // 
            this.lbUILanguage.AutoSize = true;
            this.lbUILanguage.Location = new Point(13, 14);
            this.lbUILanguage.Name = "lbUILanguage";
            this.lbUILanguage.Size = new Size(60, 14);
            this.lbUILanguage.TabIndex = 11;
            this.lbUILanguage.Text = "MemOptNG27";
            // 
            // lbDefProjFolder
            // 
            this.lbDefProjFolder.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lbDefProjFolder.Controls.Add(this.btnDefProjFolderBrowse);
            this.lbDefProjFolder.Controls.Add(this.txtDefProjFolder);
            this.lbDefProjFolder.Location = new Point(8, 6);
            this.lbDefProjFolder.Name = "lbDefProjFolder";
            this.lbDefProjFolder.Size = new Size(505, 53);
            this.lbDefProjFolder.TabIndex = 10;
            this.lbDefProjFolder.TabStop = false;
            this.lbDefProjFolder.Text = "Default project folder";
            // 
            // btnDefProjFolderBrowse
            // 
            this.btnDefProjFolderBrowse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnDefProjFolderBrowse.Location = new Point(464, 21);
            this.btnDefProjFolderBrowse.Name = "btnDefProjFolderBrowse";
            this.btnDefProjFolderBrowse.Size = new Size(36, 23);
            this.btnDefProjFolderBrowse.TabIndex = 3;
            this.btnDefProjFolderBrowse.Text = "...";
            this.btnDefProjFolderBrowse.UseVisualStyleBackColor = true;
            this.btnDefProjFolderBrowse.Click += new EventHandler(this.btnDefProjFolderBrowse_Click);
            // 
            // txtDefProjFolder
            // 
            this.txtDefProjFolder.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtDefProjFolder.AutoCompleteMode = AutoCompleteMode.Suggest;
            this.txtDefProjFolder.AutoCompleteSource = AutoCompleteSource.FileSystemDirectories;
            this.txtDefProjFolder.Location = new Point(10, 21);
            this.txtDefProjFolder.Name = "txtDefProjFolder";
            this.txtDefProjFolder.Size = new Size(450, 22);
            this.txtDefProjFolder.TabIndex = 2;
            // 
            // cbxLoadMetadata
            // 
            this.cbxLoadMetadata.Location = new Point(6, 123);
            this.cbxLoadMetadata.Name = "cbxLoadMetadata";
            this.cbxLoadMetadata.Size = new Size(312, 28);
            this.cbxLoadMetadata.TabIndex = 7;
            this.cbxLoadMetadata.Text = "Load metadata";
            this.cbxLoadMetadata.UseVisualStyleBackColor = false;
            // 
            // grpGroupBox1
            // 
            this.grpGroupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.grpGroupBox1.Controls.Add(this.numRamLmit);
            this.grpGroupBox1.Controls.Add(this.lbRamUsageWarning);
            this.grpGroupBox1.Location = new Point(8, 79);
            this.grpGroupBox1.Name = "grpGroupBox1";
            this.grpGroupBox1.Size = new Size(572, 76);
            this.grpGroupBox1.TabIndex = 8;
            this.grpGroupBox1.TabStop = false;
            this.grpGroupBox1.Text = "Memory";
            // 
            // numRamLmit
            // 
            this.numRamLmit.BackColor = SystemColors.Window;
            this.numRamLmit.ForeColor = SystemColors.WindowText;
            this.numRamLmit.Location = new Point(316, 21);
            this.numRamLmit.Maximum = new decimal(new int[] { 98, 0, 0, 0 });
            this.numRamLmit.Minimum = new decimal(new int[] { 40, 0, 0, 0 });
            this.numRamLmit.Name = "numRamLmit";
            this.numRamLmit.Size = new Size(39, 22);
            this.numRamLmit.TabIndex = 6;
            this.numRamLmit.Value = new decimal(new int[] { 80, 0, 0, 0 });
            // 
            // lbRamUsageWarning
            // 
            this.lbRamUsageWarning.ForeColor = Color.MediumVioletRed;
            this.lbRamUsageWarning.Location = new Point(4, 21);
            this.lbRamUsageWarning.Name = "lbRamUsageWarning";
            this.lbRamUsageWarning.Size = new Size(306, 48);
            this.lbRamUsageWarning.TabIndex = 5;
            this.lbRamUsageWarning.Text = "Warn when the memory usage exceeds (%)";
            // 
            // grpGroupBoxUnHandEx
            // 
            this.grpGroupBoxUnHandEx.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.grpGroupBoxUnHandEx.Controls.Add(this.chkLunhandedException);
            this.grpGroupBoxUnHandEx.Controls.Add(this.comboBoxActions);
            this.grpGroupBoxUnHandEx.Location = new Point(8, 162);
            this.grpGroupBoxUnHandEx.Name = "grpGroupBoxUnHandEx";
            this.grpGroupBoxUnHandEx.Size = new Size(572, 80);
            this.grpGroupBoxUnHandEx.TabIndex = 9;
            this.grpGroupBoxUnHandEx.TabStop = false;
            this.grpGroupBoxUnHandEx.Text = "Unhandled exception";
            // 
            // chkLunhandedException
            // 
            this.chkLunhandedException.AutoSize = true;
            this.chkLunhandedException.Location = new Point(10, 19);
            this.chkLunhandedException.Name = "chkLunhandedException";
            this.chkLunhandedException.Size = new Size(47, 18);
            this.chkLunhandedException.TabIndex = 1;
            this.chkLunhandedException.Text = "MemOptNG26";
            this.chkLunhandedException.UseVisualStyleBackColor = false;
            // 
            // comboBoxActions
            // 
            this.comboBoxActions.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.comboBoxActions.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxActions.Location = new Point(9, 42);
            this.comboBoxActions.Name = "comboBoxActions";
            this.comboBoxActions.Size = new Size(535, 22);
            this.comboBoxActions.TabIndex = 2;
            // 
            // cbxScheduler
            // 
            this.cbxScheduler.Location = new Point(6, 55);
            this.cbxScheduler.Name = "cbxScheduler";
            this.cbxScheduler.Size = new Size(312, 28);
            this.cbxScheduler.TabIndex = 4;
            this.cbxScheduler.Text = "Load scheduler";
            this.cbxScheduler.UseVisualStyleBackColor = false;
            // 
            // cbIngestedFilesList
            // 
            this.cbIngestedFilesList.Location = new Point(6, 100);
            this.cbIngestedFilesList.Name = "cbIngestedFilesList";
            this.cbIngestedFilesList.Size = new Size(312, 28);
            this.cbIngestedFilesList.TabIndex = 6;
            this.cbIngestedFilesList.Text = "Load files list";
            this.cbIngestedFilesList.UseVisualStyleBackColor = false;
            // 
            // cbxReports
            // 
            this.cbxReports.Location = new Point(6, 77);
            this.cbxReports.Name = "cbxReports";
            this.cbxReports.Size = new Size(312, 28);
            this.cbxReports.TabIndex = 5;
            this.cbxReports.Text = "Load reports";
            this.cbxReports.UseVisualStyleBackColor = false;
            // 
            // cbxBatchCapture
            // 
            this.cbxBatchCapture.Location = new Point(6, 31);
            this.cbxBatchCapture.Name = "cbxBatchCapture";
            this.cbxBatchCapture.Size = new Size(312, 28);
            this.cbxBatchCapture.TabIndex = 3;
            this.cbxBatchCapture.Text = "Load batch capture";
            this.cbxBatchCapture.UseVisualStyleBackColor = false;
            // 
            // cbxLoadPlayer
            // 
            this.cbxLoadPlayer.Location = new Point(6, 8);
            this.cbxLoadPlayer.Name = "cbxLoadPlayer";
            this.cbxLoadPlayer.Size = new Size(312, 28);
            this.cbxLoadPlayer.TabIndex = 2;
            this.cbxLoadPlayer.Text = "Load player";
            this.cbxLoadPlayer.UseVisualStyleBackColor = false;
            this.cbxLoadPlayer.Visible = false;
            // 
            // tabControl
            // 
            this.tabControl.Appearance = TabAppearance.FlatButtons;
            this.tabControl.Controls.Add(this.tabPageGeneral);
            this.tabControl.Controls.Add(this.tabPageView);
            this.tabControl.Controls.Add(this.tabPageProject);
            this.tabControl.Dock = DockStyle.Fill;
            this.tabControl.Location = new Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new Size(593, 589);
            this.tabControl.TabIndex = 6;
            // 
            // tabPageGeneral
            // 
            this.tabPageGeneral.AutoScroll = true;
            this.tabPageGeneral.BackColor = SystemColors.Window;
            this.tabPageGeneral.Controls.Add(this.btnOpenLogFolder);
            this.tabPageGeneral.Controls.Add(this.lbLogFolder);
            this.tabPageGeneral.Controls.Add(this.txtxLogFolder);
            this.tabPageGeneral.Controls.Add(this.lbLogLevel);
            this.tabPageGeneral.Controls.Add(this.comboBoxLogLevel);
            this.tabPageGeneral.Controls.Add(this.chkDisabledNamingHistory);
            this.tabPageGeneral.Controls.Add(this.cbRenameCurrentFile);
            this.tabPageGeneral.Controls.Add(this.label6);
            this.tabPageGeneral.Controls.Add(this.lbUILanguage);
            this.tabPageGeneral.Controls.Add(this.comboBox1);
            this.tabPageGeneral.Controls.Add(this.grpGroupBoxUnHandEx);
            this.tabPageGeneral.Controls.Add(this.grpGroupBox1);
            this.tabPageGeneral.Location = new Point(4, 26);
            this.tabPageGeneral.Name = "tabPageGeneral";
            this.tabPageGeneral.Padding = new Padding(3);
            this.tabPageGeneral.Size = new Size(585, 559);
            this.tabPageGeneral.TabIndex = 0;
            this.tabPageGeneral.Text = "General";
            // 
            // btnOpenLogFolder
            // 
            this.btnOpenLogFolder.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnOpenLogFolder.Location = new Point(551, 347);
            this.btnOpenLogFolder.Name = "btnOpenLogFolder";
            this.btnOpenLogFolder.Size = new Size(28, 23);
            this.btnOpenLogFolder.TabIndex = 22;
            this.btnOpenLogFolder.Text = "...";
            this.btnOpenLogFolder.UseVisualStyleBackColor = true;
            this.btnOpenLogFolder.Click += new EventHandler(this.btnOpenLogFolder_Click);
            // 
            // lbLogFolder
            // 
            this.lbLogFolder.AutoSize = true;
            this.lbLogFolder.Location = new Point(15, 350);
            this.lbLogFolder.Name = "lbLogFolder";
            this.lbLogFolder.Size = new Size(64, 14);
            this.lbLogFolder.TabIndex = 21;
            this.lbLogFolder.Text = "Log folder:";
            // 
            // txtxLogFolder
            // 
            this.txtxLogFolder.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtxLogFolder.Location = new Point(109, 347);
            this.txtxLogFolder.Name = "txtxLogFolder";
            this.txtxLogFolder.ReadOnly = true;
            this.txtxLogFolder.Size = new Size(436, 22);
            this.txtxLogFolder.TabIndex = 20;
            // 
            // lbLogLevel
            // 
            this.lbLogLevel.AutoSize = true;
            this.lbLogLevel.Location = new Point(15, 318);
            this.lbLogLevel.Name = "lbLogLevel";
            this.lbLogLevel.Size = new Size(59, 14);
            this.lbLogLevel.TabIndex = 19;
            this.lbLogLevel.Text = "Log level:";
            // 
            // comboBoxLogLevel
            // 
            this.comboBoxLogLevel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.comboBoxLogLevel.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxLogLevel.Location = new Point(109, 315);
            this.comboBoxLogLevel.Name = "comboBoxLogLevel";
            this.comboBoxLogLevel.Size = new Size(104, 22);
            this.comboBoxLogLevel.TabIndex = 3;
            // 
            // chkDisabledNamingHistory
            // 
            this.chkDisabledNamingHistory.AutoSize = true;
            this.chkDisabledNamingHistory.Location = new Point(16, 276);
            this.chkDisabledNamingHistory.Name = "chkDisabledNamingHistory";
            this.chkDisabledNamingHistory.Size = new Size(165, 18);
            this.chkDisabledNamingHistory.TabIndex = 18;
            this.chkDisabledNamingHistory.Text = "Disable file naming history";
            this.chkDisabledNamingHistory.UseVisualStyleBackColor = false;
            // 
            // cbRenameCurrentFile
            // 
            this.cbRenameCurrentFile.AutoSize = true;
            this.cbRenameCurrentFile.Location = new Point(16, 252);
            this.cbRenameCurrentFile.Name = "cbRenameCurrentFile";
            this.cbRenameCurrentFile.Size = new Size(133, 18);
            this.cbRenameCurrentFile.TabIndex = 17;
            this.cbRenameCurrentFile.Text = "Rename current file";
            this.cbRenameCurrentFile.UseVisualStyleBackColor = false;
            // 
            // label6
            // 
            this.label6.Font = new Font("Tahoma", 9f, FontStyle.Italic, GraphicsUnit.Point, (byte)162);
            this.label6.Location = new Point(13, 41);
            this.label6.Name = "label6";
            this.label6.Size = new Size(551, 21);
            this.label6.TabIndex = 14;
            this.label6.Text = "The language change takes effect after a restart.";
            // 
            // tabPageView
            // 
            this.tabPageView.BackColor = SystemColors.Window;
            this.tabPageView.Controls.Add(this.chkShowPreviewToolbar);
            this.tabPageView.Controls.Add(this.chkMinimize);
            this.tabPageView.Controls.Add(this.chkStartWithFullscrean);
            this.tabPageView.Controls.Add(this.cmbPlaybackMode);
            this.tabPageView.Controls.Add(this.lbCaptureVidPreviewMode);
            this.tabPageView.Controls.Add(this.comboBoxVumeter);
            this.tabPageView.Controls.Add(this.lbVumeter);
            this.tabPageView.Controls.Add(this.chkShowButtonsOnProfiles);
            this.tabPageView.Controls.Add(this.chkShowToolbar);
            this.tabPageView.Controls.Add(this.cbxLoadPlayer);
            this.tabPageView.Controls.Add(this.grpActionButton);
            this.tabPageView.Controls.Add(this.chkShowActionButton);
            this.tabPageView.Controls.Add(this.cbxBatchCapture);
            this.tabPageView.Controls.Add(this.cbxLoadBatchRecorder);
            this.tabPageView.Controls.Add(this.cbxReports);
            this.tabPageView.Controls.Add(this.cbxLoadMetadata);
            this.tabPageView.Controls.Add(this.cbIngestedFilesList);
            this.tabPageView.Controls.Add(this.cbxScheduler);
            this.tabPageView.Location = new Point(4, 26);
            this.tabPageView.Name = "tabPageView";
            this.tabPageView.Padding = new Padding(3);
            this.tabPageView.Size = new Size(585, 559);
            this.tabPageView.TabIndex = 1;
            this.tabPageView.Text = "Appearance";
            // 
            // chkShowPreviewToolbar
            // 
            this.chkShowPreviewToolbar.Location = new Point(7, 330);
            this.chkShowPreviewToolbar.Name = "chkShowPreviewToolbar";
            this.chkShowPreviewToolbar.Size = new Size(504, 28);
            this.chkShowPreviewToolbar.TabIndex = 26;
            this.chkShowPreviewToolbar.Text = "Show preview toolbar";
            this.chkShowPreviewToolbar.UseVisualStyleBackColor = false;
            // 
            // chkMinimize
            // 
            this.chkMinimize.Location = new Point(7, 300);
            this.chkMinimize.Name = "chkMinimize";
            this.chkMinimize.Size = new Size(504, 28);
            this.chkMinimize.TabIndex = 25;
            this.chkMinimize.Text = "Minimize on startup";
            this.chkMinimize.UseVisualStyleBackColor = false;
            this.chkMinimize.CheckedChanged += new EventHandler(this.chkMinimize_CheckedChanged);
            // 
            // chkStartWithFullscrean
            // 
            this.chkStartWithFullscrean.Location = new Point(7, 270);
            this.chkStartWithFullscrean.Name = "chkStartWithFullscrean";
            this.chkStartWithFullscrean.Size = new Size(504, 28);
            this.chkStartWithFullscrean.TabIndex = 23;
            this.chkStartWithFullscrean.Text = "Start in full screen mode";
            this.chkStartWithFullscrean.UseVisualStyleBackColor = false;
            this.chkStartWithFullscrean.CheckedChanged += new EventHandler(this.chkStartWithFullscrean_CheckedChanged);
            // 
            // cmbPlaybackMode
            // 
            this.cmbPlaybackMode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbPlaybackMode.FormattingEnabled = true;
            this.cmbPlaybackMode.Items.AddRange(new object[] { IngestCoreLib._PlayMode.playExtended.ToString(), "playStandard", "playOnly" });
            this.cmbPlaybackMode.Location = new Point(205, 420);
            this.cmbPlaybackMode.Name = "cmbPlaybackMode";
            this.cmbPlaybackMode.Size = new Size(92, 22);
            this.cmbPlaybackMode.TabIndex = 20;
            // 
            // lbCaptureVidPreviewMode
            // 
            this.lbCaptureVidPreviewMode.AutoSize = true;
            this.lbCaptureVidPreviewMode.Location = new Point(6, 426);
            this.lbCaptureVidPreviewMode.Name = "lbCaptureVidPreviewMode";
            this.lbCaptureVidPreviewMode.Size = new Size(119, 14);
            this.lbCaptureVidPreviewMode.TabIndex = 19;
            this.lbCaptureVidPreviewMode.Text = "Video preview mode:";
            // 
            // comboBoxVumeter
            // 
            this.comboBoxVumeter.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxVumeter.Location = new Point(142, 373);
            this.comboBoxVumeter.Name = "comboBoxVumeter";
            this.comboBoxVumeter.Size = new Size(155, 22);
            this.comboBoxVumeter.TabIndex = 18;
            // 
            // lbVumeter
            // 
            this.lbVumeter.AutoSize = true;
            this.lbVumeter.Location = new Point(6, 378);
            this.lbVumeter.Name = "lbVumeter";
            this.lbVumeter.Size = new Size(116, 14);
            this.lbVumeter.TabIndex = 17;
            this.lbVumeter.Text = "Vumeter placement:";
            // 
            // tabPageProject
            // 
            this.tabPageProject.BackColor = SystemColors.Window;
            this.tabPageProject.Controls.Add(this.GroupBox1);
            this.tabPageProject.Controls.Add(this.lbDefProjFolder);
            this.tabPageProject.Controls.Add(this.chkDontAskProjSaveQuestion);
            this.tabPageProject.Location = new Point(4, 26);
            this.tabPageProject.Name = "tabPageProject";
            this.tabPageProject.Size = new Size(585, 559);
            this.tabPageProject.TabIndex = 2;
            this.tabPageProject.Text = "Project";
            // 
            // GroupBox1
            // 
            this.GroupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.GroupBox1.Controls.Add(this.btnLastProjectBeowser);
            this.GroupBox1.Controls.Add(this.txtLastProjectPath);
            this.GroupBox1.Controls.Add(this.rbtLastProject);
            this.GroupBox1.Controls.Add(this.rbtNewProject);
            this.GroupBox1.Controls.Add(this.rbtNone);
            this.GroupBox1.Location = new Point(8, 68);
            this.GroupBox1.Name = "GroupBox1";
            this.GroupBox1.Size = new Size(505, 129);
            this.GroupBox1.TabIndex = 16;
            this.GroupBox1.TabStop = false;
            this.GroupBox1.Text = "On startup";
            // 
            // btnLastProjectBeowser
            // 
            this.btnLastProjectBeowser.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnLastProjectBeowser.Enabled = false;
            this.btnLastProjectBeowser.Location = new Point(467, 101);
            this.btnLastProjectBeowser.Name = "btnLastProjectBeowser";
            this.btnLastProjectBeowser.Size = new Size(36, 23);
            this.btnLastProjectBeowser.TabIndex = 5;
            this.btnLastProjectBeowser.Text = "...";
            this.btnLastProjectBeowser.UseVisualStyleBackColor = true;
            this.btnLastProjectBeowser.Click += new EventHandler(this.btnLastProjectBeowser_Click);
            // 
            // txtLastProjectPath
            // 
            this.txtLastProjectPath.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtLastProjectPath.Enabled = false;
            this.txtLastProjectPath.Location = new Point(10, 101);
            this.txtLastProjectPath.Name = "txtLastProjectPath";
            this.txtLastProjectPath.Size = new Size(453, 22);
            this.txtLastProjectPath.TabIndex = 4;
            // 
            // rbtLastProject
            // 
            this.rbtLastProject.AutoSize = true;
            this.rbtLastProject.Location = new Point(10, 75);
            this.rbtLastProject.Name = "rbtLastProject";
            this.rbtLastProject.Size = new Size(144, 18);
            this.rbtLastProject.TabIndex = 2;
            this.rbtLastProject.Text = "Load a project";
            this.rbtLastProject.UseVisualStyleBackColor = true;
            this.rbtLastProject.CheckedChanged += new EventHandler(this.rbtLastProject_CheckedChanged);
            // 
            // rbtNewProject
            // 
            this.rbtNewProject.AutoSize = true;
            this.rbtNewProject.Location = new Point(10, 50);
            this.rbtNewProject.Name = "rbtNewProject";
            this.rbtNewProject.Size = new Size(190, 18);
            this.rbtNewProject.TabIndex = 1;
            this.rbtNewProject.Text = "Create a new project";
            this.rbtNewProject.UseVisualStyleBackColor = true;
            // 
            // rbtNone
            // 
            this.rbtNone.AutoSize = true;
            this.rbtNone.Checked = true;
            this.rbtNone.Location = new Point(10, 25);
            this.rbtNone.Name = "rbtNone";
            this.rbtNone.Size = new Size(143, 18);
            this.rbtNone.TabIndex = 0;
            this.rbtNone.TabStop = true;
            this.rbtNone.Text = "Do nothing";
            this.rbtNone.UseVisualStyleBackColor = true;
            // 
            // chkDontAskProjSaveQuestion
            // 
            this.chkDontAskProjSaveQuestion.AutoSize = true;
            this.chkDontAskProjSaveQuestion.Location = new Point(16, 210);
            this.chkDontAskProjSaveQuestion.Name = "chkDontAskProjSaveQuestion";
            this.chkDontAskProjSaveQuestion.Size = new Size(311, 18);
            this.chkDontAskProjSaveQuestion.TabIndex = 13;
            this.chkDontAskProjSaveQuestion.Text = "Do not ask to save the project";
            this.chkDontAskProjSaveQuestion.UseVisualStyleBackColor = true;
            // 
            // FrmMI2ApplicationSettingsGeneral
            // 
            this.AutoScaleDimensions = new SizeF(7f, 14f);
            this.Caption = "General";
            this.ClientSize = new Size(593, 589);
            this.Controls.Add(this.tabControl);
            this.Name = "FrmMI2ApplicationSettingsGeneral";
            this.Text = "General";
            this.grpActionButton.ResumeLayout(false);
            this.grpActionButton.PerformLayout();
            this.lbDefProjFolder.ResumeLayout(false);
            this.lbDefProjFolder.PerformLayout();
            this.grpGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.numRamLmit).EndInit();
            this.grpGroupBoxUnHandEx.ResumeLayout(false);
            this.grpGroupBoxUnHandEx.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.tabPageGeneral.ResumeLayout(false);
            this.tabPageGeneral.PerformLayout();
            this.tabPageView.ResumeLayout(false);
            this.tabPageView.PerformLayout();
            this.tabPageProject.ResumeLayout(false);
            this.tabPageProject.PerformLayout();
            this.GroupBox1.ResumeLayout(false);
            this.GroupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Localize all captions and texts of this page
        /// </summary>
        private void LocalizeResources()
        {
            // Without a provider every control keeps the text set in InitializeComponent.
            if (m_Language == null) return;
            cbxLoadPlayer.Text = m_Language.GetStatement("COLog.FrmSettings", "MemOptNG");
            cbxBatchCapture.Text = m_Language.GetStatement("COLog.FrmSettings", "MemOptNG1");
            cbxScheduler.Text = m_Language.GetStatement("COLog.FrmSettings", "MemOptNG2");
            cbxReports.Text = m_Language.GetStatement("COLog.FrmSettings", "MemOptNG3");
            cbIngestedFilesList.Text = m_Language.GetStatement("COLog.FrmSettings", "MemOptNG4");
            cbxLoadMetadata.Text = m_Language.GetStatement("COLog.FrmSettings", "MemOptNG5");
            cbxLoadBatchRecorder.Text = m_Language.GetStatement("COLog.FrmSettings", "MemOptStonB");
            chkShowActionButton.Text = m_Language.GetStatement("COLog.FrmSettings", "MemOptNG6");
            cbxShowStart.Text = m_Language.GetStatement("General", "MemOptNG7");
            chkShowStop.Text = m_Language.GetStatement("General", "MemOptNG8");
            chkShowPause.Text = m_Language.GetStatement("General", "MemOptNG9");
            chkShowSplit.Text = m_Language.GetStatement("General", "MemOptNG10");
            chkShowButtonsOnProfiles.Text = m_Language.GetStatement("COLog.FrmSettings", "MemOptNG11");
            chkShowToolbar.Text = m_Language.GetStatement("COLog.FrmSettings", "MemOptNG15");
            chkStartWithFullscrean.Text = m_Language.GetStatement("COLog.FrmSettings", "MemOptNG16");
            chkMinimize.Text = m_Language.GetStatement("COLog.FrmSettings", "MemOptNG17");
            chkShowPreviewToolbar.Text = m_Language.GetStatement("COLog.FrmSettings", "MemOptNG18");
            lbDefProjFolder.Text = m_Language.GetStatement("COLog.FrmSettings", "MemOptNG21");
            grpGroupBox1.Text = m_Language.GetStatement("COLog.FrmSettings", "MemOptNG22");
            lbRamUsageWarning.Text = m_Language.GetStatement("COLog.FrmSettings", "MemOptNG23");
            grpGroupBoxUnHandEx.Text = m_Language.GetStatement("COLog.FrmSettings", "MemOptNG25");
            chkLunhandedException.Text = m_Language.GetStatement("General", "MemOptNG26");
            lbUILanguage.Text = m_Language.GetStatement("General", "MemOptNG27");
            chkDontAskProjSaveQuestion.Text = m_Language.GetStatement("COLog.FrmSettings", "MemOptNG28");
            GroupBox1.Text = m_Language.GetStatement("COLog.FrmSettings", "MemOptNG29");
            rbtNone.Text = m_Language.GetStatement("COLog.FrmSettings", "MemOptNG30");
            rbtNewProject.Text = m_Language.GetStatement("COLog.FrmSettings", "MemOptNG31");
            rbtLastProject.Text = m_Language.GetStatement("COLog.FrmSettings", "MemOptNG32");
            cbRenameCurrentFile.Text = m_Language.GetStatement("COLog.FrmNaming", "MemOptNG24");
            chkDisabledNamingHistory.Text = m_Language.GetStatement("COLog.FrmSettings", "MemOptNG33");
            lbCaptureVidPreviewMode.Text = m_Language.GetStatement("COLog.FrmSettings", "MemOptNG38");
            label6.Text = m_Language.GetStatement("COLog.FrmSettings", "MemOptNG39");
            tabPageGeneral.Text = m_Language.GetStatement("General", "General");
            tabPageView.Text = m_Language.GetStatement("General", "Appearance");
            tabPageProject.Text = m_Language.GetStatement("General", "Project");
        }

        /// <summary>
        ///  Loads all languages
        /// </summary>
        private void LoadLanguages()
        {
            // Preselects the provider's current language; LoadSettings may later replace this with
            // the stored UILanguageCode. If no code matches, nothing is selected here.
            ObmenoLanguage[] languages = m_Language.Languages;
            for (int i = 0; i < languages.Length; ++i)
            {
                comboBox1.Items.Add(languages[i]);
                if (languages[i].Code == m_Language.LanguageCode) comboBox1.SelectedIndex = i;
            }
        }

        /// <summary>
        ///  Loads vumeter placements
        /// </summary>
        private void LoadComboVumeter()
        {
            IObmenoLanguageProvider lang = m_Language;
            if (lang == null) return;
            // The pairs bind so that SelectedValue is the MtsVumeterPlacement key and the
            // localized text is what the user sees.
            List<KeyValuePair<MtsVumeterPlacement, string>> list = new List<KeyValuePair<MtsVumeterPlacement, string>>();
            list.Add(new KeyValuePair<MtsVumeterPlacement, string>(MtsVumeterPlacement.Bottom, lang.GetStatement("COLog.FrmSettings", "MemOptNG42")));
            list.Add(new KeyValuePair<MtsVumeterPlacement, string>(MtsVumeterPlacement.Right, lang.GetStatement("COLog.FrmSettings", "MemOptNG46")));
            // ValueMember and DisplayMember are set before DataSource so the binding uses them
            // from the first item on.
            comboBoxVumeter.ValueMember = "Key";
            comboBoxVumeter.DisplayMember = "Value";
            comboBoxVumeter.DataSource = list;
        }

        /// <summary>
        ///  Load current settings
        /// </summary>
        public void LoadSettings()
        {
            // Reads only the clone, so calling this again after edits have been saved to the clone
            // shows those edits rather than the caller's original values.
            cbxLoadPlayer.Checked = _optionsGeneralClon.LoadPlayer;
            cbxBatchCapture.Checked = _optionsGeneralClon.LoadBatchCapture;
            cbxScheduler.Checked = _optionsGeneralClon.LoadScheduler;
            cbxReports.Checked = _optionsGeneralClon.LoadReport;
            cbIngestedFilesList.Checked = _optionsGeneralClon.LoadFilesList;
            cbxLoadMetadata.Checked = _optionsGeneralClon.LoadMetadata;
            cbxLoadBatchRecorder.Checked = _optionsGeneralClon.LoadBatchRecorder;
            chkShowActionButton.Checked = _optionsGeneralClon.ShowActionButtonsInFullScreenMode;
            cbxShowStart.Checked = _optionsGeneralClon.ShowStartBtn;
            chkShowStop.Checked = _optionsGeneralClon.ShowStopBtn;
            chkShowPause.Checked = _optionsGeneralClon.ShowPauseBtn;
            chkShowSplit.Checked = _optionsGeneralClon.ShowSplitBtn;
            chkShowButtonsOnProfiles.Checked = _optionsGeneralClon.ShowButtonsOnProfile;
            chkShowToolbar.Checked = _optionsGeneralClon.ShowToolBarInFullScreenMode;
            // Order matters with the exclusion handlers: if both stored flags are true, this line
            // checks full screen, and the next line's minimize handler unchecks it, so minimize
            // wins.
            chkStartWithFullscrean.Checked = _optionsGeneralClon.StartWithFullScreenMode;
            chkMinimize.Checked = _optionsGeneralClon.MinimizeOnStartup;
            chkShowPreviewToolbar.Checked = _optionsGeneralClon.ShowPreviewToolbar;
            txtDefProjFolder.Text = _optionsGeneralClon.DefaultProjectFolder;
            numRamLmit.Value = _optionsGeneralClon.RamLimit;

            chkLunhandedException.Checked = _optionsGeneralClon.RunUnhandledExceptionAction;
            // FindAll returns a new list holding only the Execute-type actions, so adding to it on
            // the next line leaves the application's action list unchanged.
            List<MI2Action> acts = m_Ingest.ApplicationSettings.Actions.Actions.FindAll(delegate (Engine.Settings.MI2Action e) { return e.ActionType == MI2Action.ActionTypes.Execute; });
            // Adds the stored action to the items so the SelectedItem assignment below can find
            // it.
            if (_optionsGeneralClon.UnhandledExceptionAction != null) acts.Add(_optionsGeneralClon.UnhandledExceptionAction);
            comboBoxActions.DataSource = acts;
            comboBoxActions.SelectedItem = _optionsGeneralClon.UnhandledExceptionAction;


            // Overrides the preselection made by LoadLanguages; when no item has the stored code,
            // the earlier selection stays.
            for (int i = 0; i < comboBox1.Items.Count; ++i)
            {
                ObmenoLanguage lg = (Engine.Utility.Language.ObmenoLanguage)comboBox1.Items[i];
                if (lg.Code == _optionsGeneralClon.UILanguageCode)
                {
                    comboBox1.SelectedIndex = i;
                    break;
                }
            }

            chkDontAskProjSaveQuestion.Checked = _optionsGeneralClon.DontAskProjSaveQuestion;

            // For the Reporter main type the batch recorder and scheduler are forced off and
            // locked, so SaveSettings then stores false for both.
            if (m_Ingest.GetMainType() == (int)Engine.MainType.Reporter)
            {
                cbxLoadBatchRecorder.Checked = cbxLoadBatchRecorder.Enabled = false;
                cbxScheduler.Checked = cbxScheduler.Enabled = false;
            }

            // EmptyProject selects rbtNone, LastProject selects rbtNewProject, and SelectedProject
            // selects rbtLastProject and restores its path; SaveSettings uses the same mapping in
            // reverse.
            if (_optionsGeneralClon.InitialProjectOp == MI2ApplicationGeneralSettings.ObmenoInitialProjectOption.EmptyProject)
                rbtNone.Checked = true;
            else if (_optionsGeneralClon.InitialProjectOp == MI2ApplicationGeneralSettings.ObmenoInitialProjectOption.LastProject)
                rbtNewProject.Checked = true;
            else if (_optionsGeneralClon.InitialProjectOp == MI2ApplicationGeneralSettings.ObmenoInitialProjectOption.SelectedProject)
            {
                // Checking this radio fires rbtLastProject_CheckedChanged, which enables the path
                // box before its text is filled.
                rbtLastProject.Checked = true;
                txtLastProjectPath.Text = _optionsGeneralClon.InitialProjectPath;
            }

            cbRenameCurrentFile.Checked = _optionsGeneralClon.RenameCurrentFile;
            chkDisabledNamingHistory.Checked = _optionsGeneralClon.DisableFileNamingHistory;

            // Matches the boxed placement against the bound list's keys; with an empty list
            // nothing is selected.
            comboBoxVumeter.SelectedValue = _optionsGeneralClon.VumeterPlacement;

            // video preview mode
            string vpMode = MIRegistrySettings.GetVideoPreviewMode();
            // The two capture mode names are not items of cmbPlaybackMode, so they are mapped,
            // like a missing value, to playExtended, which is the first item.
            if (string.IsNullOrEmpty(vpMode)
                || vpMode == IngestCoreLib._CaptureMode.captureExtended.ToString()
                || vpMode == IngestCoreLib._CaptureMode.captureOnly.ToString())
                vpMode = IngestCoreLib._PlayMode.playExtended.ToString();

            // Failures while selecting the preview mode are swallowed and the combo keeps its
            // current selection.
            try
            {
                cmbPlaybackMode.SelectedItem = vpMode;
            }
            catch { }

            // log level
            comboBoxLogLevel.DataSource = Enum.GetValues(typeof(IngestCoreLib._LogLevel));
            // The list is bound to the enum values, so the stored LogLevel is selected by value.
            comboBoxLogLevel.SelectedItem = _optionsGeneralClon.LogLevel;

            // log folder
            txtxLogFolder.Text = _optionsGeneralClon.LogFolder;
        }

        /// <summary>
        ///  Save settings
        /// </summary>
        public void SaveSettings()
        {
            // Every assignment here goes to the clone; the caller's object is updated only by Save
            // after this method returns.
            _optionsGeneralClon.LoadPlayer = cbxLoadPlayer.Checked;
            _optionsGeneralClon.LoadBatchCapture = cbxBatchCapture.Checked;
            _optionsGeneralClon.LoadScheduler = cbxScheduler.Checked;
            _optionsGeneralClon.LoadReport = cbxReports.Checked;
            _optionsGeneralClon.LoadFilesList = cbIngestedFilesList.Checked;
            _optionsGeneralClon.LoadMetadata = cbxLoadMetadata.Checked;
            _optionsGeneralClon.LoadBatchRecorder = cbxLoadBatchRecorder.Checked;
            _optionsGeneralClon.ShowActionButtonsInFullScreenMode = chkShowActionButton.Checked;
            _optionsGeneralClon.ShowStartBtn = cbxShowStart.Checked;
            _optionsGeneralClon.ShowStopBtn = chkShowStop.Checked;
            _optionsGeneralClon.ShowPauseBtn = chkShowPause.Checked;
            _optionsGeneralClon.ShowSplitBtn = chkShowSplit.Checked;
            _optionsGeneralClon.ShowButtonsOnProfile = chkShowButtonsOnProfiles.Checked;
            _optionsGeneralClon.ShowToolBarInFullScreenMode = chkShowToolbar.Checked;
            _optionsGeneralClon.StartWithFullScreenMode = chkStartWithFullscrean.Checked;
            _optionsGeneralClon.MinimizeOnStartup = chkMinimize.Checked;
            _optionsGeneralClon.ShowPreviewToolbar = chkShowPreviewToolbar.Checked;
            _optionsGeneralClon.DefaultProjectFolder = txtDefProjFolder.Text;
            // The control has no decimal places, so the conversion keeps the whole number, for
            // example 80 gives 80.
            _optionsGeneralClon.RamLimit = Convert.ToInt32(numRamLmit.Value);

            _optionsGeneralClon.RunUnhandledExceptionAction = chkLunhandedException.Checked;
            // With no item selected the cast yields null and the stored action is cleared.
            _optionsGeneralClon.UnhandledExceptionAction = comboBoxActions.SelectedItem as MI2Action;

            // With no language selected the clone keeps its previous UILanguageCode.
            if (comboBox1.SelectedIndex > -1)
                _optionsGeneralClon.UILanguageCode = ((ObmenoLanguage)comboBox1.SelectedItem).Code;

            _optionsGeneralClon.DontAskProjSaveQuestion = chkDontAskProjSaveQuestion.Checked;

            if (rbtNone.Checked)
                _optionsGeneralClon.InitialProjectOp = MI2ApplicationGeneralSettings.ObmenoInitialProjectOption.EmptyProject;
            else if (rbtNewProject.Checked)
                _optionsGeneralClon.InitialProjectOp = MI2ApplicationGeneralSettings.ObmenoInitialProjectOption.LastProject;
            else if (rbtLastProject.Checked)
            {
                // The trimmed path is written back into the box, so the user sees the value that
                // is stored.
                txtLastProjectPath.Text = txtLastProjectPath.Text.Trim();

                // Choosing "load a project" with an empty path falls back to EmptyProject, so a
                // SelectedProject option is never saved without a path.
                if (!string.IsNullOrEmpty(txtLastProjectPath.Text))
                {
                    _optionsGeneralClon.InitialProjectOp = MI2ApplicationGeneralSettings.ObmenoInitialProjectOption.SelectedProject;
                    _optionsGeneralClon.InitialProjectPath = txtLastProjectPath.Text;
                }
                else
                {
                    _optionsGeneralClon.InitialProjectOp = MI2ApplicationGeneralSettings.ObmenoInitialProjectOption.EmptyProject;
                }
            }

            _optionsGeneralClon.RenameCurrentFile = cbRenameCurrentFile.Checked;
            _optionsGeneralClon.DisableFileNamingHistory = chkDisabledNamingHistory.Checked;
            // Takes effect at once, before Save copies the clone. Clearing happens whenever
            // history is disabled. RaiseChanged runs only when history goes from disabled to
            // enabled, which is detected by comparing with _optionsGeneral, still unchanged at
            // this point.
            if (_optionsGeneralClon.DisableFileNamingHistory)
                MI2OutputSettings.MRUList.Clear();
            else if (_optionsGeneralClon.DisableFileNamingHistory != _optionsGeneral.DisableFileNamingHistory)
                MI2OutputSettings.MRUList.RaiseChanged(); //need to reload

            // With no placement selected the stored one is kept.
            _optionsGeneralClon.VumeterPlacement = (MtsVumeterPlacement)(comboBoxVumeter.SelectedValue ?? _optionsGeneralClon.VumeterPlacement);

            // video preview mode
            try
            {
                // Writes the selected item text straight to the registry each time SaveSettings
                // runs, independent of the clone; failures are swallowed.
                MIRegistrySettings.SetVideoPreviewMode(cmbPlaybackMode.Text);
            }
            catch { }

            // log level
            _optionsGeneralClon.LogLevel = (IngestCoreLib._LogLevel)comboBoxLogLevel.SelectedItem;

            // log folder
            _optionsGeneralClon.LogFolder = txtxLogFolder.Text;
        }

        /// <summary>
        /// SaveSettings must run before CopyTo, both so the clone holds the control values and so
        /// the naming history check above still sees the old original value.
        /// </summary>
        public void Save()
        {
            SaveSettings();
            _optionsGeneralClon.CopyTo(_optionsGeneral);
        }

        /// <summary>
        /// Always reports success, because no step here checks for an error.
        /// </summary>
        public bool ApplyChanges()
        {
            Save();

            return true;
        }

        public void Release()
        { }

        /// <summary>
        /// Does nothing besides calling the empty Release, so the caller's settings stay as they
        /// were and only direct writes made by an earlier SaveSettings remain.
        /// </summary>
        public void CancelChanges()
        {
            Release();
        }

        private void btnDefProjFolderBrowse_Click(object sender, EventArgs e)
        {
            // Opens the folder picker at the current trimmed text; a null result leaves the box
            // unchanged.
            string folder = Engine.Controls.DialogHelper.SelectFolder(txtDefProjFolder.Text.Trim());
            if (folder != null)
                txtDefProjFolder.Text = folder;
        }

        private void chkShowActionButton_CheckedChanged(object sender, EventArgs e)
        {
            // This also fires during LoadSettings when the loaded value differs from the control's
            // state, so the group's enabled state follows the stored flag.
            grpActionButton.Enabled = chkShowActionButton.Checked;
        }

        private void rbtLastProject_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking the radio disables the path box and its button but keeps the text, which
            // SaveSettings ignores unless this radio is checked.
            txtLastProjectPath.Enabled = btnLastProjectBeowser.Enabled = rbtLastProject.Checked;
        }

        private void btnLastProjectBeowser_Click(object sender, EventArgs e)
        {
            // Starts in the default project folder from the application's current settings, not
            // the unsaved value in txtDefProjFolder; an empty or null result keeps the old path.
            string file = Engine.Controls.DialogHelper.SelectFile("MIG project files (*.mig)|*.mig", m_Ingest.ApplicationSettings.General.DefaultProjectFolder);
            if (!string.IsNullOrEmpty(file))
                txtLastProjectPath.Text = file;
        }

        private void chkStartWithFullscrean_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking minimize fires its handler, which does nothing for an unchecked box, so
            // the two handlers cannot loop.
            if (chkStartWithFullscrean.Checked) chkMinimize.Checked = false;
        }

        private void chkMinimize_CheckedChanged(object sender, EventArgs e)
        {
            // Mirror of the full screen handler, so at most one of the two startup options stays
            // checked.
            if (chkMinimize.Checked) chkStartWithFullscrean.Checked = false;
        }

        private void btnOpenLogFolder_Click(object sender, EventArgs e)
        {
            // Asks the shell to open the log folder path shown in the read-only box.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
            {
                FileName = txtxLogFolder.Text,
                UseShellExecute = true,
                Verb = "open"
            });
        }
    }
}
