/*
 * A modal dialog that edits a BatchRecorderSettings object in place. The constructor builds the
 * controls, fills the timecode type list, applies localized captions, fills the port list, and
 * then copies the stored values into the controls. Apply writes the control values back into the
 * same settings object, converting seconds to milliseconds, and closes with OK. Cancel closes with
 * Cancel and leaves the settings untouched.
 */
using Engine.ExternalDevice.Sony9Pin;
using Engine.Settings;
using Engine.Utility.Language;
using Ingest.Services.UI;
using Elnenor.Communication.COM;
using Elnenor.Forms.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Engine.Controls;

namespace Engine.Forms.BatchSettings
{
    /// <summary>
    /// IM 2.0 style form for configuration of the "Record" batch process
    /// </summary>
    public class FrmBatchRecordSettings : FrmMI2Base
    {
        /// <summary>
        /// Shared with the caller and changed only in btnApply_Click, so the caller sees new values
        /// once the dialog returns OK.
        /// </summary>
        private readonly BatchRecorderSettings settings;

        /// <summary>
        /// May be null, in which case InitLanguage keeps the designer captions.
        /// </summary>
        private readonly IObmenoLanguageProvider language;

        private readonly IUserInterfaceService userInterfaceService;

        private IContainer components;

        private MtsGroupBox GbSlating;

        private MtsLabel lblTailShotUnit;

        private MtsLabel lblHeadShotDuration;

        private MtsLabel lblTailShotDuration;

        private MtsNumericUpDown nudHeadShot;

        private MtsNumericUpDown nudTailShot;

        private MtsGroupBox GbPortSettings;

        private MtsLabel lblPortDelayUnit;

        private MtsLabel lblPorts;

        private MtsLabel lblPortDelay;

        private MtsNumericUpDown nudPortDelay;

        private MtsComboBox cmbPort;

        private MtsButton btnCancel;

        private MtsButton btnApply;

        private MtsLabel lbLeaderVideoFile;

        private MtsLabel lblHeadShotUnit;

        private ObmenoTextBox tbLeaderVideoFile;

        private MtsButton btnLeaderVideoFile;

        private MtsLabel lblImageTC;

        private MtsComboBox cmbImageTC;

        private MtsComboBox cmbTCType;

        private MtsLabel lblTCType;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="settings">Batch recorder settings to be altered</param>
        /// <param name="lang">Language service</param>
        /// <param name="uiServ">User interface service</param>
        public FrmBatchRecordSettings(BatchRecorderSettings settings, IObmenoLanguageProvider lang, IUserInterfaceService uiServ)
        {
            this.language = lang;
            this.userInterfaceService = uiServ;
            this.settings = settings;

            InitializeComponent();

            // The timecode items must exist before the stored TCType is selected further down, and
            // the port data source must be bound before a port is selected.
            InitTCTypesCombo();
            InitLanguage();
            InitAvailablePorts();

            nudPortDelay.Value = settings.PortDelay;
            // Stored durations are milliseconds and the spinners show whole seconds, so integer
            // division truncates: 3500 ms shows as 3.
            nudHeadShot.Value = settings.LeaderRecordDuration / 1000;
            nudTailShot.Value = settings.TrailerRecordDuration / 1000;
            tbLeaderVideoFile.Text = settings.LeaderVideoFile;

            cmbTCType.SelectedItem = (IngestSupport.TimeRequestValue)settings.TCType;
        }

        private void InitAvailablePorts()
        {
            List<COMPortInfo> ports = MtsCOMPortElnenorPort.GetAvailablePorts();

            // Three pseudo-ports with an empty second argument surround the detected COM ports,
            // and "VTR / Hub" is placed first so it is the fallback selection.
            ports.Insert(0, new COMPortInfo("VTR / Hub", ""));
            ports.Add(new COMPortInfo("Ki Pro", ""));
            ports.Add(new COMPortInfo("MetBox", ""));

            cmbPort.DisplayMember = "Name";
            // With ValueMember set to "Name", SelectedValue is the name string, which is the same
            // form btnApply_Click stores in settings.Port.
            cmbPort.ValueMember = "Name";
            cmbPort.DataSource = ports;

            // The stored port is the port name; a saved name that is absent falls back to the
            // first entry, "VTR / Hub".
            COMPortInfo info = ports.FirstOrDefault(e => e.Name == this.settings.Port);
            if (info != null)
            {
                cmbPort.SelectedValue = this.settings.Port;
            }
            else if (cmbPort.Items.Count > 0)
            {
                cmbPort.SelectedIndex = 0;
            }
        }

