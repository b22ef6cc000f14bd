/*
 * Dialog page for editing an encoder's preview options: whether timecode is shown on preview,
 * which timecode type, and the pixelate size. The constructor makes sure the encoder has a
 * preview-settings object, localizes labels, fills the combos and then loads values into the
 * controls. Loading must follow filling, because it selects items that only exist once added.
 * SaveSettings writes the controls back into the encoder's settings object and pushes the pixelate
 * size to the encoder plugin. Release and CancelChanges clear the encoder reference, so Save must
 * not run after them.
 */
using System;
using System.Windows.Forms;
using Elnenor.Forms;
using Elnenor.Forms.Controls;
using Ingest.Services;
using Engine.Encoding;
using Engine.Utility;
using Engine.Utility.Language;
using Engine.Controls;
using IngestCoreLib;
using Engine.Settings;

namespace Engine.Forms.Settings
{
    public class FrmEncoderPreviewSettings : FrmMI2SettingsBase, IFrmMI2SettingsBase
    {
        IIngestEncoder _enc;
        MtsEncoderPreviewSettings _pSettings;

        private System.ComponentModel.IContainer components = null;
        private ObmenoCheckBox EnablePreviewOnPreviewCheckBox;
        private MtsComboBox PreviewTCTypeCBox;
        private MtsLabel label3;
        private MtsLabel label2;
        private MtsComboBox PixelateSizeCombo;

        public event EventHandler BeforeSaveSettings;

        public FrmEncoderPreviewSettings(IIngestEncoder enc)
        {
            InitializeComponent();
            _enc = enc;
            if (enc.PreviewSettings == null)
            {
                enc.PreviewSettings = new MtsEncoderPreviewSettings();
            }

            // Held by reference, so every write below lands directly in the encoder's settings.
            _pSettings = enc.PreviewSettings;
            SetVersionDependentText();
            AddItemsToCombos();
            LoadSettings();
        }

        public void Save()
        {
            SaveSettings();
        }

        public void Release()
        {
            _enc = null;
        }

        public void LoadSettings()
        {
            EnablePreviewOnPreviewCheckBox.Checked = _pSettings.ShowTCOnPreview;
            // The stored type is 1-based and the combo is 0-based: 2 selects index 1, while 0 or
            // below falls back to index 0.
            PreviewTCTypeCBox.SelectedIndex = _pSettings.PreviewTCType > 0? _pSettings.PreviewTCType - 1: 0;
            // Matches one of the boxed ints 0, 8, 16, 32, 64 or 128 added in AddItemsToCombos.
            PixelateSizeCombo.SelectedItem = _pSettings.PixelateValue;

            // Is timecode on preview option is enabled for IMIEncoding plugin
            if ((_enc.EncoderPlugin as IMIEncoderTimedOperations) == null)
            {
                // Without timed operations the timecode controls are locked, and the flag is
                // cleared in the shared settings even if Save is never called.
                this.EnablePreviewOnPreviewCheckBox.Enabled = false;
                label3.Enabled = false;
                PreviewTCTypeCBox.Enabled = false;
                _pSettings.ShowTCOnPreview = false;
            }
        }

        public void SaveSettings()
        {
            _pSettings.ShowTCOnPreview = EnablePreviewOnPreviewCheckBox.Checked;
            // Adds 1 back, so index 0 or 1 is stored as 1 or 2.
            _pSettings.PreviewTCType = PreviewTCTypeCBox.SelectedIndex + 1;
            // With no item selected, SelectedItem is null and Convert.ToInt32 gives 0.
            _pSettings.PixelateValue = Convert.ToInt32(PixelateSizeCombo.SelectedItem);
            _enc.EncoderPlugin.PreviewSettings = new _PreviewOptions() { MosaicSize = _pSettings.PixelateValue };
        }

        public void CancelChanges()
        {
            Release();
        }

        void SetVersionDependentText()
        {
            IObmenoLanguageProvider s_Lang = ServiceLocator.GetService<IObmenoLanguageProvider>();

            if (s_Lang == null)
                return;

            EnablePreviewOnPreviewCheckBox.Text = s_Lang.GetStatement(LanguageStructure.FrmEncoderPreviewSettings, "6354");
            label3.Text = s_Lang.GetStatement(LanguageStructure.FrmEncoderPreviewSettings, "6359");
            label2.Text = s_Lang.GetStatement(LanguageStructure.FrmEncoderPreviewSettings, "6360");
        }

