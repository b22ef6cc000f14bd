/*
 * A form for editing a DV compression settings object held in m_Settings, through video and audio
 * combo boxes. Assigning a non-null object to the Settings property, directly or through the ref
 * constructor, stores it and calls LoadSettings to copy its fields into the controls. SaveSettings
 * copies the selections back, mostly as raw indexes. OnSave attaches the object to the encoder
 * settings, marks the format as DV, refreshes the object from the controls and then writes the
 * file. Release and CancelChanges drop the reference, after which SaveSettings returns without
 * doing anything.
 */
#region using

using System;
using System.Drawing;
using System.Windows.Forms;

using Engine.Settings;
using Engine.Utility;
using Engine.Utility.Language;

using Ingest.Services;
using Elnenor.Forms.Controls;

#endregion

namespace Engine.Forms.Settings
{
	/// <summary>
	/// Summary description for FrmMI2DVCompressionSettings.
	/// </summary>
	public class FrmMI2DVCompressionSettings : FrmMI2CompressionSettingsBase, IFrmMI2SettingsBase
	{
		#region Designer

		/// <summary>
		/// Null until Settings receives a non-null value; LoadSettings and
		/// ApplyVideoStandartToControls read it without a null check, so they must only run after
		/// assignment.
		/// </summary>
		private MI2DVSettings m_Settings = null;
		private MtsGroupBox groupBoxVideoBasic;
		private MtsGroupBox groupBoxAudioBasic;
		private MtsComboBox MtsTextBox4;
		private MtsComboBox MtsComboBox4;
		private MtsComboBox comboBoxUseAudioCompression;
		private MtsComboBox comboBoxChannels;
		private MtsComboBox comboBoxSampleRate;
		private ObmenoTextBox textBoxBitrate;
		private MtsComboBox comboBoxAspectRatio;
		private MtsComboBox comboBoxVideoStandart;
		private MtsComboBox comboBoxFormat;
		private MtsLabel mtsLabel5;
		private MtsLabel mtsLabel2;
		private MtsLabel mtsLabel1;
		private MtsLabel mtsLabel3;
		private MtsLabel mtsLabel9;
		private MtsLabel labelUseAudio;
		private MtsLabel labelChannels;
		private MtsLabel mtsLabel4;
		private MtsLabel mtsLabelPAL;
		private MtsLabel mtsLabel6;
		private ObmenoTextBox mtsTextBox1;
		private ObmenoTextBox mtsTextBox2;
		private MtsLabel mtsLabelNTSC;
		private ObmenoTextBox mtsTextBoxNTSC;
		private System.Windows.Forms.Label label1;
		private ComboBox comboBoxFieldSwap;
		private MtsComboBox comboBoxInterlacing;
		#endregion

		public event EventHandler BeforeSaveSettings;

		public FrmMI2DVCompressionSettings() : base()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Runs after InitializeComponent because it overwrites the label texts and combo items
			// created there.
			SetLanguage();
		}

