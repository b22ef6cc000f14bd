/*
 * Lets the user edit an encoder profile: its name, whether audio and video are on along with their
 * mode and codec, a list of stream configs, and a streaming port. Assigning Settings copies the
 * caller's object into a working copy, and LoadSettings fills the controls from it. Picking a list
 * entry makes that config m_CurrentStream, and ShowStream loads its values into the controls. From
 * then on, each control handler writes straight into m_CurrentStream or m_Settings. SaveSettings
 * writes the form-level fields and copies the working copy, plus a working audio mixer copy, back
 * into the objects the caller handed in.
 */
using Engine.Utility;
using Engine.Utility.Language;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Engine.Forms.Settings
{
	public class FrmMI2WMSettings : FrmMI2CompressionSettingsBase, IFrmMI2SettingsBase
	{
		/// <summary>
		/// Working copy that every handler edits; the caller's object is only touched by
		/// SaveSettings.
		/// </summary>
		private Engine.Settings.MI2WMSettings m_Settings;

		/// <summary>
		/// The object passed to the Settings setter, overwritten from m_Settings by SaveSettings.
		/// </summary>
		private Engine.Settings.MI2WMSettings m_OriginalSettings;

		/// <summary>
		/// Stream config shown in the video and audio groups, or null when nothing is selected;
		/// handlers ignore control changes while it is null.
		/// </summary>
		private Engine.Settings.MI2WMStreamConfig m_CurrentStream;

		/// <summary>
		/// Set through CompressionSettings; SaveSettings copies the edited mixer settings back into
		/// it.
		/// </summary>
		private Engine.Settings.MI2EncoderCompressionSettings m_CompressionSettings;

		/// <summary>
		/// Working copy of the mixer settings, edited by the mixer dialog and copied back on save;
		/// it stays null until CompressionSettings is assigned.
		/// </summary>
		private Engine.Settings.MI2AudioMixerSettings m_AudioMixerSettings;

		private Elnenor.Forms.Controls.MtsLabel lblProfileName;

		private Elnenor.Forms.Controls.MtsLabel lblAudioFormat;

		private Elnenor.Forms.Controls.MtsLabel lblWidth;

		private Elnenor.Forms.Controls.MtsLabel lblHeight;

		private Elnenor.Forms.Controls.MtsLabel lblVideoFormat;

		private Elnenor.Forms.Controls.MtsLabel lblFrameRate;

		private Elnenor.Forms.Controls.MtsLabel lblBitRate;

		private Elnenor.Forms.Controls.MtsLabel lblFps;

		private Elnenor.Forms.Controls.MtsLabel lblKbps;

		private Elnenor.Forms.Controls.MtsLabel lblSmoothness;

		private Elnenor.Forms.Controls.MtsLabel lblSmoothnessHint;

		private Elnenor.Forms.Controls.MtsLabel lblKeyFrame;

		private Elnenor.Forms.Controls.MtsLabel lblKeyFrameHint;

		private Elnenor.Forms.Controls.ObmenoTextBox txtProfileName;

		private Elnenor.Forms.Controls.MtsComboBox cmbAudioMode;

		private Elnenor.Forms.Controls.MtsComboBox cmbAudioCodec;

		private Elnenor.Forms.Controls.MtsComboBox cmbVideoMode;

		private Elnenor.Forms.Controls.MtsComboBox cmbVideoCodec;

		private Elnenor.Forms.Controls.MtsButton btnAddStream;

		private Elnenor.Forms.Controls.MtsButton btnRemoveStream;

		private Elnenor.Forms.Controls.MtsLabel lblStreamInfo;

		private Elnenor.Forms.Controls.MtsComboBox cmbAudioFormat;

		private Elnenor.Forms.Controls.MtsNumericUpDown numWidth;

		private Elnenor.Forms.Controls.MtsNumericUpDown numHeight;

		private Elnenor.Forms.Controls.MtsComboBox cmbVideoFormat;

		private Elnenor.Forms.Controls.MtsNumericUpDown numFrameRate;

		private Elnenor.Forms.Controls.ObmenoCheckBox chkVideoOption;

		private Elnenor.Forms.Controls.MtsNumericUpDown numBitRate;

		private Elnenor.Forms.Controls.MtsTrackBar trkSmoothness;

		private Elnenor.Forms.Controls.MtsTrackBar trkKeyFrame;

		private Elnenor.Forms.Controls.ObmenoCheckBox chkAudio;

		private Elnenor.Forms.Controls.ObmenoCheckBox chkVideo;

		private Elnenor.Forms.Controls.MtsGroupBox grpProfile;

		private Elnenor.Forms.Controls.MtsGroupBox grpStreams;

		private Elnenor.Forms.Controls.MtsGroupBox grpStreamList;

		private Elnenor.Forms.Controls.MtsGroupBox grpVideo;

		private Elnenor.Forms.Controls.MtsGroupBox grpAudio;

		private Elnenor.Forms.Controls.ObmenoListBox lstStreams;

		private GroupBox grpStreaming;

		private CheckBox chkStreaming;

		private NumericUpDown numPort;

		private Label lblPort;

		private ComboBox cmbComplexity;

		private Label lblComplexity;

		private IContainer components;

		private Button btnAudioMixer;

		/// <summary>
		/// Composite format for lblStreamInfo, filled by FormatStreamInfo with total label, video
		/// bit rate and audio bit rate in that order.
		/// </summary>
		private string m_StreamInfoFormat;

		private IObmenoLanguageProvider m_Language;

		/// <summary>
		/// A null value is ignored, leaving the current working copy in place.
		/// </summary>
		public Engine.Settings.MI2WMSettings Settings
		{
			get
			{
				return m_Settings;
			}
			set
			{
				if (value != null)
				{
					m_OriginalSettings = value;
					// Edits go to a fresh copy, so discarding the form leaves the caller's object
					// as it was until SaveSettings copies back.
					m_OriginalSettings.CopyTo(m_Settings = new Engine.Settings.MI2WMSettings());
					LoadSettings();
				}
			}
		}

		/// <summary>
		/// The value must not be null, since its mixer settings are read at once; missing mixer
		/// settings are created on it before a copy is taken.
		/// </summary>
		public Engine.Settings.MI2EncoderCompressionSettings CompressionSettings
		{
			set
			{
				m_CompressionSettings = value;
				if (m_CompressionSettings.AudioMixerSettings == null)
				{
					m_CompressionSettings.AudioMixerSettings = new Engine.Settings.MI2AudioMixerSettings();
				}
				m_CompressionSettings.AudioMixerSettings.CopyTo(m_AudioMixerSettings = new Engine.Settings.MI2AudioMixerSettings());
			}
		}

		public event EventHandler BeforeSaveSettings;

		public FrmMI2WMSettings(IObmenoLanguageProvider lang)
		{
			// Default stream-info format, replaced in ApplyLanguage when a language provider is
			// given.
			m_StreamInfoFormat = Resources2.CryptoHelper.DecryptPayloadText(120338);
			m_Language = lang;
			InitializeComponent();
			ApplyLanguage();
		}

		/// <summary>
		/// Settings is assigned after the chained constructor has built the controls, since
		/// LoadSettings needs them.
		/// </summary>
		public FrmMI2WMSettings(Engine.Settings.MI2WMSettings _settings, IObmenoLanguageProvider lang)
			: this(lang)
		{
			Settings = _settings;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			grpProfile = new Elnenor.Forms.Controls.MtsGroupBox();
			chkVideo = new Elnenor.Forms.Controls.ObmenoCheckBox();
			chkAudio = new Elnenor.Forms.Controls.ObmenoCheckBox();
			cmbVideoCodec = new Elnenor.Forms.Controls.MtsComboBox();
			cmbVideoMode = new Elnenor.Forms.Controls.MtsComboBox();
			cmbAudioCodec = new Elnenor.Forms.Controls.MtsComboBox();
			cmbAudioMode = new Elnenor.Forms.Controls.MtsComboBox();
			txtProfileName = new Elnenor.Forms.Controls.ObmenoTextBox();
			lblProfileName = new Elnenor.Forms.Controls.MtsLabel();
			grpStreams = new Elnenor.Forms.Controls.MtsGroupBox();
			grpVideo = new Elnenor.Forms.Controls.MtsGroupBox();
			cmbComplexity = new Elnenor.Forms.Controls.MtsComboBox();
			trkKeyFrame = new Elnenor.Forms.Controls.MtsTrackBar();
			lblKeyFrameHint = new Elnenor.Forms.Controls.MtsLabel();
			lblKeyFrame = new Elnenor.Forms.Controls.MtsLabel();
			lblSmoothnessHint = new Elnenor.Forms.Controls.MtsLabel();
			lblSmoothness = new Elnenor.Forms.Controls.MtsLabel();
			lblKbps = new Elnenor.Forms.Controls.MtsLabel();
			numBitRate = new Elnenor.Forms.Controls.MtsNumericUpDown();
			lblFps = new Elnenor.Forms.Controls.MtsLabel();
			lblBitRate = new Elnenor.Forms.Controls.MtsLabel();
			chkVideoOption = new Elnenor.Forms.Controls.ObmenoCheckBox();
			numFrameRate = new Elnenor.Forms.Controls.MtsNumericUpDown();
			lblFrameRate = new Elnenor.Forms.Controls.MtsLabel();
			cmbVideoFormat = new Elnenor.Forms.Controls.MtsComboBox();
			lblComplexity = new Elnenor.Forms.Controls.MtsLabel();
			lblVideoFormat = new Elnenor.Forms.Controls.MtsLabel();
			lblHeight = new Elnenor.Forms.Controls.MtsLabel();
			numHeight = new Elnenor.Forms.Controls.MtsNumericUpDown();
			numWidth = new Elnenor.Forms.Controls.MtsNumericUpDown();
			lblWidth = new Elnenor.Forms.Controls.MtsLabel();
			trkSmoothness = new Elnenor.Forms.Controls.MtsTrackBar();
			grpAudio = new Elnenor.Forms.Controls.MtsGroupBox();
			btnAudioMixer = new Elnenor.Forms.Controls.MtsButton();
			cmbAudioFormat = new Elnenor.Forms.Controls.MtsComboBox();
			lblAudioFormat = new Elnenor.Forms.Controls.MtsLabel();
			lblStreamInfo = new Elnenor.Forms.Controls.MtsLabel();
			grpStreamList = new Elnenor.Forms.Controls.MtsGroupBox();
			btnRemoveStream = new Elnenor.Forms.Controls.MtsButton();
			btnAddStream = new Elnenor.Forms.Controls.MtsButton();
			lstStreams = new Elnenor.Forms.Controls.ObmenoListBox();
			grpStreaming = new Elnenor.Forms.Controls.MtsGroupBox();
			chkStreaming = new Elnenor.Forms.Controls.ObmenoCheckBox();
			numPort = new Elnenor.Forms.Controls.MtsNumericUpDown();
			lblPort = new Elnenor.Forms.Controls.MtsLabel();
			grpProfile.SuspendLayout();
			grpStreams.SuspendLayout();
			grpVideo.SuspendLayout();
			((ISupportInitialize)trkKeyFrame).BeginInit();
			((ISupportInitialize)numBitRate).BeginInit();
			((ISupportInitialize)numFrameRate).BeginInit();
			((ISupportInitialize)numHeight).BeginInit();
			((ISupportInitialize)numWidth).BeginInit();
			((ISupportInitialize)trkSmoothness).BeginInit();
			grpAudio.SuspendLayout();
			grpStreamList.SuspendLayout();
			grpStreaming.SuspendLayout();
			((ISupportInitialize)numPort).BeginInit();
			SuspendLayout();
			grpProfile.Controls.AddRange(new Control[8]
			{
				chkVideo,
				chkAudio,
				cmbVideoCodec,
				cmbVideoMode,
				cmbAudioCodec,
				cmbAudioMode,
				txtProfileName,
				lblProfileName
			});
			grpProfile.Dock = DockStyle.Top;
			grpProfile.Location = new Point(0, 0);
			grpProfile.Name = Resources2.CryptoHelper.DecryptPayloadText(45632);
			grpProfile.Size = new Size(504, 104);
			grpProfile.TabIndex = 0;
			grpProfile.TabStop = false;
			chkVideo.Location = new Point(12, 73);
			chkVideo.Name = Resources2.CryptoHelper.DecryptPayloadText(120450);
			chkVideo.Size = new Size(108, 20);
			chkVideo.TabIndex = 5;
			chkVideo.Text = Resources2.CryptoHelper.DecryptPayloadText(44820);
			chkVideo.CheckedChanged += new EventHandler(chkVideo_CheckedChanged);
			chkAudio.Location = new Point(12, 47);
			chkAudio.Name = Resources2.CryptoHelper.DecryptPayloadText(120490);
			chkAudio.Size = new Size(108, 20);
			chkAudio.TabIndex = 2;
			chkAudio.Text = Resources2.CryptoHelper.DecryptPayloadText(44866);
			chkAudio.CheckedChanged += new EventHandler(chkAudio_CheckedChanged);
			cmbVideoCodec.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbVideoCodec.Enabled = false;
			cmbVideoCodec.Items.AddRange(new object[2]
			{
				Resources2.CryptoHelper.DecryptPayloadText(120530),
				Resources2.CryptoHelper.DecryptPayloadText(120576)
			});
			cmbVideoCodec.Location = new Point(220, 72);
			cmbVideoCodec.Name = Resources2.CryptoHelper.DecryptPayloadText(120656);
			cmbVideoCodec.Size = new Size(250, 22);
			cmbVideoCodec.TabIndex = 7;
			cmbVideoCodec.SelectedIndexChanged += new EventHandler(cmbVideoCodec_SelectedIndexChanged);
			cmbVideoMode.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbVideoMode.Enabled = false;
			cmbVideoMode.Items.AddRange(new object[1]
			{
				Resources2.CryptoHelper.DecryptPayloadText(120700)
			});
			cmbVideoMode.Location = new Point(124, 72);
			cmbVideoMode.Name = Resources2.CryptoHelper.DecryptPayloadText(120710);
			cmbVideoMode.Size = new Size(88, 22);
			cmbVideoMode.TabIndex = 6;
			cmbVideoMode.SelectedIndexChanged += new EventHandler(cmbVideoMode_SelectedIndexChanged);
			cmbAudioCodec.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbAudioCodec.Enabled = false;
			cmbAudioCodec.Items.AddRange(new object[2]
			{
				Resources2.CryptoHelper.DecryptPayloadText(68044),
				Resources2.CryptoHelper.DecryptPayloadText(73158)
			});
			cmbAudioCodec.Location = new Point(220, 46);
			cmbAudioCodec.Name = Resources2.CryptoHelper.DecryptPayloadText(120752);
			cmbAudioCodec.Size = new Size(250, 22);
			cmbAudioCodec.TabIndex = 4;
			cmbAudioCodec.SelectedIndexChanged += new EventHandler(cmbAudioCodec_SelectedIndexChanged);
			cmbAudioMode.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbAudioMode.Enabled = false;
			cmbAudioMode.Items.AddRange(new object[1]
			{
				Resources2.CryptoHelper.DecryptPayloadText(120700)
			});
			cmbAudioMode.Location = new Point(124, 46);
			cmbAudioMode.Name = Resources2.CryptoHelper.DecryptPayloadText(120796);
			cmbAudioMode.Size = new Size(88, 22);
			cmbAudioMode.TabIndex = 3;
			cmbAudioMode.SelectedIndexChanged += new EventHandler(cmbAudioMode_SelectedIndexChanged);
			txtProfileName.Location = new Point(124, 20);
			txtProfileName.Name = Resources2.CryptoHelper.DecryptPayloadText(120838);
			txtProfileName.Size = new Size(346, 22);
			txtProfileName.TabIndex = 1;
			lblProfileName.Location = new Point(12, 22);
			lblProfileName.Name = Resources2.CryptoHelper.DecryptPayloadText(120882);
			lblProfileName.Size = new Size(107, 19);
			lblProfileName.TabIndex = 0;
			lblProfileName.Text = Resources2.CryptoHelper.DecryptPayloadText(120912);
			grpStreams.Controls.AddRange(new Control[4]
			{
				grpVideo,
				grpAudio,
				lblStreamInfo,
				grpStreamList
			});
			grpStreams.Dock = DockStyle.Fill;
			grpStreams.Location = new Point(0, 104);
			grpStreams.Name = Resources2.CryptoHelper.DecryptPayloadText(120940);
			grpStreams.Padding = new Padding(3, 0, 3, 3);
			grpStreams.Size = new Size(504, 270);
			grpStreams.TabIndex = 0;
			grpStreams.TabStop = false;
			grpVideo.Controls.AddRange(new Control[21]
			{
				cmbComplexity,
				trkKeyFrame,
				lblKeyFrameHint,
				lblKeyFrame,
				lblSmoothnessHint,
				lblSmoothness,
				lblKbps,
				numBitRate,
				lblFps,
				lblBitRate,
				chkVideoOption,
				numFrameRate,
				lblFrameRate,
				cmbVideoFormat,
				lblComplexity,
				lblVideoFormat,
				lblHeight,
				numHeight,
				numWidth,
				lblWidth,
				trkSmoothness
			});
			grpVideo.Dock = DockStyle.Fill;
			grpVideo.Enabled = false;
			grpVideo.Location = new Point(112, 59);
			grpVideo.Name = Resources2.CryptoHelper.DecryptPayloadText(120976);
			grpVideo.Size = new Size(389, 190);
			grpVideo.TabIndex = 1;
			grpVideo.TabStop = false;
			grpVideo.Text = Resources2.CryptoHelper.DecryptPayloadText(44820);
			cmbComplexity.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbComplexity.Items.AddRange(new object[6]
			{
				Resources2.CryptoHelper.DecryptPayloadText(112772),
				Resources2.CryptoHelper.DecryptPayloadText(121010),
				Resources2.CryptoHelper.DecryptPayloadText(112788),
				Resources2.CryptoHelper.DecryptPayloadText(121022),
				Resources2.CryptoHelper.DecryptPayloadText(112800),
				Resources2.CryptoHelper.DecryptPayloadText(6054)
			});
			cmbComplexity.Location = new Point(138, 182);
			cmbComplexity.Name = Resources2.CryptoHelper.DecryptPayloadText(121040);
			cmbComplexity.Size = new Size(88, 22);
			cmbComplexity.TabIndex = 7;
			cmbComplexity.SelectedIndexChanged += new EventHandler(cmbComplexity_SelectedIndexChanged);
			trkKeyFrame.Cursor = Cursors.SizeWE;
			trkKeyFrame.LargeChange = 1;
			trkKeyFrame.Location = new Point(130, 136);
			trkKeyFrame.Maximum = 30;
			trkKeyFrame.Minimum = 3;
			trkKeyFrame.Name = Resources2.CryptoHelper.DecryptPayloadText(121084);
			trkKeyFrame.RightToLeft = RightToLeft.No;
			trkKeyFrame.Size = new Size(104, 45);
			trkKeyFrame.TabIndex = 18;
			trkKeyFrame.TickStyle = TickStyle.None;
			trkKeyFrame.Value = 8;
			trkKeyFrame.ValueChanged += new EventHandler(trkKeyFrame_ValueChanged);
			lblKeyFrameHint.Location = new Point(244, 141);
			lblKeyFrameHint.Name = Resources2.CryptoHelper.DecryptPayloadText(121150);
			lblKeyFrameHint.Size = new Size(134, 16);
			lblKeyFrameHint.TabIndex = 16;
			lblKeyFrameHint.Text = Resources2.CryptoHelper.DecryptPayloadText(121184);
			lblKeyFrame.Location = new Point(10, 141);
			lblKeyFrame.Name = Resources2.CryptoHelper.DecryptPayloadText(121214);
			lblKeyFrame.Size = new Size(115, 35);
			lblKeyFrame.TabIndex = 15;
			lblKeyFrame.Text = Resources2.CryptoHelper.DecryptPayloadText(121244);
			lblKeyFrame.TextAlign = ContentAlignment.TopRight;
			lblSmoothnessHint.Location = new Point(244, 117);
			lblSmoothnessHint.Name = Resources2.CryptoHelper.DecryptPayloadText(121278);
			lblSmoothnessHint.Size = new Size(131, 16);
			lblSmoothnessHint.TabIndex = 14;
			lblSmoothnessHint.Text = Resources2.CryptoHelper.DecryptPayloadText(112924);
			lblSmoothness.Location = new Point(15, 117);
			lblSmoothness.Name = Resources2.CryptoHelper.DecryptPayloadText(121302);
			lblSmoothness.Size = new Size(110, 16);
			lblSmoothness.TabIndex = 13;
			lblSmoothness.Text = Resources2.CryptoHelper.DecryptPayloadText(113336);
			lblSmoothness.TextAlign = ContentAlignment.TopRight;
			lblKbps.AutoSize = true;
			lblKbps.Location = new Point(221, 89);
			lblKbps.Name = Resources2.CryptoHelper.DecryptPayloadText(121328);
			lblKbps.Size = new Size(33, 14);
			lblKbps.TabIndex = 12;
			lblKbps.Text = Resources2.CryptoHelper.DecryptPayloadText(121370);
			numBitRate.Location = new Point(136, 85);
			numBitRate.Maximum = new decimal(new int[4]
			{
				100000,
				0,
				0,
				0
			});
			numBitRate.Minimum = new decimal(new int[4]
			{
				1,
				0,
				0,
				0
			});
			numBitRate.Name = Resources2.CryptoHelper.DecryptPayloadText(121382);
			numBitRate.Size = new Size(80, 22);
			numBitRate.TabIndex = 5;
			numBitRate.TextAlign = HorizontalAlignment.Right;
			numBitRate.Value = new decimal(new int[4]
			{
				1,
				0,
				0,
				0
			});
			numBitRate.ValueChanged += new EventHandler(numBitRate_ValueChanged);
			numBitRate.Leave += new EventHandler(numBitRate_ValueChanged);
			lblFps.AutoSize = true;
			lblFps.Location = new Point(339, 57);
			lblFps.Name = Resources2.CryptoHelper.DecryptPayloadText(121440);
			lblFps.Size = new Size(23, 14);
			lblFps.TabIndex = 10;
			lblFps.Text = Resources2.CryptoHelper.DecryptPayloadText(121466);
			lblBitRate.Location = new Point(8, 88);
			lblBitRate.Name = Resources2.CryptoHelper.DecryptPayloadText(121476);
			lblBitRate.Size = new Size(124, 16);
			lblBitRate.TabIndex = 9;
			lblBitRate.Text = Resources2.CryptoHelper.DecryptPayloadText(121510);
			chkVideoOption.Enabled = false;
			chkVideoOption.Location = new Point(258, 24);
			chkVideoOption.Name = Resources2.CryptoHelper.DecryptPayloadText(121542);
			chkVideoOption.Size = new Size(124, 19);
			chkVideoOption.TabIndex = 2;
			chkVideoOption.Text = Resources2.CryptoHelper.DecryptPayloadText(121600);
			chkVideoOption.Visible = false;
			numFrameRate.DecimalPlaces = 2;
			numFrameRate.Increment = new decimal(new int[4]
			{
				1,
				0,
				0,
				131072
			});
			numFrameRate.Location = new Point(271, 53);
			numFrameRate.Maximum = new decimal(new int[4]
			{
				60,
				0,
				0,
				0
			});
			numFrameRate.Minimum = new decimal(new int[4]
			{
				1,
				0,
				0,
				131072
			});
			numFrameRate.Name = Resources2.CryptoHelper.DecryptPayloadText(121630);
			numFrameRate.Size = new Size(64, 22);
			numFrameRate.TabIndex = 4;
			numFrameRate.TextAlign = HorizontalAlignment.Right;
			numFrameRate.Value = new decimal(new int[4]
			{
				1,
				0,
				0,
				131072
			});
			numFrameRate.ValueChanged += new EventHandler(numFrameRate_ValueChanged);
			numFrameRate.Leave += new EventHandler(numFrameRate_ValueChanged);
			lblFrameRate.Location = new Point(192, 56);
			lblFrameRate.Name = Resources2.CryptoHelper.DecryptPayloadText(114648);
			lblFrameRate.Size = new Size(76, 16);
			lblFrameRate.TabIndex = 6;
			lblFrameRate.Text = Resources2.CryptoHelper.DecryptPayloadText(44614);
			cmbVideoFormat.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbVideoFormat.Items.AddRange(new object[3]
			{
				Resources2.CryptoHelper.DecryptPayloadText(114336),
				Resources2.CryptoHelper.DecryptPayloadText(114324),
				Resources2.CryptoHelper.DecryptPayloadText(35156)
			});
			cmbVideoFormat.Location = new Point(79, 53);
			cmbVideoFormat.Name = Resources2.CryptoHelper.DecryptPayloadText(121682);
			cmbVideoFormat.Size = new Size(88, 22);
			cmbVideoFormat.TabIndex = 3;
			cmbVideoFormat.SelectedIndexChanged += new EventHandler(cmbVideoFormat_SelectedIndexChanged);
			lblComplexity.Location = new Point(15, 185);
			lblComplexity.Name = Resources2.CryptoHelper.DecryptPayloadText(121728);
			lblComplexity.Size = new Size(110, 16);
			lblComplexity.TabIndex = 4;
			lblComplexity.Text = Resources2.CryptoHelper.DecryptPayloadText(121762);
			lblComplexity.TextAlign = ContentAlignment.TopRight;
			lblVideoFormat.Location = new Point(8, 56);
			lblVideoFormat.Name = Resources2.CryptoHelper.DecryptPayloadText(121786);
			lblVideoFormat.Size = new Size(68, 16);
			lblVideoFormat.TabIndex = 4;
			lblVideoFormat.Text = Resources2.CryptoHelper.DecryptPayloadText(114250);
			lblHeight.Location = new Point(137, 24);
			lblHeight.Name = Resources2.CryptoHelper.DecryptPayloadText(114572);
			lblHeight.Size = new Size(56, 16);
			lblHeight.TabIndex = 3;
			lblHeight.Text = Resources2.CryptoHelper.DecryptPayloadText(31506);
			numHeight.Increment = new decimal(new int[4]
			{
				8,
				0,
				0,
				0
			});
			numHeight.Location = new Point(193, 21);
			numHeight.Maximum = new decimal(new int[4]
			{
				8000,
				0,
				0,
				0
			});
			numHeight.Minimum = new decimal(new int[4]
			{
				8,
				0,
				0,
				0
			});
			numHeight.Name = Resources2.CryptoHelper.DecryptPayloadText(121822);
			numHeight.Size = new Size(56, 22);
			numHeight.TabIndex = 1;
			numHeight.TextAlign = HorizontalAlignment.Right;
			numHeight.Value = new decimal(new int[4]
			{
				8,
				0,
				0,
				0
			});
			numHeight.ValueChanged += new EventHandler(numHeight_ValueChanged);
			numHeight.Leave += new EventHandler(numHeight_ValueChanged);
			numWidth.Increment = new decimal(new int[4]
			{
				8,
				0,
				0,
				0
			});
			numWidth.Location = new Point(79, 21);
			numWidth.Maximum = new decimal(new int[4]
			{
				8000,
				0,
				0,
				0
			});
			numWidth.Minimum = new decimal(new int[4]
			{
				8,
				0,
				0,
				0
			});
			numWidth.Name = Resources2.CryptoHelper.DecryptPayloadText(121878);
			numWidth.Size = new Size(56, 22);
			numWidth.TabIndex = 0;
			numWidth.TextAlign = HorizontalAlignment.Right;
			numWidth.Value = new decimal(new int[4]
			{
				8,
				0,
				0,
				0
			});
			numWidth.ValueChanged += new EventHandler(numWidth_ValueChanged);
			numWidth.Leave += new EventHandler(numWidth_ValueChanged);
			lblWidth.Location = new Point(8, 24);
			lblWidth.Name = Resources2.CryptoHelper.DecryptPayloadText(114548);
			lblWidth.Size = new Size(68, 16);
			lblWidth.TabIndex = 0;
			lblWidth.Text = Resources2.CryptoHelper.DecryptPayloadText(31492);
			trkSmoothness.Cursor = Cursors.SizeWE;
			trkSmoothness.Location = new Point(130, 114);
			trkSmoothness.Maximum = 100;
			trkSmoothness.Name = Resources2.CryptoHelper.DecryptPayloadText(121932);
			trkSmoothness.RightToLeft = RightToLeft.No;
			trkSmoothness.Size = new Size(104, 45);
			trkSmoothness.TabIndex = 6;
			trkSmoothness.TickStyle = TickStyle.None;
			trkSmoothness.Value = 80;
			trkSmoothness.ValueChanged += new EventHandler(trkSmoothness_ValueChanged);
			grpAudio.Controls.AddRange(new Control[3]
			{
				btnAudioMixer,
				cmbAudioFormat,
				lblAudioFormat
			});
			grpAudio.Dock = DockStyle.Top;
			grpAudio.Enabled = false;
			grpAudio.Location = new Point(112, 15);
			grpAudio.Name = Resources2.CryptoHelper.DecryptPayloadText(121986);
			grpAudio.Size = new Size(389, 44);
			grpAudio.TabIndex = 0;
			grpAudio.TabStop = false;
			grpAudio.Text = Resources2.CryptoHelper.DecryptPayloadText(44866);
			btnAudioMixer.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnAudioMixer.Location = new Point(271, 15);
			btnAudioMixer.Name = Resources2.CryptoHelper.DecryptPayloadText(122020);
			btnAudioMixer.Size = new Size(112, 23);
			btnAudioMixer.TabIndex = 103;
			btnAudioMixer.Text = Resources2.CryptoHelper.DecryptPayloadText(44880);
			btnAudioMixer.UseVisualStyleBackColor = true;
			btnAudioMixer.Click += new EventHandler(btnAudioMixer_Click);
			cmbAudioFormat.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			cmbAudioFormat.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbAudioFormat.Location = new Point(79, 16);
			cmbAudioFormat.Name = Resources2.CryptoHelper.DecryptPayloadText(122054);
			cmbAudioFormat.Size = new Size(186, 22);
			cmbAudioFormat.TabIndex = 1;
			cmbAudioFormat.SelectedIndexChanged += new EventHandler(cmbAudioFormat_SelectedIndexChanged);
			lblAudioFormat.Location = new Point(8, 20);
			lblAudioFormat.Name = Resources2.CryptoHelper.DecryptPayloadText(122100);
			lblAudioFormat.Size = new Size(67, 19);
			lblAudioFormat.TabIndex = 0;
			lblAudioFormat.Text = Resources2.CryptoHelper.DecryptPayloadText(114250);
			lblStreamInfo.Dock = DockStyle.Bottom;
			lblStreamInfo.Font = new Font(Resources2.CryptoHelper.DecryptPayloadText(2194), 9f, FontStyle.Regular, GraphicsUnit.Point, 162);
			lblStreamInfo.ForeColor = Color.Green;
			lblStreamInfo.Location = new Point(112, 249);
			lblStreamInfo.Name = Resources2.CryptoHelper.DecryptPayloadText(122136);
			lblStreamInfo.Size = new Size(389, 18);
			lblStreamInfo.TabIndex = 3;
			lblStreamInfo.Text = Resources2.CryptoHelper.DecryptPayloadText(122178);
			lblStreamInfo.TextAlign = ContentAlignment.MiddleRight;
			grpStreamList.Controls.AddRange(new Control[3]
			{
				btnRemoveStream,
				btnAddStream,
				lstStreams
			});
			grpStreamList.Dock = DockStyle.Left;
			grpStreamList.Location = new Point(3, 15);
			grpStreamList.Name = Resources2.CryptoHelper.DecryptPayloadText(122248);
			grpStreamList.Size = new Size(120, 252);
			grpStreamList.TabIndex = 2;
			grpStreamList.TabStop = false;
			grpStreamList.Text = Resources2.CryptoHelper.DecryptPayloadText(122300);
			btnRemoveStream.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			btnRemoveStream.Enabled = false;
			btnRemoveStream.Image = SyvoRix.Properties.Resources.@remove;
			btnRemoveStream.Location = new Point(57, 221);
			btnRemoveStream.Name = Resources2.CryptoHelper.DecryptPayloadText(112162);
			btnRemoveStream.Size = new Size(46, 23);
			btnRemoveStream.TabIndex = 2;
			btnRemoveStream.Click += new EventHandler(btnRemoveStream_Click);
			btnAddStream.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			btnAddStream.Image = SyvoRix.Properties.Resources.@add;
			btnAddStream.Location = new Point(5, 222);
			btnAddStream.Name = Resources2.CryptoHelper.DecryptPayloadText(112194);
			btnAddStream.Size = new Size(46, 23);
			btnAddStream.TabIndex = 1;
			btnAddStream.Click += new EventHandler(btnAddStream_Click);
			lstStreams.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			lstStreams.ItemHeight = 14;
			lstStreams.Location = new Point(3, 18);
			lstStreams.Name = Resources2.CryptoHelper.DecryptPayloadText(122336);
			lstStreams.Size = new Size(113, 186);
			lstStreams.TabIndex = 0;
			lstStreams.SelectedIndexChanged += new EventHandler(lstStreams_SelectedIndexChanged);
			grpStreaming.Controls.Add(chkStreaming);
			grpStreaming.Controls.Add(numPort);
			grpStreaming.Controls.Add(lblPort);
			grpStreaming.Dock = DockStyle.Bottom;
			grpStreaming.Location = new Point(0, 374);
			grpStreaming.Name = Resources2.CryptoHelper.DecryptPayloadText(122386);
			grpStreaming.Size = new Size(504, 51);
			grpStreaming.TabIndex = 2;
			grpStreaming.TabStop = false;
			grpStreaming.Text = Resources2.CryptoHelper.DecryptPayloadText(16096);
			chkStreaming.AutoSize = true;
			chkStreaming.Location = new Point(12, 21);
			chkStreaming.Name = Resources2.CryptoHelper.DecryptPayloadText(122418);
			chkStreaming.Size = new Size(62, 18);
			chkStreaming.TabIndex = 0;
			chkStreaming.Text = Resources2.CryptoHelper.DecryptPayloadText(28904);
			chkStreaming.CheckedChanged += new EventHandler(chkStreaming_CheckedChanged);
			numPort.Enabled = false;
			numPort.Increment = new decimal(new int[4]
			{
				8,
				0,
				0,
				0
			});
			numPort.Location = new Point(267, 17);
			numPort.Maximum = new decimal(new int[4]
			{
				65000,
				0,
				0,
				0
			});
			numPort.Minimum = new decimal(new int[4]
			{
				1000,
				0,
				0,
				0
			});
			numPort.Name = Resources2.CryptoHelper.DecryptPayloadText(122450);
			numPort.Size = new Size(79, 22);
			numPort.TabIndex = 1;
			numPort.TextAlign = HorizontalAlignment.Right;
			numPort.Value = new decimal(new int[4]
			{
				9000,
				0,
				0,
				0
			});
			numPort.ValueChanged += new EventHandler(numWidth_ValueChanged);
			lblPort.Location = new Point(204, 20);
			lblPort.Name = Resources2.CryptoHelper.DecryptPayloadText(63664);
			lblPort.Size = new Size(59, 16);
			lblPort.TabIndex = 14;
			lblPort.Text = Resources2.CryptoHelper.DecryptPayloadText(62750);
			AutoScaleBaseSize = new Size(6, 15);
			ClientSize = new Size(504, 469);
			Controls.AddRange(new Control[3]
			{
				grpStreams,
				grpStreaming,
				grpProfile
			});
			Name = Resources2.CryptoHelper.DecryptPayloadText(122472);
			Controls.SetChildIndex(grpProfile, 0);
			Controls.SetChildIndex(grpStreaming, 0);
			Controls.SetChildIndex(grpStreams, 0);
			grpProfile.ResumeLayout(false);
			grpProfile.PerformLayout();
			grpStreams.ResumeLayout(false);
			grpVideo.ResumeLayout(false);
			grpVideo.PerformLayout();
			((ISupportInitialize)trkKeyFrame).EndInit();
			((ISupportInitialize)numBitRate).EndInit();
			((ISupportInitialize)numFrameRate).EndInit();
			((ISupportInitialize)numHeight).EndInit();
			((ISupportInitialize)numWidth).EndInit();
			((ISupportInitialize)trkSmoothness).EndInit();
			grpAudio.ResumeLayout(false);
			grpStreamList.ResumeLayout(false);
			grpStreaming.ResumeLayout(false);
			grpStreaming.PerformLayout();
			((ISupportInitialize)numPort).EndInit();
			ResumeLayout(false);
		}

		/// <summary>
		/// Replaces the designer texts with localized ones; with a null provider the designer texts
		/// and default info format stay.
		/// </summary>
		private void ApplyLanguage()
		{
			if (m_Language != null)
			{
				lblProfileName.Text = m_Language.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(50138), Resources2.CryptoHelper.DecryptPayloadText(122508));
				chkAudio.Text = m_Language.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(602), Resources2.CryptoHelper.DecryptPayloadText(44866));
				chkVideo.Text = m_Language.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(602), Resources2.CryptoHelper.DecryptPayloadText(44820));
				grpStreamList.Text = m_Language.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(50138), Resources2.CryptoHelper.DecryptPayloadText(122528));
				grpAudio.Text = m_Language.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(602), Resources2.CryptoHelper.DecryptPayloadText(44866));
				lblAudioFormat.Text = m_Language.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(50138), Resources2.CryptoHelper.DecryptPayloadText(114250));
				grpVideo.Text = m_Language.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(602), Resources2.CryptoHelper.DecryptPayloadText(44820));
				lblWidth.Text = m_Language.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(50138), Resources2.CryptoHelper.DecryptPayloadText(31492));
				lblHeight.Text = m_Language.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(50138), Resources2.CryptoHelper.DecryptPayloadText(31506));
				chkVideoOption.Text = m_Language.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(50138), Resources2.CryptoHelper.DecryptPayloadText(122554));
				lblVideoFormat.Text = m_Language.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(50138), Resources2.CryptoHelper.DecryptPayloadText(114250));
				lblFrameRate.Text = m_Language.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(50138), Resources2.CryptoHelper.DecryptPayloadText(50158));
				lblFps.Text = m_Language.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(50138), Resources2.CryptoHelper.DecryptPayloadText(122572));
				lblBitRate.Text = m_Language.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(50138), Resources2.CryptoHelper.DecryptPayloadText(122582));
				lblKbps.Text = m_Language.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(602), Resources2.CryptoHelper.DecryptPayloadText(122606));
				lblSmoothness.Text = m_Language.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(50138), Resources2.CryptoHelper.DecryptPayloadText(113336));
				lblSmoothnessHint.Text = m_Language.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(50138), Resources2.CryptoHelper.DecryptPayloadText(112924));
				lblKeyFrame.Text = m_Language.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(50138), Resources2.CryptoHelper.DecryptPayloadText(122626));
				lblKeyFrameHint.Text = m_Language.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(50138), Resources2.CryptoHelper.DecryptPayloadText(122646));
				lblComplexity.Text = m_Language.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(50138), Resources2.CryptoHelper.DecryptPayloadText(121762));
				grpStreaming.Text = m_Language.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(50138), Resources2.CryptoHelper.DecryptPayloadText(16096));
				chkStreaming.Text = m_Language.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(602), Resources2.CryptoHelper.DecryptPayloadText(28904));
				lblPort.Text = m_Language.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(602), Resources2.CryptoHelper.DecryptPayloadText(62750));
				m_StreamInfoFormat = m_Language.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(50138), Resources2.CryptoHelper.DecryptPayloadText(122670));
				btnAudioMixer.Text = m_Language.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(50138), Resources2.CryptoHelper.DecryptPayloadText(122698));
			}
		}

		/// <summary>
		/// Interface entry point that does the same as SaveSettings.
		/// </summary>
		public void Save()
		{
			SaveSettings();
		}

		/// <summary>
		/// After this, SaveSettings does nothing because m_Settings is null.
		/// </summary>
		public void Release()
		{
			m_Settings = null;
		}

		/// <summary>
		/// Per-stream values are already in m_Settings, written live by the handlers, so only the
		/// form-level fields and the mixer need writing here.
		/// </summary>
		public void SaveSettings()
		{
			if (m_Settings != null)
			{
				m_Settings.ProfileName = txtProfileName.Text;
				m_Settings.Streaming = chkStreaming.Checked;
				m_Settings.StreamingPortNumber = (int)numPort.Value;
				// Skipped until CompressionSettings has been assigned, as only then does the mixer
				// copy exist.
				if (m_AudioMixerSettings != null)
				{
					// Checks the mixer copy against the selected audio format code, which is 0
					// when no format is selected, before it is copied back.
					Engine.Settings.MI2EncoderCompressionSettings.CheckAndUpdateAudioMixerSettings(GetSelectedAudioFormatCode(), m_AudioMixerSettings);
					if (m_CompressionSettings.AudioMixerSettings == null)
					{
						m_CompressionSettings.AudioMixerSettings = new Engine.Settings.MI2AudioMixerSettings();
					}
					m_AudioMixerSettings.CopyTo(m_CompressionSettings.AudioMixerSettings);
				}
				// Last step, so the caller's object receives the profile name, streaming flag and
				// port written just above.
				m_Settings.CopyTo(m_OriginalSettings);
			}
		}

		/// <summary>
		/// Requires Settings to have been assigned. m_LoadingCompleted stays false while controls
		/// are filled, since setting them raises the change handlers.
		/// </summary>
		public void LoadSettings()
		{
			m_LoadingCompleted = false;
			txtProfileName.Text = m_Settings.ProfileName;
			// An empty codec name means that media type is off; the else branch only picks default
			// combo items and leaves the checkbox as it is.
			if (m_Settings.AudioCodecName.Length != 0)
			{
				chkAudio.Checked = true;
				cmbAudioMode.SelectedItem = m_Settings.AudioMode;
				cmbAudioCodec.Enabled = true;
				cmbAudioCodec.SelectedItem = m_Settings.AudioCodecName;
			}
			else
			{
				cmbAudioMode.SelectedItem = Resources2.CryptoHelper.DecryptPayloadText(120700);
				cmbAudioCodec.SelectedItem = Resources2.CryptoHelper.DecryptPayloadText(68044);
			}
			if (m_Settings.VideoCodecName.Length != 0)
			{
				chkVideo.Checked = true;
				cmbVideoMode.SelectedItem = m_Settings.VideoMode;
				cmbVideoCodec.Enabled = true;
				cmbVideoCodec.SelectedItem = m_Settings.VideoCodecName;
			}
			else
			{
				cmbVideoMode.SelectedItem = Resources2.CryptoHelper.DecryptPayloadText(120700);
				cmbVideoCodec.SelectedItem = Resources2.CryptoHelper.DecryptPayloadText(120530);
			}
			// List entries are added in StreamConfig order, so a list index equals a StreamConfig
			// index everywhere in this class.
			lstStreams.Items.Clear();
			for (int i = 0; i < m_Settings.StreamCount; i++)
			{
				Engine.Settings.MI2WMStreamConfig item = (Engine.Settings.MI2WMStreamConfig)m_Settings.StreamConfig[i];
				lstStreams.Items.Add(FormatTargetBitRate(item));
			}
			if (lstStreams.Items.Count != 0)
			{
				// Selecting the first entry raises lstStreams_SelectedIndexChanged, which makes it
				// the current stream and shows it.
				lstStreams.SelectedIndex = 0;
			}
			chkStreaming.Checked = m_Settings.Streaming;
			numPort.Value = m_Settings.StreamingPortNumber;
			m_LoadingCompleted = true;
		}

		/// <summary>
		/// Only drops the working copy; the caller's object is unchanged because edits never
		/// reached it.
		/// </summary>
		public void CancelChanges()
		{
			Release();
		}

		/// <summary>
		/// Items bound to cmbAudioFormat are cast to NamedCodes.NamedCode; returns 0 when nothing
		/// is selected.
		/// </summary>
		private int GetSelectedAudioFormatCode()
		{
			if (cmbAudioFormat.SelectedItem != null)
			{
				NamedCodes.NamedCode namedCode = (NamedCodes.NamedCode)cmbAudioFormat.SelectedItem;
				return namedCode.GetCode();
			}
			return 0;
		}

		/// <summary>
		/// Reads the audio rate from the first three characters of the format name, for example
		/// "128…" gives 128. Returns 0 when audio is off or no format is set, and Convert throws if
		/// those characters aren't digits.
		/// </summary>
		private uint GetAudioBitRate(Engine.Settings.MI2WMStreamConfig e)
		{
			if (!chkAudio.Checked || string.IsNullOrEmpty(e.AudioFormatName))
			{
				return 0u;
			}
			return Convert.ToUInt32(e.AudioFormatName.Substring(0, 3));
		}

		/// <summary>
		/// Audio plus video (if checked), plus an amount stepped by range. For example, 64 audio +
		/// 300 video = 364, which is over 225, so the result is 373; 40 gives 44; totals of 4 or
		/// less are returned unchanged.
		/// </summary>
		private uint GetTotalBitRate(Engine.Settings.MI2WMStreamConfig e)
		{
			uint num = GetAudioBitRate(e);
			num += chkVideo.Checked ? e.VideoBitRate : 0u;
			if (num > 225)
			{
				num += 9u;
			}
			else if (num > 70)
			{
				num += 7u;
			}
			else if (num > 45)
			{
				num += 6u;
			}
			else if (num > 30)
			{
				num += 4u;
			}
			else if (num > 4)
			{
				num += 3u;
			}
			return num;
		}

		/// <summary>
		/// List entry text: the total from GetTotalBitRate followed by a fixed suffix.
		/// </summary>
		private string FormatTargetBitRate(Engine.Settings.MI2WMStreamConfig e)
		{
			return GetTotalBitRate(e).ToString() + Resources2.CryptoHelper.DecryptPayloadText(122722);
		}

		private string FormatStreamInfo(Engine.Settings.MI2WMStreamConfig e)
		{
			return string.Format(m_StreamInfoFormat, FormatTargetBitRate(e), e.VideoBitRate.ToString(), GetAudioBitRate(e).ToString());
		}

		/// <summary>
		/// Handlers fire as each control is set and write the same values back into
		/// m_CurrentStream, so the caller must assign m_CurrentStream before calling this.
		/// </summary>
		private void ShowStream(Engine.Settings.MI2WMStreamConfig e)
		{
			if (!string.IsNullOrEmpty(e.AudioFormatName))
			{
				cmbAudioFormat.SelectedValue = e.AudioFormatName;
			}
			else
			{
				// A stream with no audio format shows the first format in the list.
				cmbAudioFormat.SelectedIndex = 0;
			}
			numWidth.Value = e.VideoWidth;
			numHeight.Value = e.VideoHeight;
			cmbVideoFormat.SelectedItem = e.VideoFormatName;
			// Called directly because setting SelectedItem to the item already selected raises no
			// event, and the frame-rate box would then not be refreshed.
			cmbVideoFormat_SelectedIndexChanged(this, new EventArgs());
			numBitRate.Value = e.VideoBitRate;
			trkSmoothness.Value = (int)e.VideoSmoothness;
			trkKeyFrame.Value = (int)e.VideoKeyFrame;
			// Values 0 to 5 select the six complexity items in order; any other value leaves the
			// current selection.
			switch (e.VideoComplexity)
			{
			case 0u:
				cmbComplexity.SelectedItem = Resources2.CryptoHelper.DecryptPayloadText(112772);
				break;
			case 1u:
				cmbComplexity.SelectedItem = Resources2.CryptoHelper.DecryptPayloadText(121010);
				break;
			case 2u:
				cmbComplexity.SelectedItem = Resources2.CryptoHelper.DecryptPayloadText(112788);
				break;
			case 3u:
				cmbComplexity.SelectedItem = Resources2.CryptoHelper.DecryptPayloadText(121022);
				break;
			case 4u:
				cmbComplexity.SelectedItem = Resources2.CryptoHelper.DecryptPayloadText(112800);
				break;
			case 5u:
				cmbComplexity.SelectedItem = Resources2.CryptoHelper.DecryptPayloadText(6054);
				break;
			}
		}

		private void ClearStream()
		{
			lblStreamInfo.Text = Resources2.CryptoHelper.DecryptPayloadText(122736);
			// Shows a fresh default config so the controls reset; that config is not added to
			// m_Settings.
			ShowStream(new Engine.Settings.MI2WMStreamConfig());
		}

		/// <summary>
		/// Out-of-range indexes are ignored, including the -1 that SelectedIndex gives when nothing
		/// is selected.
		/// </summary>
		public void UpdateTargetBitRate(int _index)
		{
			if (_index >= 0 && _index < lstStreams.Items.Count)
			{
				lstStreams.Items[_index] = FormatTargetBitRate((Engine.Settings.MI2WMStreamConfig)m_Settings.StreamConfig[_index]);
			}
		}

		private void lstStreams_SelectedIndexChanged(object e, EventArgs m)
		{
			int selectedIndex = lstStreams.SelectedIndex;
			// With no selection, nulling m_CurrentStream stops the handlers from writing into a
			// stream.
			if (selectedIndex < 0)
			{
				btnRemoveStream.Enabled = false;
				m_CurrentStream = null;
				return;
			}
			m_CurrentStream = (Engine.Settings.MI2WMStreamConfig)m_Settings.StreamConfig[selectedIndex];
			btnRemoveStream.Enabled = true;
			lblStreamInfo.Text = FormatStreamInfo(m_CurrentStream);
			// Group enabling follows the audio and video checkboxes, so an unchecked type stays
			// read-only even for a selected stream.
			grpAudio.Enabled = chkAudio.Checked;
			grpVideo.Enabled = chkVideo.Checked;
			ShowStream(m_CurrentStream);
		}

		/// <summary>
		/// The first two formats force a fixed rate (25 and 29.97) and lock the box. The third
		/// unlocks it and shows the stored rate, which is kept in hundredths: 2997 is shown as
		/// 29.97. Setting the value raises numFrameRate_ValueChanged, which stores it back.
		/// </summary>
		private void cmbVideoFormat_SelectedIndexChanged(object e, EventArgs m)
		{
			if (m_CurrentStream != null)
			{
				string text = cmbVideoFormat.SelectedItem.ToString();
				m_CurrentStream.VideoFormatName = text;
				if (text == Resources2.CryptoHelper.DecryptPayloadText(114336))
				{
					numFrameRate.Value = new decimal(25);
					numFrameRate.Enabled = false;
				}
				else if (text == Resources2.CryptoHelper.DecryptPayloadText(114324))
				{
					numFrameRate.Value = new decimal(2997, 0, 0, false, 2);
					numFrameRate.Enabled = false;
				}
				else if (text == Resources2.CryptoHelper.DecryptPayloadText(35156))
				{
					numFrameRate.Enabled = true;
					numFrameRate.Value = new decimal((double)m_CurrentStream.VideoFrameRate / 100.0);
				}
			}
		}

		private void numFrameRate_ValueChanged(object e, EventArgs m)
		{
			if (m_CurrentStream != null)
			{
				// Stored in hundredths: 29.97 becomes 2997.
				m_CurrentStream.VideoFrameRate = (int)((float)numFrameRate.Value * 100f);
			}
		}

		/// <summary>
		/// Also wired to Leave. After storing, the list label is refreshed because the total
		/// includes the video rate; the box is limited to 1–100000.
		/// </summary>
		private void numBitRate_ValueChanged(object e, EventArgs m)
		{
			if (m_CurrentStream != null)
			{
				m_CurrentStream.VideoBitRate = (uint)numBitRate.Value;
				UpdateTargetBitRate(lstStreams.SelectedIndex);
			}
		}

		/// <summary>
		/// Rounds up to a multiple of 8: 13 has remainder 5, so 13 + 3 = 16. Writing the value back
		/// raises this handler again, but the second pass finds remainder 0. The box maximum of
		/// 8000 is itself a multiple of 8, so rounding never exceeds it.
		/// </summary>
		private void numWidth_ValueChanged(object e, EventArgs m)
		{
			if (m_CurrentStream != null)
			{
				int size = (int)numWidth.Value;
				int remainder = size % 8;
				if (remainder != 0)
				{
					size += 8 - remainder;
				}
				numWidth.Value = size;
				m_CurrentStream.VideoWidth = (uint)size;
			}
		}

		/// <summary>
		/// Same rounding as width: 100 has remainder 4 and becomes 104.
		/// </summary>
		private void numHeight_ValueChanged(object e, EventArgs m)
		{
			if (m_CurrentStream != null)
			{
				int size = (int)numHeight.Value;
				int remainder = size % 8;
				if (remainder != 0)
				{
					size += 8 - remainder;
				}
				numHeight.Value = size;
				m_CurrentStream.VideoHeight = (uint)size;
			}
		}

		/// <summary>
		/// The trackbar range is 0 to 100.
		/// </summary>
		private void trkSmoothness_ValueChanged(object e, EventArgs m)
		{
			if (m_CurrentStream != null)
			{
				m_CurrentStream.VideoSmoothness = (uint)trkSmoothness.Value;
			}
		}

		/// <summary>
		/// Reverse of the switch in ShowStream: the six items map to complexity 0 to 5 in list
		/// order.
		/// </summary>
		private void cmbComplexity_SelectedIndexChanged(object e, EventArgs m)
		{
			if (m_CurrentStream != null)
			{
				string text = cmbComplexity.SelectedItem.ToString();
				if (text == Resources2.CryptoHelper.DecryptPayloadText(112772))
				{
					m_CurrentStream.VideoComplexity = 0u;
				}
				else if (text == Resources2.CryptoHelper.DecryptPayloadText(121010))
				{
					m_CurrentStream.VideoComplexity = 1u;
				}
				else if (text == Resources2.CryptoHelper.DecryptPayloadText(112788))
				{
					m_CurrentStream.VideoComplexity = 2u;
				}
				else if (text == Resources2.CryptoHelper.DecryptPayloadText(121022))
				{
					m_CurrentStream.VideoComplexity = 3u;
				}
				else if (text == Resources2.CryptoHelper.DecryptPayloadText(112800))
				{
					m_CurrentStream.VideoComplexity = 4u;
				}
				else if (text == Resources2.CryptoHelper.DecryptPayloadText(6054))
				{
					m_CurrentStream.VideoComplexity = 5u;
				}
			}
		}

		/// <summary>
		/// The trackbar range is 3 to 30.
		/// </summary>
		private void trkKeyFrame_ValueChanged(object e, EventArgs m)
		{
			if (m_CurrentStream != null)
			{
				m_CurrentStream.VideoKeyFrame = (uint)trkKeyFrame.Value;
			}
		}

		/// <summary>
		/// Unchecking stores an empty codec name, which LoadSettings reads as video off.
		/// </summary>
		private void chkVideo_CheckedChanged(object e, EventArgs m)
		{
			if (chkVideo.Checked)
			{
				cmbVideoCodec.Enabled = true;
				grpVideo.Enabled = true;
				if (cmbVideoCodec.SelectedItem != null)
				{
					m_Settings.VideoMode = cmbVideoMode.SelectedItem.ToString();
					m_Settings.VideoCodecName = cmbVideoCodec.SelectedItem.ToString();
				}
			}
			else
			{
				cmbVideoCodec.Enabled = false;
				grpVideo.Enabled = false;
				m_Settings.VideoCodecName = string.Empty;
			}
			// Every list label is rebuilt because GetTotalBitRate counts video only while it is
			// checked.
			for (int i = 0; i < m_Settings.StreamConfig.Count; i++)
			{
				UpdateTargetBitRate(i);
			}
		}

		/// <summary>
		/// Mirrors chkVideo_CheckedChanged for audio, with an extra format lookup.
		/// </summary>
		private void chkAudio_CheckedChanged(object e, EventArgs m)
		{
			if (chkAudio.Checked)
			{
				cmbAudioCodec.Enabled = true;
				grpAudio.Enabled = true;
				if (cmbAudioCodec.SelectedItem != null)
				{
					m_Settings.AudioMode = cmbAudioMode.SelectedItem.ToString();
					m_Settings.AudioCodecName = cmbAudioCodec.SelectedItem.ToString();
					// Re-look up the formats only when they were never looked up for this codec, so that
					// re-ticking keeps the current stream's format.
					if (cmbAudioFormat.Items.Count == 0)
					{
						cmbAudioCodec_SelectedIndexChanged(this, EventArgs.Empty);
					}
				}
			}
			else
			{
				cmbAudioCodec.Enabled = false;
				grpAudio.Enabled = false;
				m_Settings.AudioCodecName = string.Empty;
			}
			// Labels are rebuilt because GetAudioBitRate returns 0 while audio is unchecked.
			for (int i = 0; i < m_Settings.StreamConfig.Count; i++)
			{
				UpdateTargetBitRate(i);
			}
		}

		private void cmbAudioFormat_SelectedIndexChanged(object e, EventArgs m)
		{
			if (m_CurrentStream != null)
			{
				// Rebinding the list in cmbAudioCodec_SelectedIndexChanged also raises this, so
				// the current stream takes the first format of the new codec.
				m_CurrentStream.AudioFormatName = cmbAudioFormat.SelectedValue as string;
				UpdateTargetBitRate(lstStreams.SelectedIndex);
			}
		}

		private void cmbAudioCodec_SelectedIndexChanged(object e, EventArgs m)
		{
			if (chkAudio.Checked)
			{
				m_Settings.AudioCodecName = cmbAudioCodec.SelectedItem.ToString();
			}
			// DataSource must be cleared before Items.Clear, because a bound ComboBox does not
			// allow its Items to be changed.
			cmbAudioFormat.DataSource = null;
			cmbAudioFormat.Items.Clear();
			cmbAudioFormat.DisplayMember = Resources2.CryptoHelper.DecryptPayloadText(6292);
			cmbAudioFormat.ValueMember = Resources2.CryptoHelper.DecryptPayloadText(6292);
			// Display and value members are set before binding so SelectedValue gives the member
			// used as the format name.
			cmbAudioFormat.DataSource = Catalog.CatalogLookup.GetItems(m_Settings.AudioCodecName);
		}

		private void cmbVideoCodec_SelectedIndexChanged(object e, EventArgs m)
		{
			if (chkVideo.Checked)
			{
				m_Settings.VideoCodecName = cmbVideoCodec.SelectedItem.ToString();
			}
		}

		private void cmbVideoMode_SelectedIndexChanged(object e, EventArgs m)
		{
			if (chkVideo.Checked)
			{
				m_Settings.VideoMode = cmbVideoMode.SelectedItem.ToString();
			}
		}

		private void cmbAudioMode_SelectedIndexChanged(object e, EventArgs m)
		{
			if (chkAudio.Checked)
			{
				m_Settings.AudioMode = cmbAudioMode.SelectedItem.ToString();
			}
		}

		/// <summary>
		/// Only reachable with a selection, since the button is disabled at index -1. count is
		/// taken before removal, and the list and StreamConfig are kept in step.
		/// </summary>
		private void btnRemoveStream_Click(object e, EventArgs m)
		{
			int selectedIndex = lstStreams.SelectedIndex;
			int count = lstStreams.Items.Count;
			m_Settings.StreamConfig.RemoveAt(selectedIndex);
			m_Settings.StreamCount--;
			lstStreams.Items.RemoveAt(selectedIndex);
			// If entries remain, the same index is reselected, or the new last one: with 3
			// entries, removing index 2 gives count - 2 = 1, so index 1 is selected.
			if (count != 1)
			{
				int val = count - 2;
				lstStreams.SelectedIndex = ((selectedIndex <= val) ? selectedIndex : val);
				return;
			}
			// The last stream was removed, so the groups are disabled and reset to defaults.
			grpAudio.Enabled = false;
			grpVideo.Enabled = false;
			ClearStream();
		}

		private void btnAddStream_Click(object e, EventArgs m)
		{
			Engine.Settings.MI2WMStreamConfig streamConfig = new Engine.Settings.MI2WMStreamConfig();
			m_Settings.StreamConfig.Add(streamConfig);
			m_Settings.StreamCount++;
			// Items.Add returns the new index; selecting it raises
			// lstStreams_SelectedIndexChanged, which makes the new config current.
			int selectedIndex = lstStreams.Items.Add(FormatTargetBitRate(streamConfig));
			lstStreams.SelectedIndex = selectedIndex;
		}

		private void chkStreaming_CheckedChanged(object e, EventArgs m)
		{
			numPort.Enabled = chkStreaming.Checked;
		}

		protected override bool OnSave(Engine.Settings.MI2EncoderCompressionSettings _settings, string _filename)
		{
			// The working copy is attached before SaveSettings, so the file gets the edited
			// values; the method returns true without checking the write.
			_settings.WM = m_Settings;
			_settings.Format = 2;
			SaveSettings();
			Engine.Settings.MI2EncoderCompressionSettings.Save(_settings, _filename, true);
			return true;
		}

		private void btnAudioMixer_Click(object e, EventArgs m)
		{
			// Saves first so the mixer copy has been checked against the selected audio format
			// before the dialog edits it.
			SaveSettings();
			// The dialog is given the working mixer copy, which reaches the compression settings
			// on the next SaveSettings.
			FrmAudioChannelMixSettings frmAudioChannelMixSettings = new FrmAudioChannelMixSettings(m_AudioMixerSettings, m_Language);
			frmAudioChannelMixSettings.ShowDialog();
		}
	}
}
