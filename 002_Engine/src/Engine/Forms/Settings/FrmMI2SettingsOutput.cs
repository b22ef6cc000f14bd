/*
 * Edits a working copy of an output settings object on a two-tab WinForms page: general file,
 * split, safe-copy and action options on the first tab, and Avid media and Interplay options on
 * the second. Assigning Output stores the original object, copies it into a fresh instance and
 * calls LoadSettings, which pushes each value into the controls while m_LoadingCompleted is false.
 * SaveSettings reads the controls back into the working copy, and Save copies that copy onto the
 * original; Release drops both references. Check-box handlers chain control enabling: safe mode
 * gates the temp-folder, second-copy, preserve and part-size controls, and edit-while-ingest gates
 * Interplay integration, which gates the indexer group.
 */
namespace Engine.Forms.Settings {
	using System;
	using Engine.Controls;
	using Engine.Forms;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Data;
	using Engine.Utility.Language;
	using System.IO;
	using Ingest.Services;
	using Ingest.Services.UI;
	using Elnenor.Forms.Controls;
	using Resources2;

	public class FrmMI2SettingsOutput : FrmMI2SettingsBase, IFrmMI2SettingsBase, IApplicationSettingsPage {

		#region Events

		/// <summary>
		/// Event to validate use safe copy settings.
		/// </summary>
		public event CancelEventHandler UseSafeCopyEnabled;

		public event EventHandler BeforeSaveSettings;                               

		#endregion Events

		#region Fields

		/// <summary>
		/// The object handed in through Output; only Save writes to it, by copying m_Settings onto
		/// it, and while it is null Save does nothing.
		/// </summary>
		private Engine.Settings.MI2OutputSettings m_OriginalSetting;
		/// <summary>
		/// Working copy the controls edit; the browse, tags and text-changed handlers write into it
		/// straight away, before any Save.
		/// </summary>
		private Engine.Settings.MI2OutputSettings m_Settings;

		private MtsLabel m_LblFilename;
		private MtsLabel m_LblFolder;
		private MtsGroupBox m_GboxFile;
		private MtsButton m_BtnTags;
		private MtsComboBox m_CboFileName;
		private MtsButton m_BtnBrowse;
		private MtsGroupBox m_GboxOption;
		/// <summary>
		/// Shows the split duration as a time of day, converted by MI2OutputSettings.GetDateTime on
		/// load and GetDuration on save.
		/// </summary>
		private ObmenoDateTimePicker m_DtpDuration;
		private MtsRadioButton m_RadDuration;
		private MtsRadioButton m_RadSize;
		private ObmenoCheckBox m_ChkLimitFile;
		private MtsNumericUpDown m_NumFileSize;
		private MtsLabel m_LblFileSize;
		private MtsLabel lblTime;
		private MtsComboBox m_CboFolder;
		private MtsGroupBox m_GboxAction;
		private MtsComboBox m_CboActions;
		private ObmenoCheckBox m_ChkRun;
		private MtsComboBox m_CboExist;
		private MtsLabel m_LblExistMsg;
		private ObmenoCheckBox m_ChkProtected;
		private ObmenoCheckBox m_ChkCreateVideoIndex;
		private MtsLabel m_LblInfoTags;

		//Using Safe Mode
		private ObmenoCheckBox m_ChkSafeMode;
		private MtsLabel m_SafeModeInfoLine1;
		/// <summary>
		/// Holds SafeCopyPartSize, with a designer minimum of 1 and a default of 10.
		/// </summary>
		private MtsNumericUpDown m_NudTimeout;
		private MtsLabel m_LblPartSize;
		private MtsLabel m_LblPartSizeUnit;
		private MtsLabel m_LblTime;

		private ObmenoCheckBox m_ChkFileLimitation;
		private MtsNumericUpDown m_NudQuantity;
		private MtsLabel m_LblQuantity;
		//End

		private IObmenoLanguageProvider m_Language;
		/// <summary>
		/// Supplies the application settings read for the file-name history switch and for the list
		/// of actions.
		/// </summary>
		private IIngestManager m_ObmenoIngestManager;

		//Administration
		private MtsRadioButton m_RadHourlySplit;
		private MtsGroupBox m_GBoxAdvancedSettings;

		private ObmenoCheckBox m_ChkAvidCompatibleStructure;
		private MtsNumericUpDown m_NumMaxFilesPerSubFolder;
		private MtsLabel m_LblMaxFilesPerSubFolder;
		private MtsComboBox m_TxtMediaFolder;
		private MtsLabel m_LblMediaFolder;
		private MtsButton m_BtnBrowseMediaFolder;
		private ObmenoTextBox m_TxtPMRHostname;
		private MtsLabel m_LblPMRHostname;

		private ObmenoCheckBox m_ChkCustomTempFolder;
		private ObmenoTextBox m_TxtCustomTempDir;
		private MtsButton m_BtnBrowseCustomDir;

		private ObmenoCheckBox m_ChkPreserveSafeCopyTempFile;
		private ObmenoCheckBox m_ChkEnableSecondCopy;
		private ObmenoTextBox m_TxtSecondCopyMhlParentFolder;
		private MtsButton m_BtnSecondCopyDirBrowse;

		private MtsTabControl m_TabControl;
		private System.Windows.Forms.TabPage m_TabPageMain;
		private System.Windows.Forms.TabPage m_TbpgAvidMediaSettings;
		private MtsGroupBox m_GboxMain;

		private ObmenoCheckBox m_ChkEnableInterplayIntegration;
		private ObmenoCheckBox m_ChkEnableEditWhileIngest;
		private MtsGroupBox m_GbxMediaIndexerSettings;
		private ObmenoTextBox m_TxtWebServiceHost;
		private MtsLabel m_LblWebServiceHost;
		private ObmenoTextBox m_TxtWebServiceUsername;
		private MtsLabel m_LblWebServiceUsername;
		private ObmenoTextBox m_TxtWebServicePassword;
		private MtsLabel m_LblWebServicePassword;
		private ObmenoTextBox m_TxtWorkgroupName;
		private MtsLabel m_LblWorkgroupName;
		private ObmenoTextBox m_TxtCheckinFolderPath;
		private MtsLabel m_LblPathOfAvidDeliveryFolder;

		#region Time Difference
		private ObmenoCheckBox m_ChkEnableTimeDifference;
		private MtsComboBox m_CboDifference;
		private ObmenoDateTimePicker m_DtpDifferenceTime;
		#endregion Time Difference

		/// <summary>
		/// False while controls are filled programmatically, including during InitializeComponent;
		/// the limit-file, split-radio and text-changed handlers test it so loading neither reruns
		/// SetVisibleItems nor writes half-loaded text back into m_Settings.
		/// </summary>
		private bool m_LoadingCompleted = false;
		#endregion Fields

		#region Constructor

		/// <summary>
		/// The chained constructor runs first, so the controls exist and are localised before the
		/// Output setter loads values into them.
		/// </summary>
		public FrmMI2SettingsOutput(Engine.Settings.MI2OutputSettings _output, IObmenoLanguageProvider lang, IIngestManager mng) : this(lang, mng) {
			Output = _output;
		}

		public FrmMI2SettingsOutput(IObmenoLanguageProvider lang, IIngestManager mng) {
			m_Language = lang;
			m_ObmenoIngestManager = mng;
			InitializeComponent();
			// In the designer no language provider or ingest manager is used, so localisation and
			// the history list are skipped.
			if (!this.DesignMode) {
				SetLanguage();
				FillForm();
				// Index 0 is the positive sign of the time difference; LoadSettings later picks
				// the index from the stored value's sign.
				m_CboDifference.SelectedIndex = 0;
			}
		}
		#endregion Constructor

		#region Windows Form Designer generated code