		public FrmMI2DVCompressionSettings(ref MI2DVSettings _settings) : this()
		{
			// Goes through the property setter, so LoadSettings fills the controls; a null
			// argument leaves the designer defaults in place.
			Settings = _settings;

		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBoxVideoBasic = new Elnenor.Forms.Controls.MtsGroupBox();
			this.comboBoxInterlacing = new Elnenor.Forms.Controls.MtsComboBox();
			this.mtsLabel5 = new Elnenor.Forms.Controls.MtsLabel();
			this.mtsLabel2 = new Elnenor.Forms.Controls.MtsLabel();
			this.mtsLabel1 = new Elnenor.Forms.Controls.MtsLabel();
			this.label1 = new Elnenor.Forms.Controls.MtsLabel();
			this.mtsLabel3 = new Elnenor.Forms.Controls.MtsLabel();
			this.comboBoxAspectRatio = new Elnenor.Forms.Controls.MtsComboBox();
			this.comboBoxVideoStandart = new Elnenor.Forms.Controls.MtsComboBox();
			this.comboBoxFieldSwap = new Elnenor.Forms.Controls.MtsComboBox();
			this.comboBoxFormat = new Elnenor.Forms.Controls.MtsComboBox();
			this.mtsLabel9 = new Elnenor.Forms.Controls.MtsLabel();
			this.mtsLabel6 = new Elnenor.Forms.Controls.MtsLabel();
			this.mtsTextBox1 = new Elnenor.Forms.Controls.ObmenoTextBox();
			this.mtsTextBox2 = new Elnenor.Forms.Controls.ObmenoTextBox();
			this.mtsLabelNTSC = new Elnenor.Forms.Controls.MtsLabel();
			this.mtsTextBoxNTSC = new Elnenor.Forms.Controls.ObmenoTextBox();
			this.groupBoxAudioBasic = new Elnenor.Forms.Controls.MtsGroupBox();
			this.textBoxBitrate = new Elnenor.Forms.Controls.ObmenoTextBox();
			this.comboBoxUseAudioCompression = new Elnenor.Forms.Controls.MtsComboBox();
			this.labelUseAudio = new Elnenor.Forms.Controls.MtsLabel();
			this.labelChannels = new Elnenor.Forms.Controls.MtsLabel();
			this.mtsLabel4 = new Elnenor.Forms.Controls.MtsLabel();
			this.mtsLabelPAL = new Elnenor.Forms.Controls.MtsLabel();
			this.comboBoxChannels = new Elnenor.Forms.Controls.MtsComboBox();
			this.comboBoxSampleRate = new Elnenor.Forms.Controls.MtsComboBox();
			this.MtsTextBox4 = new Elnenor.Forms.Controls.MtsComboBox();
			this.MtsComboBox4 = new Elnenor.Forms.Controls.MtsComboBox();
			this.groupBoxVideoBasic.SuspendLayout();
			this.groupBoxAudioBasic.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxVideoBasic
			// 
			this.groupBoxVideoBasic.Controls.Add(this.comboBoxInterlacing);
			this.groupBoxVideoBasic.Controls.Add(this.mtsLabel5);
			this.groupBoxVideoBasic.Controls.Add(this.mtsLabel2);
			this.groupBoxVideoBasic.Controls.Add(this.mtsLabel1);
			this.groupBoxVideoBasic.Controls.Add(this.label1);
			this.groupBoxVideoBasic.Controls.Add(this.mtsLabel3);
			this.groupBoxVideoBasic.Controls.Add(this.comboBoxAspectRatio);
			this.groupBoxVideoBasic.Controls.Add(this.comboBoxVideoStandart);
			this.groupBoxVideoBasic.Controls.Add(this.comboBoxFieldSwap);
			this.groupBoxVideoBasic.Controls.Add(this.comboBoxFormat);
			this.groupBoxVideoBasic.Controls.Add(this.mtsLabel9);
			this.groupBoxVideoBasic.Controls.Add(this.mtsLabel6);
			this.groupBoxVideoBasic.Controls.Add(this.mtsTextBox1);
			this.groupBoxVideoBasic.Controls.Add(this.mtsTextBox2);
			this.groupBoxVideoBasic.Controls.Add(this.mtsLabelNTSC);
			this.groupBoxVideoBasic.Controls.Add(this.mtsTextBoxNTSC);
			this.groupBoxVideoBasic.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBoxVideoBasic.Location = new System.Drawing.Point(0, 0);
			this.groupBoxVideoBasic.Name = "groupBoxVideoBasic";
			this.groupBoxVideoBasic.Size = new System.Drawing.Size(508, 194);
			this.groupBoxVideoBasic.TabIndex = 0;
			this.groupBoxVideoBasic.TabStop = false;
			this.groupBoxVideoBasic.Text = "Video Settings";
			// 
			// comboBoxInterlacing
			// 
			this.comboBoxInterlacing.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxInterlacing.Items.AddRange(new object[] {
            "Progressive",
            "Interlaced"});
			this.comboBoxInterlacing.Location = new System.Drawing.Point(134, 26);
			this.comboBoxInterlacing.Name = "comboBoxInterlacing";
			this.comboBoxInterlacing.Size = new System.Drawing.Size(121, 22);
			this.comboBoxInterlacing.TabIndex = 1;
			this.comboBoxInterlacing.SelectedIndexChanged += new System.EventHandler(this.comboBoxInterlacing_SelectedIndexChanged);
			// 
			// mtsLabel5
			// 
			this.mtsLabel5.Location = new System.Drawing.Point(8, 26);
			this.mtsLabel5.Name = "mtsLabel5";
			this.mtsLabel5.Size = new System.Drawing.Size(121, 34);
			this.mtsLabel5.TabIndex = 0;
			this.mtsLabel5.Text = "Interlacing";
			// 
			// mtsLabel2
			// 
			this.mtsLabel2.Location = new System.Drawing.Point(8, 98);
			this.mtsLabel2.Name = "mtsLabel2";
			this.mtsLabel2.Size = new System.Drawing.Size(121, 24);
			this.mtsLabel2.TabIndex = 0;
			this.mtsLabel2.Text = "Video standart";
			// 
			// mtsLabel1
			// 
			this.mtsLabel1.Location = new System.Drawing.Point(7, 66);
			this.mtsLabel1.Name = "mtsLabel1";
			this.mtsLabel1.Size = new System.Drawing.Size(120, 21);
			this.mtsLabel1.TabIndex = 0;
			this.mtsLabel1.Text = "Field swap";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(263, 31);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(112, 24);
			this.label1.TabIndex = 0;
			this.label1.Text = "116 only:";
			// 
			// mtsLabel3
			// 
			this.mtsLabel3.Location = new System.Drawing.Point(263, 62);
			this.mtsLabel3.Name = "mtsLabel3";
			this.mtsLabel3.Size = new System.Drawing.Size(112, 24);
			this.mtsLabel3.TabIndex = 0;
			this.mtsLabel3.Text = "Field mapping";
			// 
			// comboBoxAspectRatio
			// 
			this.comboBoxAspectRatio.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxAspectRatio.Items.AddRange(new object[] {
            "1x1 Square",
            "4x3"});
			this.comboBoxAspectRatio.Location = new System.Drawing.Point(134, 95);
			this.comboBoxAspectRatio.Name = "comboBoxAspectRatio";
			this.comboBoxAspectRatio.Size = new System.Drawing.Size(121, 22);
			this.comboBoxAspectRatio.TabIndex = 5;
			// 
			// comboBoxVideoStandart
			// 
			this.comboBoxVideoStandart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxVideoStandart.Items.AddRange(new object[] {
            "NTSC",
            "PAL"});
			this.comboBoxVideoStandart.Location = new System.Drawing.Point(134, 64);
			this.comboBoxVideoStandart.Name = "comboBoxVideoStandart";
			this.comboBoxVideoStandart.Size = new System.Drawing.Size(84, 22);
			this.comboBoxVideoStandart.TabIndex = 3;
			this.comboBoxVideoStandart.SelectedIndexChanged += new System.EventHandler(this.comboBoxVideoStandart_SelectedIndexChanged);
			// 
			// comboBoxFieldSwap
			// 
			this.comboBoxFieldSwap.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxFieldSwap.Enabled = false;
			this.comboBoxFieldSwap.Items.AddRange(new object[] {
            "Disabled",
            "Enabled"});
			this.comboBoxFieldSwap.Location = new System.Drawing.Point(385, 26);
			this.comboBoxFieldSwap.Name = "comboBoxFieldSwap";
			this.comboBoxFieldSwap.Size = new System.Drawing.Size(114, 22);
			this.comboBoxFieldSwap.TabIndex = 2;
			// 
			// comboBoxFormat
			// 
			this.comboBoxFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxFormat.Items.AddRange(new object[] {
            "SD 4x3",
            "SD 16x9",
            "HD 4x3"});
			this.comboBoxFormat.Location = new System.Drawing.Point(385, 57);
			this.comboBoxFormat.Name = "comboBoxFormat";
			this.comboBoxFormat.Size = new System.Drawing.Size(114, 22);
			this.comboBoxFormat.TabIndex = 4;
			// 
			// mtsLabel9
			// 
			this.mtsLabel9.Location = new System.Drawing.Point(8, 131);
			this.mtsLabel9.Name = "mtsLabel9";
			this.mtsLabel9.Size = new System.Drawing.Size(117, 24);
			this.mtsLabel9.TabIndex = 0;
			this.mtsLabel9.Text = "Framerate";
			// 
			// mtsLabel6
			// 
			this.mtsLabel6.Location = new System.Drawing.Point(263, 127);
			this.mtsLabel6.Name = "mtsLabel6";
			this.mtsLabel6.Size = new System.Drawing.Size(111, 20);
			this.mtsLabel6.TabIndex = 0;
			this.mtsLabel6.Text = "Duration";
			// 
			// mtsTextBox1
			// 
			this.mtsTextBox1.Location = new System.Drawing.Point(134, 126);
			this.mtsTextBox1.Name = "mtsTextBox1";
			this.mtsTextBox1.ReadOnly = true;
			this.mtsTextBox1.Size = new System.Drawing.Size(84, 22);
			this.mtsTextBox1.TabIndex = 6;
			// 
			// mtsTextBox2
			// 
			this.mtsTextBox2.Location = new System.Drawing.Point(385, 120);
			this.mtsTextBox2.Name = "mtsTextBox2";
			this.mtsTextBox2.ReadOnly = true;
			this.mtsTextBox2.Size = new System.Drawing.Size(101, 22);
			this.mtsTextBox2.TabIndex = 7;
			// 
			// mtsLabelNTSC
			// 
			this.mtsLabelNTSC.Location = new System.Drawing.Point(8, 163);
			this.mtsLabelNTSC.Name = "mtsLabelNTSC";
			this.mtsLabelNTSC.Size = new System.Drawing.Size(119, 25);
			this.mtsLabelNTSC.TabIndex = 0;
			this.mtsLabelNTSC.Text = "Frames";
			// 
			// mtsTextBoxNTSC
			// 
			this.mtsTextBoxNTSC.Location = new System.Drawing.Point(134, 158);
			this.mtsTextBoxNTSC.Name = "mtsTextBoxNTSC";
			this.mtsTextBoxNTSC.ReadOnly = true;
			this.mtsTextBoxNTSC.Size = new System.Drawing.Size(84, 22);
			this.mtsTextBoxNTSC.TabIndex = 8;
			// 
			// groupBoxAudioBasic
			// 
			this.groupBoxAudioBasic.Controls.Add(this.textBoxBitrate);
			this.groupBoxAudioBasic.Controls.Add(this.comboBoxUseAudioCompression);
			this.groupBoxAudioBasic.Controls.Add(this.labelUseAudio);
			this.groupBoxAudioBasic.Controls.Add(this.labelChannels);
			this.groupBoxAudioBasic.Controls.Add(this.mtsLabel4);
			this.groupBoxAudioBasic.Controls.Add(this.mtsLabelPAL);
			this.groupBoxAudioBasic.Controls.Add(this.comboBoxChannels);
			this.groupBoxAudioBasic.Controls.Add(this.comboBoxSampleRate);
			this.groupBoxAudioBasic.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBoxAudioBasic.Location = new System.Drawing.Point(0, 194);
			this.groupBoxAudioBasic.Name = "groupBoxAudioBasic";
			this.groupBoxAudioBasic.Size = new System.Drawing.Size(508, 96);
			this.groupBoxAudioBasic.TabIndex = 1;
			this.groupBoxAudioBasic.TabStop = false;
			this.groupBoxAudioBasic.Text = "Audio settings";
			// 
			// textBoxBitrate
			// 
			this.textBoxBitrate.Location = new System.Drawing.Point(385, 59);
			this.textBoxBitrate.Name = "textBoxBitrate";
			this.textBoxBitrate.ReadOnly = true;
			this.textBoxBitrate.Size = new System.Drawing.Size(84, 22);
			this.textBoxBitrate.TabIndex = 4;
			this.textBoxBitrate.Text = "339000 bps";
			// 
			// comboBoxUseAudioCompression
			// 
			this.comboBoxUseAudioCompression.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxUseAudioCompression.Items.AddRange(new object[] {
            "None",
            "MPEG2 Layer 2",
            "Dolby AC-3"});
			this.comboBoxUseAudioCompression.Location = new System.Drawing.Point(126, 26);
			this.comboBoxUseAudioCompression.Name = "comboBoxUseAudioCompression";
			this.comboBoxUseAudioCompression.Size = new System.Drawing.Size(121, 22);
			this.comboBoxUseAudioCompression.TabIndex = 1;
			// 
			// labelUseAudio
			// 
			this.labelUseAudio.Location = new System.Drawing.Point(8, 26);
			this.labelUseAudio.Name = "labelUseAudio";
			this.labelUseAudio.Size = new System.Drawing.Size(112, 32);
			this.labelUseAudio.TabIndex = 5;
			this.labelUseAudio.Text = "Use Audio";
			// 
			// labelChannels
			// 
			this.labelChannels.Location = new System.Drawing.Point(8, 63);
			this.labelChannels.Name = "labelChannels";
			this.labelChannels.Size = new System.Drawing.Size(112, 24);
			this.labelChannels.TabIndex = 4;
			this.labelChannels.Text = "Channels";
			// 
			// mtsLabel4
			// 
			this.mtsLabel4.Location = new System.Drawing.Point(250, 26);
			this.mtsLabel4.Name = "mtsLabel4";
			this.mtsLabel4.Size = new System.Drawing.Size(130, 24);
			this.mtsLabel4.TabIndex = 2;
			this.mtsLabel4.Text = "Audio Settings";
			// 
			// mtsLabelPAL
			// 
			this.mtsLabelPAL.Location = new System.Drawing.Point(253, 62);
			this.mtsLabelPAL.Name = "mtsLabelPAL";
			this.mtsLabelPAL.Size = new System.Drawing.Size(121, 24);
			this.mtsLabelPAL.TabIndex = 3;
			this.mtsLabelPAL.Text = "Bitrate";
			// 
			// comboBoxChannels
			// 
			this.comboBoxChannels.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxChannels.Items.AddRange(new object[] {
            "1",
            "2"});
			this.comboBoxChannels.Location = new System.Drawing.Point(126, 62);
			this.comboBoxChannels.Name = "comboBoxChannels";
			this.comboBoxChannels.Size = new System.Drawing.Size(121, 22);
			this.comboBoxChannels.TabIndex = 3;
			// 
			// comboBoxSampleRate
			// 
			this.comboBoxSampleRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxSampleRate.Items.AddRange(new object[] {
            "32000",
            "44100",
            "48000"});
			this.comboBoxSampleRate.Location = new System.Drawing.Point(385, 23);
			this.comboBoxSampleRate.Name = "comboBoxSampleRate";
			this.comboBoxSampleRate.Size = new System.Drawing.Size(84, 22);
			this.comboBoxSampleRate.TabIndex = 2;
			// 
			// MtsTextBox4
			// 
			this.MtsTextBox4.Location = new System.Drawing.Point(0, 0);
			this.MtsTextBox4.Name = "MtsTextBox4";
			this.MtsTextBox4.Size = new System.Drawing.Size(121, 21);
			this.MtsTextBox4.TabIndex = 0;
			// 
			// MtsComboBox4
			// 
			this.MtsComboBox4.Location = new System.Drawing.Point(0, 0);
			this.MtsComboBox4.Name = "MtsComboBox4";
			this.MtsComboBox4.Size = new System.Drawing.Size(121, 21);
			this.MtsComboBox4.TabIndex = 0;
			// 
			// FrmMI2DVCompressionSettings
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.ClientSize = new System.Drawing.Size(508, 400);
			this.Controls.Add(this.groupBoxAudioBasic);
			this.Controls.Add(this.groupBoxVideoBasic);
			this.Name = "FrmMI2DVCompressionSettings";
			this.Controls.SetChildIndex(this.groupBoxVideoBasic, 0);
			this.Controls.SetChildIndex(this.groupBoxAudioBasic, 0);
			this.groupBoxVideoBasic.ResumeLayout(false);
			this.groupBoxVideoBasic.PerformLayout();
			this.groupBoxAudioBasic.ResumeLayout(false);
			this.groupBoxAudioBasic.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		#region Event handling

		private void SetLanguage()
		{
			IObmenoLanguageProvider _lp = ServiceLocator.GetService<IObmenoLanguageProvider>();
			// With no language provider registered, the designer's English texts stay unchanged.
			if (_lp == null)
				return;

			groupBoxVideoBasic.Text = _lp.GetStatement("Settings.Compression.MI2DV", "tabp_settings_general_commonVideo");

			mtsLabel5.Text = _lp.GetStatement("Settings.Compression.MI2DV", "label_settings_compression_video_interlacing");
			mtsLabel1.Text = _lp.GetStatement("Settings.Compression.MI2DV", "label_settings_compression_video_field_swap");
			mtsLabel2.Text = _lp.GetStatement("Settings.Compression.MI2DV", "label_settings_compression_video_video_standard");
			mtsLabel9.Text = _lp.GetStatement("Settings.Compression.MI2DV", "label_settings_compression_video_framerate");
			mtsLabelNTSC.Text = _lp.GetStatement("Settings.Compression.MI2DV", "label_settings_compression_video_frames");
			label1.Text = _lp.GetStatement("Settings.Compression.MI2DV", "label_settings_compression_video_DVSD_only");
			mtsLabel3.Text = _lp.GetStatement("Settings.Compression.MI2DV", "label_settings_compression_video_field_mapping");
			mtsLabel6.Text = _lp.GetStatement("Settings.Compression.MI2DV", "label_settings_compression_video_duration");
			
			groupBoxAudioBasic.Text = _lp.GetStatement("Settings.Compression.MI2DV", "label_settings_compression_audio");
			labelUseAudio.Text = _lp.GetStatement("Settings.Compression.MI2DV", "label_settings_compression_audio_useAudio");
			labelChannels.Text = _lp.GetStatement("Settings.Compression.MI2DV", "Channels");
			mtsLabel4.Text = _lp.GetStatement("Settings.Compression.MI2DV", "label_settings_compression_audio_audioSettings");
			mtsLabelPAL.Text = _lp.GetStatement("Settings.Compression.MI2DV", "label_settings_compression_audio_bitrate");

			// Replaces the three items by position, so the order must stay None, MPEG2 Layer 2,
			// AC-3 to match the UseAudio index that SaveSettings stores.
			comboBoxUseAudioCompression.Items[0] = _lp.GetStatement("General", "None");
			comboBoxUseAudioCompression.Items[1] = _lp.GetStatement("Settings.Compression.MI2DV", "label_settings_compression_audio_mp2lII");
			comboBoxUseAudioCompression.Items[2] = _lp.GetStatement("Settings.Compression.MI2DV", "label_settings_compression_audio_ac3");

		}

		#endregion

		#region Public Methods

		public void Save()
		{
			SaveSettings();
		}

		public void Release()
		{
			m_Settings = null;
		}

		#endregion Public Methods

		#region Utilities

		public void SaveSettings()
		{
			if (m_Settings == null)
				return;


			// Each value is stored as a selected index, so it depends on designer item order
			// (Interlacing 0 is Progressive, 1 is Interlaced); a box with no selection stores -1.
			m_Settings.VideoBasic.Interlacing = comboBoxInterlacing.SelectedIndex;
			m_Settings.VideoBasic.FieldSwap = comboBoxFieldSwap.SelectedIndex;
			m_Settings.VideoBasic.AspectRatio = comboBoxAspectRatio.SelectedIndex;
			m_Settings.VideoBasic.Format = comboBoxFormat.SelectedIndex;
			m_Settings.VideoBasic.VideoStandart = comboBoxVideoStandart.SelectedIndex;

			m_Settings.AudioBasic.UseAudio = comboBoxUseAudioCompression.SelectedIndex; 
			// Stores a channel count rather than an index: index 1 (item "2") saves 2, and
			// LoadSettings subtracts 1 to restore the selection.
			m_Settings.AudioBasic.Channels = comboBoxChannels.SelectedIndex + 1;
			// Parses the displayed item, so "48000" becomes 48000; empty or non-numeric text makes
			// Convert.ToInt32 throw a FormatException.
			m_Settings.AudioBasic.SampleRate = Convert.ToInt32(comboBoxSampleRate.Text);
		}

		public void LoadSettings()
		{
			// Clearing the flag makes comboBoxVideoStandart_SelectedIndexChanged return early
			// while the indexes below are set programmatically; the interlacing handler has no
			// such guard.
			m_LoadingCompleted = false;

			comboBoxInterlacing.SelectedIndex = m_Settings.VideoBasic.Interlacing;
			// Must follow the interlacing assignment, because the interlacing handler resets field
			// swap to 0; assigning the field swap afterwards lets the stored value survive.
			comboBoxFieldSwap.SelectedIndex = m_Settings.VideoBasic.FieldSwap;
			comboBoxAspectRatio.SelectedIndex = m_Settings.VideoBasic.AspectRatio;
			comboBoxFormat.SelectedIndex = m_Settings.VideoBasic.Format;
			comboBoxVideoStandart.SelectedIndex = m_Settings.VideoBasic.VideoStandart;
			// Called explicitly because the video-standard handler is suppressed during loading.
			ApplyVideoStandartToControls();

			comboBoxUseAudioCompression.SelectedIndex = m_Settings.AudioBasic.UseAudio;
			comboBoxChannels.SelectedIndex = m_Settings.AudioBasic.Channels - 1;
			comboBoxSampleRate.Text = m_Settings.AudioBasic.SampleRate.ToString();
			textBoxBitrate.Text = "339000 bps";

			m_LoadingCompleted = true;
		}

		public void CancelChanges()
		{
			Release();
		}

        public void ApplyVideoStandartToControls()
        {
            // Index 0 fills the NTSC display values and 1 the PAL ones; any other value leaves the
            // three read-only boxes unchanged.
            if (m_Settings.VideoBasic.VideoStandart == 0) //NTSC
            {
                mtsTextBox1.Text = "450";
                mtsTextBox2.Text = "15.00";
                mtsTextBoxNTSC.Text = "1,583 Mbps";
            }
            else if (m_Settings.VideoBasic.VideoStandart == 1) //PAL
            {
                mtsTextBox1.Text = "450";
                mtsTextBox2.Text = "18.00";
                mtsTextBoxNTSC.Text = "1,375";
            }
        }


		#endregion

		#region Event handling

        private void comboBoxVideoStandart_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!m_LoadingCompleted) return;

