namespace MatrixSwitchControl
{
    partial class FrmDevicePreset
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            Engine.Extensibility.Switchers.MatrixSettings matrixSettings1 = new Engine.Extensibility.Switchers.MatrixSettings();
            Elnenor.Communication.DeviceConnectionSettings deviceConnectionSettings1 = new Elnenor.Communication.DeviceConnectionSettings();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmDevicePreset));
            this.m_tbcSettings = new Elnenor.Forms.Controls.MtsTabControl();
            this.m_tabMatrixSettings = new System.Windows.Forms.TabPage();
            this.m_ctrlMatrixSettings = new MatrixSwitchControl.CtrlMatrixSettings();
            this.m_tabConnection = new System.Windows.Forms.TabPage();
            this.m_ctrlConSettings = new Engine.Controls.Communication.CtrlConSettings();
            this.m_btnOK = new Elnenor.Forms.Controls.MtsButton();
            this.m_btnCancel = new Elnenor.Forms.Controls.MtsButton();
            this.m_tbcSettings.SuspendLayout();
            this.m_tabMatrixSettings.SuspendLayout();
            this.m_tabConnection.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_tbcSettings
            // 
            this.m_tbcSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_tbcSettings.Controls.Add(this.m_tabMatrixSettings);
            this.m_tbcSettings.Controls.Add(this.m_tabConnection);
            this.m_tbcSettings.Location = new System.Drawing.Point(6, 4);
            this.m_tbcSettings.Name = "m_tbcSettings";
            this.m_tbcSettings.SelectedIndex = 0;
            this.m_tbcSettings.Size = new System.Drawing.Size(497, 384);
            this.m_tbcSettings.TabIndex = 0;
            // 
            // m_tabMatrixSettings
            // 
            this.m_tabMatrixSettings.Controls.Add(this.m_ctrlMatrixSettings);
            this.m_tabMatrixSettings.Location = new System.Drawing.Point(4, 23);
            this.m_tabMatrixSettings.Name = "m_tabMatrixSettings";
            this.m_tabMatrixSettings.Padding = new System.Windows.Forms.Padding(3);
            this.m_tabMatrixSettings.Size = new System.Drawing.Size(489, 357);
            this.m_tabMatrixSettings.TabIndex = 0;
            this.m_tabMatrixSettings.Text = "Matrix Settings";
            this.m_tabMatrixSettings.UseVisualStyleBackColor = true;
            // 
            // m_ctrlMatrixSettings
            // 
            this.m_ctrlMatrixSettings.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_ctrlMatrixSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_ctrlMatrixSettings.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.m_ctrlMatrixSettings.Location = new System.Drawing.Point(3, 3);
            this.m_ctrlMatrixSettings.Name = "m_ctrlMatrixSettings";
            this.m_ctrlMatrixSettings.Settings = matrixSettings1;
            this.m_ctrlMatrixSettings.Size = new System.Drawing.Size(483, 351);
            this.m_ctrlMatrixSettings.TabIndex = 0;
            // 
            // m_tabConnection
            // 
            this.m_tabConnection.Controls.Add(this.m_ctrlConSettings);
            this.m_tabConnection.Location = new System.Drawing.Point(4, 23);
            this.m_tabConnection.Name = "m_tabConnection";
            this.m_tabConnection.Padding = new System.Windows.Forms.Padding(3);
            this.m_tabConnection.Size = new System.Drawing.Size(489, 357);
            this.m_tabConnection.TabIndex = 1;
            this.m_tabConnection.Text = "Connection Settings";
            this.m_tabConnection.UseVisualStyleBackColor = true;
            // 
            // m_ctrlConSettings
            // 
            this.m_ctrlConSettings.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.m_ctrlConSettings.Location = new System.Drawing.Point(0, 0);
            this.m_ctrlConSettings.Name = "m_ctrlConSettings";
            this.m_ctrlConSettings.Settings = deviceConnectionSettings1;
            this.m_ctrlConSettings.Size = new System.Drawing.Size(283, 205);
            this.m_ctrlConSettings.TabIndex = 0;
            // 
            // m_btnOK
            // 
            this.m_btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnOK.Cursor = System.Windows.Forms.Cursors.Default;
            this.m_btnOK.Image = global::MatrixSwitchControl.Properties.Resources.dialog_apply;
            this.m_btnOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_btnOK.Location = new System.Drawing.Point(326, 392);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Size = new System.Drawing.Size(85, 25);
            this.m_btnOK.TabIndex = 7;
            this.m_btnOK.Text = "OK";
            this.m_btnOK.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnCancel.Cursor = System.Windows.Forms.Cursors.Default;
            this.m_btnCancel.Image = global::MatrixSwitchControl.Properties.Resources.dialog_cancel;
            this.m_btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_btnCancel.Location = new System.Drawing.Point(417, 392);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(85, 25);
            this.m_btnCancel.TabIndex = 6;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
            // 
            // FrmDevicePreset
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(509, 424);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_tbcSettings);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmDevicePreset";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Device Preset";
            this.m_tbcSettings.ResumeLayout(false);
            this.m_tabMatrixSettings.ResumeLayout(false);
            this.m_tabConnection.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private Elnenor.Forms.Controls.MtsTabControl m_tbcSettings;
        private System.Windows.Forms.TabPage m_tabMatrixSettings;
        private System.Windows.Forms.TabPage m_tabConnection;
        private Elnenor.Forms.Controls.MtsButton m_btnOK;
        private Elnenor.Forms.Controls.MtsButton m_btnCancel;
        private CtrlMatrixSettings m_ctrlMatrixSettings;
        private Engine.Controls.Communication.CtrlConSettings m_ctrlConSettings;
    }
}
