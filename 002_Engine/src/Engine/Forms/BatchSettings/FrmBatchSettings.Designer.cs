namespace Engine.Forms.BatchSettings
{
    partial class FrmBatchSettings
    {
        private System.ComponentModel.Container components;

        private Elnenor.Forms.Controls.MtsButton btnOK;
        private Elnenor.Forms.Controls.MtsButton btnCancel;
        private Elnenor.Forms.Controls.MtsComboBox comboPort;
        private Elnenor.Forms.Controls.MtsLabel lblPort;
        private Elnenor.Forms.Controls.MtsNumericUpDown nudHandleIn;
        private Elnenor.Forms.Controls.MtsLabel lblHandleOut;
        private Elnenor.Forms.Controls.MtsLabel lblHandleIn;
        private Elnenor.Forms.Controls.MtsNumericUpDown nudHandleOut;
        private Elnenor.Forms.Controls.MtsNumericUpDown nudPreroll;
        private Elnenor.Forms.Controls.MtsLabel lblPreroll;
        private Elnenor.Forms.Controls.MtsLabel lblPortDelay;
        private Elnenor.Forms.Controls.MtsNumericUpDown nudPortDelay;
        private Elnenor.Forms.Controls.MtsGroupBox grpPort;
        private Elnenor.Forms.Controls.MtsGroupBox grpHandles;
        private Elnenor.Forms.Controls.MtsLabel lblGpFrames;
        private Elnenor.Forms.Controls.MtsLabel lblHandleFrames;
        private Elnenor.Forms.Controls.MtsLabel lblMsTimeout;
        private Elnenor.Forms.Controls.MtsLabel lblTimeCodeSource;
        private Elnenor.Forms.Controls.MtsComboBox cbTimeCode;
        private Elnenor.Forms.Controls.ObmenoCheckBox cbSplitOnTCJump;
        private Elnenor.Forms.Controls.MtsLabel lblFramerate;
        private Elnenor.Forms.Controls.MtsComboBox comboFramerate;
        private Elnenor.Forms.Controls.ObmenoCheckBox cbDropFrame;
        private Elnenor.Forms.Controls.ObmenoCheckBox cbUseTCForCapture;
        private Elnenor.Forms.Controls.MtsLabel lblJumpThreshold;
        private Elnenor.Forms.Controls.MtsNumericUpDown nudJumpThreshold;

        private void InitializeComponent()
        {
            this.comboPort = new Elnenor.Forms.Controls.MtsComboBox();
            this.btnOK = new Elnenor.Forms.Controls.MtsButton();
            this.btnCancel = new Elnenor.Forms.Controls.MtsButton();
            this.lblPort = new Elnenor.Forms.Controls.MtsLabel();
            this.lblHandleIn = new Elnenor.Forms.Controls.MtsLabel();
            this.nudHandleOut = new Elnenor.Forms.Controls.MtsNumericUpDown();
            this.nudHandleIn = new Elnenor.Forms.Controls.MtsNumericUpDown();
            this.lblHandleOut = new Elnenor.Forms.Controls.MtsLabel();
            this.nudPreroll = new Elnenor.Forms.Controls.MtsNumericUpDown();
            this.lblPreroll = new Elnenor.Forms.Controls.MtsLabel();
            this.lblPortDelay = new Elnenor.Forms.Controls.MtsLabel();
            this.nudPortDelay = new Elnenor.Forms.Controls.MtsNumericUpDown();
            this.grpPort = new Elnenor.Forms.Controls.MtsGroupBox();
            this.lblMsTimeout = new Elnenor.Forms.Controls.MtsLabel();
            this.grpHandles = new Elnenor.Forms.Controls.MtsGroupBox();
            this.lblHandleFrames = new Elnenor.Forms.Controls.MtsLabel();
            this.lblGpFrames = new Elnenor.Forms.Controls.MtsLabel();
            this.lblTimeCodeSource = new Elnenor.Forms.Controls.MtsLabel();
            this.cbTimeCode = new Elnenor.Forms.Controls.MtsComboBox();
            this.cbSplitOnTCJump = new Elnenor.Forms.Controls.ObmenoCheckBox();
            this.lblFramerate = new Elnenor.Forms.Controls.MtsLabel();
            this.comboFramerate = new Elnenor.Forms.Controls.MtsComboBox();
            this.cbDropFrame = new Elnenor.Forms.Controls.ObmenoCheckBox();
            this.cbUseTCForCapture = new Elnenor.Forms.Controls.ObmenoCheckBox();
            this.lblJumpThreshold = new Elnenor.Forms.Controls.MtsLabel();
            this.nudJumpThreshold = new Elnenor.Forms.Controls.MtsNumericUpDown();
            this.nudHandleOut.BeginInit();
            this.nudHandleIn.BeginInit();
            this.nudPreroll.BeginInit();
            this.nudPortDelay.BeginInit();
            this.grpPort.SuspendLayout();
            this.grpHandles.SuspendLayout();
            this.nudJumpThreshold.BeginInit();
            this.SuspendLayout();
            // 
            // comboPort
            // 
            this.comboPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboPort.DropDownWidth = 200;
            this.comboPort.Font = new System.Drawing.Font("", 10F);
            this.comboPort.Location = new System.Drawing.Point(147, 21);
            this.comboPort.Name = "comboPort";
            this.comboPort.Size = new System.Drawing.Size(102, 24);
            this.comboPort.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnOK.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.btnOK.Font = new System.Drawing.Font("", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)162);
            this.btnOK.Image = SyvoRix.Properties.Resources.dialog_apply;
            this.btnOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnOK.Location = new System.Drawing.Point(193, 439);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(85, 25);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "btnOK";
            this.btnOK.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.btnCancel.Font = new System.Drawing.Font("", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)162);
            this.btnCancel.Image = SyvoRix.Properties.Resources.dialog_cancel;
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new System.Drawing.Point(284, 439);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 25);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "btnCancle";
            this.btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblPort
            // 
            this.lblPort.AutoSize = true;
            this.lblPort.Font = new System.Drawing.Font("", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)162);
            this.lblPort.Location = new System.Drawing.Point(6, 22);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(30, 14);
            this.lblPort.TabIndex = 17;
            this.lblPort.Text = "lblPortValue";
            // 
            // lblHandleIn
            // 
            this.lblHandleIn.AutoSize = true;
            this.lblHandleIn.Font = new System.Drawing.Font("", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)162);
            this.lblHandleIn.Location = new System.Drawing.Point(6, 62);
            this.lblHandleIn.Name = "lblHandleIn";
            this.lblHandleIn.Size = new System.Drawing.Size(59, 14);
            this.lblHandleIn.TabIndex = 39;
            this.lblHandleIn.Text = "";
            // 
            // nudHandleOut
            // 
            this.nudHandleOut.Font = new System.Drawing.Font("", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)162);
            this.nudHandleOut.Location = new System.Drawing.Point(147, 101);
            this.nudHandleOut.Maximum = 250;
            this.nudHandleOut.Name = "nudHandleOut";
            this.nudHandleOut.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.nudHandleOut.Size = new System.Drawing.Size(52, 22);
            this.nudHandleOut.TabIndex = 4;
            // 
            // nudHandleIn
            // 
            this.nudHandleIn.Font = new System.Drawing.Font("", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)162);
            this.nudHandleIn.Location = new System.Drawing.Point(147, 60);
            this.nudHandleIn.Maximum = 250;
            this.nudHandleIn.Name = "nudHandleIn";
            this.nudHandleIn.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.nudHandleIn.Size = new System.Drawing.Size(52, 22);
            this.nudHandleIn.TabIndex = 3;
            // 
            // lblHandleOut
            // 
            this.lblHandleOut.AutoSize = true;
            this.lblHandleOut.Font = new System.Drawing.Font("", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)162);
            this.lblHandleOut.Location = new System.Drawing.Point(6, 103);
            this.lblHandleOut.Name = "lblHandleOut";
            this.lblHandleOut.Size = new System.Drawing.Size(69, 14);
            this.lblHandleOut.TabIndex = 40;
            this.lblHandleOut.Text = "";
            // 
            // nudPreroll
            // 
            this.nudPreroll.Font = new System.Drawing.Font("", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)162);
            this.nudPreroll.Location = new System.Drawing.Point(147, 19);
            this.nudPreroll.Maximum = 250;
            this.nudPreroll.Minimum = 5;
            this.nudPreroll.Name = "nudPreroll";
            this.nudPreroll.Size = new System.Drawing.Size(52, 22);
            this.nudPreroll.TabIndex = 1;
            this.nudPreroll.Value = 75;
            // 
            // lblPreroll
            // 
            this.lblPreroll.AutoSize = true;
            this.lblPreroll.Font = new System.Drawing.Font("", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)162);
            this.lblPreroll.Location = new System.Drawing.Point(6, 21);
            this.lblPreroll.Name = "lblPreroll";
            this.lblPreroll.Size = new System.Drawing.Size(82, 14);
            this.lblPreroll.TabIndex = 44;
            this.lblPreroll.Text = "";
            // 
            // lblPortDelay
            // 
            this.lblPortDelay.AutoSize = true;
            this.lblPortDelay.Font = new System.Drawing.Font("", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)162);
            this.lblPortDelay.Location = new System.Drawing.Point(6, 63);
            this.lblPortDelay.Name = "lblPortDelay";
            this.lblPortDelay.Size = new System.Drawing.Size(36, 14);
            this.lblPortDelay.TabIndex = 39;
            this.lblPortDelay.Text = "lblPortDelay";
            // 
            // nudPortDelay
            // 
            this.nudPortDelay.Font = new System.Drawing.Font("", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)162);
            this.nudPortDelay.Location = new System.Drawing.Point(147, 61);
            this.nudPortDelay.Maximum = 30;
            this.nudPortDelay.Minimum = 10;
            this.nudPortDelay.Name = "nudPortDelay";
            this.nudPortDelay.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.nudPortDelay.Size = new System.Drawing.Size(52, 22);
            this.nudPortDelay.TabIndex = 2;
            this.nudPortDelay.Value = 10;
            // 
            // grpPort
            // 
            this.grpPort.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.grpPort.Controls.Add(this.lblMsTimeout);
            this.grpPort.Controls.Add(this.lblPort);
            this.grpPort.Controls.Add(this.lblPortDelay);
            this.grpPort.Controls.Add(this.nudPortDelay);
            this.grpPort.Controls.Add(this.comboPort);
            this.grpPort.Location = new System.Drawing.Point(6, 3);
            this.grpPort.Name = "grpPort";
            this.grpPort.Size = new System.Drawing.Size(363, 95);
            this.grpPort.TabIndex = 45;
            this.grpPort.TabStop = false;
            this.grpPort.Tag = "";
            // 
            // lblMsTimeout
            // 
            this.lblMsTimeout.AutoSize = true;
            this.lblMsTimeout.Location = new System.Drawing.Point(205, 63);
            this.lblMsTimeout.Name = "lblMsTimeout";
            this.lblMsTimeout.Size = new System.Drawing.Size(22, 14);
            this.lblMsTimeout.TabIndex = 47;
            this.lblMsTimeout.Text = "";
            // 
            // grpHandles
            // 
            this.grpHandles.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.grpHandles.Controls.Add(this.lblHandleFrames);
            this.grpHandles.Controls.Add(this.lblGpFrames);
            this.grpHandles.Controls.Add(this.lblPreroll);
            this.grpHandles.Controls.Add(this.lblHandleIn);
            this.grpHandles.Controls.Add(this.nudPreroll);
            this.grpHandles.Controls.Add(this.lblHandleOut);
            this.grpHandles.Controls.Add(this.nudHandleIn);
            this.grpHandles.Controls.Add(this.nudHandleOut);
            this.grpHandles.Location = new System.Drawing.Point(6, 104);
            this.grpHandles.Name = "grpHandles";
            this.grpHandles.Size = new System.Drawing.Size(363, 133);
            this.grpHandles.TabIndex = 46;
            this.grpHandles.TabStop = false;
            this.grpHandles.Tag = "";
            // 
            // lblHandleFrames
            // 
            this.lblHandleFrames.AutoSize = true;
            this.lblHandleFrames.Location = new System.Drawing.Point(205, 63);
            this.lblHandleFrames.Name = "lblHandleFrames";
            this.lblHandleFrames.Size = new System.Drawing.Size(22, 14);
            this.lblHandleFrames.TabIndex = 46;
            this.lblHandleFrames.Text = "";
            // 
            // lblGpFrames
            // 
            this.lblGpFrames.AutoSize = true;
            this.lblGpFrames.Location = new System.Drawing.Point(206, 104);
            this.lblGpFrames.Name = "lblGpFrames";
            this.lblGpFrames.Size = new System.Drawing.Size(22, 14);
            this.lblGpFrames.TabIndex = 45;
            this.lblGpFrames.Text = "";
            // 
            // lblTimeCodeSource
            // 
            this.lblTimeCodeSource.AutoSize = true;
            this.lblTimeCodeSource.Font = new System.Drawing.Font("", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)162);
            this.lblTimeCodeSource.Location = new System.Drawing.Point(12, 252);
            this.lblTimeCodeSource.Name = "lblTimeCodeSource";
            this.lblTimeCodeSource.Size = new System.Drawing.Size(54, 14);
            this.lblTimeCodeSource.TabIndex = 47;
            this.lblTimeCodeSource.Text = "";
            // 
            // cbTimeCode
            // 
            this.cbTimeCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTimeCode.Font = new System.Drawing.Font("", 10F);
            this.cbTimeCode.Location = new System.Drawing.Point(153, 246);
            this.cbTimeCode.Name = "cbTimeCode";
            this.cbTimeCode.Size = new System.Drawing.Size(133, 24);
            this.cbTimeCode.TabIndex = 48;
            // 
            // cbSplitOnTCJump
            // 
            this.cbSplitOnTCJump.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.cbSplitOnTCJump.Location = new System.Drawing.Point(15, 335);
            this.cbSplitOnTCJump.Name = "cbSplitOnTCJump";
            this.cbSplitOnTCJump.Size = new System.Drawing.Size(356, 41);
            this.cbSplitOnTCJump.TabIndex = 49;
            this.cbSplitOnTCJump.Text = "";
            this.cbSplitOnTCJump.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.cbSplitOnTCJump.UseVisualStyleBackColor = true;
            this.cbSplitOnTCJump.CheckedChanged += new System.EventHandler(this.cbSplitOnTCJump_CheckedChanged);
            // 
            // lblFramerate
            // 
            this.lblFramerate.AutoSize = true;
            this.lblFramerate.Location = new System.Drawing.Point(12, 284);
            this.lblFramerate.Name = "lblFramerate";
            this.lblFramerate.Size = new System.Drawing.Size(62, 14);
            this.lblFramerate.TabIndex = 154;
            this.lblFramerate.Text = "";
            // 
            // comboFramerate
            // 
            this.comboFramerate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboFramerate.FormattingEnabled = true;
            this.comboFramerate.Location = new System.Drawing.Point(153, 277);
            this.comboFramerate.Name = "comboFramerate";
            this.comboFramerate.Size = new System.Drawing.Size(81, 22);
            this.comboFramerate.TabIndex = 153;
            this.comboFramerate.SelectedIndexChanged += new System.EventHandler(this.comboFramerate_SelectedIndexChanged);
            // 
            // cbDropFrame
            // 
            this.cbDropFrame.AutoSize = true;
            this.cbDropFrame.Enabled = false;
            this.cbDropFrame.Location = new System.Drawing.Point(153, 311);
            this.cbDropFrame.Name = "cbDropFrame";
            this.cbDropFrame.Size = new System.Drawing.Size(106, 18);
            this.cbDropFrame.TabIndex = 155;
            this.cbDropFrame.Text = "";
            this.cbDropFrame.UseVisualStyleBackColor = true;
            // 
            // cbUseTCForCapture
            // 
            this.cbUseTCForCapture.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.cbUseTCForCapture.Location = new System.Drawing.Point(15, 408);
            this.cbUseTCForCapture.Name = "cbUseTCForCapture";
            this.cbUseTCForCapture.Size = new System.Drawing.Size(356, 18);
            this.cbUseTCForCapture.TabIndex = 156;
            this.cbUseTCForCapture.Text = "";
            this.cbUseTCForCapture.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.cbUseTCForCapture.UseVisualStyleBackColor = true;
            this.cbUseTCForCapture.CheckedChanged += new System.EventHandler(this.cbUseTCForCapture_CheckedChanged);
            // 
            // lblJumpThreshold
            // 
            this.lblJumpThreshold.AutoSize = true;
            this.lblJumpThreshold.Font = new System.Drawing.Font("", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)162);
            this.lblJumpThreshold.Location = new System.Drawing.Point(12, 379);
            this.lblJumpThreshold.Name = "lblJumpThreshold";
            this.lblJumpThreshold.Size = new System.Drawing.Size(146, 14);
            this.lblJumpThreshold.TabIndex = 158;
            this.lblJumpThreshold.Text = "";
            this.lblJumpThreshold.Click += new System.EventHandler(this.lblJumpThreshold_Click);
            // 
            // nudJumpThreshold
            // 
            this.nudJumpThreshold.Enabled = false;
            this.nudJumpThreshold.Font = new System.Drawing.Font("", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)162);
            this.nudJumpThreshold.Location = new System.Drawing.Point(193, 377);
            this.nudJumpThreshold.Maximum = 5000;
            this.nudJumpThreshold.Minimum = 2;
            this.nudJumpThreshold.Name = "nudJumpThreshold";
            this.nudJumpThreshold.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.nudJumpThreshold.Size = new System.Drawing.Size(80, 22);
            this.nudJumpThreshold.TabIndex = 157;
            this.nudJumpThreshold.Value = 10;
            // 
            // FrmBatchSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.ClientSize = new System.Drawing.Size(376, 470);
            this.Controls.Add(this.lblJumpThreshold);
            this.Controls.Add(this.nudJumpThreshold);
            this.Controls.Add(this.cbUseTCForCapture);
            this.Controls.Add(this.cbDropFrame);
            this.Controls.Add(this.lblFramerate);
            this.Controls.Add(this.comboFramerate);
            this.Controls.Add(this.cbSplitOnTCJump);
            this.Controls.Add(this.cbTimeCode);
            this.Controls.Add(this.lblTimeCodeSource);
            this.Controls.Add(this.grpHandles);
            this.Controls.Add(this.grpPort);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmBatchSettings";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "sText";
            this.nudHandleOut.EndInit();
            this.nudHandleIn.EndInit();
            this.nudPreroll.EndInit();
            this.nudPortDelay.EndInit();
            this.grpPort.ResumeLayout(false);
            this.grpPort.PerformLayout();
            this.grpHandles.ResumeLayout(false);
            this.grpHandles.PerformLayout();
            this.nudJumpThreshold.EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
