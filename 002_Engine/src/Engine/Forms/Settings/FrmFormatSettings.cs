/*
 * Settings page that edits memory, tile and thread-count limits plus a default key and ID, all
 * read from and written to MIRegistrySettings. The language-aware constructor builds the controls,
 * applies translated labels, then loads stored values while base.m_LoadingCompleted is false.
 * Save, ApplyChanges and SaveSettings all write the current control values back, while
 * CancelChanges only calls the empty Release. TextChanged handlers turn the key and ID boxes
 * orange-red when IsValidKey rejects their text, but saving does not depend on that check.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Engine.Tools;
using Engine.Utility.Language;
using Ingest.Services;
using Ingest.Services.UI;
using Elnenor.Forms.Controls;

namespace Engine.Forms.Settings
{
	public class FrmFormatSettings : FrmMI2SettingsBase, IFrmMI2SettingsBase, IApplicationSettingsPage, IDisposable
	{
		private IObmenoLanguageProvider languageProvider;

		private bool settingsChanged;

		private IContainer components;

		private TabControl tabControl;

		private TabPage tabPageComprimato;

		private MtsNumericUpDown numMemoryLimit;

		private MtsLabel lblMemoryLimit;

		private MtsNumericUpDown numTileLimit;

		private MtsLabel lblTileLimit;

		private MtsLabel lblComprimatoInfo;

		private TabPage tabPageEncryption;

		private MtsLabel lblDefaultKey;

		private ObmenoTextBox txtDefaultKey;

		private ObmenoTextBox txtDefaultId;

		private MtsLabel lblDefaultId;

		private MtsNumericUpDown numThreadCount;

		private MtsLabel lblThreadCount;

		private MtsLabel lblThreadCountHint;

		public bool IsSettingsChanged
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.settingsChanged;
			}
		}

		public event EventHandler BeforeSaveSettings;

		/// <summary>
		/// Builds the controls only; no language is applied and no stored values are loaded.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FrmFormatSettings()
		{
			this.InitializeComponent();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public FrmFormatSettings(IObmenoLanguageProvider lang)
			: this()
		{
			this.languageProvider = lang;
			this.ApplyLanguage();
			// The flag is false while LoadSettings fills the controls and true only after all
			// values are in place.
			base.m_LoadingCompleted = false;
			this.LoadSettings();
			base.m_LoadingCompleted = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ApplyLanguage()
		{
			IObmenoLanguageProvider mtsLanguageProvider = this.languageProvider;
			if (mtsLanguageProvider != null)
			{
				// Every label uses the same first key with its own second key; when
				// languageProvider is null the texts set in InitializeComponent remain.
				this.lblMemoryLimit.Text = mtsLanguageProvider.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(65814), Resources2.CryptoHelper.DecryptPayloadText(65844));
				this.lblTileLimit.Text = mtsLanguageProvider.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(65814), Resources2.CryptoHelper.DecryptPayloadText(65860));
				this.lblThreadCount.Text = mtsLanguageProvider.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(65814), Resources2.CryptoHelper.DecryptPayloadText(41468));
				this.lblComprimatoInfo.Text = mtsLanguageProvider.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(65814), Resources2.CryptoHelper.DecryptPayloadText(65878));
				this.lblDefaultKey.Text = mtsLanguageProvider.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(65814), Resources2.CryptoHelper.DecryptPayloadText(65910));
				this.lblDefaultId.Text = mtsLanguageProvider.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(65814), Resources2.CryptoHelper.DecryptPayloadText(65940));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Save()
		{
			this.SaveSettings();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool ApplyChanges()
		{
			this.Save();
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Release()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SaveSettings()
		{
			// The decimal values are truncated to int by the casts; key and ID are saved as typed,
			// even if IsValidKey rejects them.
			MIRegistrySettings.SetComprimatoMemoryLimit((int)this.numMemoryLimit.Value);
			MIRegistrySettings.SetComprimatoTileLimit((int)this.numTileLimit.Value);
			MIRegistrySettings.SetComprimatoThreadCount((int)this.numThreadCount.Value);
			MIRegistrySettings.SetEncryptionDefaultKey(this.txtDefaultKey.Text);
			MIRegistrySettings.SetEncryptionDefaultID(this.txtDefaultId.Text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void LoadSettings()
		{
			// Each assignment must lie within the control's Minimum and Maximum (thread count up
			// to 64, tile limit up to 90000000), or NumericUpDown throws. Setting the key and ID
			// text raises TextChanged, so their colours are updated during loading.
			this.numMemoryLimit.Value = (decimal)MIRegistrySettings.GetComprimatoMemoryLimit();
			this.numTileLimit.Value = (decimal)MIRegistrySettings.GetComprimatoTileLimit();
			this.txtDefaultKey.Text = MIRegistrySettings.GetEncryptionDefaultKey();
			this.txtDefaultId.Text = MIRegistrySettings.GetEncryptionDefaultID();
			this.numThreadCount.Value = (decimal)MIRegistrySettings.GetComprimatoThreadCount();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void CancelChanges()
		{
			this.Release();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsValidKey(string value)
		{
			// Only 32-character strings reach the regex, matching MaxLength 32 on both boxes; a
			// null value throws here.
			if (value.Length != 32)
			{
				return false;
			}
			string pattern = Resources2.CryptoHelper.DecryptPayloadText(65974);
			// Case is ignored, and the match succeeds wherever the pattern occurs unless the
			// pattern itself is anchored.
			Match match = Regex.Match(value, pattern, RegexOptions.IgnoreCase);
			return match.Success;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void txtDefaultKey_TextChanged(object sender, EventArgs e)
		{
			// Only the colour changes: for example, 31 characters fails the length check and shows
			// orange-red.
			if (!this.IsValidKey(this.txtDefaultKey.Text))
			{
				this.txtDefaultKey.ForeColor = Color.OrangeRed;
			}
			else
			{
				this.txtDefaultKey.ForeColor = Control.DefaultForeColor;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void txtDefaultId_TextChanged(object sender, EventArgs e)
		{
			// The ID uses the same 32-character rule as the key.
			if (!this.IsValidKey(this.txtDefaultId.Text))
			{
				this.txtDefaultId.ForeColor = Color.OrangeRed;
			}
			else
			{
				this.txtDefaultId.ForeColor = Control.DefaultForeColor;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds both tabs with layout suspended and resumes it at the end; the initial memory
		/// value of 80 is replaced by LoadSettings in the language-aware constructor.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			this.tabControl = new TabControl();
			this.tabPageComprimato = new TabPage();
			this.lblThreadCountHint = new MtsLabel();
			this.numThreadCount = new MtsNumericUpDown();
			this.lblThreadCount = new MtsLabel();
			this.lblComprimatoInfo = new MtsLabel();
			this.numTileLimit = new MtsNumericUpDown();
			this.lblTileLimit = new MtsLabel();
			this.numMemoryLimit = new MtsNumericUpDown();
			this.lblMemoryLimit = new MtsLabel();
			this.tabPageEncryption = new TabPage();
			this.txtDefaultId = new ObmenoTextBox();
			this.lblDefaultId = new MtsLabel();
			this.txtDefaultKey = new ObmenoTextBox();
			this.lblDefaultKey = new MtsLabel();
			this.tabControl.SuspendLayout();
			this.tabPageComprimato.SuspendLayout();
			this.numThreadCount.BeginInit();
			this.numTileLimit.BeginInit();
			this.numMemoryLimit.BeginInit();
			this.tabPageEncryption.SuspendLayout();
			base.SuspendLayout();
			this.tabControl.Appearance = TabAppearance.FlatButtons;
			this.tabControl.Controls.Add(this.tabPageComprimato);
			this.tabControl.Controls.Add(this.tabPageEncryption);
			this.tabControl.Dock = DockStyle.Fill;
			this.tabControl.Location = new Point(0, 0);
			this.tabControl.Name = Resources2.CryptoHelper.DecryptPayloadText(66012);
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new Size(590, 393);
			this.tabControl.TabIndex = 0;
			this.tabPageComprimato.Controls.Add(this.lblThreadCountHint);
			this.tabPageComprimato.Controls.Add(this.numThreadCount);
			this.tabPageComprimato.Controls.Add(this.lblThreadCount);
			this.tabPageComprimato.Controls.Add(this.lblComprimatoInfo);
			this.tabPageComprimato.Controls.Add(this.numTileLimit);
			this.tabPageComprimato.Controls.Add(this.lblTileLimit);
			this.tabPageComprimato.Controls.Add(this.numMemoryLimit);
			this.tabPageComprimato.Controls.Add(this.lblMemoryLimit);
			this.tabPageComprimato.Location = new Point(4, 26);
			this.tabPageComprimato.Name = Resources2.CryptoHelper.DecryptPayloadText(66034);
			this.tabPageComprimato.Padding = new Padding(3);
			this.tabPageComprimato.Size = new Size(582, 363);
			this.tabPageComprimato.TabIndex = 0;
			this.tabPageComprimato.Text = Resources2.CryptoHelper.DecryptPayloadText(66054);
			this.tabPageComprimato.UseVisualStyleBackColor = true;
			this.numThreadCount.Location = new Point(239, 62);
			this.numThreadCount.Maximum = new decimal(new int[4] { 64, 0, 0, 0 });
			this.numThreadCount.Name = Resources2.CryptoHelper.DecryptPayloadText(66064);
			this.numThreadCount.Size = new Size(75, 22);
			this.numThreadCount.TabIndex = 20;
			this.numThreadCount.TextAlign = HorizontalAlignment.Right;
			this.lblThreadCount.AutoSize = true;
			this.lblThreadCount.Location = new Point(12, 65);
			this.lblThreadCount.Name = Resources2.CryptoHelper.DecryptPayloadText(66106);
			this.lblThreadCount.Size = new Size(108, 14);
			this.lblThreadCount.TabIndex = 19;
			this.lblThreadCount.Text = Resources2.CryptoHelper.DecryptPayloadText(66154);
			this.lblComprimatoInfo.Font = new Font(Resources2.CryptoHelper.DecryptPayloadText(2194), 9f, FontStyle.Italic, GraphicsUnit.Point, 162);
			this.lblComprimatoInfo.Location = new Point(12, 96);
			this.lblComprimatoInfo.Name = Resources2.CryptoHelper.DecryptPayloadText(66190);
			this.lblComprimatoInfo.Size = new Size(551, 21);
			this.lblComprimatoInfo.TabIndex = 18;
			this.lblComprimatoInfo.Text = Resources2.CryptoHelper.DecryptPayloadText(66232);
			this.numTileLimit.Location = new Point(239, 36);
			this.numTileLimit.Maximum = new decimal(new int[4] { 90000000, 0, 0, 0 });
			this.numTileLimit.Name = Resources2.CryptoHelper.DecryptPayloadText(66352);
			this.numTileLimit.Size = new Size(75, 22);
			this.numTileLimit.TabIndex = 17;
			this.numTileLimit.TextAlign = HorizontalAlignment.Right;
			this.lblTileLimit.AutoSize = true;
			this.lblTileLimit.Location = new Point(12, 39);
			this.lblTileLimit.Name = Resources2.CryptoHelper.DecryptPayloadText(66390);
			this.lblTileLimit.Size = new Size(78, 14);
			this.lblTileLimit.TabIndex = 16;
			this.lblTileLimit.Text = Resources2.CryptoHelper.DecryptPayloadText(66428);
			this.numMemoryLimit.Location = new Point(239, 8);
			this.numMemoryLimit.Name = Resources2.CryptoHelper.DecryptPayloadText(66460);
			this.numMemoryLimit.Size = new Size(75, 22);
			this.numMemoryLimit.TabIndex = 15;
			this.numMemoryLimit.TextAlign = HorizontalAlignment.Right;
			this.numMemoryLimit.Value = new decimal(new int[4] { 80, 0, 0, 0 });
			this.lblMemoryLimit.AutoSize = true;
			this.lblMemoryLimit.Location = new Point(12, 11);
			this.lblMemoryLimit.Name = Resources2.CryptoHelper.DecryptPayloadText(66502);
			this.lblMemoryLimit.Size = new Size(102, 14);
			this.lblMemoryLimit.TabIndex = 14;
			this.lblMemoryLimit.Text = Resources2.CryptoHelper.DecryptPayloadText(66544);
			this.tabPageEncryption.Controls.Add(this.txtDefaultId);
			this.tabPageEncryption.Controls.Add(this.lblDefaultId);
			this.tabPageEncryption.Controls.Add(this.txtDefaultKey);
			this.tabPageEncryption.Controls.Add(this.lblDefaultKey);
			this.tabPageEncryption.Location = new Point(4, 26);
			this.tabPageEncryption.Name = Resources2.CryptoHelper.DecryptPayloadText(66580);
			this.tabPageEncryption.Padding = new Padding(3);
			this.tabPageEncryption.Size = new Size(582, 363);
			this.tabPageEncryption.TabIndex = 1;
			this.tabPageEncryption.Text = Resources2.CryptoHelper.DecryptPayloadText(66600);
			this.tabPageEncryption.UseVisualStyleBackColor = true;
			this.txtDefaultId.Location = new Point(185, 42);
			this.txtDefaultId.MaxLength = 32;
			this.txtDefaultId.Name = Resources2.CryptoHelper.DecryptPayloadText(66610);
			this.txtDefaultId.Size = new Size(371, 22);
			this.txtDefaultId.TabIndex = 19;
			this.txtDefaultId.TextChanged += this.txtDefaultId_TextChanged;
			this.lblDefaultId.AutoSize = true;
			this.lblDefaultId.Location = new Point(8, 47);
			this.lblDefaultId.Name = Resources2.CryptoHelper.DecryptPayloadText(66646);
			this.lblDefaultId.Size = new Size(148, 14);
			this.lblDefaultId.TabIndex = 18;
			this.lblDefaultId.Text = Resources2.CryptoHelper.DecryptPayloadText(66688);
			this.txtDefaultKey.Location = new Point(185, 11);
			this.txtDefaultKey.MaxLength = 32;
			this.txtDefaultKey.Name = Resources2.CryptoHelper.DecryptPayloadText(66742);
			this.txtDefaultKey.Size = new Size(371, 22);
			this.txtDefaultKey.TabIndex = 17;
			this.txtDefaultKey.TextChanged += this.txtDefaultKey_TextChanged;
			this.lblDefaultKey.AutoSize = true;
			this.lblDefaultKey.Location = new Point(8, 16);
			this.lblDefaultKey.Name = Resources2.CryptoHelper.DecryptPayloadText(66780);
			this.lblDefaultKey.Size = new Size(132, 14);
			this.lblDefaultKey.TabIndex = 15;
			this.lblDefaultKey.Text = Resources2.CryptoHelper.DecryptPayloadText(66824);
			this.lblThreadCountHint.AutoSize = true;
			this.lblThreadCountHint.Location = new Point(323, 66);
			this.lblThreadCountHint.Name = Resources2.CryptoHelper.DecryptPayloadText(66872);
			this.lblThreadCountHint.Size = new Size(112, 14);
			this.lblThreadCountHint.TabIndex = 21;
			this.lblThreadCountHint.Text = Resources2.CryptoHelper.DecryptPayloadText(66894);
			base.AutoScaleDimensions = new SizeF(7f, 14f);
			base.AutoScaleMode = AutoScaleMode.Font;
			this.Caption = Resources2.CryptoHelper.DecryptPayloadText(66936);
			base.ClientSize = new Size(590, 393);
			base.Controls.Add(this.tabControl);
			base.Name = Resources2.CryptoHelper.DecryptPayloadText(66936);
			this.Text = Resources2.CryptoHelper.DecryptPayloadText(66936);
			this.tabControl.ResumeLayout(false);
			this.tabPageComprimato.ResumeLayout(false);
			this.tabPageComprimato.PerformLayout();
			this.numThreadCount.EndInit();
			this.numTileLimit.EndInit();
			this.numMemoryLimit.EndInit();
			this.tabPageEncryption.ResumeLayout(false);
			this.tabPageEncryption.PerformLayout();
			base.ResumeLayout(false);
		}
	}
}