        void AddItemsToCombos()
        {
            PixelateSizeCombo.Items.Add(0);
            PixelateSizeCombo.Items.Add(8);
            PixelateSizeCombo.Items.Add(16);
            PixelateSizeCombo.Items.Add(32);
            PixelateSizeCombo.Items.Add(64);
            PixelateSizeCombo.Items.Add(128);

            IObmenoLanguageProvider langSrv = ServiceLocator.GetService<IObmenoLanguageProvider>();
            // Without a language service the raw statement key is shown as the item text.
            PreviewTCTypeCBox.Items.Add(langSrv != null ? langSrv.GetStatement(LanguageStructure.FrmEncoderPreviewSettings, "6361") : "6361");
            PreviewTCTypeCBox.Items.Add(langSrv != null ? langSrv.GetStatement(LanguageStructure.FrmEncoderPreviewSettings, "6362") : "6362");
            PreviewTCTypeCBox.SelectedIndex = 0;
        }

        private void EnablePreviewOnPreviewCheckbox_CheckChanged(object sender, EventArgs e)
        {
            // Fires only when Checked actually changes, including when LoadSettings sets it.
            label3.Enabled = PreviewTCTypeCBox.Enabled = EnablePreviewOnPreviewCheckBox.Checked;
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
            this.EnablePreviewOnPreviewCheckBox = new ObmenoCheckBox();
            this.PreviewTCTypeCBox = new MtsComboBox();
            this.label3 = new MtsLabel();
            this.label2 = new MtsLabel();
            this.PixelateSizeCombo = new MtsComboBox();
            this.SuspendLayout();
            // 
            // EnablePreviewOnPreviewCheckBox
            // 
            this.EnablePreviewOnPreviewCheckBox.AutoSize = true;
            this.EnablePreviewOnPreviewCheckBox.Location = new System.Drawing.Point(11, 11);
            this.EnablePreviewOnPreviewCheckBox.Name = "EnablePreviewOnPreviewCheckBox";
            this.EnablePreviewOnPreviewCheckBox.Size = new System.Drawing.Size(81, 18);
            this.EnablePreviewOnPreviewCheckBox.TabIndex = 1;
            this.EnablePreviewOnPreviewCheckBox.Text = "Show timecode on preview";
            this.EnablePreviewOnPreviewCheckBox.UseVisualStyleBackColor = true;
            this.EnablePreviewOnPreviewCheckBox.CheckedChanged += new System.EventHandler(this.EnablePreviewOnPreviewCheckbox_CheckChanged);
            // 
            // PreviewTCTypeCBox
            // 
            this.PreviewTCTypeCBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PreviewTCTypeCBox.Enabled = false;
            this.PreviewTCTypeCBox.Location = new System.Drawing.Point(115, 37);
            this.PreviewTCTypeCBox.Name = "PreviewTCTypeCBox";
            this.PreviewTCTypeCBox.Size = new System.Drawing.Size(145, 22);
            this.PreviewTCTypeCBox.TabIndex = 13;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Enabled = false;
            this.label3.Location = new System.Drawing.Point(30, 40);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(54, 14);
            this.label3.TabIndex = 12;
            this.label3.Text = "TC Type:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 106);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(49, 14);
            this.label2.TabIndex = 14;
            this.label2.Text = "6360";
            // 
            // PixelateSizeCombo
            // 
            this.PixelateSizeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PixelateSizeCombo.Location = new System.Drawing.Point(115, 103);
            this.PixelateSizeCombo.Name = "PixelateSizeCombo";
            this.PixelateSizeCombo.Size = new System.Drawing.Size(145, 22);
            this.PixelateSizeCombo.TabIndex = 15;
            // 
            // FrmEncoderPreviewSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Caption = "FrmEncoderPreviewSettings";
            this.ClientSize = new System.Drawing.Size(433, 308);
            this.Controls.Add(this.PixelateSizeCombo);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.PreviewTCTypeCBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.EnablePreviewOnPreviewCheckBox);
            this.Name = "FrmEncoderPreviewSettings";
            this.Text = "FrmEncoderPreviewSettings";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
