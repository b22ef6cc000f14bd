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
			// A missing settings object is replaced with defaults on the encoder itself, so
			// opening the dialog alone can change the encoder's state.
			if (enc.BlackAndFreezeFrameSettings == null)
			{
				enc.BlackAndFreezeFrameSettings = new MtsBlackAndFreezeFrameSettings();
			}
			// This is the encoder's own instance, not a copy. SaveSettings writes into it field by
			// field, so the encoder sees each change before the reassignment at the end.
			m_Settings = enc.BlackAndFreezeFrameSettings;
			// LoadSettings assigns spinner values directly. A stored value outside a spinner's
			// Minimum..Maximum (durations 10..100000, thresholds and noise 0..1) throws
			// ArgumentOutOfRangeException here.
			LoadSettings();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void CancelChanges()
		{
			Release();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void LoadSettings()
		{
			((CheckBox)chkEnableBlackFrame).Checked = m_Settings.EnableBlackFrameDetection;
			((NumericUpDown)nudBlackDuration).Value = m_Settings.BlackFrameSettings.parameters.duration;
			((NumericUpDown)nudPixelThreshold).Value = Convert.ToDecimal(m_Settings.BlackFrameSettings.parameters.pix_th);
			((NumericUpDown)nudPictureThreshold).Value = Convert.ToDecimal(m_Settings.BlackFrameSettings.parameters.pic_th);
			((CheckBox)chkBlackEmail).Checked = m_Settings.SendEmailBlackFrameDetection;
			((CheckBox)chkBlackLog).Checked = m_Settings.EnableLogBlackFrameDetection;
			// Setting Checked raises CheckedChanged only when the value actually changes. A loaded
			// false leaves the child controls in their designer-disabled state, and a loaded true
			// enables them through the handlers.
			txtBlackLogFolder.Text = m_Settings.BlackFrameDetectionLogFolder;
			((CheckBox)chkEnableFreezeFrame).Checked = m_Settings.EnableFreezeFrameDetection;
			((NumericUpDown)nudFreezeNoise).Value = Convert.ToDecimal(m_Settings.FreezeFrameSettings.parameters.noise);
			((NumericUpDown)nudFreezeDuration).Value = m_Settings.FreezeFrameSettings.parameters.duration;
			((CheckBox)chkFreezeEmail).Checked = m_Settings.SendEmailFreezeFrameDetection;
			((CheckBox)chkFreezeLog).Checked = m_Settings.EnableLogFreezeFrameDetection;
			txtFreezeLogFolder.Text = m_Settings.FreezeFrameDetectionLogFolder;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Release()
		{
			// After Release, SaveSettings fails with a NullReferenceException when it assigns to
			// the encoder, so Save must not follow CancelChanges.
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
			m_Settings.EnableBlackFrameDetection = ((CheckBox)chkEnableBlackFrame).Checked;
			// The duration spinners have no decimal places, so the conversion yields a whole
			// number between 10 and 100000.
			m_Settings.BlackFrameSettings.parameters.duration = Convert.ToInt32(((NumericUpDown)nudBlackDuration).Value);
			// Converting from decimal to double can lose exactness, so a value such as 0.1 may not
			// return from a later load with exactly the same digits.
			m_Settings.BlackFrameSettings.parameters.pix_th = Convert.ToDouble(((NumericUpDown)nudPixelThreshold).Value);
			m_Settings.BlackFrameSettings.parameters.pic_th = Convert.ToDouble(((NumericUpDown)nudPictureThreshold).Value);
			m_Settings.SendEmailBlackFrameDetection = ((CheckBox)chkBlackEmail).Checked;
			m_Settings.EnableLogBlackFrameDetection = ((CheckBox)chkBlackLog).Checked;
			m_Settings.BlackFrameDetectionLogFolder = txtBlackLogFolder.Text;
			m_Settings.EnableFreezeFrameDetection = ((CheckBox)chkEnableFreezeFrame).Checked;
			m_Settings.FreezeFrameSettings.parameters.noise = Convert.ToDouble(((NumericUpDown)nudFreezeNoise).Value);
			m_Settings.FreezeFrameSettings.parameters.duration = Convert.ToInt32(((NumericUpDown)nudFreezeDuration).Value);
			m_Settings.SendEmailFreezeFrameDetection = ((CheckBox)chkFreezeEmail).Checked;
			m_Settings.EnableLogFreezeFrameDetection = ((CheckBox)chkFreezeLog).Checked;
			m_Settings.FreezeFrameDetectionLogFolder = txtFreezeLogFolder.Text;
			// The instance has already been updated in place. Assigning it again lets any logic in
			// the property setter run on save.
			m_Encoder.BlackAndFreezeFrameSettings = m_Settings;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void chkEnableBlackFrame_CheckedChanged(object sender, EventArgs e)
		{
			((Control)nudBlackDuration).Enabled = ((CheckBox)chkEnableBlackFrame).Checked;
			((Control)nudPictureThreshold).Enabled = ((CheckBox)chkEnableBlackFrame).Checked;
			((Control)nudPixelThreshold).Enabled = ((CheckBox)chkEnableBlackFrame).Checked;
			((Control)chkBlackEmail).Enabled = ((CheckBox)chkEnableBlackFrame).Checked;
			((Control)chkBlackLog).Enabled = ((CheckBox)chkEnableBlackFrame).Checked;
			// The folder box is editable only when both detection and logging are on. The log
			// checkbox handler repeats this rule so that either toggle keeps it consistent.
			txtBlackLogFolder.Enabled = ((CheckBox)chkEnableBlackFrame).Checked && ((CheckBox)chkBlackLog).Checked;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void chkEnableFreezeFrame_CheckedChanged(object sender, EventArgs e)
		{
			((Control)nudFreezeNoise).Enabled = ((CheckBox)chkEnableFreezeFrame).Checked;
			((Control)nudFreezeDuration).Enabled = ((CheckBox)chkEnableFreezeFrame).Checked;
			((Control)chkFreezeLog).Enabled = ((CheckBox)chkEnableFreezeFrame).Checked;
			((Control)chkFreezeEmail).Enabled = ((CheckBox)chkEnableFreezeFrame).Checked;
			// The freeze folder box follows the same two-checkbox rule as the black folder box.
			txtFreezeLogFolder.Enabled = ((CheckBox)chkEnableFreezeFrame).Checked && ((CheckBox)chkFreezeLog).Checked;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void chkFreezeLog_CheckedChanged(object sender, EventArgs e)
		{
			txtFreezeLogFolder.Enabled = ((CheckBox)chkEnableFreezeFrame).Checked && ((CheckBox)chkFreezeLog).Checked;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void chkBlackLog_CheckedChanged(object sender, EventArgs e)
		{
			txtBlackLogFolder.Enabled = ((CheckBox)chkEnableBlackFrame).Checked && ((CheckBox)chkBlackLog).Checked;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			// InitializeComponent never assigns components, so it stays null and only the base
			// dispose runs.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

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
			((Control)chkEnableBlackFrame).AutoSize = true;
			((Control)chkEnableBlackFrame).Location = new Point(12, 37);
			((Control)chkEnableBlackFrame).Name = CryptoHelper.DecryptPayloadText(86688);
			((Control)chkEnableBlackFrame).Size = new Size(188, 18);
			((Control)chkEnableBlackFrame).TabIndex = 2;
			((Control)chkEnableBlackFrame).Text = CryptoHelper.DecryptPayloadText(86734);
			((ButtonBase)chkEnableBlackFrame).UseVisualStyleBackColor = true;
			((CheckBox)chkEnableBlackFrame).CheckedChanged += chkEnableBlackFrame_CheckedChanged;
			((Control)chkEnableFreezeFrame).AutoSize = true;
			((Control)chkEnableFreezeFrame).Location = new Point(25, 239);
			((Control)chkEnableFreezeFrame).Name = CryptoHelper.DecryptPayloadText(86794);
			((Control)chkEnableFreezeFrame).Size = new Size(197, 18);
			((Control)chkEnableFreezeFrame).TabIndex = 3;
			((Control)chkEnableFreezeFrame).Text = CryptoHelper.DecryptPayloadText(86842);
			((ButtonBase)chkEnableFreezeFrame).UseVisualStyleBackColor = true;
			((CheckBox)chkEnableFreezeFrame).CheckedChanged += chkEnableFreezeFrame_CheckedChanged;
			((Control)lblBlackDuration).AutoSize = true;
			((Control)lblBlackDuration).Location = new Point(38, 67);
			((Control)lblBlackDuration).Name = CryptoHelper.DecryptPayloadText(30972);
			((Control)lblBlackDuration).Size = new Size(53, 14);
			((Control)lblBlackDuration).TabIndex = 15;
			((Control)lblBlackDuration).Text = CryptoHelper.DecryptPayloadText(25858);
			((Control)lblPictureThreshold).AutoSize = true;
			((Control)lblPictureThreshold).Location = new Point(38, 130);
			((Control)lblPictureThreshold).Name = CryptoHelper.DecryptPayloadText(86904);
			((Control)lblPictureThreshold).Size = new Size(159, 14);
			((Control)lblPictureThreshold).TabIndex = 16;
			((Control)lblPictureThreshold).Text = CryptoHelper.DecryptPayloadText(86964);
			((Control)lblPixelThreshold).AutoSize = true;
			((Control)lblPixelThreshold).Location = new Point(38, 99);
			((Control)lblPixelThreshold).Name = CryptoHelper.DecryptPayloadText(87026);
			((Control)lblPixelThreshold).Size = new Size(117, 14);
			((Control)lblPixelThreshold).TabIndex = 17;
			((Control)lblPixelThreshold).Text = CryptoHelper.DecryptPayloadText(87070);
			((Control)lblNoise).AutoSize = true;
			((Control)lblNoise).Location = new Point(47, 302);
			((Control)lblNoise).Name = CryptoHelper.DecryptPayloadText(87116);
			((Control)lblNoise).Size = new Size(94, 14);
			((Control)lblNoise).TabIndex = 18;
			((Control)lblNoise).Text = CryptoHelper.DecryptPayloadText(87140);
			((Control)lblNoiseUnit).AutoSize = true;
			((Control)lblNoiseUnit).Location = new Point(383, 302);
			((Control)lblNoiseUnit).Name = CryptoHelper.DecryptPayloadText(87174);
			((Control)lblNoiseUnit).Size = new Size(35, 14);
			((Control)lblNoiseUnit).TabIndex = 22;
			((Control)lblNoiseUnit).Text = CryptoHelper.DecryptPayloadText(87196);
			((Control)lblBlackDurationUnit).AutoSize = true;
			((Control)lblBlackDurationUnit).Location = new Point(381, 63);
			((Control)lblBlackDurationUnit).Name = CryptoHelper.DecryptPayloadText(87210);
			((Control)lblBlackDurationUnit).Size = new Size(22, 14);
			((Control)lblBlackDurationUnit).TabIndex = 23;
			((Control)lblBlackDurationUnit).Text = CryptoHelper.DecryptPayloadText(63656);
			((Control)nudBlackDuration).Enabled = false;
			((NumericUpDown)nudBlackDuration).Increment = new decimal(new int[4] { 10, 0, 0, 0 });
			((Control)nudBlackDuration).Location = new Point(279, 60);
			((NumericUpDown)nudBlackDuration).Maximum = new decimal(new int[4] { 100000, 0, 0, 0 });
			((NumericUpDown)nudBlackDuration).Minimum = new decimal(new int[4] { 10, 0, 0, 0 });
			((Control)nudBlackDuration).Name = CryptoHelper.DecryptPayloadText(87232);
			((Control)nudBlackDuration).Size = new Size(79, 22);
			((Control)nudBlackDuration).TabIndex = 24;
			((NumericUpDown)nudBlackDuration).Value = new decimal(new int[4] { 10, 0, 0, 0 });
			((NumericUpDown)nudPixelThreshold).DecimalPlaces = 4;
			((Control)nudPixelThreshold).Enabled = false;
			((NumericUpDown)nudPixelThreshold).Increment = new decimal(new int[4] { 1, 0, 0, 131072 });
			((Control)nudPixelThreshold).Location = new Point(279, 94);
			((NumericUpDown)nudPixelThreshold).Maximum = new decimal(new int[4] { 1, 0, 0, 0 });
			((Control)nudPixelThreshold).Name = CryptoHelper.DecryptPayloadText(87272);
			((Control)nudPixelThreshold).Size = new Size(79, 22);
			((Control)nudPixelThreshold).TabIndex = 25;
			((NumericUpDown)nudPixelThreshold).Value = new decimal(new int[4] { 1, 0, 0, 65536 });
			((Control)nudPictureThreshold).Cursor = Cursors.Default;
			((NumericUpDown)nudPictureThreshold).DecimalPlaces = 4;
			((Control)nudPictureThreshold).Enabled = false;
			((NumericUpDown)nudPictureThreshold).Increment = new decimal(new int[4] { 1, 0, 0, 131072 });
			((Control)nudPictureThreshold).Location = new Point(279, 126);
			((NumericUpDown)nudPictureThreshold).Maximum = new decimal(new int[4] { 1, 0, 0, 0 });
			((Control)nudPictureThreshold).Name = CryptoHelper.DecryptPayloadText(87296);
			((Control)nudPictureThreshold).Size = new Size(79, 22);
			((Control)nudPictureThreshold).TabIndex = 26;
			((NumericUpDown)nudPictureThreshold).Value = new decimal(new int[4] { 995, 0, 0, 262144 });
			((NumericUpDown)nudFreezeNoise).DecimalPlaces = 4;
			((Control)nudFreezeNoise).Enabled = false;
			((NumericUpDown)nudFreezeNoise).Increment = new decimal(new int[4] { 1, 0, 0, 131072 });
			((Control)nudFreezeNoise).Location = new Point(288, 298);
			((NumericUpDown)nudFreezeNoise).Maximum = new decimal(new int[4] { 1, 0, 0, 0 });
			((Control)nudFreezeNoise).Name = CryptoHelper.DecryptPayloadText(87320);
			((Control)nudFreezeNoise).Size = new Size(79, 22);
			((Control)nudFreezeNoise).TabIndex = 27;
			((NumericUpDown)nudFreezeNoise).Value = new decimal(new int[4] { 5, 0, 0, 196608 });
			((Control)lblPictureThresholdUnit).AutoSize = true;
			((Control)lblPictureThresholdUnit).Location = new Point(374, 126);
			((Control)lblPictureThresholdUnit).Name = CryptoHelper.DecryptPayloadText(87348);
			((Control)lblPictureThresholdUnit).Size = new Size(35, 14);
			((Control)lblPictureThresholdUnit).TabIndex = 28;
			((Control)lblPictureThresholdUnit).Text = CryptoHelper.DecryptPayloadText(87196);
			((Control)lblPixelThresholdUnit).AutoSize = true;
			((Control)lblPixelThresholdUnit).Location = new Point(374, 96);
			((Control)lblPixelThresholdUnit).Name = CryptoHelper.DecryptPayloadText(87370);
			((Control)lblPixelThresholdUnit).Size = new Size(35, 14);
			((Control)lblPixelThresholdUnit).TabIndex = 29;
			((Control)lblPixelThresholdUnit).Text = CryptoHelper.DecryptPayloadText(87196);
			((Control)nudFreezeDuration).Enabled = false;
			((NumericUpDown)nudFreezeDuration).Increment = new decimal(new int[4] { 10, 0, 0, 0 });
			((Control)nudFreezeDuration).Location = new Point(288, 263);
			((NumericUpDown)nudFreezeDuration).Maximum = new decimal(new int[4] { 100000, 0, 0, 0 });
			((NumericUpDown)nudFreezeDuration).Minimum = new decimal(new int[4] { 10, 0, 0, 0 });
			((Control)nudFreezeDuration).Name = CryptoHelper.DecryptPayloadText(87392);
			((Control)nudFreezeDuration).Size = new Size(79, 22);
			((Control)nudFreezeDuration).TabIndex = 32;
			((NumericUpDown)nudFreezeDuration).Value = new decimal(new int[4] { 10, 0, 0, 0 });
			((Control)lblFreezeDurationUnit).AutoSize = true;
			((Control)lblFreezeDurationUnit).Location = new Point(390, 266);
			((Control)lblFreezeDurationUnit).Name = CryptoHelper.DecryptPayloadText(87434);
			((Control)lblFreezeDurationUnit).Size = new Size(22, 14);
			((Control)lblFreezeDurationUnit).TabIndex = 31;
			((Control)lblFreezeDurationUnit).Text = CryptoHelper.DecryptPayloadText(63656);
			((Control)lblFreezeDuration).AutoSize = true;
			((Control)lblFreezeDuration).Location = new Point(47, 270);
			((Control)lblFreezeDuration).Name = CryptoHelper.DecryptPayloadText(87456);
			((Control)lblFreezeDuration).Size = new Size(53, 14);
			((Control)lblFreezeDuration).TabIndex = 30;
			((Control)lblFreezeDuration).Text = CryptoHelper.DecryptPayloadText(25858);
			((Control)chkFreezeLog).AutoSize = true;
			((Control)chkFreezeLog).Enabled = false;
			((Control)chkFreezeLog).Location = new Point(37, 351);
			((Control)chkFreezeLog).Name = CryptoHelper.DecryptPayloadText(87478);
			((Control)chkFreezeLog).Size = new Size(109, 18);
			((Control)chkFreezeLog).TabIndex = 33;
			((Control)chkFreezeLog).Text = CryptoHelper.DecryptPayloadText(87532);
			((ButtonBase)chkFreezeLog).UseVisualStyleBackColor = true;
			((CheckBox)chkFreezeLog).CheckedChanged += chkFreezeLog_CheckedChanged;
			((Control)chkBlackLog).AutoSize = true;
			((Control)chkBlackLog).Enabled = false;
			((Control)chkBlackLog).Location = new Point(40, 159);
			((Control)chkBlackLog).Name = CryptoHelper.DecryptPayloadText(87566);
			((Control)chkBlackLog).Size = new Size(109, 18);
			((Control)chkBlackLog).TabIndex = 34;
			((Control)chkBlackLog).Text = CryptoHelper.DecryptPayloadText(87532);
			((ButtonBase)chkBlackLog).UseVisualStyleBackColor = true;
			((CheckBox)chkBlackLog).CheckedChanged += chkBlackLog_CheckedChanged;
			((Control)chkFreezeEmail).AutoSize = true;
			((Control)chkFreezeEmail).Enabled = false;
			((Control)chkFreezeEmail).Location = new Point(37, 380);
			((Control)chkFreezeEmail).Name = CryptoHelper.DecryptPayloadText(87618);
			((Control)chkFreezeEmail).Size = new Size(85, 18);
			((Control)chkFreezeEmail).TabIndex = 35;
			((Control)chkFreezeEmail).Text = CryptoHelper.DecryptPayloadText(87670);
			((ButtonBase)chkFreezeEmail).UseVisualStyleBackColor = true;
			((Control)chkBlackEmail).AutoSize = true;
			((Control)chkBlackEmail).Enabled = false;
			((Control)chkBlackEmail).Location = new Point(41, 190);
			((Control)chkBlackEmail).Name = CryptoHelper.DecryptPayloadText(87694);
			((Control)chkBlackEmail).Size = new Size(85, 18);
			((Control)chkBlackEmail).TabIndex = 36;
			((Control)chkBlackEmail).Text = CryptoHelper.DecryptPayloadText(87670);
			((ButtonBase)chkBlackEmail).UseVisualStyleBackColor = true;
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
			((Control)this).Controls.Add((Control)(object)txtFreezeLogFolder);
			((Control)this).Controls.Add((Control)(object)txtBlackLogFolder);
			((Control)this).Controls.Add((Control)(object)chkBlackEmail);
			((Control)this).Controls.Add((Control)(object)chkFreezeEmail);
			((Control)this).Controls.Add((Control)(object)chkBlackLog);
			((Control)this).Controls.Add((Control)(object)chkFreezeLog);
			((Control)this).Controls.Add((Control)(object)nudFreezeDuration);
			((Control)this).Controls.Add((Control)(object)lblFreezeDurationUnit);
			((Control)this).Controls.Add((Control)(object)lblFreezeDuration);
			((Control)this).Controls.Add((Control)(object)lblPixelThresholdUnit);
			((Control)this).Controls.Add((Control)(object)lblPictureThresholdUnit);
			((Control)this).Controls.Add((Control)(object)nudFreezeNoise);
			((Control)this).Controls.Add((Control)(object)nudPictureThreshold);
			((Control)this).Controls.Add((Control)(object)nudPixelThreshold);
			((Control)this).Controls.Add((Control)(object)nudBlackDuration);
			((Control)this).Controls.Add((Control)(object)lblBlackDurationUnit);
			((Control)this).Controls.Add((Control)(object)lblNoiseUnit);
			((Control)this).Controls.Add((Control)(object)lblNoise);
			((Control)this).Controls.Add((Control)(object)lblPixelThreshold);
			((Control)this).Controls.Add((Control)(object)lblPictureThreshold);
			((Control)this).Controls.Add((Control)(object)lblBlackDuration);
			((Control)this).Controls.Add((Control)(object)chkEnableFreezeFrame);
			((Control)this).Controls.Add((Control)(object)chkEnableBlackFrame);
			((Control)this).Name = CryptoHelper.DecryptPayloadText(87830);
			Text = CryptoHelper.DecryptPayloadText(87830);
			((ISupportInitialize)nudBlackDuration).EndInit();
			((ISupportInitialize)nudPixelThreshold).EndInit();
			((ISupportInitialize)nudPictureThreshold).EndInit();
			((ISupportInitialize)nudFreezeNoise).EndInit();
			((ISupportInitialize)nudFreezeDuration).EndInit();
			((Control)this).ResumeLayout(false);
			((Control)this).PerformLayout();
		}
	}
}