        private void InitLanguage()
        {
            if (this.language == null)
            {
                return;
            }

            // Set language
            Text = language.GetStatement("UnitAbr", "DialogTitle");
            btnApply.Text = language.GetStatement("UnitAbr", "Apply");
            btnCancel.Text = language.GetStatement("UnitAbr", "Cancel");
            lblPorts.Text = language.GetStatement("UnitAbr", "Port");
            lblPortDelay.Text = language.GetStatement("Dlg_Batch_RecordSettings", "Delay");
            // The designer caption "sec" is replaced with the millisecond unit, so PortDelay is
            // presented and stored in milliseconds. The designer limits it to 5–25.
            lblPortDelayUnit.Text = language.GetStatement("UnitAbr", "Millisecond");
            lblHeadShotDuration.Text = language.GetStatement("Dlg_Batch_RecordSettings", "lblHeadShotDuration");
            lblTailShotDuration.Text = language.GetStatement("Dlg_Batch_RecordSettings", "lblTailShotDuration");
            lbLeaderVideoFile.Text = language.GetStatement("Dlg_Batch_RecordSettings", "lblLeaderVideoFile");
            lblHeadShotUnit.Text = language.GetStatement("UnitAbr", "Second");
            lblTailShotUnit.Text = language.GetStatement("UnitAbr", "Second");
            lblTCType.Text = language.GetStatement("Dlg_Batch_RecordSettings", "lblTCType");
        }

        private void InitTCTypesCombo()
        {
            cmbTCType.Items.Clear();
            // Each item pairs a TimeRequestDataType with a language key. Index 0 (LTC) is the
            // default until the constructor applies the stored type.
            cmbTCType.Items.Add(new IngestSupport.TimeRequestValue(TimeRequestDataType.LTC_TIME, "DropDown_TCType_LTC"));
            cmbTCType.Items.Add(new IngestSupport.TimeRequestValue(TimeRequestDataType.VITC_TIME, "DropDown_TCType_VITC"));
            cmbTCType.Items.Add(new IngestSupport.TimeRequestValue(TimeRequestDataType.LTC_UB, "DropDown_TCType_UserBits"));

            cmbTCType.SelectedIndex = 0;
        }

