using Elnenor.Ingest.SolriNoSupport.Properties;

namespace Elnenor.Ingest.SolriNoSupport
{
    partial class FrmAdvancedSettings
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblTargetBitrate = new Elnenor.Forms.Controls.MtsLabel();
            this.m_lblStartBitrate = new Elnenor.Forms.Controls.MtsLabel();
            this.m_chkUseCongestionControl = new Elnenor.Forms.Controls.ObmenoCheckBox();
            this.m_chkVerifyIntegrity = new Elnenor.Forms.Controls.ObmenoCheckBox();
            this.m_numTargetBitrate = new Elnenor.Forms.Controls.MtsNumericUpDown();
            this.m_numStartBitrate = new Elnenor.Forms.Controls.MtsNumericUpDown();
            this.m_lblTargetKbps = new Elnenor.Forms.Controls.MtsLabel();
            this.m_lblStartKbps = new Elnenor.Forms.Controls.MtsLabel();
            this.m_btnOK = new Elnenor.Forms.Controls.MtsButton();
            this.m_btnCancel = new Elnenor.Forms.Controls.MtsButton();
            this.m_lblTransferMode = new Elnenor.Forms.Controls.MtsLabel();
            this.m_cmbTransferMode = new Elnenor.Forms.Controls.MtsComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.m_numTargetBitrate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numStartBitrate)).BeginInit();
            this.SuspendLayout();
            // 
            // m_lblTargetBitrate
            // 
            this.m_lblTargetBitrate.AutoSize = true;
            this.m_lblTargetBitrate.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.m_lblTargetBitrate.Location = new System.Drawing.Point(12, 25);
            this.m_lblTargetBitrate.Name = "m_lblTargetBitrate";
            this.m_lblTargetBitrate.Size = new System.Drawing.Size(84, 14);
            this.m_lblTargetBitrate.TabIndex = 20;
            this.m_lblTargetBitrate.Text = "Target bitrate";
            // 
            // m_lblStartBitrate
            // 
            this.m_lblStartBitrate.AutoSize = true;
            this.m_lblStartBitrate.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.m_lblStartBitrate.Location = new System.Drawing.Point(12, 52);
            this.m_lblStartBitrate.Name = "m_lblStartBitrate";
            this.m_lblStartBitrate.Size = new System.Drawing.Size(74, 14);
            this.m_lblStartBitrate.TabIndex = 21;
            this.m_lblStartBitrate.Text = "Start bitrate";
            // 
            // m_chkUseCongestionControl
            // 
            this.m_chkUseCongestionControl.AutoSize = true;
            this.m_chkUseCongestionControl.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.m_chkUseCongestionControl.Location = new System.Drawing.Point(15, 113);
            this.m_chkUseCongestionControl.Name = "m_chkUseCongestionControl";
            this.m_chkUseCongestionControl.Size = new System.Drawing.Size(152, 18);
            this.m_chkUseCongestionControl.TabIndex = 22;
            this.m_chkUseCongestionControl.Text = "Use congestion control";
            this.m_chkUseCongestionControl.UseVisualStyleBackColor = true;
            // 
            // m_chkVerifyIntegrity
            // 
            this.m_chkVerifyIntegrity.AutoSize = true;
            this.m_chkVerifyIntegrity.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.m_chkVerifyIntegrity.Location = new System.Drawing.Point(15, 137);
            this.m_chkVerifyIntegrity.Name = "m_chkVerifyIntegrity";
            this.m_chkVerifyIntegrity.Size = new System.Drawing.Size(106, 18);
            this.m_chkVerifyIntegrity.TabIndex = 23;
            this.m_chkVerifyIntegrity.Text = "Verify integrity";
            this.m_chkVerifyIntegrity.UseVisualStyleBackColor = true;
            // 
            // m_numTargetBitrate
            // 
            this.m_numTargetBitrate.Location = new System.Drawing.Point(146, 19);
            this.m_numTargetBitrate.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
            this.m_numTargetBitrate.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.m_numTargetBitrate.Name = "m_numTargetBitrate";
            this.m_numTargetBitrate.Size = new System.Drawing.Size(105, 20);
            this.m_numTargetBitrate.TabIndex = 24;
            this.m_numTargetBitrate.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // m_numStartBitrate
            // 
            this.m_numStartBitrate.Location = new System.Drawing.Point(146, 46);
            this.m_numStartBitrate.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
            this.m_numStartBitrate.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.m_numStartBitrate.Name = "m_numStartBitrate";
            this.m_numStartBitrate.Size = new System.Drawing.Size(105, 20);
            this.m_numStartBitrate.TabIndex = 25;
            this.m_numStartBitrate.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // m_lblTargetKbps
            // 
            this.m_lblTargetKbps.AutoSize = true;
            this.m_lblTargetKbps.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.m_lblTargetKbps.Location = new System.Drawing.Point(259, 25);
            this.m_lblTargetKbps.Name = "m_lblTargetKbps";
            this.m_lblTargetKbps.Size = new System.Drawing.Size(33, 14);
            this.m_lblTargetKbps.TabIndex = 26;
            this.m_lblTargetKbps.Text = "Kbps";
            // 
            // m_lblStartKbps
            // 
            this.m_lblStartKbps.AutoSize = true;
            this.m_lblStartKbps.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.m_lblStartKbps.Location = new System.Drawing.Point(259, 52);
            this.m_lblStartKbps.Name = "m_lblStartKbps";
            this.m_lblStartKbps.Size = new System.Drawing.Size(33, 14);
            this.m_lblStartKbps.TabIndex = 27;
            this.m_lblStartKbps.Text = "Kbps";
            // 
            // m_btnOK
            // 
            this.m_btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnOK.Cursor = System.Windows.Forms.Cursors.Default;
            this.m_btnOK.Image = global::Elnenor.Ingest.SolriNoSupport.Properties.Resources.dialog_apply;
            this.m_btnOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_btnOK.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.m_btnOK.Location = new System.Drawing.Point(124, 193);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Size = new System.Drawing.Size(85, 25);
            this.m_btnOK.TabIndex = 28;
            this.m_btnOK.Text = "OK";
            this.m_btnOK.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnCancel.Cursor = System.Windows.Forms.Cursors.Default;
            this.m_btnCancel.Image = global::Elnenor.Ingest.SolriNoSupport.Properties.Resources.dialog_cancel;
            this.m_btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_btnCancel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.m_btnCancel.Location = new System.Drawing.Point(212, 193);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(85, 25);
            this.m_btnCancel.TabIndex = 29;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
            // 
            // m_lblTransferMode
            // 
            this.m_lblTransferMode.AutoSize = true;
            this.m_lblTransferMode.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.m_lblTransferMode.Location = new System.Drawing.Point(12, 79);
            this.m_lblTransferMode.Name = "m_lblTransferMode";
            this.m_lblTransferMode.Size = new System.Drawing.Size(87, 14);
            this.m_lblTransferMode.TabIndex = 30;
            this.m_lblTransferMode.Text = "Transfer mode";
            // 
            // m_cmbTransferMode
            // 
            this.m_cmbTransferMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbTransferMode.FormattingEnabled = true;
            this.m_cmbTransferMode.Location = new System.Drawing.Point(146, 72);
            this.m_cmbTransferMode.Name = "m_cmbTransferMode";
            this.m_cmbTransferMode.Size = new System.Drawing.Size(105, 21);
            this.m_cmbTransferMode.TabIndex = 31;
            // 
            // FrmAdvancedSettings
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(309, 227);
            this.Controls.Add(this.m_cmbTransferMode);
            this.Controls.Add(this.m_lblTransferMode);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_lblStartKbps);
            this.Controls.Add(this.m_lblTargetKbps);
            this.Controls.Add(this.m_numStartBitrate);
            this.Controls.Add(this.m_numTargetBitrate);
            this.Controls.Add(this.m_chkVerifyIntegrity);
            this.Controls.Add(this.m_chkUseCongestionControl);
            this.Controls.Add(this.m_lblStartBitrate);
            this.Controls.Add(this.m_lblTargetBitrate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmAdvancedSettings";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "FrmAdvancedSettings";
            ((System.ComponentModel.ISupportInitialize)(this.m_numTargetBitrate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numStartBitrate)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Forms.Controls.MtsLabel m_lblTargetBitrate;
        private Forms.Controls.MtsLabel m_lblStartBitrate;
        private Forms.Controls.ObmenoCheckBox m_chkUseCongestionControl;
        private Forms.Controls.ObmenoCheckBox m_chkVerifyIntegrity;
        private Forms.Controls.MtsNumericUpDown m_numTargetBitrate;
        private Forms.Controls.MtsNumericUpDown m_numStartBitrate;
        private Forms.Controls.MtsLabel m_lblTargetKbps;
        private Forms.Controls.MtsLabel m_lblStartKbps;
        private Forms.Controls.MtsButton m_btnOK;
        private Forms.Controls.MtsButton m_btnCancel;
        private Forms.Controls.MtsLabel m_lblTransferMode;
        private Forms.Controls.MtsComboBox m_cmbTransferMode;
    }
}