		/// <summary>
		/// Many dependent controls start disabled here and are only enabled by the check-box
		/// handlers or SetVisibleItems.
		/// </summary>
		private void InitializeComponent() {
			m_GboxFile = new MtsGroupBox();
			m_SafeModeInfoLine1 = new MtsLabel();
			m_ChkPreserveSafeCopyTempFile = new ObmenoCheckBox();
			m_BtnSecondCopyDirBrowse = new MtsButton();
			m_TxtSecondCopyMhlParentFolder = new ObmenoTextBox();
			m_ChkCustomTempFolder = new ObmenoCheckBox();
			m_TxtCustomTempDir = new ObmenoTextBox();
			m_BtnBrowseCustomDir = new MtsButton();
			m_LblPartSizeUnit = new MtsLabel();
			m_NudTimeout = new MtsNumericUpDown();
			m_LblPartSize = new MtsLabel();
			m_ChkSafeMode = new ObmenoCheckBox();
			m_LblTime = new MtsLabel();
			m_DtpDifferenceTime = new ObmenoDateTimePicker();
			m_CboDifference = new MtsComboBox();
			m_ChkEnableTimeDifference = new ObmenoCheckBox();
			m_LblInfoTags = new MtsLabel();
			m_ChkCreateVideoIndex = new ObmenoCheckBox();
			m_CboExist = new MtsComboBox();
			m_ChkProtected = new ObmenoCheckBox();
			m_BtnTags = new MtsButton();
			m_CboFolder = new MtsComboBox();
			m_CboFileName = new MtsComboBox();
			m_LblExistMsg = new MtsLabel();
			m_LblFilename = new MtsLabel();
			m_LblFolder = new MtsLabel();
			m_BtnBrowse = new MtsButton();
			m_ChkEnableSecondCopy = new ObmenoCheckBox();
			m_GBoxAdvancedSettings = new MtsGroupBox();
			m_TxtPMRHostname = new ObmenoTextBox();
			m_LblPMRHostname = new MtsLabel();
			m_NumMaxFilesPerSubFolder = new MtsNumericUpDown();
			m_LblMaxFilesPerSubFolder = new MtsLabel();
			m_TxtMediaFolder = new MtsComboBox();
			m_LblMediaFolder = new MtsLabel();
			m_BtnBrowseMediaFolder = new MtsButton();
			m_ChkAvidCompatibleStructure = new ObmenoCheckBox();
			m_GboxOption = new MtsGroupBox();
			m_RadHourlySplit = new MtsRadioButton();
			m_LblQuantity = new MtsLabel();
			m_NudQuantity = new MtsNumericUpDown();
			m_LblFileSize = new MtsLabel();
			m_ChkFileLimitation = new ObmenoCheckBox();
			m_NumFileSize = new MtsNumericUpDown();
			m_DtpDuration = new ObmenoDateTimePicker();
			m_RadDuration = new MtsRadioButton();
			m_RadSize = new MtsRadioButton();
			m_ChkLimitFile = new ObmenoCheckBox();
			lblTime = new MtsLabel();
			m_GboxAction = new MtsGroupBox();
			m_ChkRun = new ObmenoCheckBox();
			m_CboActions = new MtsComboBox();
			m_TabControl = new MtsTabControl();
			m_TabPageMain = new System.Windows.Forms.TabPage();
			m_TbpgAvidMediaSettings = new System.Windows.Forms.TabPage();
			m_ChkEnableEditWhileIngest = new ObmenoCheckBox();
			m_ChkEnableInterplayIntegration = new ObmenoCheckBox();
			m_GbxMediaIndexerSettings = new MtsGroupBox();
			m_TxtCheckinFolderPath = new ObmenoTextBox();
			m_LblPathOfAvidDeliveryFolder = new MtsLabel();
			m_TxtWorkgroupName = new ObmenoTextBox();
			m_LblWorkgroupName = new MtsLabel();
			m_TxtWebServicePassword = new ObmenoTextBox();
			m_LblWebServicePassword = new MtsLabel();
			m_TxtWebServiceUsername = new ObmenoTextBox();
			m_LblWebServiceUsername = new MtsLabel();
			m_TxtWebServiceHost = new ObmenoTextBox();
			m_LblWebServiceHost = new MtsLabel();
			m_GboxMain = new MtsGroupBox();
			m_GboxFile.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(m_NudTimeout)).BeginInit();
			m_GBoxAdvancedSettings.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(m_NumMaxFilesPerSubFolder)).BeginInit();
			m_GboxOption.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(m_NudQuantity)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(m_NumFileSize)).BeginInit();
			m_GboxAction.SuspendLayout();
			m_TabControl.SuspendLayout();
			m_TabPageMain.SuspendLayout();
			m_TbpgAvidMediaSettings.SuspendLayout();
			m_GbxMediaIndexerSettings.SuspendLayout();
			m_GboxMain.SuspendLayout();
			this.SuspendLayout();
			// m_GboxFile
			m_GboxFile.Controls.Add(m_SafeModeInfoLine1);
			m_GboxFile.Controls.Add(m_ChkPreserveSafeCopyTempFile);
			m_GboxFile.Controls.Add(m_BtnSecondCopyDirBrowse);
			m_GboxFile.Controls.Add(m_TxtSecondCopyMhlParentFolder);
			m_GboxFile.Controls.Add(m_ChkCustomTempFolder);
			m_GboxFile.Controls.Add(m_TxtCustomTempDir);
			m_GboxFile.Controls.Add(m_BtnBrowseCustomDir);
			m_GboxFile.Controls.Add(m_LblPartSizeUnit);
			m_GboxFile.Controls.Add(m_NudTimeout);
			m_GboxFile.Controls.Add(m_LblPartSize);
			m_GboxFile.Controls.Add(m_ChkSafeMode);
			m_GboxFile.Controls.Add(m_LblTime);
			m_GboxFile.Controls.Add(m_DtpDifferenceTime);
			m_GboxFile.Controls.Add(m_CboDifference);
			m_GboxFile.Controls.Add(m_ChkEnableTimeDifference);
			m_GboxFile.Controls.Add(m_LblInfoTags);
			m_GboxFile.Controls.Add(m_ChkCreateVideoIndex);
			m_GboxFile.Controls.Add(m_CboExist);
			m_GboxFile.Controls.Add(m_ChkProtected);
			m_GboxFile.Controls.Add(m_BtnTags);
			m_GboxFile.Controls.Add(m_CboFolder);
			m_GboxFile.Controls.Add(m_CboFileName);
			m_GboxFile.Controls.Add(m_LblExistMsg);
			m_GboxFile.Controls.Add(m_LblFilename);
			m_GboxFile.Controls.Add(m_LblFolder);
			m_GboxFile.Controls.Add(m_BtnBrowse);
			m_GboxFile.Controls.Add(m_ChkEnableSecondCopy);
			m_GboxFile.Dock = System.Windows.Forms.DockStyle.Fill;
			m_GboxFile.Location = new System.Drawing.Point(3, 3);
			m_GboxFile.Name = "m_GboxFile";
			m_GboxFile.Size = new System.Drawing.Size(736, 393);
			m_GboxFile.TabIndex = 0;
			m_GboxFile.TabStop = false;
			m_GboxFile.Text = CryptoHelper.DecryptPayloadText(33054);
			// m_SafeModeInfoLine1
			m_SafeModeInfoLine1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			m_SafeModeInfoLine1.Enabled = false;
			m_SafeModeInfoLine1.Font = new System.Drawing.Font(CryptoHelper.DecryptPayloadText(2194), 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
			m_SafeModeInfoLine1.Location = new System.Drawing.Point(31, 332);
			m_SafeModeInfoLine1.Name = "m_SafeModeInfoLine1";
			m_SafeModeInfoLine1.Size = new System.Drawing.Size(696, 32);
			m_SafeModeInfoLine1.TabIndex = 20;
			m_SafeModeInfoLine1.Text = CryptoHelper.DecryptPayloadText(116180);
			// m_ChkPreserveSafeCopyTempFile
			m_ChkPreserveSafeCopyTempFile.AutoSize = true;
			m_ChkPreserveSafeCopyTempFile.Enabled = false;
			m_ChkPreserveSafeCopyTempFile.Location = new System.Drawing.Point(34, 309);
			m_ChkPreserveSafeCopyTempFile.Name = "m_ChkPreserveSafeCopyTempFile";
			m_ChkPreserveSafeCopyTempFile.Size = new System.Drawing.Size(155, 18);
			m_ChkPreserveSafeCopyTempFile.TabIndex = 19;
			m_ChkPreserveSafeCopyTempFile.Text = CryptoHelper.DecryptPayloadText(116370);
			// m_BtnSecondCopyDirBrowse
			m_BtnSecondCopyDirBrowse.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			m_BtnSecondCopyDirBrowse.Enabled = false;
			m_BtnSecondCopyDirBrowse.Location = new System.Drawing.Point(499, 398);
			m_BtnSecondCopyDirBrowse.Name = "m_BtnSecondCopyDirBrowse";
			m_BtnSecondCopyDirBrowse.Size = new System.Drawing.Size(30, 23);
			m_BtnSecondCopyDirBrowse.TabIndex = 17;
			m_BtnSecondCopyDirBrowse.Text = CryptoHelper.DecryptPayloadText(3532);
			m_BtnSecondCopyDirBrowse.UseVisualStyleBackColor = true;
			m_BtnSecondCopyDirBrowse.Click += new System.EventHandler(m_BtnBrowseSecondCopy_Click);
			// m_TxtSecondCopyMhlParentFolder
			m_TxtSecondCopyMhlParentFolder.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			m_TxtSecondCopyMhlParentFolder.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			m_TxtSecondCopyMhlParentFolder.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
			m_TxtSecondCopyMhlParentFolder.Enabled = false;
			m_TxtSecondCopyMhlParentFolder.Location = new System.Drawing.Point(173, 399);
			m_TxtSecondCopyMhlParentFolder.Name = "m_TxtSecondCopyMhlParentFolder";
			m_TxtSecondCopyMhlParentFolder.Size = new System.Drawing.Size(323, 22);
			m_TxtSecondCopyMhlParentFolder.TabIndex = 16;
			// m_ChkCustomTempFolder
			m_ChkCustomTempFolder.AutoSize = true;
			m_ChkCustomTempFolder.Enabled = false;
			m_ChkCustomTempFolder.Location = new System.Drawing.Point(34, 370);
			m_ChkCustomTempFolder.Name = "m_ChkCustomTempFolder";
			m_ChkCustomTempFolder.Size = new System.Drawing.Size(117, 18);
			m_ChkCustomTempFolder.TabIndex = 18;
			m_ChkCustomTempFolder.Text = CryptoHelper.DecryptPayloadText(116564);
			m_ChkCustomTempFolder.CheckedChanged += new System.EventHandler(m_ChkCustomTempFolder_CheckedChanged);
			// m_TxtCustomTempDir
			m_TxtCustomTempDir.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			m_TxtCustomTempDir.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			m_TxtCustomTempDir.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
			m_TxtCustomTempDir.Enabled = false;
			m_TxtCustomTempDir.Location = new System.Drawing.Point(173, 367);
			m_TxtCustomTempDir.Name = "m_TxtCustomTempDir";
			m_TxtCustomTempDir.Size = new System.Drawing.Size(323, 22);
			m_TxtCustomTempDir.TabIndex = 16;
			// m_BtnBrowseCustomDir
			m_BtnBrowseCustomDir.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			m_BtnBrowseCustomDir.Enabled = false;
			m_BtnBrowseCustomDir.Location = new System.Drawing.Point(499, 366);
			m_BtnBrowseCustomDir.Name = "m_BtnBrowseCustomDir";
			m_BtnBrowseCustomDir.Size = new System.Drawing.Size(30, 23);
			m_BtnBrowseCustomDir.TabIndex = 17;
			m_BtnBrowseCustomDir.Text = CryptoHelper.DecryptPayloadText(3532);
			m_BtnBrowseCustomDir.UseVisualStyleBackColor = true;
			m_BtnBrowseCustomDir.Click += new System.EventHandler(m_BtnBrowseCustomDir_Click);
			// m_LblPartSizeUnit
			m_LblPartSizeUnit.AutoSize = true;
			m_LblPartSizeUnit.Location = new System.Drawing.Point(192, 284);
			m_LblPartSizeUnit.Name = "m_LblPartSizeUnit";
			m_LblPartSizeUnit.Size = new System.Drawing.Size(23, 14);
			m_LblPartSizeUnit.TabIndex = 15;
			m_LblPartSizeUnit.Text = CryptoHelper.DecryptPayloadText(92212);
			m_LblPartSizeUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// m_NudTimeout
			m_NudTimeout.Enabled = false;
			m_NudTimeout.Location = new System.Drawing.Point(134, 279);
			m_NudTimeout.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			m_NudTimeout.Name = "m_NudTimeout";
			m_NudTimeout.Size = new System.Drawing.Size(54, 22);
			m_NudTimeout.TabIndex = 14;
			m_NudTimeout.Value = new decimal(new int[] { 10, 0, 0, 0 });
			// m_LblPartSize
			m_LblPartSize.AutoSize = true;
			m_LblPartSize.Location = new System.Drawing.Point(31, 284);
			m_LblPartSize.Name = "m_LblPartSize";
			m_LblPartSize.Size = new System.Drawing.Size(52, 14);
			m_LblPartSize.TabIndex = 13;
			m_LblPartSize.Text = CryptoHelper.DecryptPayloadText(116826);
			// m_ChkSafeMode
			m_ChkSafeMode.AutoSize = true;
			m_ChkSafeMode.Location = new System.Drawing.Point(15, 261);
			m_ChkSafeMode.Name = "m_ChkSafeMode";
			m_ChkSafeMode.Size = new System.Drawing.Size(102, 18);
			m_ChkSafeMode.TabIndex = 12;
			m_ChkSafeMode.Text = CryptoHelper.DecryptPayloadText(116884);
			m_ChkSafeMode.CheckedChanged += new System.EventHandler(m_ChkSafeMode_CheckedChanged);
			// m_LblTime
			m_LblTime.AutoSize = true;
			m_LblTime.Location = new System.Drawing.Point(209, 175);
			m_LblTime.Name = "m_LblTime";
			m_LblTime.Size = new System.Drawing.Size(63, 14);
			m_LblTime.TabIndex = 11;
			m_LblTime.Text = CryptoHelper.DecryptPayloadText(33996);
			m_LblTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// m_DtpDifferenceTime
			m_DtpDifferenceTime.CustomFormat = CryptoHelper.DecryptPayloadText(33852);
			m_DtpDifferenceTime.Enabled = false;
			m_DtpDifferenceTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			m_DtpDifferenceTime.Location = new System.Drawing.Point(91, 172);
			m_DtpDifferenceTime.Name = "m_DtpDifferenceTime";
			m_DtpDifferenceTime.ShowUpDown = true;
			m_DtpDifferenceTime.Size = new System.Drawing.Size(112, 22);
			m_DtpDifferenceTime.TabIndex = 10;
			m_DtpDifferenceTime.Value = new System.DateTime(2005, 7, 6, 0, 0, 0, 0);
			// m_CboDifference
			m_CboDifference.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			m_CboDifference.Enabled = false;
			m_CboDifference.Items.AddRange(new object[] { CryptoHelper.DecryptPayloadText(48580), CryptoHelper.DecryptPayloadText(214) });
			m_CboDifference.Location = new System.Drawing.Point(34, 172);
			m_CboDifference.Name = "m_CboDifference";
			m_CboDifference.Size = new System.Drawing.Size(51, 22);
			m_CboDifference.TabIndex = 9;
			// m_ChkEnableTimeDifference
			m_ChkEnableTimeDifference.AutoSize = true;
			m_ChkEnableTimeDifference.Location = new System.Drawing.Point(15, 148);
			m_ChkEnableTimeDifference.Name = "m_ChkEnableTimeDifference";
			m_ChkEnableTimeDifference.Size = new System.Drawing.Size(146, 18);
			m_ChkEnableTimeDifference.TabIndex = 8;
			m_ChkEnableTimeDifference.Text = CryptoHelper.DecryptPayloadText(116960);
			m_ChkEnableTimeDifference.CheckedChanged += new System.EventHandler(m_ChkEnableTimeDifference_CheckedChanged);
			// m_LblInfoTags
			m_LblInfoTags.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			m_LblInfoTags.Font = new System.Drawing.Font(CryptoHelper.DecryptPayloadText(2194), 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
			m_LblInfoTags.Location = new System.Drawing.Point(6, 78);
			m_LblInfoTags.Name = "m_LblInfoTags";
			m_LblInfoTags.Size = new System.Drawing.Size(721, 32);
			m_LblInfoTags.TabIndex = 7;
			m_LblInfoTags.Text = CryptoHelper.DecryptPayloadText(33130);
			// m_ChkCreateVideoIndex
			m_ChkCreateVideoIndex.AutoSize = true;
			m_ChkCreateVideoIndex.Location = new System.Drawing.Point(15, 233);
			m_ChkCreateVideoIndex.Name = "m_ChkCreateVideoIndex";
			m_ChkCreateVideoIndex.Size = new System.Drawing.Size(221, 18);
			m_ChkCreateVideoIndex.TabIndex = 5;
			m_ChkCreateVideoIndex.Text = CryptoHelper.DecryptPayloadText(117052);
			// m_CboExist
			m_CboExist.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			m_CboExist.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			m_CboExist.Items.AddRange(new object[] { CryptoHelper.DecryptPayloadText(117130), CryptoHelper.DecryptPayloadText(117196), CryptoHelper.DecryptPayloadText(117254) });
			m_CboExist.Location = new System.Drawing.Point(159, 116);
			m_CboExist.Name = "m_CboExist";
			m_CboExist.Size = new System.Drawing.Size(490, 22);
			m_CboExist.TabIndex = 6;
			// m_ChkProtected
			m_ChkProtected.AutoSize = true;
			m_ChkProtected.Location = new System.Drawing.Point(15, 205);
			m_ChkProtected.Name = "m_ChkProtected";
			m_ChkProtected.Size = new System.Drawing.Size(209, 18);
			m_ChkProtected.TabIndex = 4;
			m_ChkProtected.Text = CryptoHelper.DecryptPayloadText(117376);
			// m_BtnTags
			m_BtnTags.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			m_BtnTags.Cursor = System.Windows.Forms.Cursors.Hand;
			m_BtnTags.Location = new System.Drawing.Point(653, 21);
			m_BtnTags.Name = "m_BtnTags";
			m_BtnTags.Size = new System.Drawing.Size(77, 23);
			m_BtnTags.TabIndex = 1;
			m_BtnTags.Text = "Browse";
			m_BtnTags.Click += new System.EventHandler(m_BtnTags_Click);
			// m_CboFolder
			m_CboFolder.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			m_CboFolder.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			m_CboFolder.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
			m_CboFolder.Location = new System.Drawing.Point(97, 49);
			m_CboFolder.Name = "m_CboFolder";
			m_CboFolder.Size = new System.Drawing.Size(552, 22);
			m_CboFolder.TabIndex = 2;
			m_CboFolder.TextChanged += new System.EventHandler(FileNameOrFolder_TextChanged);
			// m_CboFileName
			m_CboFileName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			m_CboFileName.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			m_CboFileName.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			m_CboFileName.Location = new System.Drawing.Point(97, 22);
			m_CboFileName.Name = "m_CboFileName";
			m_CboFileName.Size = new System.Drawing.Size(552, 22);
			m_CboFileName.TabIndex = 0;
			m_CboFileName.TextChanged += new System.EventHandler(FileNameOrFolder_TextChanged);
			// m_LblExistMsg
			m_LblExistMsg.AutoSize = true;
			m_LblExistMsg.Location = new System.Drawing.Point(12, 119);
			m_LblExistMsg.Name = "m_LblExistMsg";
			m_LblExistMsg.Size = new System.Drawing.Size(53, 14);
			m_LblExistMsg.TabIndex = 0;
			m_LblExistMsg.Text = CryptoHelper.DecryptPayloadText(117480);
			// m_LblFilename
			m_LblFilename.AutoSize = true;
			m_LblFilename.Location = new System.Drawing.Point(12, 26);
			m_LblFilename.Name = "m_LblFilename";
			m_LblFilename.Size = new System.Drawing.Size(54, 14);
			m_LblFilename.TabIndex = 0;
			m_LblFilename.Text = CryptoHelper.DecryptPayloadText(33410);
			// m_LblFolder
			m_LblFolder.AutoSize = true;
			m_LblFolder.Location = new System.Drawing.Point(12, 55);
			m_LblFolder.Name = "m_LblFolder";
			m_LblFolder.Size = new System.Drawing.Size(40, 14);
			m_LblFolder.TabIndex = 0;
			m_LblFolder.Text = "Folder";
			// m_BtnBrowse
			m_BtnBrowse.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			m_BtnBrowse.Cursor = System.Windows.Forms.Cursors.Hand;
			m_BtnBrowse.Location = new System.Drawing.Point(653, 48);
			m_BtnBrowse.Name = "m_BtnBrowse";
			m_BtnBrowse.Size = new System.Drawing.Size(77, 23);
			m_BtnBrowse.TabIndex = 3;
			m_BtnBrowse.Text = "Browse";
			m_BtnBrowse.Click += new System.EventHandler(m_BtnBrowse_Click);
			// m_ChkEnableSecondCopy
			m_ChkEnableSecondCopy.AutoSize = true;
			m_ChkEnableSecondCopy.Enabled = false;
			m_ChkEnableSecondCopy.Location = new System.Drawing.Point(34, 402);
			m_ChkEnableSecondCopy.Name = "m_ChkEnableSecondCopy";
			m_ChkEnableSecondCopy.Size = new System.Drawing.Size(114, 18);
			m_ChkEnableSecondCopy.TabIndex = 18;
			m_ChkEnableSecondCopy.Text = CryptoHelper.DecryptPayloadText(117538);
			m_ChkEnableSecondCopy.CheckedChanged += new System.EventHandler(m_ChkEnableSecondCopy_CheckedChanged);
			// m_GBoxAdvancedSettings
			m_GBoxAdvancedSettings.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			m_GBoxAdvancedSettings.Controls.Add(m_TxtPMRHostname);
			m_GBoxAdvancedSettings.Controls.Add(m_LblPMRHostname);
			m_GBoxAdvancedSettings.Controls.Add(m_NumMaxFilesPerSubFolder);
			m_GBoxAdvancedSettings.Controls.Add(m_LblMaxFilesPerSubFolder);
			m_GBoxAdvancedSettings.Controls.Add(m_TxtMediaFolder);
			m_GBoxAdvancedSettings.Controls.Add(m_LblMediaFolder);
			m_GBoxAdvancedSettings.Controls.Add(m_BtnBrowseMediaFolder);
			m_GBoxAdvancedSettings.Controls.Add(m_ChkAvidCompatibleStructure);
			m_GBoxAdvancedSettings.Location = new System.Drawing.Point(6, 6);
			m_GBoxAdvancedSettings.Name = "m_GBoxAdvancedSettings";
			m_GBoxAdvancedSettings.Size = new System.Drawing.Size(736, 113);
			m_GBoxAdvancedSettings.TabIndex = 19;
			m_GBoxAdvancedSettings.TabStop = false;
			m_GBoxAdvancedSettings.Text = CryptoHelper.DecryptPayloadText(89302);
			// m_TxtPMRHostname
			m_TxtPMRHostname.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			m_TxtPMRHostname.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			m_TxtPMRHostname.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
			m_TxtPMRHostname.Location = new System.Drawing.Point(432, 85);
			m_TxtPMRHostname.Name = "m_TxtPMRHostname";
			m_TxtPMRHostname.Size = new System.Drawing.Size(218, 22);
			m_TxtPMRHostname.TabIndex = 33;
			// m_LblPMRHostname
			m_LblPMRHostname.AutoSize = true;
			m_LblPMRHostname.Location = new System.Drawing.Point(306, 89);
			m_LblPMRHostname.Name = "m_LblPMRHostname";
			m_LblPMRHostname.Size = new System.Drawing.Size(89, 14);
			m_LblPMRHostname.TabIndex = 27;
			m_LblPMRHostname.Text = CryptoHelper.DecryptPayloadText(117688);
			// m_NumMaxFilesPerSubFolder
			m_NumMaxFilesPerSubFolder.Location = new System.Drawing.Point(195, 83);
			m_NumMaxFilesPerSubFolder.Maximum = new decimal(new int[] { 5000, 0, 0, 0 });
			m_NumMaxFilesPerSubFolder.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			m_NumMaxFilesPerSubFolder.Name = "m_NumMaxFilesPerSubFolder";
			m_NumMaxFilesPerSubFolder.Size = new System.Drawing.Size(86, 22);
			m_NumMaxFilesPerSubFolder.TabIndex = 26;
			m_NumMaxFilesPerSubFolder.Value = new decimal(new int[] { 1000, 0, 0, 0 });
			// m_LblMaxFilesPerSubFolder
			m_LblMaxFilesPerSubFolder.AutoSize = true;
			m_LblMaxFilesPerSubFolder.Location = new System.Drawing.Point(9, 89);
			m_LblMaxFilesPerSubFolder.Name = "m_LblMaxFilesPerSubFolder";
			m_LblMaxFilesPerSubFolder.Size = new System.Drawing.Size(88, 14);
			m_LblMaxFilesPerSubFolder.TabIndex = 25;
			m_LblMaxFilesPerSubFolder.Text = CryptoHelper.DecryptPayloadText(89774);
			// m_TxtMediaFolder
			m_TxtMediaFolder.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			m_TxtMediaFolder.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			m_TxtMediaFolder.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
			m_TxtMediaFolder.Location = new System.Drawing.Point(195, 55);
			m_TxtMediaFolder.Name = "m_TxtMediaFolder";
			m_TxtMediaFolder.Size = new System.Drawing.Size(455, 22);
			m_TxtMediaFolder.TabIndex = 23;
			// m_LblMediaFolder
			m_LblMediaFolder.AutoSize = true;
			m_LblMediaFolder.Location = new System.Drawing.Point(8, 61);
			m_LblMediaFolder.Name = "m_LblMediaFolder";
			m_LblMediaFolder.Size = new System.Drawing.Size(102, 14);
			m_LblMediaFolder.TabIndex = 22;
			m_LblMediaFolder.Text = CryptoHelper.DecryptPayloadText(89810);
			// m_BtnBrowseMediaFolder
			m_BtnBrowseMediaFolder.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			m_BtnBrowseMediaFolder.Cursor = System.Windows.Forms.Cursors.Hand;
			m_BtnBrowseMediaFolder.Location = new System.Drawing.Point(656, 54);
			m_BtnBrowseMediaFolder.Name = "m_BtnBrowseMediaFolder";
			m_BtnBrowseMediaFolder.Size = new System.Drawing.Size(77, 23);
			m_BtnBrowseMediaFolder.TabIndex = 24;
			m_BtnBrowseMediaFolder.Text = "Browse";
			m_BtnBrowseMediaFolder.Click += new System.EventHandler(BtnBrowseMediaFolder_Click);
			// m_ChkAvidCompatibleStructure
			m_ChkAvidCompatibleStructure.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			m_ChkAvidCompatibleStructure.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
			m_ChkAvidCompatibleStructure.Checked = true;
			m_ChkAvidCompatibleStructure.CheckState = System.Windows.Forms.CheckState.Checked;
			m_ChkAvidCompatibleStructure.Location = new System.Drawing.Point(7, 18);
			m_ChkAvidCompatibleStructure.Name = "m_ChkAvidCompatibleStructure";
			m_ChkAvidCompatibleStructure.Size = new System.Drawing.Size(722, 30);
			m_ChkAvidCompatibleStructure.TabIndex = 21;
			m_ChkAvidCompatibleStructure.Text = CryptoHelper.DecryptPayloadText(89368);
			m_ChkAvidCompatibleStructure.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			m_ChkAvidCompatibleStructure.UseVisualStyleBackColor = true;
			// m_GboxOption
			m_GboxOption.Controls.Add(m_RadHourlySplit);
			m_GboxOption.Controls.Add(m_LblQuantity);
			m_GboxOption.Controls.Add(m_NudQuantity);
			m_GboxOption.Controls.Add(m_LblFileSize);
			m_GboxOption.Controls.Add(m_ChkFileLimitation);
			m_GboxOption.Controls.Add(m_NumFileSize);
			m_GboxOption.Controls.Add(m_DtpDuration);
			m_GboxOption.Controls.Add(m_RadDuration);
			m_GboxOption.Controls.Add(m_RadSize);
			m_GboxOption.Controls.Add(m_ChkLimitFile);
			m_GboxOption.Controls.Add(lblTime);
			m_GboxOption.Dock = System.Windows.Forms.DockStyle.Bottom;
			m_GboxOption.Location = new System.Drawing.Point(3, 396);
			m_GboxOption.Name = "m_GboxOption";
			m_GboxOption.Size = new System.Drawing.Size(736, 135);
			m_GboxOption.TabIndex = 2;
			m_GboxOption.TabStop = false;
			// m_RadHourlySplit
			m_RadHourlySplit.Location = new System.Drawing.Point(26, 82);
			m_RadHourlySplit.Name = "m_RadHourlySplit";
			m_RadHourlySplit.Size = new System.Drawing.Size(162, 25);
			m_RadHourlySplit.TabIndex = 14;
			m_RadHourlySplit.Text = "Hours";
			m_RadHourlySplit.CheckedChanged += new System.EventHandler(m_RadHourlySplit_CheckedChanged);
			// m_LblQuantity
			m_LblQuantity.AutoSize = true;
			m_LblQuantity.Location = new System.Drawing.Point(276, 112);
			m_LblQuantity.Name = "m_LblQuantity";
			m_LblQuantity.Size = new System.Drawing.Size(33, 14);
			m_LblQuantity.TabIndex = 13;
			m_LblQuantity.Text = CryptoHelper.DecryptPayloadText(33674);
			m_LblQuantity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// m_NudQuantity
			m_NudQuantity.Enabled = false;
			m_NudQuantity.Location = new System.Drawing.Point(195, 107);
			m_NudQuantity.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
			m_NudQuantity.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			m_NudQuantity.Name = "m_NudQuantity";
			m_NudQuantity.Size = new System.Drawing.Size(75, 22);
			m_NudQuantity.TabIndex = 10;
			m_NudQuantity.Value = new decimal(new int[] { 1, 0, 0, 0 });
			// m_LblFileSize
			m_LblFileSize.AutoSize = true;
			m_LblFileSize.Location = new System.Drawing.Point(275, 59);
			m_LblFileSize.Name = "m_LblFileSize";
			m_LblFileSize.Size = new System.Drawing.Size(46, 14);
			m_LblFileSize.TabIndex = 6;
			m_LblFileSize.Text = CryptoHelper.DecryptPayloadText(33754);
			m_LblFileSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// m_ChkFileLimitation
			m_ChkFileLimitation.AutoSize = true;
			m_ChkFileLimitation.Location = new System.Drawing.Point(26, 111);
			m_ChkFileLimitation.Name = "m_ChkFileLimitation";
			m_ChkFileLimitation.Size = new System.Drawing.Size(91, 18);
			m_ChkFileLimitation.TabIndex = 9;
			m_ChkFileLimitation.Text = CryptoHelper.DecryptPayloadText(33804);
			m_ChkFileLimitation.CheckedChanged += new System.EventHandler(EnableNumQuantity);
			// m_NumFileSize
			m_NumFileSize.Location = new System.Drawing.Point(159, 54);
			m_NumFileSize.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
			m_NumFileSize.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			m_NumFileSize.Name = "m_NumFileSize";
			m_NumFileSize.Size = new System.Drawing.Size(112, 22);
			m_NumFileSize.TabIndex = 6;
			m_NumFileSize.Value = new decimal(new int[] { 1, 0, 0, 0 });
			// m_DtpDuration
			m_DtpDuration.CustomFormat = CryptoHelper.DecryptPayloadText(33852);
			m_DtpDuration.Enabled = false;
			m_DtpDuration.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			m_DtpDuration.Location = new System.Drawing.Point(159, 25);
			m_DtpDuration.Name = "m_DtpDuration";
			m_DtpDuration.ShowUpDown = true;
			m_DtpDuration.Size = new System.Drawing.Size(112, 22);
			m_DtpDuration.TabIndex = 8;
			m_DtpDuration.Value = new System.DateTime(2005, 7, 6, 0, 0, 0, 0);
			// m_RadDuration
			m_RadDuration.Enabled = false;
			m_RadDuration.Location = new System.Drawing.Point(26, 25);
			m_RadDuration.Name = "m_RadDuration";
			m_RadDuration.Size = new System.Drawing.Size(128, 25);
			m_RadDuration.TabIndex = 7;
			m_RadDuration.Text = "Duration";
			m_RadDuration.CheckedChanged += new System.EventHandler(m_RadDuration_CheckedChanged);
			// m_RadSize
			m_RadSize.Location = new System.Drawing.Point(26, 54);
			m_RadSize.Name = "m_RadSize";
			m_RadSize.Size = new System.Drawing.Size(129, 25);
			m_RadSize.TabIndex = 5;
			m_RadSize.Text = "Size";
			m_RadSize.CheckedChanged += new System.EventHandler(m_RadSize_CheckedChanged);
			// m_ChkLimitFile
			m_ChkLimitFile.AutoSize = true;
			m_ChkLimitFile.Location = new System.Drawing.Point(12, 0);
			m_ChkLimitFile.Name = "m_ChkLimitFile";
			m_ChkLimitFile.Size = new System.Drawing.Size(120, 18);
			m_ChkLimitFile.TabIndex = 4;
			m_ChkLimitFile.Text = CryptoHelper.DecryptPayloadText(33568);
			m_ChkLimitFile.CheckedChanged += new System.EventHandler(m_ChkLimitFile_CheckedChanged);
			// lblTime
			lblTime.AutoSize = true;
			lblTime.Location = new System.Drawing.Point(274, 30);
			lblTime.Name = "lblTime";
			lblTime.Size = new System.Drawing.Size(63, 14);
			lblTime.TabIndex = 6;
			lblTime.Text = CryptoHelper.DecryptPayloadText(33996);
			lblTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// m_GboxAction
			m_GboxAction.Controls.Add(m_ChkRun);
			m_GboxAction.Controls.Add(m_CboActions);
			m_GboxAction.Dock = System.Windows.Forms.DockStyle.Bottom;
			m_GboxAction.Location = new System.Drawing.Point(3, 531);
			m_GboxAction.Name = "m_GboxAction";
			m_GboxAction.Size = new System.Drawing.Size(736, 55);
			m_GboxAction.TabIndex = 3;
			m_GboxAction.TabStop = false;
			m_GboxAction.Text = CryptoHelper.DecryptPayloadText(117946);
			// m_ChkRun
			m_ChkRun.Location = new System.Drawing.Point(26, 22);
			m_ChkRun.Name = "m_ChkRun";
			m_ChkRun.Size = new System.Drawing.Size(114, 25);
			m_ChkRun.TabIndex = 0;
			m_ChkRun.Text = "Run";
			// m_CboActions
			m_CboActions.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			m_CboActions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			m_CboActions.Location = new System.Drawing.Point(145, 23);
			m_CboActions.Name = "m_CboActions";
			m_CboActions.Size = new System.Drawing.Size(585, 22);
			m_CboActions.TabIndex = 1;
			// m_TabControl
			m_TabControl.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
			m_TabControl.Controls.Add(m_TabPageMain);
			m_TabControl.Controls.Add(m_TbpgAvidMediaSettings);
			m_TabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			m_TabControl.Location = new System.Drawing.Point(3, 18);
			m_TabControl.Name = "m_TabControl";
			m_TabControl.SelectedIndex = 0;
			m_TabControl.Size = new System.Drawing.Size(750, 619);
			m_TabControl.TabIndex = 4;
			// m_TabPageMain
			m_TabPageMain.Controls.Add(m_GboxFile);
			m_TabPageMain.Controls.Add(m_GboxOption);
			m_TabPageMain.Controls.Add(m_GboxAction);
			m_TabPageMain.Location = new System.Drawing.Point(4, 26);
			m_TabPageMain.Name = "m_TabPageMain";
			m_TabPageMain.Padding = new System.Windows.Forms.Padding(3);
			m_TabPageMain.Size = new System.Drawing.Size(742, 589);
			m_TabPageMain.TabIndex = 0;
			m_TabPageMain.Text = "General";
			m_TabPageMain.UseVisualStyleBackColor = true;
			// m_TbpgAvidMediaSettings
			m_TbpgAvidMediaSettings.Controls.Add(m_ChkEnableEditWhileIngest);
			m_TbpgAvidMediaSettings.Controls.Add(m_ChkEnableInterplayIntegration);
			m_TbpgAvidMediaSettings.Controls.Add(m_GbxMediaIndexerSettings);
			m_TbpgAvidMediaSettings.Controls.Add(m_GBoxAdvancedSettings);
			m_TbpgAvidMediaSettings.Location = new System.Drawing.Point(4, 26);
			m_TbpgAvidMediaSettings.Name = "m_TbpgAvidMediaSettings";
			m_TbpgAvidMediaSettings.Padding = new System.Windows.Forms.Padding(3);
			m_TbpgAvidMediaSettings.Size = new System.Drawing.Size(742, 589);
			m_TbpgAvidMediaSettings.TabIndex = 1;
			m_TbpgAvidMediaSettings.Text = "Avid Media";
			m_TbpgAvidMediaSettings.UseVisualStyleBackColor = true;
			// m_ChkEnableEditWhileIngest
			m_ChkEnableEditWhileIngest.AutoSize = true;
			m_ChkEnableEditWhileIngest.Location = new System.Drawing.Point(14, 132);
			m_ChkEnableEditWhileIngest.Name = "m_ChkEnableEditWhileIngest";
			m_ChkEnableEditWhileIngest.Size = new System.Drawing.Size(156, 18);
			m_ChkEnableEditWhileIngest.TabIndex = 22;
			m_ChkEnableEditWhileIngest.Text = CryptoHelper.DecryptPayloadText(118076);
			m_ChkEnableEditWhileIngest.CheckedChanged += new System.EventHandler(m_ChkEnableEditWhileIngest_CheckedChanged);
			// m_ChkEnableInterplayIntegration
			m_ChkEnableInterplayIntegration.AutoSize = true;
			m_ChkEnableInterplayIntegration.Enabled = false;
			m_ChkEnableInterplayIntegration.Location = new System.Drawing.Point(14, 165);
			m_ChkEnableInterplayIntegration.Name = "m_ChkEnableInterplayIntegration";
			m_ChkEnableInterplayIntegration.Size = new System.Drawing.Size(159, 18);
			m_ChkEnableInterplayIntegration.TabIndex = 21;
			m_ChkEnableInterplayIntegration.Text = CryptoHelper.DecryptPayloadText(118186);
			m_ChkEnableInterplayIntegration.CheckedChanged += new System.EventHandler(m_ChkEnableInterplayIntegration_CheckedChanged);
			// m_GbxMediaIndexerSettings
			m_GbxMediaIndexerSettings.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			m_GbxMediaIndexerSettings.Controls.Add(m_TxtCheckinFolderPath);
			m_GbxMediaIndexerSettings.Controls.Add(m_LblPathOfAvidDeliveryFolder);
			m_GbxMediaIndexerSettings.Controls.Add(m_TxtWorkgroupName);
			m_GbxMediaIndexerSettings.Controls.Add(m_LblWorkgroupName);
			m_GbxMediaIndexerSettings.Controls.Add(m_TxtWebServicePassword);
			m_GbxMediaIndexerSettings.Controls.Add(m_LblWebServicePassword);
			m_GbxMediaIndexerSettings.Controls.Add(m_TxtWebServiceUsername);
			m_GbxMediaIndexerSettings.Controls.Add(m_LblWebServiceUsername);
			m_GbxMediaIndexerSettings.Controls.Add(m_TxtWebServiceHost);
			m_GbxMediaIndexerSettings.Controls.Add(m_LblWebServiceHost);
			m_GbxMediaIndexerSettings.Enabled = false;
			m_GbxMediaIndexerSettings.Location = new System.Drawing.Point(6, 165);
			m_GbxMediaIndexerSettings.Name = "m_GbxMediaIndexerSettings";
			m_GbxMediaIndexerSettings.Size = new System.Drawing.Size(736, 184);
			m_GbxMediaIndexerSettings.TabIndex = 20;
			m_GbxMediaIndexerSettings.TabStop = false;
			// m_TxtCheckinFolderPath
			m_TxtCheckinFolderPath.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			m_TxtCheckinFolderPath.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			m_TxtCheckinFolderPath.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
			m_TxtCheckinFolderPath.Location = new System.Drawing.Point(195, 141);
			m_TxtCheckinFolderPath.Name = "m_TxtCheckinFolderPath";
			m_TxtCheckinFolderPath.Size = new System.Drawing.Size(455, 22);
			m_TxtCheckinFolderPath.TabIndex = 32;
			// m_LblPathOfAvidDeliveryFolder
			m_LblPathOfAvidDeliveryFolder.AutoSize = true;
			m_LblPathOfAvidDeliveryFolder.Location = new System.Drawing.Point(9, 150);
			m_LblPathOfAvidDeliveryFolder.Name = "m_LblPathOfAvidDeliveryFolder";
			m_LblPathOfAvidDeliveryFolder.Size = new System.Drawing.Size(115, 14);
			m_LblPathOfAvidDeliveryFolder.TabIndex = 31;
			m_LblPathOfAvidDeliveryFolder.Text = CryptoHelper.DecryptPayloadText(118402);
			// m_TxtWorkgroupName
			m_TxtWorkgroupName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			m_TxtWorkgroupName.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			m_TxtWorkgroupName.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
			m_TxtWorkgroupName.Location = new System.Drawing.Point(195, 113);
			m_TxtWorkgroupName.Name = "m_TxtWorkgroupName";
			m_TxtWorkgroupName.Size = new System.Drawing.Size(218, 22);
			m_TxtWorkgroupName.TabIndex = 30;
			// m_LblWorkgroupName
			m_LblWorkgroupName.AutoSize = true;
			m_LblWorkgroupName.Location = new System.Drawing.Point(9, 122);
			m_LblWorkgroupName.Name = "m_LblWorkgroupName";
			m_LblWorkgroupName.Size = new System.Drawing.Size(68, 14);
			m_LblWorkgroupName.TabIndex = 29;
			m_LblWorkgroupName.Text = CryptoHelper.DecryptPayloadText(118552);
			// m_TxtWebServicePassword
			m_TxtWebServicePassword.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			m_TxtWebServicePassword.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			m_TxtWebServicePassword.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
			m_TxtWebServicePassword.Location = new System.Drawing.Point(195, 85);
			m_TxtWebServicePassword.Name = "m_TxtWebServicePassword";
			m_TxtWebServicePassword.PasswordChar = '*';
			m_TxtWebServicePassword.Size = new System.Drawing.Size(218, 22);
			m_TxtWebServicePassword.TabIndex = 28;
			// m_LblWebServicePassword
			m_LblWebServicePassword.AutoSize = true;
			m_LblWebServicePassword.Location = new System.Drawing.Point(9, 94);
			m_LblWebServicePassword.Name = "m_LblWebServicePassword";
			m_LblWebServicePassword.Size = new System.Drawing.Size(58, 14);
			m_LblWebServicePassword.TabIndex = 27;
			m_LblWebServicePassword.Text = CryptoHelper.DecryptPayloadText(40812);
			// m_TxtWebServiceUsername
			m_TxtWebServiceUsername.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			m_TxtWebServiceUsername.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			m_TxtWebServiceUsername.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
			m_TxtWebServiceUsername.Location = new System.Drawing.Point(195, 57);
			m_TxtWebServiceUsername.Name = "m_TxtWebServiceUsername";
			m_TxtWebServiceUsername.Size = new System.Drawing.Size(218, 22);
			m_TxtWebServiceUsername.TabIndex = 26;
			// m_LblWebServiceUsername
			m_LblWebServiceUsername.AutoSize = true;
			m_LblWebServiceUsername.Location = new System.Drawing.Point(9, 66);
			m_LblWebServiceUsername.Name = "m_LblWebServiceUsername";
			m_LblWebServiceUsername.Size = new System.Drawing.Size(66, 14);
			m_LblWebServiceUsername.TabIndex = 25;
			m_LblWebServiceUsername.Text = CryptoHelper.DecryptPayloadText(118750);
			// m_TxtWebServiceHost
			m_TxtWebServiceHost.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			m_TxtWebServiceHost.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			m_TxtWebServiceHost.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
			m_TxtWebServiceHost.Location = new System.Drawing.Point(195, 29);
			m_TxtWebServiceHost.Name = "m_TxtWebServiceHost";
			m_TxtWebServiceHost.Size = new System.Drawing.Size(455, 22);
			m_TxtWebServiceHost.TabIndex = 24;
			m_TxtWebServiceHost.Text = "";
			// m_LblWebServiceHost
			m_LblWebServiceHost.Location = new System.Drawing.Point(9, 38);
			m_LblWebServiceHost.Name = "m_LblWebServiceHost";
			m_LblWebServiceHost.Size = new System.Drawing.Size(105, 22);
			m_LblWebServiceHost.TabIndex = 23;
			m_LblWebServiceHost.Text = CryptoHelper.DecryptPayloadText(118878);
			// m_GboxMain
			m_GboxMain.Controls.Add(m_TabControl);
			m_GboxMain.Dock = System.Windows.Forms.DockStyle.Fill;
			m_GboxMain.Location = new System.Drawing.Point(0, 0);
			m_GboxMain.Name = "m_GboxMain";
			m_GboxMain.Size = new System.Drawing.Size(756, 640);
			m_GboxMain.TabIndex = 5;
			m_GboxMain.TabStop = false;
			// FrmMI2SettingsOutput
			AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
			Caption = CryptoHelper.DecryptPayloadText(118942);
			ClientSize = new System.Drawing.Size(756, 640);
			Controls.Add(m_GboxMain);
			Name = "FrmMI2SettingsOutput";
			this.Text = CryptoHelper.DecryptPayloadText(118942);
			m_GboxFile.ResumeLayout(false);
			m_GboxFile.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(m_NudTimeout)).EndInit();
			m_GBoxAdvancedSettings.ResumeLayout(false);
			m_GBoxAdvancedSettings.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(m_NumMaxFilesPerSubFolder)).EndInit();
			m_GboxOption.ResumeLayout(false);
			m_GboxOption.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(m_NudQuantity)).EndInit();
			((System.ComponentModel.ISupportInitialize)(m_NumFileSize)).EndInit();
			m_GboxAction.ResumeLayout(false);
			m_TabControl.ResumeLayout(false);
			m_TabPageMain.ResumeLayout(false);
			m_TbpgAvidMediaSettings.ResumeLayout(false);
			m_TbpgAvidMediaSettings.PerformLayout();
			m_GbxMediaIndexerSettings.ResumeLayout(false);
			m_GbxMediaIndexerSettings.PerformLayout();
			m_GboxMain.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion Windows Form Designer generated code

		#region Methods

		private void FillForm() {
			// Cleared first so a repeated call does not list history entries twice.
			m_CboFileName.Items.Clear();
			// With history disabled the combo keeps no items, so its list-item auto-completion
			// offers nothing.
			if (!m_ObmenoIngestManager.ApplicationSettings.General.DisableFileNamingHistory) {
				for (int i = 0; i < Engine.Settings.MI2OutputSettings.MRUList.Items.Count; i++) {
					m_CboFileName.Items.Add(Engine.Settings.MI2OutputSettings.MRUList.Items[i]);
				}
			}
		}

		private void SetLanguage() {
			// Without a provider the designer texts stay in place.
			if (m_Language == null) {
				return;
			}
			m_TabPageMain.Text = m_Language.GetStatement("Generic.General", "General");
			m_TbpgAvidMediaSettings.Text = m_Language.GetStatement("General.AvidMedia", "Avid Media");
			m_GboxFile.Text = m_Language.GetStatement("General.File", "File");
			m_LblFilename.Text = m_Language.GetStatement("Generic.Name", "Name");
			m_LblFolder.Text = m_Language.GetStatement("Generic.Folder", "Folder");
			m_LblInfoTags.Text = m_Language.GetStatement("Generic.InfoAllowTags", "Info Allow tags");
			m_ChkProtected.Text = m_Language.GetStatement("General.Protected", "Protected");
			m_ChkCreateVideoIndex.Text = m_Language.GetStatement("Generic.CreateVideoIndex", "Create video index");
			m_LblExistMsg.Text = m_Language.GetStatement("General.ExistMsg", "If Exists");
			m_ChkEnableTimeDifference.Text = m_Language.GetStatement("General.EnableTimeDifference", "Time Difference");
			m_LblTime.Text = m_Language.GetStatement("General.Time", "Time");
			m_ChkLimitFile.Text = m_Language.GetStatement("General.LimitFile", "Limit file size");
			m_RadSize.Text = m_Language.GetStatement("General.Size", "Size");
			m_RadDuration.Text = m_Language.GetStatement("General.Duration", "Duration");
			m_RadHourlySplit.Text = m_Language.GetStatement("Generic.Hour", "Hours");
			m_LblFileSize.Text = m_Language.GetStatement("General.FileSize", "(MB)");
			lblTime.Text = m_Language.GetStatement("General.Time", "Time");
			m_GboxAction.Text = m_Language.GetStatement("General.Action", "Action");
			m_ChkRun.Text = m_Language.GetStatement("General.Run", "Run");
			m_ChkSafeMode.Text = m_Language.GetStatement("General.SafeMode", "Use Safe Mode");
			m_BtnTags.Text = m_Language.GetStatement("Generic.Browse", "Browse");
			m_BtnBrowse.Text = m_Language.GetStatement("Generic.Browse", "Browse");
			m_ChkCustomTempFolder.Text = m_Language.GetStatement("Generic.UseCustomSafeModeTempFolder", "Use Custom Safe Mode Temp Folder:");
			m_ChkEnableSecondCopy.Text = m_Language.GetStatement("Generic.EnableSecondCopy", "Enable Second Copy");
			
			// The localized text holds the two parts around the <<<action>>> marker; a text without
			// the marker (a language lacking it gives the key) goes whole to the check box.
			var setTimeDifferenceInfoText = m_Language.GetStatement("General.InfoTimeDifference", "Info").Split(new string[] { "<<<action>>>" }, StringSplitOptions.None);
			m_ChkFileLimitation.Text = setTimeDifferenceInfoText[0];
			m_LblQuantity.Text = setTimeDifferenceInfoText.Length > 1 ? setTimeDifferenceInfoText[1] : "";

			// The three entries are replaced in place, keeping their order, because their index is
			// what IfExists stores.
			m_CboExist.Items[0] = m_Language.GetStatement("General.InfoFileQueryPath", "Query Path");
			m_CboExist.Items[1] = m_Language.GetStatement("General.InfoFileWatchFolder", "Watch Folder Path");
			m_CboExist.Items[2] = m_Language.GetStatement("General.InfoFileOtherFolder", "Other");
			m_LblPartSize.Text = m_Language.GetStatement(CryptoHelper.DecryptPayloadText(32844), CryptoHelper.DecryptPayloadText(119284));
			m_LblPartSizeUnit.Text = m_Language.GetStatement("General.FileSize", "(MB)");
			m_ChkPreserveSafeCopyTempFile.Text = m_Language.GetStatement("Generic.PreserveSafeCopyTempFile", "Preserve Safe Copy Temp File");
			m_SafeModeInfoLine1.Text = m_Language.GetStatement("General.InfoEnableSafeMode", "Enabling the Safe Mode option will cause the file to be written to the temporary folder first during acquisition.");
			m_BtnBrowseMediaFolder.Text = m_Language.GetStatement("Generic.Browse", "Browse");
			m_GBoxAdvancedSettings.Text = m_Language.GetStatement("Generic.AdvancedSettings", "Advanced Settings");
			m_LblMediaFolder.Text = m_Language.GetStatement(CryptoHelper.DecryptPayloadText(89198), CryptoHelper.DecryptPayloadText(89236));
			m_LblMaxFilesPerSubFolder.Text = m_Language.GetStatement(CryptoHelper.DecryptPayloadText(89198), CryptoHelper.DecryptPayloadText(89262));
			m_ChkAvidCompatibleStructure.Text = m_Language.GetStatement(CryptoHelper.DecryptPayloadText(89198), CryptoHelper.DecryptPayloadText(89282));
			m_ChkEnableInterplayIntegration.Text = m_Language.GetStatement("Generic.EnableInterplayIntegration", "Enable Interplay integration");
			m_LblWebServiceHost.Text= m_Language.GetStatement("Generic.WebServiceHost", "Webservice Host");
			m_LblWebServiceUsername.Text= m_Language.GetStatement("Generic.WebServiceUsername", "Webservice Username");
			m_LblWebServicePassword.Text= m_Language.GetStatement("Generic.WebServicePassword", "Webservice Password");
			m_LblWorkgroupName.Text= m_Language.GetStatement("Generic.WorkgroupName", "Workgroup Name");
			m_LblPathOfAvidDeliveryFolder.Text= m_Language.GetStatement("Generic.CheckinFolderPath", "Path of checkin folder");
			m_ChkEnableEditWhileIngest.Text= m_Language.GetStatement("Generic.EnableEditWhileIngest", "Enable Edit While Ingest");
		}

		/// <summary>
		/// Derives enabling from the limit-file box and the chosen radio: with limiting on and Size
		/// chosen, the size box is enabled and the duration picker is not; Hours has no value
		/// control of its own.
		/// </summary>
		private void SetVisibleItems() {
			m_RadDuration.Enabled = m_ChkLimitFile.Checked;
			m_RadSize.Enabled = m_ChkLimitFile.Checked;
			m_RadHourlySplit.Enabled = m_ChkLimitFile.Checked;
			m_NumFileSize.Enabled = m_ChkLimitFile.Checked && m_RadSize.Checked;
			m_DtpDuration.Enabled = m_ChkLimitFile.Checked && m_RadDuration.Checked;
			m_ChkFileLimitation.Enabled = m_ChkLimitFile.Checked;
			// Runs last because it reads m_ChkFileLimitation.Enabled, set just above.
			EnableNumQuantity(null,null);
		}

		private void LoadDefaultFileName()
		{
			// The Tag keeps the folder settings object while Text shows its path; the text change
			// is ignored here because the loading flag is still false.
			m_CboFolder.Tag = m_Settings.Folder;
			m_CboFolder.Text = m_Settings.Folder.Folder;
		}

		public void Save() {
			// Nothing to write to until Output has been assigned, or after Release.
			if (m_OriginalSetting == null) return;
			//Set Settings before save     
			SaveSettings();
			//Save Settings
			m_Settings.CopyTo(m_OriginalSetting);
		}

		public bool ApplyChanges() {
			// No validation is done, so the change is always reported as applied.
			Save();
			return true;
		}

		public void Release() {
			// m_Settings is nulled before the file-name text is cleared, so the TextChanged
			// handler that the clearing raises finds no settings and writes nothing.
			m_OriginalSetting = null;
			m_Settings = null;
			m_CboFileName.Text = null;
			m_NumFileSize.Value = m_NumFileSize.Minimum;
			// Resets the duration picker to the value GetDateTime gives for zero.
			m_DtpDuration.Value = Engine.Settings.MI2OutputSettings.GetDateTime(0);
		}

		/// <summary>
		/// Needs m_Settings to be set, which the Output setter does before calling it.
		/// </summary>
		public void LoadSettings() {
			m_LoadingCompleted = false;

			List<Engine.Settings.MI2Action> _tmpAction;

			// FindAll returns a new list, so adding the stored action below leaves the
			// application's action list unchanged.
			_tmpAction = m_ObmenoIngestManager.ApplicationSettings.Actions.Actions.FindAll(t => t.ActionType == Engine.Settings.MI2Action.ActionTypes.Execute);
			if (m_Settings.Action != null) {
				// The stored action is appended so it can be selected even when it is not of the
				// Execute type.
				_tmpAction.Add(m_Settings.Action);
			}
			m_CboActions.DataSource = _tmpAction;

			m_CboFileName.Text = m_Settings.Filename;
			
			// The stored index must lie between -1 and 2; -1 clears the selection, and anything
			// else outside that range makes the combo throw.
			m_CboExist.SelectedIndex = m_Settings.IfExists;
			
			LoadDefaultFileName();

			m_ChkLimitFile.Checked = m_Settings.LimitFile;
			m_ChkFileLimitation.Checked = m_Settings.LimitRecordNumber;
			//MaxRecords cannot be less than 1, if it happens reset it to default value
			m_NudQuantity.Value = m_Settings.MaxRecords > 0 ? m_Settings.MaxRecords : 1;

			m_RadSize.Checked = m_Settings.SizeActive;
			// Values outside the control's 1 to 100000 range make the NumericUpDown throw.
			m_NumFileSize.Value = Convert.ToDecimal(m_Settings.Size);

			m_RadDuration.Checked = m_Settings.DurationActive;
			m_DtpDuration.Value = Engine.Settings.MI2OutputSettings.GetDateTime(m_Settings.Duration);

			m_RadHourlySplit.Checked = m_Settings.HourlySplitActive;
			m_ChkRun.Checked = m_Settings.Run;
			// Set after DataSource so the bound list already contains the item being selected.
			m_CboActions.SelectedItem = m_Settings.Action;

			// Called directly because the radio and limit handlers skip their work while loading.
			SetVisibleItems();

			// The safe-mode handler has no loading guard: checking here can raise
			// UseSafeCopyEnabled, and a cancelling subscriber unchecks the box and shows the
			// warning during load.
			m_ChkSafeMode.Checked = m_Settings.UseSafeCopy;
			m_NudTimeout.Value = m_Settings.SafeCopyPartSize;
			// Set after safe mode so the handler that clears second copy and custom folder does
			// not overwrite these loaded values.
			m_ChkEnableSecondCopy.Checked = m_Settings.EnableSecondCopy;
			m_TxtSecondCopyMhlParentFolder.Text = m_Settings.SecondCopyDir;
			m_ChkPreserveSafeCopyTempFile.Checked = m_Settings.PreserveSafeCopyTempFile;
			m_ChkCustomTempFolder.Checked = m_Settings.UseCustomSafeCopyFolder;
			m_TxtCustomTempDir.Text = m_Settings.CustomSafeCopyFolder;
			m_ChkProtected.Checked = m_Settings.Protected;
			m_ChkCreateVideoIndex.Checked= m_Settings.CreateVideoIndex;

			//time difference
			m_ChkEnableTimeDifference.Checked = m_Settings.EnableTimeDifference;
			// Non-negative values pick the first entry and negative ones the second, while the
			// picker gets the absolute value.
			m_CboDifference.SelectedIndex = m_Settings.TimeDifference >= 0 ? 0 : 1;
			m_DtpDifferenceTime.Value = Engine.Settings.MI2OutputSettings.GetDateTime(Math.Abs(m_Settings.TimeDifference));

			//media settings
			m_ChkAvidCompatibleStructure.Checked = m_Settings.AvidMediaSettings.AvidCompatibleStructure;
			m_TxtMediaFolder.Text = m_Settings.AvidMediaSettings.MediaFolder; 
			// Must lie between 1 and 5000, the control's range, or the assignment throws.
			m_NumMaxFilesPerSubFolder.Value = m_Settings.AvidMediaSettings.MaxFilesPerSubFolder;

			//interplayIntegration
			m_ChkEnableInterplayIntegration.Checked = m_Settings.AvidMediaSettings.EnableInterplayIntegration;
			// A null or blank host shows as an empty box.
			m_TxtWebServiceHost.Text = !string.IsNullOrWhiteSpace(m_Settings.AvidMediaSettings.WebServiceHost) ? m_Settings.AvidMediaSettings.WebServiceHost : "";
			m_TxtWebServiceUsername.Text = m_Settings.AvidMediaSettings.WebServiceUserName;
			m_TxtWebServicePassword.Text = m_Settings.AvidMediaSettings.WebServicePassword;
			m_TxtWorkgroupName.Text = m_Settings.AvidMediaSettings.WorkgroupName;
			m_TxtCheckinFolderPath.Text = m_Settings.AvidMediaSettings.CheckinFolderPath;
			m_ChkEnableEditWhileIngest.Checked = m_Settings.AvidMediaSettings.EnableEditWhileIngest;
			m_TxtPMRHostname.Text = m_Settings.AvidMediaSettings.PMRHostname;

			// From here user changes run the guarded handlers.
			m_LoadingCompleted = true;
		}

		/// <summary>
		/// Reads control values into settings class
		/// </summary>
		public void SaveSettings() {
			// Rebuilt from the typed text, replacing any folder object a Browse placed in the
			// working copy.
			m_Settings.Folder = Engine.Settings.MI2FolderSettings.AnalyseFolder(m_CboFolder.Text);
			// Spaces, backslashes and slashes are trimmed in that order, one pass each: "clip/ "
			// becomes "clip/" and then "clip", while "clip \/" only loses the slash and ends as
			// "clip \".
			m_Settings.Filename = m_CboFileName.Text.TrimEnd(new char[] { ' ' });

			m_Settings.Filename = m_Settings.Filename.TrimEnd(new char[] { '\\' });
			m_Settings.Filename = m_Settings.Filename.TrimEnd(new char[] { '/' });

			m_Settings.IfExists = m_CboExist.SelectedIndex;
			// Each save adds the file name to the shared MRU list that FillForm reads.
			Engine.Settings.MI2OutputSettings.MRUList.AddToList(m_Settings.Filename);
			m_Settings.LimitFile = m_ChkLimitFile.Checked;
			m_Settings.LimitRecordNumber = m_ChkFileLimitation.Checked;
			m_Settings.MaxRecords = decimal.ToInt32(m_NudQuantity.Value);
			m_Settings.SizeActive = m_RadSize.Checked;
			m_Settings.Size = Convert.ToInt64(m_NumFileSize.Value);
			m_Settings.DurationActive = m_RadDuration.Checked;
			m_Settings.Duration = Engine.Settings.MI2OutputSettings.GetDuration(m_DtpDuration.Value);
			m_Settings.HourlySplitActive = m_RadHourlySplit.Checked;
			m_Settings.Run = m_ChkRun.Checked;
			// Null when no action is selected.
			m_Settings.Action = (m_CboActions.SelectedItem as Engine.Settings.MI2Action);

			m_Settings.UseSafeCopy = m_ChkSafeMode.Checked;
			m_Settings.SafeCopyPartSize = decimal.ToInt32(m_NudTimeout.Value);
			
			m_Settings.EnableSecondCopy = m_ChkEnableSecondCopy.Checked;
			// With the box unchecked the previously stored directory is kept; the custom temp
			// folder below follows the same rule.
			if (m_ChkEnableSecondCopy.Checked) {
				m_Settings.SecondCopyDir = m_TxtSecondCopyMhlParentFolder.Text.Trim();
			}

			m_Settings.UseCustomSafeCopyFolder = m_ChkCustomTempFolder.Checked;
			if (m_ChkCustomTempFolder.Checked)
				m_Settings.CustomSafeCopyFolder = m_TxtCustomTempDir.Text;

			m_Settings.PreserveSafeCopyTempFile = m_ChkPreserveSafeCopyTempFile.Checked;
			m_Settings.Protected = m_ChkProtected.Checked;
			m_Settings.CreateVideoIndex = m_ChkCreateVideoIndex.Checked;
			//time difference
			if (m_ChkEnableTimeDifference.Checked) {
				m_Settings.EnableTimeDifference = true;
				// Seconds of the picker's time of day, for example 01:30:00 gives 5400; with the
				// second sign entry chosen the stored value is -5400.
				var dtime = (int)m_DtpDifferenceTime.Value.TimeOfDay.TotalSeconds;
				m_Settings.TimeDifference = m_CboDifference.SelectedIndex == 0 ? dtime : 0 - dtime;
			} else {
				// The stored offset is left as it was, so re-enabling later shows it again.
				m_Settings.EnableTimeDifference = false;
			}

			//media settings
			m_Settings.AvidMediaSettings.AvidCompatibleStructure = m_ChkAvidCompatibleStructure.Checked;
			m_Settings.AvidMediaSettings.MediaFolder = m_TxtMediaFolder.Text;
			m_Settings.AvidMediaSettings.MaxFilesPerSubFolder =decimal.ToInt32(m_NumMaxFilesPerSubFolder.Value);

			//interplayIntegration
			m_Settings.AvidMediaSettings.EnableInterplayIntegration = m_ChkEnableInterplayIntegration.Checked;
			// Text fields are trimmed before storing; the media folder above is stored untrimmed.
			m_Settings.AvidMediaSettings.WebServiceHost = m_TxtWebServiceHost.Text.Trim();
			m_Settings.AvidMediaSettings.WebServiceUserName = m_TxtWebServiceUsername.Text.Trim();
			m_Settings.AvidMediaSettings.WebServicePassword = m_TxtWebServicePassword.Text.Trim();
			m_Settings.AvidMediaSettings.WorkgroupName = m_TxtWorkgroupName.Text.Trim();
			m_Settings.AvidMediaSettings.CheckinFolderPath = m_TxtCheckinFolderPath.Text.Trim();
			m_Settings.AvidMediaSettings.EnableEditWhileIngest = m_ChkEnableEditWhileIngest.Checked;
			m_Settings.AvidMediaSettings.PMRHostname = m_TxtPMRHostname.Text.Trim();

		}

		public void CancelChanges() {
			// Nothing is copied back, so edits made in the working copy are dropped with it.
			Release();
		}

		private bool m_SettingsChanged;
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsSettingsChanged { get { return m_SettingsChanged; } }

		/// <summary>
		/// Gets or sets output settings
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Engine.Settings.MI2OutputSettings Output {
			get { return m_Settings; }
			// A null value throws with a localised message, which needs m_Language to be set.
			set {
				if (value == null)
					throw new Exception(m_Language.GetStatement("Messages", "DefaultStorageLocationNotFound"));

				m_OriginalSetting = value;
				// Edits go to a fresh instance, so the original is untouched until Save copies
				// them back.
				m_OriginalSetting.CopyTo(m_Settings = new Engine.Settings.MI2OutputSettings());
				this.Text = "";
				Caption = "";
				LoadSettings();
			}
		}

		/// <summary>
		/// Enables or disables the Avid media settings tab
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool EnableAvidMediaSettings {
			// Disabling the tab page disables every control on it.
			get { return m_TbpgAvidMediaSettings.Enabled; }
			set { m_TbpgAvidMediaSettings.Enabled = value; }
		}

		#endregion Methods

		#region event handler
		private void m_ChkLimitFile_CheckedChanged(object sender, EventArgs e) {
			// Ignored while LoadSettings runs, which calls SetVisibleItems once at its end.
			if (m_LoadingCompleted) {
				SetVisibleItems();
			}
		}

		private void m_RadSize_CheckedChanged(object sender, EventArgs e) {
			if (m_LoadingCompleted) {
				SetVisibleItems();
			}
		}

		private void m_RadDuration_CheckedChanged(object sender, EventArgs e) {
			if (m_LoadingCompleted) {
				SetVisibleItems();
			}
		}

		private void m_RadHourlySplit_CheckedChanged(object sender, EventArgs e) {
			if (m_LoadingCompleted) {
				SetVisibleItems();
			}
		}

		private void m_BtnBrowse_Click(object sender, EventArgs e) {
			// A null result means no folder was chosen, and the current folder is kept.
			Engine.Settings.MI2FolderSettings folder = Engine.Settings.MI2FolderSettings.SelectFolder(m_CboFolder.Text);
			if (folder == null) {
				return;
			}
			m_Settings.Folder = folder;
			m_CboFolder.Tag = folder;
			// The text change also raises FileNameOrFolder_TextChanged, which writes the same path
			// into m_Settings.Folder.
			m_CboFolder.Text = folder.Folder;
		}

		private void m_BtnTags_Click(object sender, EventArgs e) {
			// The tags dialog starts from the current file name and, on OK, its result goes to
			// both the combo and the working copy.
			Engine.Forms.Storage.FrmMI2Tags frmTags = new Engine.Forms.Storage.FrmMI2Tags(null);
			frmTags.SourceName = m_Settings.Filename;
			if (frmTags.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
				m_CboFileName.Text = frmTags.SourceName;
				m_Settings.Filename = frmTags.SourceName;
			}
		}

		private void FileNameOrFolder_TextChanged(object sender, EventArgs e) {
			// Like the other handlers it skips LoadSettings, whose first text would otherwise
			// copy the still empty folder combo over the stored folder.
			if (m_Settings != null && m_LoadingCompleted) {
				m_Settings.Filename = m_CboFileName.Text;
				m_Settings.Folder.Folder = m_CboFolder.Text;
			}
		}

		private void m_ChkEnableTimeDifference_CheckedChanged(object sender, EventArgs e) {
			// The sign combo and the time picker are only usable while a time difference is
			// enabled.
			m_CboDifference.Enabled = m_DtpDifferenceTime.Enabled = m_ChkEnableTimeDifference.Checked;
		}

		private void m_ChkSafeMode_CheckedChanged(object sender, EventArgs e) {
			//Check to see if a method has been assinged to the event
			if (m_ChkSafeMode.Checked && this.UseSafeCopyEnabled != null) {
				//Fire event to determine if settings validators pass
				CancelEventArgs EventArguments = new CancelEventArgs(false);
				// A subscriber refuses safe copy by setting Cancel to true.
				UseSafeCopyEnabled(this, EventArguments);

				//If validtion status change then, the event sets e.Cancel to true
				if (EventArguments.Cancel) {
					//Set ChkSafeMode.Checked to false
					m_ChkSafeMode.Checked = false;
					// The warning text comes from the provider in the ServiceLocator, not from
					// m_Language.
					IObmenoLanguageProvider lang = ServiceLocator.GetService<IObmenoLanguageProvider>();
					MsgBox.Show(
						lang.GetStatement("Messages", "CannotUseSafeCopyMessage"),
						System.Windows.Forms.MessageBoxIcon.Warning
					);
					return;
				}
			}

			// Part size, preserve temp file, second copy and custom temp folder are usable only
			// with safe mode on.
			m_ChkCustomTempFolder.Enabled = m_ChkEnableSecondCopy.Enabled = m_ChkPreserveSafeCopyTempFile.Enabled = m_NudTimeout.Enabled = m_ChkSafeMode.Checked;
			m_SafeModeInfoLine1.Enabled = m_ChkSafeMode.Checked;
			if (!m_ChkSafeMode.Checked) {
				// Clearing these raises their own handlers, which disable the matching path boxes
				// and browse buttons.
				m_ChkCustomTempFolder.Checked = false;
				m_ChkEnableSecondCopy.Checked = false;
			}
		}

		private void EnableNumQuantity(object sender, EventArgs e) {
			// The quantity box needs the limitation box both enabled, which SetVisibleItems ties
			// to limiting, and checked.
			m_NudQuantity.Enabled = m_ChkFileLimitation.Enabled && m_ChkFileLimitation.Checked;
		}

		private void m_ChkCustomTempFolder_CheckedChanged(object sender, EventArgs e)
		{
			// The custom temp path and its browse button follow the check box.
			m_TxtCustomTempDir.Enabled = m_BtnBrowseCustomDir.Enabled = m_ChkCustomTempFolder.Checked;
		}

		private void m_ChkEnableSecondCopy_CheckedChanged(object sender, EventArgs e) {
			m_TxtSecondCopyMhlParentFolder.Enabled = m_BtnSecondCopyDirBrowse.Enabled = m_ChkEnableSecondCopy.Checked;
		}

		private void m_BtnBrowseCustomDir_Click(object sender, EventArgs e) {
			// The dialog starts from the trimmed current path; an empty or null result leaves the
			// text unchanged, as in the two browse handlers below.
			string sDir = DialogHelper.SelectFolder(m_TxtCustomTempDir.Text.Trim());
			if (!string.IsNullOrEmpty(sDir)) {
				m_TxtCustomTempDir.Text = sDir;
			}
		}
		private void m_BtnBrowseSecondCopy_Click(object sender, EventArgs e) {
			string sDir = DialogHelper.SelectFolder(m_TxtSecondCopyMhlParentFolder.Text.Trim());
			if (!string.IsNullOrEmpty(sDir)) {
				m_TxtSecondCopyMhlParentFolder.Text = sDir;
			}
		}

		private void BtnBrowseMediaFolder_Click(object sender, EventArgs e)
		{
			string sDir = DialogHelper.SelectFolder(m_TxtMediaFolder.Text.Trim());
			if (!string.IsNullOrEmpty(sDir)) {
				m_TxtMediaFolder.Text = sDir;
			}
		}

		private void m_ChkEnableInterplayIntegration_CheckedChanged(object sender, EventArgs e)
		{
			// The web service, workgroup and check-in fields are usable only with Interplay
			// integration on.
			m_GbxMediaIndexerSettings.Enabled = m_ChkEnableInterplayIntegration.Checked;
		}

		private void m_ChkEnableEditWhileIngest_CheckedChanged(object sender, EventArgs e)
		{
			// Clearing Interplay integration raises its handler, which disables the indexer
			// settings group as well.
			if (!m_ChkEnableEditWhileIngest.Checked) {
				m_ChkEnableInterplayIntegration.Checked = false;
			}

			m_ChkEnableInterplayIntegration.Enabled = m_ChkEnableEditWhileIngest.Checked; 
		}

		#endregion event handler
	}
}