            // Writes into m_Settings immediately, before any SaveSettings call, because
            // ApplyVideoStandartToControls reads the standard from the object rather than from the
            // combo box.
            m_Settings.VideoBasic.VideoStandart = comboBoxVideoStandart.SelectedIndex;
            ApplyVideoStandartToControls();
        }

		#endregion

		#region Properties
		public MI2DVSettings Settings 
		{
			set
			{
				// A null value is ignored, so the previous object and the control contents are
				// kept.
				if(value == null)
					return;

				m_Settings = value;
				LoadSettings();
			}

			get { return m_Settings ; }
		}

		protected override bool OnSave(MI2EncoderCompressionSettings _settings, string _filename)
		{
			// Attaches the same object before SaveSettings updates it from the controls, so the
			// file written below contains the current selections.
			_settings.DV = m_Settings;
			_settings.Format = (int)IngestCoreLib._MIFormat.Format_DV;
			SaveSettings();
			MI2EncoderCompressionSettings.Save(_settings, _filename, true);
			return true;
		}

		#endregion

        private void comboBoxInterlacing_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Progressive forces field swap to Disabled and locks the box; Interlaced also resets
            // it to Disabled but lets the user change it.
            if (comboBoxInterlacing.SelectedIndex == 0)
            {
                comboBoxFieldSwap.SelectedIndex = 0;
                comboBoxFieldSwap.Enabled = false;
                return;
            }
            if (comboBoxInterlacing.SelectedIndex == 1)
            {
                comboBoxFieldSwap.SelectedIndex = 0;
                comboBoxFieldSwap.Enabled = true;
            }
        }
	}
}
