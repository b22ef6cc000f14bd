/*
 * Edits the black-frame and freeze-frame detection settings of one ingest encoder through a
 * WinForms panel. The constructor makes sure the encoder has a settings object, keeps a reference
 * to that same object and copies its values into the controls. SaveSettings copies the controls
 * back into it and hands it to the encoder again. The CheckedChanged handlers enable each group's
 * inputs only while its enable box is ticked, and each log-folder box only while its log box is
 * ticked too. Release clears the encoder reference, so SaveSettings has to run before it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Engine.Encoding;
using Engine.Settings;
using Elnenor.Forms.Controls;
using Resources2;

namespace Engine.Forms.Settings
{
	public class FrmBlackAndFreezeSettings : FrmMI2SettingsBase, IFrmMI2SettingsBase
	{
		private IIngestEncoder m_Encoder;

		/// <summary>
		/// Same object as the encoder's BlackAndFreezeFrameSettings, so writes to its fields change
		/// the encoder's settings directly.
		/// </summary>
		public MtsBlackAndFreezeFrameSettings m_Settings;

		private IContainer components;

		private ObmenoCheckBox chkEnableBlackFrame;

		private ObmenoCheckBox chkEnableFreezeFrame;

		private MtsLabel lblBlackDuration;

		private MtsLabel lblPictureThreshold;

		private MtsLabel lblPixelThreshold;

		private MtsLabel lblNoise;

		private MtsLabel lblNoiseUnit;

		private MtsLabel lblBlackDurationUnit;

		private MtsNumericUpDown nudBlackDuration;

		private MtsNumericUpDown nudPixelThreshold;

		private MtsNumericUpDown nudPictureThreshold;

		private MtsNumericUpDown nudFreezeNoise;

		private MtsLabel lblPictureThresholdUnit;

		private MtsLabel lblPixelThresholdUnit;

		private MtsNumericUpDown nudFreezeDuration;

		private MtsLabel lblFreezeDurationUnit;

		private MtsLabel lblFreezeDuration;

		private ObmenoCheckBox chkFreezeLog;

		private ObmenoCheckBox chkBlackLog;

		private ObmenoCheckBox chkFreezeEmail;

		private ObmenoCheckBox chkBlackEmail;

		private TextBox txtBlackLogFolder;

		private TextBox txtFreezeLogFolder;

		public event EventHandler BeforeSaveSettings;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public FrmBlackAndFreezeSettings(IIngestEncoder enc)
		{
			InitializeComponent();
			m_Encoder = enc;
			// A settings object is created on first use so LoadSettings has something to read; it
			// is stored on the encoder at once, before any save.
			if (enc.BlackAndFreezeFrameSettings == null)
			{
				enc.BlackAndFreezeFrameSettings = new MtsBlackAndFreezeFrameSettings();
			}
			m_Settings = enc.BlackAndFreezeFrameSettings;
			// Must follow InitializeComponent because it writes into the controls. Setting Checked
			// here fires the CheckedChanged handlers, which enable the matching inputs when a
			// stored flag is true.
			LoadSettings();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void CancelChanges()
		{
			// Only the reference is dropped; edits in the controls were never copied into
			// m_Settings, so nothing needs rolling back.
			Release();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void LoadSettings()
		{
			chkEnableBlackFrame.Checked = m_Settings.EnableBlackFrameDetection;
			// NumericUpDown.Value throws ArgumentOutOfRangeException outside Minimum..Maximum. A
			// stored duration must therefore lie in 10..100000, and the thresholds and noise in
			// 0..1.
			nudBlackDuration.Value = m_Settings.BlackFrameSettings.parameters.duration;
			nudPixelThreshold.Value = Convert.ToDecimal(m_Settings.BlackFrameSettings.parameters.pix_th);
			nudPictureThreshold.Value = Convert.ToDecimal(m_Settings.BlackFrameSettings.parameters.pic_th);
			chkBlackEmail.Checked = m_Settings.SendEmailBlackFrameDetection;
			// Comes after chkEnableBlackFrame, so chkBlackLog_CheckedChanged sees the final enable
			// flag when it decides the folder box state.
			chkBlackLog.Checked = m_Settings.EnableLogBlackFrameDetection;
			txtBlackLogFolder.Text = m_Settings.BlackFrameDetectionLogFolder;
			chkEnableFreezeFrame.Checked = m_Settings.EnableFreezeFrameDetection;
			nudFreezeNoise.Value = Convert.ToDecimal(m_Settings.FreezeFrameSettings.parameters.noise);
			nudFreezeDuration.Value = m_Settings.FreezeFrameSettings.parameters.duration;
			chkFreezeEmail.Checked = m_Settings.SendEmailFreezeFrameDetection;
			chkFreezeLog.Checked = m_Settings.EnableLogFreezeFrameDetection;
			txtFreezeLogFolder.Text = m_Settings.FreezeFrameDetectionLogFolder;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Release()
		{
			m_Encoder = null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Save()
		{
			SaveSettings();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SaveSettings()
		{
			m_Settings.EnableBlackFrameDetection = chkEnableBlackFrame.Checked;
			// The control has no decimal places and steps of 10, so the conversion to int keeps
			// the whole value.
			m_Settings.BlackFrameSettings.parameters.duration = Convert.ToInt32(nudBlackDuration.Value);
			m_Settings.BlackFrameSettings.parameters.pix_th = Convert.ToDouble(nudPixelThreshold.Value);
			m_Settings.BlackFrameSettings.parameters.pic_th = Convert.ToDouble(nudPictureThreshold.Value);
			m_Settings.SendEmailBlackFrameDetection = chkBlackEmail.Checked;
			m_Settings.EnableLogBlackFrameDetection = chkBlackLog.Checked;
			m_Settings.BlackFrameDetectionLogFolder = txtBlackLogFolder.Text;
			m_Settings.EnableFreezeFrameDetection = chkEnableFreezeFrame.Checked;
			m_Settings.FreezeFrameSettings.parameters.noise = Convert.ToDouble(nudFreezeNoise.Value);
			m_Settings.FreezeFrameSettings.parameters.duration = Convert.ToInt32(nudFreezeDuration.Value);
			m_Settings.SendEmailFreezeFrameDetection = chkFreezeEmail.Checked;
			m_Settings.EnableLogFreezeFrameDetection = chkFreezeLog.Checked;
			m_Settings.FreezeFrameDetectionLogFolder = txtFreezeLogFolder.Text;
			// Reassigns the same reference; the assignments above have already changed the
			// encoder's object.
			m_Encoder.BlackAndFreezeFrameSettings = m_Settings;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void chkEnableBlackFrame_CheckedChanged(object sender, EventArgs e)
		{
			nudBlackDuration.Enabled = chkEnableBlackFrame.Checked;
			nudPictureThreshold.Enabled = chkEnableBlackFrame.Checked;
			nudPixelThreshold.Enabled = chkEnableBlackFrame.Checked;
			chkBlackEmail.Enabled = chkEnableBlackFrame.Checked;
			chkBlackLog.Enabled = chkEnableBlackFrame.Checked;
			// The folder box needs both boxes ticked. For example, detection on with logging off
			// leaves it disabled.
			txtBlackLogFolder.Enabled = chkEnableBlackFrame.Checked && chkBlackLog.Checked;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void chkEnableFreezeFrame_CheckedChanged(object sender, EventArgs e)
		{
			nudFreezeNoise.Enabled = chkEnableFreezeFrame.Checked;
			nudFreezeDuration.Enabled = chkEnableFreezeFrame.Checked;
			chkFreezeLog.Enabled = chkEnableFreezeFrame.Checked;
			chkFreezeEmail.Enabled = chkEnableFreezeFrame.Checked;
			txtFreezeLogFolder.Enabled = chkEnableFreezeFrame.Checked && chkFreezeLog.Checked;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void chkFreezeLog_CheckedChanged(object sender, EventArgs e)
		{
			// Applies the same two-box rule when only the log box changes.
			txtFreezeLogFolder.Enabled = chkEnableFreezeFrame.Checked && chkFreezeLog.Checked;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void chkBlackLog_CheckedChanged(object sender, EventArgs e)
		{
			txtBlackLogFolder.Enabled = chkEnableBlackFrame.Checked && chkBlackLog.Checked;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// All detail inputs start disabled, and the handlers enable them. In each decimal array
		/// the last int holds the scale in bits 16 to 23. For example, 131072 is scale 2, giving an
		/// increment of 0.01, and the defaults work out to 0.1 for pixel threshold, 0.0995 for
		/// picture threshold and 0.005 for noise.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			chkEnableBlackFrame = new ObmenoCheckBox();
			chkEnableFreezeFrame = new ObmenoCheckBox();
			lblBlackDuration = new MtsLabel();
			lblPictureThreshold = new MtsLabel();
			lblPixelThreshold = new MtsLabel();
			lblNoise = new MtsLabel();
			lblNoiseUnit = new MtsLabel();
			lblBlackDurationUnit = new MtsLabel();
			nudBlackDuration = new MtsNumericUpDown();
			nudPixelThreshold = new MtsNumericUpDown();
			nudPictureThreshold = new MtsNumericUpDown();
			nudFreezeNoise = new MtsNumericUpDown();
			lblPictureThresholdUnit = new MtsLabel();
			lblPixelThresholdUnit = new MtsLabel();
			nudFreezeDuration = new MtsNumericUpDown();
			lblFreezeDurationUnit = new MtsLabel();
			lblFreezeDuration = new MtsLabel();
			chkFreezeLog = new ObmenoCheckBox();
			chkBlackLog = new ObmenoCheckBox();
			chkFreezeEmail = new ObmenoCheckBox();
			chkBlackEmail = new ObmenoCheckBox();
			txtBlackLogFolder = new TextBox();
			txtFreezeLogFolder = new TextBox();
			((ISupportInitialize)nudBlackDuration).BeginInit();
			((ISupportInitialize)nudPixelThreshold).BeginInit();
			((ISupportInitialize)nudPictureThreshold).BeginInit();
			((ISupportInitialize)nudFreezeNoise).BeginInit();
			((ISupportInitialize)nudFreezeDuration).BeginInit();
			SuspendLayout();
			chkEnableBlackFrame.AutoSize = true;
			chkEnableBlackFrame.Location = new Point(12, 37);
			chkEnableBlackFrame.Name = CryptoHelper.DecryptPayloadText(86688);
			chkEnableBlackFrame.Size = new Size(188, 18);
			chkEnableBlackFrame.TabIndex = 2;
			chkEnableBlackFrame.Text = CryptoHelper.DecryptPayloadText(86734);
			chkEnableBlackFrame.UseVisualStyleBackColor = true;
			chkEnableBlackFrame.CheckedChanged += chkEnableBlackFrame_CheckedChanged;
			chkEnableFreezeFrame.AutoSize = true;
			chkEnableFreezeFrame.Location = new Point(25, 239);
			chkEnableFreezeFrame.Name = CryptoHelper.DecryptPayloadText(86794);
			chkEnableFreezeFrame.Size = new Size(197, 18);
			chkEnableFreezeFrame.TabIndex = 3;
			chkEnableFreezeFrame.Text = CryptoHelper.DecryptPayloadText(86842);
			chkEnableFreezeFrame.UseVisualStyleBackColor = true;
			chkEnableFreezeFrame.CheckedChanged += chkEnableFreezeFrame_CheckedChanged;
			lblBlackDuration.AutoSize = true;
			lblBlackDuration.Location = new Point(38, 67);
			lblBlackDuration.Name = CryptoHelper.DecryptPayloadText(30972);
			lblBlackDuration.Size = new Size(53, 14);
			lblBlackDuration.TabIndex = 15;
			lblBlackDuration.Text = CryptoHelper.DecryptPayloadText(25858);
			lblPictureThreshold.AutoSize = true;
			lblPictureThreshold.Location = new Point(38, 130);
			lblPictureThreshold.Name = CryptoHelper.DecryptPayloadText(86904);
			lblPictureThreshold.Size = new Size(159, 14);
			lblPictureThreshold.TabIndex = 16;
			lblPictureThreshold.Text = CryptoHelper.DecryptPayloadText(86964);
			lblPixelThreshold.AutoSize = true;
			lblPixelThreshold.Location = new Point(38, 99);
			lblPixelThreshold.Name = CryptoHelper.DecryptPayloadText(87026);
			lblPixelThreshold.Size = new Size(117, 14);
			lblPixelThreshold.TabIndex = 17;
			lblPixelThreshold.Text = CryptoHelper.DecryptPayloadText(87070);
			lblNoise.AutoSize = true;
			lblNoise.Location = new Point(47, 302);
			lblNoise.Name = CryptoHelper.DecryptPayloadText(87116);
			lblNoise.Size = new Size(94, 14);
			lblNoise.TabIndex = 18;
			lblNoise.Text = CryptoHelper.DecryptPayloadText(87140);
			lblNoiseUnit.AutoSize = true;
			lblNoiseUnit.Location = new Point(383, 302);
			lblNoiseUnit.Name = CryptoHelper.DecryptPayloadText(87174);
			lblNoiseUnit.Size = new Size(35, 14);
			lblNoiseUnit.TabIndex = 22;
			lblNoiseUnit.Text = CryptoHelper.DecryptPayloadText(87196);
			lblBlackDurationUnit.AutoSize = true;
			lblBlackDurationUnit.Location = new Point(381, 63);
			lblBlackDurationUnit.Name = CryptoHelper.DecryptPayloadText(87210);
			lblBlackDurationUnit.Size = new Size(22, 14);
			lblBlackDurationUnit.TabIndex = 23;
			lblBlackDurationUnit.Text = CryptoHelper.DecryptPayloadText(63656);
			nudBlackDuration.Enabled = false;
			nudBlackDuration.Increment = new decimal(new int[4] { 10, 0, 0, 0 });
			nudBlackDuration.Location = new Point(279, 60);
			nudBlackDuration.Maximum = new decimal(new int[4] { 100000, 0, 0, 0 });
			nudBlackDuration.Minimum = new decimal(new int[4] { 10, 0, 0, 0 });
			nudBlackDuration.Name = CryptoHelper.DecryptPayloadText(87232);
			nudBlackDuration.Size = new Size(79, 22);
			nudBlackDuration.TabIndex = 24;
			nudBlackDuration.Value = new decimal(new int[4] { 10, 0, 0, 0 });
			nudPixelThreshold.DecimalPlaces = 4;
			nudPixelThreshold.Enabled = false;
			nudPixelThreshold.Increment = new decimal(new int[4] { 1, 0, 0, 131072 });
			nudPixelThreshold.Location = new Point(279, 94);
			nudPixelThreshold.Maximum = new decimal(new int[4] { 1, 0, 0, 0 });
			nudPixelThreshold.Name = CryptoHelper.DecryptPayloadText(87272);
			nudPixelThreshold.Size = new Size(79, 22);
			nudPixelThreshold.TabIndex = 25;
			nudPixelThreshold.Value = new decimal(new int[4] { 1, 0, 0, 65536 });
			nudPictureThreshold.Cursor = Cursors.Default;
			nudPictureThreshold.DecimalPlaces = 4;
			nudPictureThreshold.Enabled = false;
			nudPictureThreshold.Increment = new decimal(new int[4] { 1, 0, 0, 131072 });
			nudPictureThreshold.Location = new Point(279, 126);
			nudPictureThreshold.Maximum = new decimal(new int[4] { 1, 0, 0, 0 });
			nudPictureThreshold.Name = CryptoHelper.DecryptPayloadText(87296);
			nudPictureThreshold.Size = new Size(79, 22);
			nudPictureThreshold.TabIndex = 26;
			nudPictureThreshold.Value = new decimal(new int[4] { 995, 0, 0, 262144 });
			nudFreezeNoise.DecimalPlaces = 4;
			nudFreezeNoise.Enabled = false;
			nudFreezeNoise.Increment = new decimal(new int[4] { 1, 0, 0, 131072 });
			nudFreezeNoise.Location = new Point(288, 298);
			nudFreezeNoise.Maximum = new decimal(new int[4] { 1, 0, 0, 0 });
			nudFreezeNoise.Name = CryptoHelper.DecryptPayloadText(87320);
			nudFreezeNoise.Size = new Size(79, 22);
			nudFreezeNoise.TabIndex = 27;
			nudFreezeNoise.Value = new decimal(new int[4] { 5, 0, 0, 196608 });
			lblPictureThresholdUnit.AutoSize = true;
			lblPictureThresholdUnit.Location = new Point(374, 126);
			lblPictureThresholdUnit.Name = CryptoHelper.DecryptPayloadText(87348);
			lblPictureThresholdUnit.Size = new Size(35, 14);
			lblPictureThresholdUnit.TabIndex = 28;
			lblPictureThresholdUnit.Text = CryptoHelper.DecryptPayloadText(87196);
			lblPixelThresholdUnit.AutoSize = true;
			lblPixelThresholdUnit.Location = new Point(374, 96);
			lblPixelThresholdUnit.Name = CryptoHelper.DecryptPayloadText(87370);
			lblPixelThresholdUnit.Size = new Size(35, 14);
			lblPixelThresholdUnit.TabIndex = 29;
			lblPixelThresholdUnit.Text = CryptoHelper.DecryptPayloadText(87196);
			nudFreezeDuration.Enabled = false;
			nudFreezeDuration.Increment = new decimal(new int[4] { 10, 0, 0, 0 });
			nudFreezeDuration.Location = new Point(288, 263);
			nudFreezeDuration.Maximum = new decimal(new int[4] { 100000, 0, 0, 0 });
			nudFreezeDuration.Minimum = new decimal(new int[4] { 10, 0, 0, 0 });
			nudFreezeDuration.Name = CryptoHelper.DecryptPayloadText(87392);
			nudFreezeDuration.Size = new Size(79, 22);
			nudFreezeDuration.TabIndex = 32;
			nudFreezeDuration.Value = new decimal(new int[4] { 10, 0, 0, 0 });
			lblFreezeDurationUnit.AutoSize = true;
			lblFreezeDurationUnit.Location = new Point(390, 266);
			lblFreezeDurationUnit.Name = CryptoHelper.DecryptPayloadText(87434);
			lblFreezeDurationUnit.Size = new Size(22, 14);
			lblFreezeDurationUnit.TabIndex = 31;
			lblFreezeDurationUnit.Text = CryptoHelper.DecryptPayloadText(63656);
			lblFreezeDuration.AutoSize = true;
			lblFreezeDuration.Location = new Point(47, 270);
			lblFreezeDuration.Name = CryptoHelper.DecryptPayloadText(87456);
			lblFreezeDuration.Size = new Size(53, 14);
			lblFreezeDuration.TabIndex = 30;
			lblFreezeDuration.Text = CryptoHelper.DecryptPayloadText(25858);
			chkFreezeLog.AutoSize = true;
			chkFreezeLog.Enabled = false;
			chkFreezeLog.Location = new Point(37, 351);
			chkFreezeLog.Name = CryptoHelper.DecryptPayloadText(87478);
			chkFreezeLog.Size = new Size(109, 18);
			chkFreezeLog.TabIndex = 33;
			chkFreezeLog.Text = CryptoHelper.DecryptPayloadText(87532);
			chkFreezeLog.UseVisualStyleBackColor = true;
			chkFreezeLog.CheckedChanged += chkFreezeLog_CheckedChanged;
			chkBlackLog.AutoSize = true;
			chkBlackLog.Enabled = false;
			chkBlackLog.Location = new Point(40, 159);
			chkBlackLog.Name = CryptoHelper.DecryptPayloadText(87566);
			chkBlackLog.Size = new Size(109, 18);
			chkBlackLog.TabIndex = 34;
			chkBlackLog.Text = CryptoHelper.DecryptPayloadText(87532);
			chkBlackLog.UseVisualStyleBackColor = true;
			chkBlackLog.CheckedChanged += chkBlackLog_CheckedChanged;
			chkFreezeEmail.AutoSize = true;
			chkFreezeEmail.Enabled = false;
			chkFreezeEmail.Location = new Point(37, 380);
			chkFreezeEmail.Name = CryptoHelper.DecryptPayloadText(87618);
			chkFreezeEmail.Size = new Size(85, 18);
			chkFreezeEmail.TabIndex = 35;
			chkFreezeEmail.Text = CryptoHelper.DecryptPayloadText(87670);
			chkFreezeEmail.UseVisualStyleBackColor = true;
			chkBlackEmail.AutoSize = true;
			chkBlackEmail.Enabled = false;
			chkBlackEmail.Location = new Point(41, 190);
			chkBlackEmail.Name = CryptoHelper.DecryptPayloadText(87694);
			chkBlackEmail.Size = new Size(85, 18);
			chkBlackEmail.TabIndex = 36;
			chkBlackEmail.Text = CryptoHelper.DecryptPayloadText(87670);
			chkBlackEmail.UseVisualStyleBackColor = true;
			txtBlackLogFolder.Enabled = false;
			txtBlackLogFolder.Location = new Point(161, 158);
			txtBlackLogFolder.Name = CryptoHelper.DecryptPayloadText(87744);
			txtBlackLogFolder.Size = new Size(326, 22);
			txtBlackLogFolder.TabIndex = 37;
			txtFreezeLogFolder.Enabled = false;
			txtFreezeLogFolder.Location = new Point(161, 352);
			txtFreezeLogFolder.Name = CryptoHelper.DecryptPayloadText(87786);
			txtFreezeLogFolder.Size = new Size(326, 22);
			txtFreezeLogFolder.TabIndex = 38;
			AutoScaleDimensions = new SizeF(7f, 14f);
			AutoScaleMode = AutoScaleMode.Font;
			Caption = CryptoHelper.DecryptPayloadText(87830);
			ClientSize = new Size(800, 450);
			this.Controls.Add((Control)(object)txtFreezeLogFolder);
			this.Controls.Add((Control)(object)txtBlackLogFolder);
			this.Controls.Add((Control)(object)chkBlackEmail);
			this.Controls.Add((Control)(object)chkFreezeEmail);
			this.Controls.Add((Control)(object)chkBlackLog);
			this.Controls.Add((Control)(object)chkFreezeLog);
			this.Controls.Add((Control)(object)nudFreezeDuration);
			this.Controls.Add((Control)(object)lblFreezeDurationUnit);
			this.Controls.Add((Control)(object)lblFreezeDuration);
			this.Controls.Add((Control)(object)lblPixelThresholdUnit);
			this.Controls.Add((Control)(object)lblPictureThresholdUnit);
			this.Controls.Add((Control)(object)nudFreezeNoise);
			this.Controls.Add((Control)(object)nudPictureThreshold);
			this.Controls.Add((Control)(object)nudPixelThreshold);
			this.Controls.Add((Control)(object)nudBlackDuration);
			this.Controls.Add((Control)(object)lblBlackDurationUnit);
			this.Controls.Add((Control)(object)lblNoiseUnit);
			this.Controls.Add((Control)(object)lblNoise);
			this.Controls.Add((Control)(object)lblPixelThreshold);
			this.Controls.Add((Control)(object)lblPictureThreshold);
			this.Controls.Add((Control)(object)lblBlackDuration);
			this.Controls.Add((Control)(object)chkEnableFreezeFrame);
			this.Controls.Add((Control)(object)chkEnableBlackFrame);
			this.Name = CryptoHelper.DecryptPayloadText(87830);
			Text = CryptoHelper.DecryptPayloadText(87830);
			((ISupportInitialize)nudBlackDuration).EndInit();
			((ISupportInitialize)nudPixelThreshold).EndInit();
			((ISupportInitialize)nudPictureThreshold).EndInit();
			((ISupportInitialize)nudFreezeNoise).EndInit();
			((ISupportInitialize)nudFreezeDuration).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
