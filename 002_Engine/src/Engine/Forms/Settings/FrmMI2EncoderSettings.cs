/*
 * Edits an encoder's streaming configuration in a form: whether streaming is on, whether it uses
 * WebRTC or a compressed preset, and the WebRTC connection, session and codec values. The
 * constructor builds the controls, fills the enum drop-downs, sets localized texts and then copies
 * the encoder's current settings into the controls. SaveSettings works the other way, building a
 * new stream-settings object from the controls and assigning it to the encoder. The held encoder
 * reference is the state both directions share. For the four enum drop-downs, the selected index
 * and the enum value are cast straight into each other.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using IngestCoreLib;
using Engine.Settings;
using Engine.Encoding;
using Engine.Utility.Language;
using Elnenor.Forms.Controls;
using Elnenor.Utility;
using Ingest.Services;
using Ingest.Services.UI;
namespace Engine.Forms.Settings
{
	public class FrmMI2EncoderSettings : FrmMI2SettingsBase , IFrmMI2SettingsBase
	{
	#region "Event"
		public event EventHandler BeforeSaveSettings;
	#endregion

	#region "Variabili private"
		/// <summary>
		/// Encoder being edited; while it is null, LoadSettings and SaveSettings return at once, so
		/// Release makes the form inert.
		/// </summary>
		private IIngestEncoder m_Encoder;
		/// <summary>
		/// May be null, in which case SetLanguage leaves the texts set in InitializeComponent.
		/// </summary>
		private IObmenoLanguageProvider m_Lang;
		private IUserInterfaceService _uiService;
	#endregion

		/// <summary>
		/// The order of the steps matters. Controls must exist before FillEnumCombos adds items,
		/// and the combos need items before LoadSettings sets their SelectedIndex, which otherwise
		/// throws. m_Encoder must be set before LoadSettings, or that method returns without
		/// loading anything.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(
			System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public FrmMI2EncoderSettings(
			IIngestEncoder _encoder,
			IObmenoLanguageProvider lang, IUserInterfaceService uiServ)
			: base()
		{
			m_Lang = lang;
			_uiService = uiServ;
			InitializeComponent();

			FillEnumCombos();

			m_Encoder = _encoder;
			SetLanguage();
			LoadSettings();
		}

		/// <summary>
		/// Creates and lays out the control tree. The streaming check box and both radio buttons
		/// share OnStreamingOptionChanged. The preset group starts hidden below the client area at
		/// y 698 and is moved up only when shown. The width, height and timeout spinners step by 4,
		/// and the timeout spinner has a minimum of 1.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(
			System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			this.groupBox1 = new Elnenor.Forms.Controls.MtsGroupBox();
			this.grpPreset = new Elnenor.Forms.Controls.MtsGroupBox();
			this.txtPreset = new Elnenor.Forms.Controls.ObmenoTextBox();
			this.btnPreset = new Elnenor.Forms.Controls.MtsButton();
			this.chkStreaming = new Elnenor.Forms.Controls.ObmenoCheckBox();
			this.radioButton1 = new Elnenor.Forms.Controls.MtsRadioButton();
			this.radioButton2 = new Elnenor.Forms.Controls.MtsRadioButton();
			this.panel1 = new Elnenor.Forms.Controls.MtsPanel();
			this.grpWebRtc = new Elnenor.Forms.Controls.MtsGroupBox();
			this.grpCodec = new Elnenor.Forms.Controls.MtsGroupBox();
			this.lblVideoBitrateMinHint = new Elnenor.Forms.Controls.MtsLabel();
			this.lblVideoBitrateMin = new Elnenor.Forms.Controls.MtsLabel();
			this.txtVideoBitrateMin = new Elnenor.Forms.Controls.ObmenoTextBox();
			this.numHeight = new Elnenor.Forms.Controls.MtsNumericUpDown();
			this.lblHeight = new Elnenor.Forms.Controls.MtsLabel();
			this.numWidth = new Elnenor.Forms.Controls.MtsNumericUpDown();
			this.lblWidth = new Elnenor.Forms.Controls.MtsLabel();
			this.lblAudioBitrateHint = new Elnenor.Forms.Controls.MtsLabel();
			this.lblVideoBitrateHint = new Elnenor.Forms.Controls.MtsLabel();
			this.cmbVideoCodec = new Elnenor.Forms.Controls.MtsComboBox();
			this.lblVideoCodec = new Elnenor.Forms.Controls.MtsLabel();
			this.lblVideoBitrate = new Elnenor.Forms.Controls.MtsLabel();
			this.txtAudioBitrate = new Elnenor.Forms.Controls.ObmenoTextBox();
			this.txtVideoBitrate = new Elnenor.Forms.Controls.ObmenoTextBox();
			this.lblAudioBitrate = new Elnenor.Forms.Controls.MtsLabel();
			this.lblAudioCodec = new Elnenor.Forms.Controls.MtsLabel();
			this.cmbAudioCodec = new Elnenor.Forms.Controls.MtsComboBox();
			this.grpSession = new Elnenor.Forms.Controls.MtsGroupBox();
			this.cmbMulticastType = new Elnenor.Forms.Controls.MtsComboBox();
			this.lblMulticastType = new Elnenor.Forms.Controls.MtsLabel();
			this.lblMulticastServer = new Elnenor.Forms.Controls.MtsLabel();
			this.txtMulticastServer = new Elnenor.Forms.Controls.ObmenoTextBox();
			this.lblMode = new Elnenor.Forms.Controls.MtsLabel();
			this.cmbSpeedMode = new Elnenor.Forms.Controls.MtsComboBox();
			this.lblEnableVideo = new Elnenor.Forms.Controls.MtsLabel();
			this.cmbViewerAudioMixing = new Elnenor.Forms.Controls.MtsComboBox();
			this.chkEnableVideo = new Elnenor.Forms.Controls.ObmenoCheckBox();
			this.lblViewerAudioMixing = new Elnenor.Forms.Controls.MtsLabel();
			this.chkEnableAudio = new Elnenor.Forms.Controls.ObmenoCheckBox();
			this.lblPeerAudio = new Elnenor.Forms.Controls.MtsLabel();
			this.lblEnableAudio = new Elnenor.Forms.Controls.MtsLabel();
			this.lblPeerVideo = new Elnenor.Forms.Controls.MtsLabel();
			this.chkSendVideo = new Elnenor.Forms.Controls.ObmenoCheckBox();
			this.chkSendAudio = new Elnenor.Forms.Controls.ObmenoCheckBox();
			this.grpConnection = new Elnenor.Forms.Controls.MtsGroupBox();
			this.lblTurnUserName = new Elnenor.Forms.Controls.MtsLabel();
			this.txtTurnUserName = new Elnenor.Forms.Controls.ObmenoTextBox();
			this.lblTurnPassword = new Elnenor.Forms.Controls.MtsLabel();
			this.txtTurnPassword = new Elnenor.Forms.Controls.ObmenoTextBox();
			this.lblTurnServer = new Elnenor.Forms.Controls.MtsLabel();
			this.txtTurnServer = new Elnenor.Forms.Controls.ObmenoTextBox();
			this.lblStunServer = new Elnenor.Forms.Controls.MtsLabel();
			this.txtStunServer = new Elnenor.Forms.Controls.ObmenoTextBox();
			this.lblTimeoutUnit = new Elnenor.Forms.Controls.MtsLabel();
			this.lblServer = new Elnenor.Forms.Controls.MtsLabel();
			this.numConnectionTimeout = new Elnenor.Forms.Controls.MtsNumericUpDown();
			this.lblConnectionTimeout = new Elnenor.Forms.Controls.MtsLabel();
			this.lblId = new Elnenor.Forms.Controls.MtsLabel();
			this.txtId = new Elnenor.Forms.Controls.ObmenoTextBox();
			this.lblRoom = new Elnenor.Forms.Controls.MtsLabel();
			this.txtRoom = new Elnenor.Forms.Controls.ObmenoTextBox();
			this.txtServer = new Elnenor.Forms.Controls.ObmenoTextBox();
			this.m_dtFromDate = new System.Windows.Forms.DateTimePicker();
			this.groupBox1.SuspendLayout();
			this.grpPreset.SuspendLayout();
			this.panel1.SuspendLayout();
			this.grpWebRtc.SuspendLayout();
			this.grpCodec.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numWidth)).BeginInit();
			this.grpSession.SuspendLayout();
			this.grpConnection.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numConnectionTimeout)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.grpPreset);
			this.groupBox1.Controls.Add(this.chkStreaming);
			this.groupBox1.Controls.Add(this.radioButton1);
			this.groupBox1.Controls.Add(this.radioButton2);
			this.groupBox1.Controls.Add(this.panel1);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Font = new System.Drawing.Font(Resources2.CryptoHelper.DecryptPayloadText(2194), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)162);
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = Resources2.CryptoHelper.DecryptPayloadText(112030);
			this.groupBox1.Size = new System.Drawing.Size(612, 668);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = Resources2.CryptoHelper.DecryptPayloadText(51656);
			// 
			// grpPreset
			// 
			this.grpPreset.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.grpPreset.Controls.Add(this.txtPreset);
			this.grpPreset.Controls.Add(this.btnPreset);
			this.grpPreset.Location = new System.Drawing.Point(12, 698);
			this.grpPreset.Name = Resources2.CryptoHelper.DecryptPayloadText(122808);
			this.grpPreset.Size = new System.Drawing.Size(587, 63);
			this.grpPreset.TabIndex = 35;
			this.grpPreset.TabStop = false;
			this.grpPreset.Visible = false;
			// 
			// txtPreset
			// 
			this.txtPreset.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.txtPreset.Location = new System.Drawing.Point(6, 21);
			this.txtPreset.Name = Resources2.CryptoHelper.DecryptPayloadText(122858);
			this.txtPreset.ReadOnly = true;
			this.txtPreset.Size = new System.Drawing.Size(476, 22);
			this.txtPreset.TabIndex = 18;
			// 
			// btnPreset
			// 
			this.btnPreset.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btnPreset.Location = new System.Drawing.Point(488, 20);
			this.btnPreset.Name = Resources2.CryptoHelper.DecryptPayloadText(122884);
			this.btnPreset.Size = new System.Drawing.Size(75, 23);
			this.btnPreset.TabIndex = 19;
			this.btnPreset.Text = Resources2.CryptoHelper.DecryptPayloadText(34852);
			this.btnPreset.UseVisualStyleBackColor = true;
			this.btnPreset.Click += new System.EventHandler(this.btnPreset_Click);
			// 
			// chkStreaming
			// 
			this.chkStreaming.AutoSize = true;
			this.chkStreaming.Location = new System.Drawing.Point(13, 25);
			this.chkStreaming.Name = Resources2.CryptoHelper.DecryptPayloadText(122922);
			this.chkStreaming.Size = new System.Drawing.Size(119, 18);
			this.chkStreaming.TabIndex = 0;
			this.chkStreaming.Text = Resources2.CryptoHelper.DecryptPayloadText(122966);
			this.chkStreaming.UseVisualStyleBackColor = true;
			this.chkStreaming.CheckedChanged += new System.EventHandler(this.OnStreamingOptionChanged);
			// 
			// radioButton1
			// 
			this.radioButton1.AutoSize = true;
			this.radioButton1.Enabled = false;
			this.radioButton1.Location = new System.Drawing.Point(243, 50);
			this.radioButton1.Name = Resources2.CryptoHelper.DecryptPayloadText(123002);
			this.radioButton1.Size = new System.Drawing.Size(150, 18);
			this.radioButton1.TabIndex = 17;
			this.radioButton1.Text = Resources2.CryptoHelper.DecryptPayloadText(123050);
			this.radioButton1.UseVisualStyleBackColor = true;
			this.radioButton1.CheckedChanged += new System.EventHandler(this.OnStreamingOptionChanged);
			// 
			// radioButton2
			// 
			this.radioButton2.AutoSize = true;
			this.radioButton2.Enabled = false;
			this.radioButton2.Location = new System.Drawing.Point(13, 50);
			this.radioButton2.Name = Resources2.CryptoHelper.DecryptPayloadText(123094);
			this.radioButton2.Size = new System.Drawing.Size(116, 18);
			this.radioButton2.TabIndex = 1;
			this.radioButton2.Text = Resources2.CryptoHelper.DecryptPayloadText(123130);
			this.radioButton2.UseVisualStyleBackColor = true;
			this.radioButton2.CheckedChanged += new System.EventHandler(this.OnStreamingOptionChanged);
			// 
			// panel1
			// 
			this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.panel1.AutoScroll = true;
			this.panel1.Controls.Add(this.grpWebRtc);
			this.panel1.Location = new System.Drawing.Point(12, 66);
			this.panel1.Name = Resources2.CryptoHelper.DecryptPayloadText(123160);
			this.panel1.Size = new System.Drawing.Size(587, 594);
			this.panel1.TabIndex = 2;
			this.panel1.Visible = false;
			// 
			// grpWebRtc
			// 
			this.grpWebRtc.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.grpWebRtc.Controls.Add(this.grpCodec);
			this.grpWebRtc.Controls.Add(this.grpSession);
			this.grpWebRtc.Controls.Add(this.grpConnection);
			this.grpWebRtc.Location = new System.Drawing.Point(0, 0);
			this.grpWebRtc.Name = Resources2.CryptoHelper.DecryptPayloadText(123222);
			this.grpWebRtc.Size = new System.Drawing.Size(570, 715);
			this.grpWebRtc.TabIndex = 2;
			this.grpWebRtc.TabStop = false;
			// 
			// grpCodec
			// 
			this.grpCodec.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.grpCodec.Controls.Add(this.lblVideoBitrateMinHint);
			this.grpCodec.Controls.Add(this.lblVideoBitrateMin);
			this.grpCodec.Controls.Add(this.txtVideoBitrateMin);
			this.grpCodec.Controls.Add(this.numHeight);
			this.grpCodec.Controls.Add(this.lblHeight);
			this.grpCodec.Controls.Add(this.numWidth);
			this.grpCodec.Controls.Add(this.lblWidth);
			this.grpCodec.Controls.Add(this.lblAudioBitrateHint);
			this.grpCodec.Controls.Add(this.lblVideoBitrateHint);
			this.grpCodec.Controls.Add(this.cmbVideoCodec);
			this.grpCodec.Controls.Add(this.lblVideoCodec);
			this.grpCodec.Controls.Add(this.lblVideoBitrate);
			this.grpCodec.Controls.Add(this.txtAudioBitrate);
			this.grpCodec.Controls.Add(this.txtVideoBitrate);
			this.grpCodec.Controls.Add(this.lblAudioBitrate);
			this.grpCodec.Controls.Add(this.lblAudioCodec);
			this.grpCodec.Controls.Add(this.cmbAudioCodec);
			this.grpCodec.Location = new System.Drawing.Point(6, 485);
			this.grpCodec.Name = Resources2.CryptoHelper.DecryptPayloadText(123264);
			this.grpCodec.Size = new System.Drawing.Size(558, 223);
			this.grpCodec.TabIndex = 34;
			this.grpCodec.TabStop = false;
			this.grpCodec.Text = Resources2.CryptoHelper.DecryptPayloadText(52554);
			// 
			// lblVideoBitrateMinHint
			// 
			this.lblVideoBitrateMinHint.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.lblVideoBitrateMinHint.Location = new System.Drawing.Point(322, 76);
			this.lblVideoBitrateMinHint.Name = Resources2.CryptoHelper.DecryptPayloadText(123312);
			this.lblVideoBitrateMinHint.Size = new System.Drawing.Size(230, 16);
			this.lblVideoBitrateMinHint.TabIndex = 43;
			this.lblVideoBitrateMinHint.Text = Resources2.CryptoHelper.DecryptPayloadText(123376);
			// 
			// lblVideoBitrateMin
			// 
			this.lblVideoBitrateMin.AutoSize = true;
			this.lblVideoBitrateMin.Location = new System.Drawing.Point(6, 77);
			this.lblVideoBitrateMin.Name = Resources2.CryptoHelper.DecryptPayloadText(123388);
			this.lblVideoBitrateMin.Size = new System.Drawing.Size(100, 14);
			this.lblVideoBitrateMin.TabIndex = 41;
			this.lblVideoBitrateMin.Text = Resources2.CryptoHelper.DecryptPayloadText(123444);
			// 
			// txtVideoBitrateMin
			// 
			this.txtVideoBitrateMin.Location = new System.Drawing.Point(167, 73);
			this.txtVideoBitrateMin.Name = Resources2.CryptoHelper.DecryptPayloadText(123482);
			this.txtVideoBitrateMin.Size = new System.Drawing.Size(149, 22);
			this.txtVideoBitrateMin.TabIndex = 42;
			// 
			// numHeight
			// 
			this.numHeight.Increment = new decimal(new int[] { 4, 0, 0, 0 });
			this.numHeight.Location = new System.Drawing.Point(168, 185);
			this.numHeight.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
			this.numHeight.Name = Resources2.CryptoHelper.DecryptPayloadText(123538);
			this.numHeight.Size = new System.Drawing.Size(79, 22);
			this.numHeight.TabIndex = 39;
			// 
			// lblHeight
			// 
			this.lblHeight.Location = new System.Drawing.Point(7, 190);
			this.lblHeight.Name = Resources2.CryptoHelper.DecryptPayloadText(123576);
			this.lblHeight.Size = new System.Drawing.Size(155, 19);
			this.lblHeight.TabIndex = 40;
			this.lblHeight.Text = Resources2.CryptoHelper.DecryptPayloadText(31506);
			// 
			// numWidth
			// 
			this.numWidth.Increment = new decimal(new int[] { 4, 0, 0, 0 });
			this.numWidth.Location = new System.Drawing.Point(169, 156);
			this.numWidth.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
			this.numWidth.Name = Resources2.CryptoHelper.DecryptPayloadText(123614);
			this.numWidth.Size = new System.Drawing.Size(78, 22);
			this.numWidth.TabIndex = 36;
			// 
			// lblWidth
			// 
			this.lblWidth.Location = new System.Drawing.Point(8, 161);
			this.lblWidth.Name = Resources2.CryptoHelper.DecryptPayloadText(123650);
			this.lblWidth.Size = new System.Drawing.Size(155, 19);
			this.lblWidth.TabIndex = 37;
			this.lblWidth.Text = Resources2.CryptoHelper.DecryptPayloadText(31492);
			// 
			// lblAudioBitrateHint
			// 
			this.lblAudioBitrateHint.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.lblAudioBitrateHint.Location = new System.Drawing.Point(323, 131);
			this.lblAudioBitrateHint.Name = Resources2.CryptoHelper.DecryptPayloadText(123686);
			this.lblAudioBitrateHint.Size = new System.Drawing.Size(230, 16);
			this.lblAudioBitrateHint.TabIndex = 35;
			this.lblAudioBitrateHint.Text = Resources2.CryptoHelper.DecryptPayloadText(123376);
			// 
			// lblVideoBitrateHint
			// 
			this.lblVideoBitrateHint.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.lblVideoBitrateHint.Location = new System.Drawing.Point(322, 49);
			this.lblVideoBitrateHint.Name = Resources2.CryptoHelper.DecryptPayloadText(123744);
			this.lblVideoBitrateHint.Size = new System.Drawing.Size(230, 16);
			this.lblVideoBitrateHint.TabIndex = 34;
			this.lblVideoBitrateHint.Text = Resources2.CryptoHelper.DecryptPayloadText(123376);
			// 
			// cmbVideoCodec
			// 
			this.cmbVideoCodec.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbVideoCodec.Location = new System.Drawing.Point(167, 18);
			this.cmbVideoCodec.Name = Resources2.CryptoHelper.DecryptPayloadText(123802);
			this.cmbVideoCodec.Size = new System.Drawing.Size(149, 22);
			this.cmbVideoCodec.TabIndex = 13;
			// 
			// lblVideoCodec
			// 
			this.lblVideoCodec.AutoSize = true;
			this.lblVideoCodec.Location = new System.Drawing.Point(6, 24);
			this.lblVideoCodec.Name = Resources2.CryptoHelper.DecryptPayloadText(123848);
			this.lblVideoCodec.Size = new System.Drawing.Size(76, 14);
			this.lblVideoCodec.TabIndex = 6;
			this.lblVideoCodec.Text = Resources2.CryptoHelper.DecryptPayloadText(123894);
			// 
			// lblVideoBitrate
			// 
			this.lblVideoBitrate.AutoSize = true;
			this.lblVideoBitrate.Location = new System.Drawing.Point(6, 50);
			this.lblVideoBitrate.Name = Resources2.CryptoHelper.DecryptPayloadText(123920);
			this.lblVideoBitrate.Size = new System.Drawing.Size(78, 14);
			this.lblVideoBitrate.TabIndex = 8;
			this.lblVideoBitrate.Text = Resources2.CryptoHelper.DecryptPayloadText(123970);
			// 
			// txtAudioBitrate
			// 
			this.txtAudioBitrate.Location = new System.Drawing.Point(168, 128);
			this.txtAudioBitrate.Name = Resources2.CryptoHelper.DecryptPayloadText(124000);
			this.txtAudioBitrate.Size = new System.Drawing.Size(149, 22);
			this.txtAudioBitrate.TabIndex = 16;
			// 
			// txtVideoBitrate
			// 
			this.txtVideoBitrate.Location = new System.Drawing.Point(167, 46);
			this.txtVideoBitrate.Name = Resources2.CryptoHelper.DecryptPayloadText(124050);
			this.txtVideoBitrate.Size = new System.Drawing.Size(149, 22);
			this.txtVideoBitrate.TabIndex = 14;
			// 
			// lblAudioBitrate
			// 
			this.lblAudioBitrate.AutoSize = true;
			this.lblAudioBitrate.Location = new System.Drawing.Point(7, 132);
			this.lblAudioBitrate.Name = Resources2.CryptoHelper.DecryptPayloadText(124100);
			this.lblAudioBitrate.Size = new System.Drawing.Size(78, 14);
			this.lblAudioBitrate.TabIndex = 12;
			this.lblAudioBitrate.Text = Resources2.CryptoHelper.DecryptPayloadText(124150);
			// 
			// lblAudioCodec
			// 
			this.lblAudioCodec.AutoSize = true;
			this.lblAudioCodec.Location = new System.Drawing.Point(7, 106);
			this.lblAudioCodec.Name = Resources2.CryptoHelper.DecryptPayloadText(124180);
			this.lblAudioCodec.Size = new System.Drawing.Size(76, 14);
			this.lblAudioCodec.TabIndex = 10;
			this.lblAudioCodec.Text = Resources2.CryptoHelper.DecryptPayloadText(124226);
			// 
			// cmbAudioCodec
			// 
			this.cmbAudioCodec.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbAudioCodec.Enabled = false;
			this.cmbAudioCodec.Location = new System.Drawing.Point(168, 100);
			this.cmbAudioCodec.Name = Resources2.CryptoHelper.DecryptPayloadText(124252);
			this.cmbAudioCodec.Size = new System.Drawing.Size(149, 22);
			this.cmbAudioCodec.TabIndex = 15;
			// 
			// grpSession
			// 
			this.grpSession.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.grpSession.Controls.Add(this.cmbMulticastType);
			this.grpSession.Controls.Add(this.lblMulticastType);
			this.grpSession.Controls.Add(this.lblMulticastServer);
			this.grpSession.Controls.Add(this.txtMulticastServer);
			this.grpSession.Controls.Add(this.lblMode);
			this.grpSession.Controls.Add(this.cmbSpeedMode);
			this.grpSession.Controls.Add(this.lblEnableVideo);
			this.grpSession.Controls.Add(this.cmbViewerAudioMixing);
			this.grpSession.Controls.Add(this.chkEnableVideo);
			this.grpSession.Controls.Add(this.lblViewerAudioMixing);
			this.grpSession.Controls.Add(this.chkEnableAudio);
			this.grpSession.Controls.Add(this.lblPeerAudio);
			this.grpSession.Controls.Add(this.lblEnableAudio);
			this.grpSession.Controls.Add(this.lblPeerVideo);
			this.grpSession.Controls.Add(this.chkSendVideo);
			this.grpSession.Controls.Add(this.chkSendAudio);
			this.grpSession.Location = new System.Drawing.Point(6, 277);
			this.grpSession.Name = Resources2.CryptoHelper.DecryptPayloadText(124298);
			this.grpSession.Size = new System.Drawing.Size(558, 190);
			this.grpSession.TabIndex = 35;
			this.grpSession.TabStop = false;
			this.grpSession.Text = Resources2.CryptoHelper.DecryptPayloadText(124354);
			// 
			// cmbMulticastType
			// 
			this.cmbMulticastType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbMulticastType.Enabled = false;
			this.cmbMulticastType.Items.AddRange(new object[] {
				Resources2.CryptoHelper.DecryptPayloadText(62668),
				Resources2.CryptoHelper.DecryptPayloadText(124390)
			});
			this.cmbMulticastType.Location = new System.Drawing.Point(168, 126);
			this.cmbMulticastType.Name = Resources2.CryptoHelper.DecryptPayloadText(124404);
			this.cmbMulticastType.Size = new System.Drawing.Size(149, 22);
			this.cmbMulticastType.TabIndex = 33;
			// 
			// lblMulticastType
			// 
			this.lblMulticastType.AutoSize = true;
			this.lblMulticastType.Enabled = false;
			this.lblMulticastType.Location = new System.Drawing.Point(7, 129);
			this.lblMulticastType.Name = Resources2.CryptoHelper.DecryptPayloadText(124444);
			this.lblMulticastType.Size = new System.Drawing.Size(86, 14);
			this.lblMulticastType.TabIndex = 34;
			this.lblMulticastType.Text = Resources2.CryptoHelper.DecryptPayloadText(124484);
			// 
			// lblMulticastServer
			// 
			this.lblMulticastServer.AutoSize = true;
			this.lblMulticastServer.Location = new System.Drawing.Point(7, 160);
			this.lblMulticastServer.Name = Resources2.CryptoHelper.DecryptPayloadText(124516);
			this.lblMulticastServer.Size = new System.Drawing.Size(93, 14);
			this.lblMulticastServer.TabIndex = 32;
			this.lblMulticastServer.Text = Resources2.CryptoHelper.DecryptPayloadText(124560);
			// 
			// txtMulticastServer
			// 
			this.txtMulticastServer.Location = new System.Drawing.Point(168, 156);
			this.txtMulticastServer.Name = Resources2.CryptoHelper.DecryptPayloadText(124596);
			this.txtMulticastServer.Size = new System.Drawing.Size(261, 22);
			this.txtMulticastServer.TabIndex = 31;
			// 
			// lblMode
			// 
			this.lblMode.AutoSize = true;
			this.lblMode.Location = new System.Drawing.Point(7, 27);
			this.lblMode.Name = Resources2.CryptoHelper.DecryptPayloadText(124640);
			this.lblMode.Size = new System.Drawing.Size(37, 14);
			this.lblMode.TabIndex = 24;
			this.lblMode.Text = Resources2.CryptoHelper.DecryptPayloadText(20514);
			// 
			// cmbSpeedMode
			// 
			this.cmbSpeedMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbSpeedMode.Location = new System.Drawing.Point(168, 21);
			this.cmbSpeedMode.Name = Resources2.CryptoHelper.DecryptPayloadText(124674);
			this.cmbSpeedMode.Size = new System.Drawing.Size(261, 22);
			this.cmbSpeedMode.TabIndex = 7;
			this.cmbSpeedMode.SelectedIndexChanged += new System.EventHandler(this.cmbSpeedMode_SelectedIndexChanged);
			// 
			// lblEnableVideo
			// 
			this.lblEnableVideo.AutoSize = true;
			this.lblEnableVideo.Location = new System.Drawing.Point(7, 51);
			this.lblEnableVideo.Name = Resources2.CryptoHelper.DecryptPayloadText(124708);
			this.lblEnableVideo.Size = new System.Drawing.Size(78, 14);
			this.lblEnableVideo.TabIndex = 22;
			this.lblEnableVideo.Text = Resources2.CryptoHelper.DecryptPayloadText(124756);
			// 
			// cmbViewerAudioMixing
			// 
			this.cmbViewerAudioMixing.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbViewerAudioMixing.Enabled = false;
			this.cmbViewerAudioMixing.Location = new System.Drawing.Point(168, 96);
			this.cmbViewerAudioMixing.Name = Resources2.CryptoHelper.DecryptPayloadText(124784);
			this.cmbViewerAudioMixing.Size = new System.Drawing.Size(149, 22);
			this.cmbViewerAudioMixing.TabIndex = 10;
			// 
			// chkEnableVideo
			// 
			this.chkEnableVideo.AutoSize = true;
			this.chkEnableVideo.Checked = true;
			this.chkEnableVideo.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkEnableVideo.Location = new System.Drawing.Point(168, 51);
			this.chkEnableVideo.Name = Resources2.CryptoHelper.DecryptPayloadText(124842);
			this.chkEnableVideo.Size = new System.Drawing.Size(15, 14);
			this.chkEnableVideo.TabIndex = 11;
			this.chkEnableVideo.UseVisualStyleBackColor = true;
			// 
			// lblViewerAudioMixing
			// 
			this.lblViewerAudioMixing.AutoSize = true;
			this.lblViewerAudioMixing.Enabled = false;
			this.lblViewerAudioMixing.Location = new System.Drawing.Point(7, 103);
			this.lblViewerAudioMixing.Name = Resources2.CryptoHelper.DecryptPayloadText(124890);
			this.lblViewerAudioMixing.Size = new System.Drawing.Size(112, 14);
			this.lblViewerAudioMixing.TabIndex = 30;
			this.lblViewerAudioMixing.Text = Resources2.CryptoHelper.DecryptPayloadText(124948);
			// 
			// chkEnableAudio
			// 
			this.chkEnableAudio.AutoSize = true;
			this.chkEnableAudio.Checked = true;
			this.chkEnableAudio.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkEnableAudio.Location = new System.Drawing.Point(414, 51);
			this.chkEnableAudio.Name = Resources2.CryptoHelper.DecryptPayloadText(124988);
			this.chkEnableAudio.Size = new System.Drawing.Size(15, 14);
			this.chkEnableAudio.TabIndex = 12;
			this.chkEnableAudio.UseVisualStyleBackColor = true;
			// 
			// lblPeerAudio
			// 
			this.lblPeerAudio.AutoSize = true;
			this.lblPeerAudio.Enabled = false;
			this.lblPeerAudio.Location = new System.Drawing.Point(253, 77);
			this.lblPeerAudio.Name = Resources2.CryptoHelper.DecryptPayloadText(125036);
			this.lblPeerAudio.Size = new System.Drawing.Size(107, 14);
			this.lblPeerAudio.TabIndex = 29;
			this.lblPeerAudio.Text = Resources2.CryptoHelper.DecryptPayloadText(125092);
			// 
			// lblEnableAudio
			// 
			this.lblEnableAudio.AutoSize = true;
			this.lblEnableAudio.Location = new System.Drawing.Point(253, 51);
			this.lblEnableAudio.Name = Resources2.CryptoHelper.DecryptPayloadText(125130);
			this.lblEnableAudio.Size = new System.Drawing.Size(78, 14);
			this.lblEnableAudio.TabIndex = 23;
			this.lblEnableAudio.Text = Resources2.CryptoHelper.DecryptPayloadText(125178);
			// 
			// lblPeerVideo
			// 
			this.lblPeerVideo.AutoSize = true;
			this.lblPeerVideo.Enabled = false;
			this.lblPeerVideo.Location = new System.Drawing.Point(7, 77);
			this.lblPeerVideo.Name = Resources2.CryptoHelper.DecryptPayloadText(125206);
			this.lblPeerVideo.Size = new System.Drawing.Size(107, 14);
			this.lblPeerVideo.TabIndex = 28;
			this.lblPeerVideo.Text = Resources2.CryptoHelper.DecryptPayloadText(125262);
			// 
			// chkSendVideo
			// 
			this.chkSendVideo.AutoSize = true;
			this.chkSendVideo.Checked = true;
			this.chkSendVideo.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkSendVideo.Enabled = false;
			this.chkSendVideo.Location = new System.Drawing.Point(168, 76);
			this.chkSendVideo.Name = Resources2.CryptoHelper.DecryptPayloadText(125300);
			this.chkSendVideo.Size = new System.Drawing.Size(15, 14);
			this.chkSendVideo.TabIndex = 8;
			this.chkSendVideo.UseVisualStyleBackColor = true;
			// 
			// chkSendAudio
			// 
			this.chkSendAudio.AutoSize = true;
			this.chkSendAudio.Checked = true;
			this.chkSendAudio.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkSendAudio.Enabled = false;
			this.chkSendAudio.Location = new System.Drawing.Point(414, 75);
			this.chkSendAudio.Name = Resources2.CryptoHelper.DecryptPayloadText(125356);
			this.chkSendAudio.Size = new System.Drawing.Size(15, 14);
			this.chkSendAudio.TabIndex = 9;
			this.chkSendAudio.UseVisualStyleBackColor = true;
			// 
			// grpConnection
			// 
			this.grpConnection.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.grpConnection.Controls.Add(this.lblTurnUserName);
			this.grpConnection.Controls.Add(this.txtTurnUserName);
			this.grpConnection.Controls.Add(this.lblTurnPassword);
			this.grpConnection.Controls.Add(this.txtTurnPassword);
			this.grpConnection.Controls.Add(this.lblTurnServer);
			this.grpConnection.Controls.Add(this.txtTurnServer);
			this.grpConnection.Controls.Add(this.lblStunServer);
			this.grpConnection.Controls.Add(this.txtStunServer);
			this.grpConnection.Controls.Add(this.lblTimeoutUnit);
			this.grpConnection.Controls.Add(this.lblServer);
			this.grpConnection.Controls.Add(this.numConnectionTimeout);
			this.grpConnection.Controls.Add(this.lblConnectionTimeout);
			this.grpConnection.Controls.Add(this.lblId);
			this.grpConnection.Controls.Add(this.txtId);
			this.grpConnection.Controls.Add(this.lblRoom);
			this.grpConnection.Controls.Add(this.txtRoom);
			this.grpConnection.Controls.Add(this.txtServer);
			this.grpConnection.Location = new System.Drawing.Point(6, 12);
			this.grpConnection.Name = Resources2.CryptoHelper.DecryptPayloadText(125412);
			this.grpConnection.Size = new System.Drawing.Size(558, 259);
			this.grpConnection.TabIndex = 33;
			this.grpConnection.TabStop = false;
			this.grpConnection.Text = Resources2.CryptoHelper.DecryptPayloadText(125458);
			// 
			// lblTurnUserName
			// 
			this.lblTurnUserName.AutoSize = true;
			this.lblTurnUserName.Location = new System.Drawing.Point(7, 197);
			this.lblTurnUserName.Name = Resources2.CryptoHelper.DecryptPayloadText(125482);
			this.lblTurnUserName.Size = new System.Drawing.Size(100, 14);
			this.lblTurnUserName.TabIndex = 41;
			this.lblTurnUserName.Text = Resources2.CryptoHelper.DecryptPayloadText(125536);
			// 
			// txtTurnUserName
			// 
			this.txtTurnUserName.Location = new System.Drawing.Point(168, 195);
			this.txtTurnUserName.Name = Resources2.CryptoHelper.DecryptPayloadText(125572);
			this.txtTurnUserName.Size = new System.Drawing.Size(261, 22);
			this.txtTurnUserName.TabIndex = 40;
			// 
			// lblTurnPassword
			// 
			this.lblTurnPassword.AutoSize = true;
			this.lblTurnPassword.Location = new System.Drawing.Point(6, 226);
			this.lblTurnPassword.Name = Resources2.CryptoHelper.DecryptPayloadText(125626);
			this.lblTurnPassword.Size = new System.Drawing.Size(127, 14);
			this.lblTurnPassword.TabIndex = 39;
			this.lblTurnPassword.Text = Resources2.CryptoHelper.DecryptPayloadText(125676);
			// 
			// txtTurnPassword
			// 
			this.txtTurnPassword.Location = new System.Drawing.Point(167, 224);
			this.txtTurnPassword.Name = Resources2.CryptoHelper.DecryptPayloadText(125720);
			this.txtTurnPassword.PasswordChar = '*';
			this.txtTurnPassword.Size = new System.Drawing.Size(261, 22);
			this.txtTurnPassword.TabIndex = 38;
			// 
			// lblTurnServer
			// 
			this.lblTurnServer.AutoSize = true;
			this.lblTurnServer.Location = new System.Drawing.Point(6, 169);
			this.lblTurnServer.Name = Resources2.CryptoHelper.DecryptPayloadText(125782);
			this.lblTurnServer.Size = new System.Drawing.Size(72, 14);
			this.lblTurnServer.TabIndex = 37;
			this.lblTurnServer.Text = Resources2.CryptoHelper.DecryptPayloadText(125828);
			// 
			// txtTurnServer
			// 
			this.txtTurnServer.Location = new System.Drawing.Point(167, 166);
			this.txtTurnServer.Name = Resources2.CryptoHelper.DecryptPayloadText(125854);
			this.txtTurnServer.Size = new System.Drawing.Size(261, 22);
			this.txtTurnServer.TabIndex = 36;
			// 
			// lblStunServer
			// 
			this.lblStunServer.AutoSize = true;
			this.lblStunServer.Location = new System.Drawing.Point(6, 139);
			this.lblStunServer.Name = Resources2.CryptoHelper.DecryptPayloadText(125900);
			this.lblStunServer.Size = new System.Drawing.Size(72, 14);
			this.lblStunServer.TabIndex = 35;
			this.lblStunServer.Text = Resources2.CryptoHelper.DecryptPayloadText(125946);
			// 
			// txtStunServer
			// 
			this.txtStunServer.Location = new System.Drawing.Point(167, 137);
			this.txtStunServer.Name = Resources2.CryptoHelper.DecryptPayloadText(125972);
			this.txtStunServer.Size = new System.Drawing.Size(261, 22);
			this.txtStunServer.TabIndex = 34;
			// 
			// lblTimeoutUnit
			// 
			this.lblTimeoutUnit.AutoSize = true;
			this.lblTimeoutUnit.Location = new System.Drawing.Point(234, 112);
			this.lblTimeoutUnit.Name = Resources2.CryptoHelper.DecryptPayloadText(126018);
			this.lblTimeoutUnit.Size = new System.Drawing.Size(25, 14);
			this.lblTimeoutUnit.TabIndex = 33;
			this.lblTimeoutUnit.Text = Resources2.CryptoHelper.DecryptPayloadText(63396);
			// 
			// lblServer
			// 
			this.lblServer.AutoSize = true;
			this.lblServer.Location = new System.Drawing.Point(6, 19);
			this.lblServer.Name = Resources2.CryptoHelper.DecryptPayloadText(126072);
			this.lblServer.Size = new System.Drawing.Size(95, 14);
			this.lblServer.TabIndex = 18;
			this.lblServer.Text = Resources2.CryptoHelper.DecryptPayloadText(126122);
			// 
			// numConnectionTimeout
			// 
			this.numConnectionTimeout.Increment = new decimal(new int[] { 4, 0, 0, 0 });
			this.numConnectionTimeout.Location = new System.Drawing.Point(167, 107);
			this.numConnectionTimeout.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numConnectionTimeout.Name = Resources2.CryptoHelper.DecryptPayloadText(126160);
			this.numConnectionTimeout.Size = new System.Drawing.Size(61, 22);
			this.numConnectionTimeout.TabIndex = 6;
			this.numConnectionTimeout.Value = new decimal(new int[] { 1, 0, 0, 0 });
			// 
			// lblConnectionTimeout
			// 
			this.lblConnectionTimeout.Location = new System.Drawing.Point(6, 112);
			this.lblConnectionTimeout.Name = Resources2.CryptoHelper.DecryptPayloadText(126220);
			this.lblConnectionTimeout.Size = new System.Drawing.Size(155, 19);
			this.lblConnectionTimeout.TabIndex = 32;
			this.lblConnectionTimeout.Text = Resources2.CryptoHelper.DecryptPayloadText(126280);
			// 
			// lblId
			// 
			this.lblId.AutoSize = true;
			this.lblId.Location = new System.Drawing.Point(6, 77);
			this.lblId.Name = Resources2.CryptoHelper.DecryptPayloadText(126320);
			this.lblId.Size = new System.Drawing.Size(38, 14);
			this.lblId.TabIndex = 14;
			this.lblId.Text = Resources2.CryptoHelper.DecryptPayloadText(6292);
			// 
			// txtId
			// 
			this.txtId.Location = new System.Drawing.Point(167, 76);
			this.txtId.Name = Resources2.CryptoHelper.DecryptPayloadText(126354);
			this.txtId.Size = new System.Drawing.Size(261, 22);
			this.txtId.TabIndex = 5;
			// 
			// lblRoom
			// 
			this.lblRoom.AutoSize = true;
			this.lblRoom.Location = new System.Drawing.Point(6, 48);
			this.lblRoom.Name = Resources2.CryptoHelper.DecryptPayloadText(126388);
			this.lblRoom.Size = new System.Drawing.Size(38, 14);
			this.lblRoom.TabIndex = 16;
			this.lblRoom.Text = Resources2.CryptoHelper.DecryptPayloadText(126422);
			// 
			// txtRoom
			// 
			this.txtRoom.Location = new System.Drawing.Point(167, 47);
			this.txtRoom.Name = Resources2.CryptoHelper.DecryptPayloadText(126434);
			this.txtRoom.Size = new System.Drawing.Size(261, 22);
			this.txtRoom.TabIndex = 4;
			// 
			// txtServer
			// 
			this.txtServer.Location = new System.Drawing.Point(167, 19);
			this.txtServer.Name = Resources2.CryptoHelper.DecryptPayloadText(126468);
			this.txtServer.Size = new System.Drawing.Size(261, 22);
			this.txtServer.TabIndex = 3;
			// 
			// m_dtFromDate
			// 
			this.m_dtFromDate.Location = new System.Drawing.Point(0, 0);
			this.m_dtFromDate.Name = Resources2.CryptoHelper.DecryptPayloadText(126518);
			this.m_dtFromDate.Size = new System.Drawing.Size(200, 20);
			this.m_dtFromDate.TabIndex = 0;
			// 
			// FrmMI2EncoderSettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
			this.ClientSize = new System.Drawing.Size(612, 668);
			this.Controls.Add(this.groupBox1);
			this.Name = Resources2.CryptoHelper.DecryptPayloadText(126556);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.grpPreset.ResumeLayout(false);
			this.grpPreset.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.grpWebRtc.ResumeLayout(false);
			this.grpCodec.ResumeLayout(false);
			this.grpCodec.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numWidth)).EndInit();
			this.grpSession.ResumeLayout(false);
			this.grpSession.PerformLayout();
			this.grpConnection.ResumeLayout(false);
			this.grpConnection.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numConnectionTimeout)).EndInit();
			this.ResumeLayout(false);
		}

		private MtsGroupBox groupBox1;
		private MtsGroupBox grpPreset;
		private ObmenoTextBox txtPreset;
		private MtsButton btnPreset;
		private ObmenoCheckBox chkStreaming;
		private MtsRadioButton radioButton1;
		private MtsRadioButton radioButton2;
		private MtsPanel panel1;
		private MtsGroupBox grpWebRtc;
		private MtsGroupBox grpCodec;
		private MtsLabel lblVideoBitrateMinHint;
		private MtsLabel lblVideoBitrateMin;
		private ObmenoTextBox txtVideoBitrateMin;
		private MtsNumericUpDown numHeight;
		private MtsLabel lblHeight;
		private MtsNumericUpDown numWidth;
		private MtsLabel lblWidth;
		private MtsLabel lblAudioBitrateHint;
		private MtsLabel lblVideoBitrateHint;
		private MtsComboBox cmbVideoCodec;
		private MtsLabel lblVideoCodec;
		private MtsLabel lblVideoBitrate;
		private ObmenoTextBox txtAudioBitrate;
		private ObmenoTextBox txtVideoBitrate;
		private MtsLabel lblAudioBitrate;
		private MtsLabel lblAudioCodec;
		private MtsComboBox cmbAudioCodec;
		private MtsGroupBox grpSession;
		private MtsComboBox cmbMulticastType;
		private MtsLabel lblMulticastType;
		private MtsLabel lblMulticastServer;
		private ObmenoTextBox txtMulticastServer;
		private MtsLabel lblMode;
		private MtsComboBox cmbSpeedMode;
		private MtsLabel lblEnableVideo;
		private MtsComboBox cmbViewerAudioMixing;
		private ObmenoCheckBox chkEnableVideo;
		private MtsLabel lblViewerAudioMixing;
		private ObmenoCheckBox chkEnableAudio;
		private MtsLabel lblPeerAudio;
		private MtsLabel lblEnableAudio;
		private MtsLabel lblPeerVideo;
		private ObmenoCheckBox chkSendVideo;
		private ObmenoCheckBox chkSendAudio;
		private MtsGroupBox grpConnection;
		private MtsLabel lblTurnUserName;
		private ObmenoTextBox txtTurnUserName;
		private MtsLabel lblTurnPassword;
		private ObmenoTextBox txtTurnPassword;
		private MtsLabel lblTurnServer;
		private ObmenoTextBox txtTurnServer;
		private MtsLabel lblStunServer;
		private ObmenoTextBox txtStunServer;
		private MtsLabel lblTimeoutUnit;
		private MtsLabel lblServer;
		private MtsNumericUpDown numConnectionTimeout;
		private MtsLabel lblConnectionTimeout;
		private MtsLabel lblId;
		private ObmenoTextBox txtId;
		private MtsLabel lblRoom;
		private ObmenoTextBox txtRoom;
		private ObmenoTextBox txtServer;
		private DateTimePicker m_dtFromDate;

		/// <summary>
		/// Applies localized texts to the labels and buttons, looking each one up by a pair of
		/// strings. The three bitrate hint labels share one text.
		/// </summary>
		private void SetLanguage() {
			IObmenoLanguageProvider lang = m_Lang;
			if ( lang == null ) return;

			chkStreaming.Text = lang.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(602), Resources2.CryptoHelper.DecryptPayloadText(28904));
			groupBox1.Text = lang.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(50138), Resources2.CryptoHelper.DecryptPayloadText(126602));
			grpConnection.Text = lang.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(50138), Resources2.CryptoHelper.DecryptPayloadText(125458));
			grpSession.Text = lang.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(50138), Resources2.CryptoHelper.DecryptPayloadText(126622));
			grpCodec.Text = lang.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(50138), Resources2.CryptoHelper.DecryptPayloadText(52554));
			radioButton2.Text = lang.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(50138), Resources2.CryptoHelper.DecryptPayloadText(126640));
			lblServer.Text = lang.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(50138), Resources2.CryptoHelper.DecryptPayloadText(126664));
			lblRoom.Text = lang.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(50138), Resources2.CryptoHelper.DecryptPayloadText(126422));
			lblId.Text = lang.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(602), Resources2.CryptoHelper.DecryptPayloadText(6292));
			lblConnectionTimeout.Text = lang.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(50138), Resources2.CryptoHelper.DecryptPayloadText(126692));
			lblStunServer.Text = lang.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(50138), Resources2.CryptoHelper.DecryptPayloadText(126716));
			lblTurnServer.Text = lang.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(50138), Resources2.CryptoHelper.DecryptPayloadText(126740));
			lblTurnUserName.Text = lang.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(50138), Resources2.CryptoHelper.DecryptPayloadText(126764));
			lblTurnPassword.Text = lang.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(50138), Resources2.CryptoHelper.DecryptPayloadText(126796));
			lblMode.Text = lang.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(50138), Resources2.CryptoHelper.DecryptPayloadText(20514));
			lblPeerVideo.Text = lang.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(50138), Resources2.CryptoHelper.DecryptPayloadText(126828));
			lblPeerAudio.Text = lang.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(50138), Resources2.CryptoHelper.DecryptPayloadText(126852));
			lblViewerAudioMixing.Text = lang.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(50138), Resources2.CryptoHelper.DecryptPayloadText(126876));
			lblEnableVideo.Text = lang.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(50138), Resources2.CryptoHelper.DecryptPayloadText(126904));
			lblEnableAudio.Text = lang.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(50138), Resources2.CryptoHelper.DecryptPayloadText(126924));
			lblVideoCodec.Text = lang.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(50138), Resources2.CryptoHelper.DecryptPayloadText(126944));
			lblVideoBitrate.Text = lang.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(50138), Resources2.CryptoHelper.DecryptPayloadText(126960));
			lblVideoBitrateMin.Text = lang.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(50138), Resources2.CryptoHelper.DecryptPayloadText(126976));
			lblAudioCodec.Text = lang.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(50138), Resources2.CryptoHelper.DecryptPayloadText(126998));
			lblAudioBitrate.Text = lang.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(50138), Resources2.CryptoHelper.DecryptPayloadText(127014));
			lblMulticastServer.Text = lang.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(50138), Resources2.CryptoHelper.DecryptPayloadText(127030));
			lblMulticastType.Text = lang.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(50138), Resources2.CryptoHelper.DecryptPayloadText(127064));
			lblVideoBitrateHint.Text = lblAudioBitrateHint.Text = lblVideoBitrateMinHint.Text =
				lang.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(50138), Resources2.CryptoHelper.DecryptPayloadText(127094));
			radioButton1.Text = lang.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(50138), Resources2.CryptoHelper.DecryptPayloadText(127132));
			btnPreset.Text = lang.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(602), Resources2.CryptoHelper.DecryptPayloadText(34852));
			lblTimeoutUnit.Text = lang.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(602), Resources2.CryptoHelper.DecryptPayloadText(5722));
			lblWidth.Text = lang.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(602), Resources2.CryptoHelper.DecryptPayloadText(31492));
			lblHeight.Text = lang.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(602), Resources2.CryptoHelper.DecryptPayloadText(31506));
		}

		/// <summary>
		/// Because the combos are populated here, SaveSettings and LoadSettings can treat their
		/// indices as enum values.
		/// </summary>
		private void FillEnumCombos() {
			this.FillEnumCombo( typeof(_WebRTCMode), cmbSpeedMode);
			this.FillEnumCombo( typeof(_WebRTCAudioBalance), cmbViewerAudioMixing);
			this.FillEnumCombo( typeof(_WebRTCVideoCodec), cmbVideoCodec);
			this.FillEnumCombo( typeof(_WebRTCAudioCodec), cmbAudioCodec);
		}

		/// <summary>
		/// Each item is an enum name with its first seven characters removed and one substring
		/// replaced, so every name must be at least seven characters long or Remove throws. Items
		/// keep Enum.GetNames order and must not be sorted or filtered, since the selected index is
		/// later cast directly to the enum. Setting SelectedIndex to 0 raises SelectedIndexChanged;
		/// for cmbSpeedMode that runs its handler during construction, so the session controls
		/// start in the state for index 0.
		/// </summary>
		private void FillEnumCombo( Type t, ComboBox c )
		{
			string[] names = Enum.GetNames(t);

			c.Items.Clear();
			for ( int j = 0; j < names.Length; j++ )
				c.Items.Add(
					names[j].Remove(0,7).Replace(
						Resources2.CryptoHelper.DecryptPayloadText(47310), Resources2.CryptoHelper.DecryptPayloadText(1032)
						));
			c.SelectedIndex = 0;
		}

		public void Save() {
			SaveSettings();
		}

		/// <summary>
		/// After this, Save and LoadSettings do nothing, because both check m_Encoder for null
		/// first.
		/// </summary>
		public void Release() {
			m_Encoder = null;
		}

		/// <summary>
		/// Turns streaming off, replaces StreamSettings with a new object, then sets Streaming from
		/// the check box, so the new settings are in place before streaming can resume.
		/// </summary>
		public void	SaveSettings() {
			if ( m_Encoder == null ) return;

			m_Encoder.Streaming = false;

			MI2EncoderStreamSettings ef = new MI2EncoderStreamSettings();
			// If neither radio button is checked, StreamingType keeps whatever default the new
			// object has.
			if (radioButton2.Checked == true) ef.StreamingType = EncoderStreamingType.WebRTC;
			else if (radioButton1.Checked == true) ef.StreamingType = EncoderStreamingType.Compressed;

			if (ef.WebRTC == null) ef.WebRTC = new WebRTCSettings();
			WebRTCSettings settings = ef.WebRTC;

			settings.Name = txtId.Text;
			settings.Room = txtRoom.Text;
			settings.SignallingServer = txtServer.Text;
			settings.ConnectionTimeout = (int)numConnectionTimeout.Value;
			settings.StunServer = txtStunServer.Text;
			settings.TurnServer = txtTurnServer.Text;
			settings.TurnServerUserName = txtTurnUserName.Text;
			settings.TurnServerPassword = txtTurnPassword.Text;
			settings.Mode = (_WebRTCMode)cmbSpeedMode.SelectedIndex;
			settings.EnablePeerVideo = chkSendVideo.Checked;
			settings.EnablePeerAudio = chkSendAudio.Checked;
			settings.PeerAudioBalance = (_WebRTCAudioBalance)cmbViewerAudioMixing.SelectedIndex;
			settings.EnableVideo = chkEnableVideo.Checked;
			settings.EnableAudio = chkEnableAudio.Checked;
			settings.VideoCodec = (_WebRTCVideoCodec)cmbVideoCodec.SelectedIndex;
			settings.VideoBitrate = txtVideoBitrate.Text;
			settings.VideoBitrateMin = txtVideoBitrateMin.Text;
			settings.AudioCodec = (_WebRTCAudioCodec)cmbAudioCodec.SelectedIndex;
			settings.AudioBitrate = txtAudioBitrate.Text;
			settings.MulticastServer = txtMulticastServer.Text;
			// Index 0 of the multicast combo is stored as null and any other item as its text;
			// LoadSettings reverses this, treating null or empty as index 0.
			if (cmbMulticastType.SelectedIndex == 0) settings.MulticastType = null;
			else settings.MulticastType = cmbMulticastType.Text;
			settings.Width = (int) numWidth.Value;
			settings.Height = (int) numHeight.Value;

			// The Tag is set only by btnPreset_Click, so a chosen preset file is loaded here.
			// Otherwise the encoder's existing compressed settings carry over unchanged.
			if ( txtPreset.Tag != null ) {
				ef.Compressed = 
					MI2EncoderCompressionSettings.Load(txtPreset.Tag as string);
			}
			else ef.Compressed = m_Encoder.StreamSettings.Compressed;

			m_Encoder.StreamSettings = ef;
			m_Encoder.Streaming = chkStreaming.Checked;
		}

		/// <summary>
		/// The loading flag is cleared while controls are being filled and set again afterwards.
		/// UpdateStreamingControls is called last so that visibility matches the loaded radio
		/// state.
		/// </summary>
		public void LoadSettings() {
			if ( m_Encoder == null ) return;
			m_LoadingCompleted = false;

			// Creates empty stream settings when the encoder has none, so the loads below and
			// SaveSettings's fallback have an object to read.
			if ( m_Encoder.StreamSettings == null )
				m_Encoder.StreamSettings =
					new MI2EncoderStreamSettings();

			MI2EncoderStreamSettings ef = m_Encoder.StreamSettings;

			chkStreaming.Checked = m_Encoder.Streaming;

			if (ef.StreamingType == EncoderStreamingType.WebRTC) radioButton2.Checked = true;
			else if (ef.StreamingType == EncoderStreamingType.Compressed) radioButton1.Checked = true;

			if (ef.WebRTC == null) ef.WebRTC = new WebRTCSettings();
			WebRTCSettings js = ef.WebRTC;

			txtId.Text = js.Name;
			// An empty name falls back to the encoder name with one substring replaced, the
			// reverse of the pair used in FillEnumCombo.
			if ( string.IsNullOrEmpty(txtId.Text) )
				txtId.Text = m_Encoder.Name.Replace(Resources2.CryptoHelper.DecryptPayloadText(1032), Resources2.CryptoHelper.DecryptPayloadText(47310));

			txtRoom.Text = js.Room;
			if ( string.IsNullOrEmpty(txtRoom.Text) )
				txtRoom.Text = Environment.MachineName;

			txtServer.Text = js.SignallingServer;
			// An empty signalling server defaults to the machine's IP address placed between a
			// fixed prefix and suffix.
			if ( string.IsNullOrEmpty(txtServer.Text) )
				txtServer.Text = Resources2.CryptoHelper.DecryptPayloadText(118816) + CASCarrier.GetMachineIp() + Resources2.CryptoHelper.DecryptPayloadText(127152);

			// NumericUpDown throws when given a value outside its range. The timeout must be at
			// least 1 and no more than the default maximum, and width and height must lie between
			// 0 and 10000; a stored timeout of 0, for example, throws here.
			numConnectionTimeout.Value = js.ConnectionTimeout;
			txtStunServer.Text = js.StunServer;
			txtTurnServer.Text = js.TurnServer;
			txtTurnUserName.Text = js.TurnServerUserName;
			txtTurnPassword.Text = js.TurnServerPassword;
			// Casting the enum to an index assumes its values run 0, 1, 2… in the same order as
			// the combo items.
			cmbSpeedMode.SelectedIndex = (int) js.Mode;
			chkSendVideo.Checked = js.EnablePeerVideo;
			chkSendAudio.Checked = js.EnablePeerAudio;
			cmbViewerAudioMixing.SelectedIndex = (int) js.PeerAudioBalance;
			chkEnableVideo.Checked = js.EnableVideo;
			chkEnableAudio.Checked = js.EnableAudio;
			cmbVideoCodec.SelectedIndex = (int) js.VideoCodec;
			txtVideoBitrate.Text = js.VideoBitrate;
			txtVideoBitrateMin.Text = js.VideoBitrateMin;
			cmbAudioCodec.SelectedIndex = (int) js.AudioCodec;
			txtAudioBitrate.Text = js.AudioBitrate;
			txtMulticastServer.Text = js.MulticastServer;
			if ( string.IsNullOrEmpty(js.MulticastType) ) cmbMulticastType.SelectedIndex = 0;
			else cmbMulticastType.SelectedItem = js.MulticastType;
			numWidth.Value = js.Width;
			numHeight.Value = js.Height;

			// Only the preset name is shown here and Tag stays null, so saving keeps the current
			// compressed settings unless a new preset is picked.
			if ( m_Encoder.StreamSettings.Compressed != null )
				txtPreset.Text = m_Encoder.StreamSettings.Compressed.Name;

			m_LoadingCompleted = true;

			UpdateStreamingControls();
		}

		public void CancelChanges() {
			Release();
		}

		/// <summary>
		/// The radio buttons, the WebRTC panel and the preset group are enabled only while
		/// streaming is checked. Visibility follows the radio buttons: WebRTC shows panel1,
		/// Compressed shows the preset group, and neither checked hides both.
		/// </summary>
		private void UpdateStreamingControls() {
			radioButton2.Enabled = radioButton1.Enabled = chkStreaming.Checked;
			panel1.Enabled = grpPreset.Enabled = chkStreaming.Checked;

			// Moves the preset group to panel1's position at (12, 66), because InitializeComponent
			// parks it below the visible area.
			if (radioButton1.Checked == true) grpPreset.Location = new Point(12, 66);

			panel1.Visible = radioButton2.Checked;
			grpPreset.Visible = radioButton1.Checked;
		}

		/// <summary>
		/// The dialog receives an empty preset list. On Cancel, the earlier preset text and Tag are
		/// left as they were. On OK, the Tag stores the chosen file name for SaveSettings to load.
		/// </summary>
		private void btnPreset_Click(object sender, EventArgs e) {
			List<_MIFormat> presets = new List<_MIFormat>(0);

			FrmMI2EncoderAddPreset frm =
				new FrmMI2EncoderAddPreset(ServiceLocator.GetService<IIngestManager>(), null,
					true, presets, false, true, m_Lang, _uiService);
			if ( frm.ShowDialog() != DialogResult.OK ) return;

			MI2DefaultPresets.PresetItem si = frm.SelectedPresetFile;
			txtPreset.Text = si.DisplayName;
			txtPreset.Tag = si.Filename;
		}

		private void OnStreamingOptionChanged(object sender, EventArgs e) {
			UpdateStreamingControls();
		}

		/// <summary>
		/// Index 1 enables the peer video, peer audio and viewer audio mixing controls and disables
		/// the multicast server and type. Any other index does the reverse; for example, index 0
		/// leaves the peer controls disabled and the multicast controls enabled.
		/// </summary>
		private void cmbSpeedMode_SelectedIndexChanged(object sender, EventArgs e) {
			bool so = cmbSpeedMode.SelectedIndex == 1;
			lblPeerVideo.Enabled = lblPeerAudio.Enabled = lblViewerAudioMixing.Enabled = so;
			chkSendVideo.Enabled = chkSendAudio.Enabled = cmbViewerAudioMixing.Enabled = so;

			bool en = !so;
			lblMulticastServer.Enabled = txtMulticastServer.Enabled = en;
			lblMulticastType.Enabled = cmbMulticastType.Enabled = en;
		}
	}
}