        private void btnLeaderVideoFile_Click(object sender, EventArgs e)
        {
            string filename = DialogHelper.SelectFile(this.userInterfaceService.SupportedFilesFilter,
                DialogHelper.SelectMode.File, null, null);
            // A null result means the file dialog was dismissed, so the existing path is kept. A
            // path typed directly into the box is also saved on Apply.
            if (filename == null) return;
            tbLeaderVideoFile.Text = filename;
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            // This is the port name, or null if nothing is selected.
            settings.Port = cmbPort.SelectedValue as string;
            settings.PortDelay = (int)nudPortDelay.Value;
            // The value is cast to int and then multiplied, turning seconds into milliseconds: 3
            // becomes 3000.
            settings.LeaderRecordDuration = (int)nudHeadShot.Value * 1000;
            settings.TrailerRecordDuration = (int)nudTailShot.Value * 1000;
            settings.LeaderVideoFile = tbLeaderVideoFile.Text;
            // The DropDownList combo always has a selection because InitTCTypesCombo selects index
            // 0, so this cast sees a TimeRequestValue.
            settings.TCType = ((IngestSupport.TimeRequestValue)cmbTCType.SelectedItem).DataType;
            // DialogResult is set before Close so that the ShowDialog caller receives OK and knows
            // the settings were changed.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.GbSlating = new MtsGroupBox();
			this.btnLeaderVideoFile = new MtsButton();
			this.tbLeaderVideoFile = new ObmenoTextBox();
			this.lbLeaderVideoFile = new MtsLabel();
			this.lblHeadShotUnit = new MtsLabel();
			this.lblTailShotUnit = new MtsLabel();
			this.lblHeadShotDuration = new MtsLabel();
			this.lblTailShotDuration = new MtsLabel();
			this.nudHeadShot = new MtsNumericUpDown();
			this.nudTailShot = new MtsNumericUpDown();
			this.GbPortSettings = new MtsGroupBox();
			this.lblPortDelayUnit = new MtsLabel();
			this.lblPorts = new MtsLabel();
			this.lblPortDelay = new MtsLabel();
			this.nudPortDelay = new MtsNumericUpDown();
			this.cmbPort = new MtsComboBox();
			this.btnCancel = new MtsButton();
			this.btnApply = new MtsButton();
			this.lblImageTC = new MtsLabel();
			this.cmbImageTC = new MtsComboBox();
			this.cmbTCType = new MtsComboBox();
			this.lblTCType = new MtsLabel();
			this.GbSlating.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudHeadShot)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudTailShot)).BeginInit();
			this.GbPortSettings.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudPortDelay)).BeginInit();
			this.SuspendLayout();
			// 
			// GbSlating
			// 
			this.GbSlating.Controls.Add(this.btnLeaderVideoFile);
			this.GbSlating.Controls.Add(this.tbLeaderVideoFile);
			this.GbSlating.Controls.Add(this.lbLeaderVideoFile);
			this.GbSlating.Controls.Add(this.lblHeadShotUnit);
			this.GbSlating.Controls.Add(this.lblTailShotUnit);
			this.GbSlating.Controls.Add(this.lblHeadShotDuration);
			this.GbSlating.Controls.Add(this.lblTailShotDuration);
			this.GbSlating.Controls.Add(this.nudHeadShot);
			this.GbSlating.Controls.Add(this.nudTailShot);
			this.GbSlating.Location = new System.Drawing.Point(6, 93);
			this.GbSlating.Name = "GbSlating";
			this.GbSlating.Size = new System.Drawing.Size(281, 138);
			this.GbSlating.TabIndex = 50;
			this.GbSlating.TabStop = false;
			this.GbSlating.Tag = "ExcludeTranslation";
			// 
			// btnLeaderVideoFile
			// 
			this.btnLeaderVideoFile.Location = new System.Drawing.Point(238, 106);
			this.btnLeaderVideoFile.Name = "btnLeaderVideoFile";
			this.btnLeaderVideoFile.Size = new System.Drawing.Size(35, 23);
			this.btnLeaderVideoFile.TabIndex = 50;
			this.btnLeaderVideoFile.Text = "...";
			this.btnLeaderVideoFile.UseVisualStyleBackColor = true;
			this.btnLeaderVideoFile.Click += new System.EventHandler(this.btnLeaderVideoFile_Click);
			// 
			// tbLeaderVideoFile
			// 
			this.tbLeaderVideoFile.Location = new System.Drawing.Point(9, 107);
			this.tbLeaderVideoFile.Name = "tbLeaderVideoFile";
			this.tbLeaderVideoFile.Size = new System.Drawing.Size(221, 22);
			this.tbLeaderVideoFile.TabIndex = 49;
			// 
			// lbLeaderVideoFile
			// 
			this.lbLeaderVideoFile.AutoSize = true;
			this.lbLeaderVideoFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
			this.lbLeaderVideoFile.Location = new System.Drawing.Point(6, 86);
			this.lbLeaderVideoFile.Name = "lbLeaderVideoFile";
			this.lbLeaderVideoFile.Size = new System.Drawing.Size(79, 14);
			this.lbLeaderVideoFile.TabIndex = 48;
			this.lbLeaderVideoFile.Text = "Leader video";
			// 
			// lblHeadShotUnit
			// 
			this.lblHeadShotUnit.AutoSize = true;
			this.lblHeadShotUnit.Location = new System.Drawing.Point(236, 21);
			this.lblHeadShotUnit.Name = "lblHeadShotUnit";
			this.lblHeadShotUnit.Size = new System.Drawing.Size(25, 14);
			this.lblHeadShotUnit.TabIndex = 47;
			this.lblHeadShotUnit.Text = "sec";
			// 
			// lblTailShotUnit
			// 
			this.lblTailShotUnit.AutoSize = true;
			this.lblTailShotUnit.Location = new System.Drawing.Point(236, 52);
			this.lblTailShotUnit.Name = "lblTailShotUnit";
			this.lblTailShotUnit.Size = new System.Drawing.Size(25, 14);
			this.lblTailShotUnit.TabIndex = 46;
			this.lblTailShotUnit.Text = "sec";
			// 
			// lblHeadShotDuration
			// 
			this.lblHeadShotDuration.AutoSize = true;
			this.lblHeadShotDuration.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
			this.lblHeadShotDuration.Location = new System.Drawing.Point(6, 21);
			this.lblHeadShotDuration.Name = "lblHeadShotDuration";
			this.lblHeadShotDuration.Size = new System.Drawing.Size(86, 14);
			this.lblHeadShotDuration.TabIndex = 44;
			this.lblHeadShotDuration.Text = "Headshot time";
			// 
			// lblTailShotDuration
			// 
			this.lblTailShotDuration.AutoSize = true;
			this.lblTailShotDuration.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
			this.lblTailShotDuration.Location = new System.Drawing.Point(6, 51);
			this.lblTailShotDuration.Name = "lblTailShotDuration";
			this.lblTailShotDuration.Size = new System.Drawing.Size(82, 14);
			this.lblTailShotDuration.TabIndex = 39;
			this.lblTailShotDuration.Text = "Fade overlap";
			// 
			// nudHeadShot
			// 
			this.nudHeadShot.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
			this.nudHeadShot.Location = new System.Drawing.Point(178, 19);
			this.nudHeadShot.Name = "nudHeadShot";
			this.nudHeadShot.Size = new System.Drawing.Size(52, 22);
			this.nudHeadShot.TabIndex = 1;
			this.nudHeadShot.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
			// 
			// nudTailShot
			// 
			this.nudTailShot.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
			this.nudTailShot.Location = new System.Drawing.Point(178, 49);
			this.nudTailShot.Name = "nudTailShot";
			this.nudTailShot.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.nudTailShot.Size = new System.Drawing.Size(52, 22);
			this.nudTailShot.TabIndex = 3;
			this.nudTailShot.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
			// 
			// GbPortSettings
			// 
			this.GbPortSettings.Controls.Add(this.lblPortDelayUnit);
			this.GbPortSettings.Controls.Add(this.lblPorts);
			this.GbPortSettings.Controls.Add(this.lblPortDelay);
			this.GbPortSettings.Controls.Add(this.nudPortDelay);
			this.GbPortSettings.Controls.Add(this.cmbPort);
			this.GbPortSettings.Location = new System.Drawing.Point(6, 3);
			this.GbPortSettings.Name = "GbPortSettings";
			this.GbPortSettings.Size = new System.Drawing.Size(281, 84);
			this.GbPortSettings.TabIndex = 49;
			this.GbPortSettings.TabStop = false;
			this.GbPortSettings.Tag = "ExcludeTranslation";
			// 
			// lblPortDelayUnit
			// 
			this.lblPortDelayUnit.AutoSize = true;
			this.lblPortDelayUnit.Location = new System.Drawing.Point(236, 56);
			this.lblPortDelayUnit.Name = "lblPortDelayUnit";
			this.lblPortDelayUnit.Size = new System.Drawing.Size(22, 14);
			this.lblPortDelayUnit.TabIndex = 47;
			this.lblPortDelayUnit.Text = "sec";
			// 
			// lblPorts
			// 
			this.lblPorts.AutoSize = true;
			this.lblPorts.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
			this.lblPorts.Location = new System.Drawing.Point(6, 22);
			this.lblPorts.Name = "lblPorts";
			this.lblPorts.Size = new System.Drawing.Size(30, 14);
			this.lblPorts.TabIndex = 17;
			this.lblPorts.Text = "Port";
			// 
			// lblPortDelay
			// 
			this.lblPortDelay.AutoSize = true;
			this.lblPortDelay.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
			this.lblPortDelay.Location = new System.Drawing.Point(6, 56);
			this.lblPortDelay.Name = "lblPortDelay";
			this.lblPortDelay.Size = new System.Drawing.Size(36, 14);
			this.lblPortDelay.TabIndex = 39;
			this.lblPortDelay.Text = "Delay";
			// 
			// nudPortDelay
			// 
			this.nudPortDelay.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
			this.nudPortDelay.Location = new System.Drawing.Point(178, 54);
			this.nudPortDelay.Maximum = new decimal(new int[] {
            25,
            0,
            0,
            0});
			this.nudPortDelay.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this.nudPortDelay.Name = "nudPortDelay";
			this.nudPortDelay.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.nudPortDelay.Size = new System.Drawing.Size(52, 22);
			this.nudPortDelay.TabIndex = 2;
			this.nudPortDelay.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
			// 
			// cmbPort
			// 
			this.cmbPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbPort.DropDownWidth = 200;
			this.cmbPort.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
			this.cmbPort.Location = new System.Drawing.Point(135, 18);
			this.cmbPort.Name = "cmbPort";
			this.cmbPort.Size = new System.Drawing.Size(95, 24);
			this.cmbPort.TabIndex = 0;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
			this.btnCancel.Image = global::SyvoRix.Properties.Resources.dialog_cancel;
			this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnCancel.Location = new System.Drawing.Point(202, 274);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(85, 25);
			this.btnCancel.TabIndex = 48;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnApply
			// 
			this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnApply.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.btnApply.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
			this.btnApply.Image = global::SyvoRix.Properties.Resources.dialog_apply;
			this.btnApply.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnApply.Location = new System.Drawing.Point(111, 274);
			this.btnApply.Name = "btnApply";
			this.btnApply.Size = new System.Drawing.Size(85, 25);
			this.btnApply.TabIndex = 47;
			this.btnApply.Text = "Apply";
			this.btnApply.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
			// 
			// lblImageTC
			// 
			this.lblImageTC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblImageTC.AutoSize = true;
			this.lblImageTC.Location = new System.Drawing.Point(13, 274);
			this.lblImageTC.Name = "lblImageTC";
			this.lblImageTC.Size = new System.Drawing.Size(62, 14);
			this.lblImageTC.TabIndex = 150;
			this.lblImageTC.Text = "dwImageTC";
			this.lblImageTC.Visible = false;
			// 
			// cmbImageTC
			// 
			this.cmbImageTC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cmbImageTC.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbImageTC.FormattingEnabled = true;
			this.cmbImageTC.Location = new System.Drawing.Point(154, 267);
			this.cmbImageTC.Name = "cmbImageTC";
			this.cmbImageTC.Size = new System.Drawing.Size(131, 22);
			this.cmbImageTC.TabIndex = 149;
			this.cmbImageTC.Visible = false;
			// 
			// cmbTCType
			// 
			this.cmbTCType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbTCType.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
			this.cmbTCType.Location = new System.Drawing.Point(154, 237);
			this.cmbTCType.Name = "cmbTCType";
			this.cmbTCType.Size = new System.Drawing.Size(133, 24);
			this.cmbTCType.TabIndex = 152;
			// 
			// lblTCType
			// 
			this.lblTCType.AutoSize = true;
			this.lblTCType.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
			this.lblTCType.Location = new System.Drawing.Point(13, 245);
			this.lblTCType.Name = "lblTCType";
			this.lblTCType.Size = new System.Drawing.Size(54, 14);
			this.lblTCType.TabIndex = 151;
			this.lblTCType.Text = "TC Type";
			// 
			// FrmBatchRecordSettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(297, 311);
			this.Controls.Add(this.cmbTCType);
			this.Controls.Add(this.lblTCType);
			this.Controls.Add(this.lblImageTC);
			this.Controls.Add(this.cmbImageTC);
			this.Controls.Add(this.GbSlating);
			this.Controls.Add(this.GbPortSettings);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnApply);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmBatchRecordSettings";
			this.ShowIcon = false;
			this.Text = "FrmBatchRecordSettings";
			this.GbSlating.ResumeLayout(false);
			this.GbSlating.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudHeadShot)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudTailShot)).EndInit();
			this.GbPortSettings.ResumeLayout(false);
			this.GbPortSettings.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudPortDelay)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

        }

        #endregion
    }
}
