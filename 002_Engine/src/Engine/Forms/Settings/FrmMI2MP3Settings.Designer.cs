namespace Engine.Forms.Settings
{
    partial class FrmMI2MP3Settings
    {
        private Elnenor.Forms.Controls.ObmenoTextBox txtSamplebitrate;
        private Elnenor.Forms.Controls.MtsTrackBar tBrQuality;
        private Elnenor.Forms.Controls.MtsComboBox cboAudioMode;
        private Elnenor.Forms.Controls.MtsComboBox cboSamplerate;
        private Elnenor.Forms.Controls.MtsComboBox cboBitrate;
        private Elnenor.Forms.Controls.MtsGroupBox grpEncoding;
        private Elnenor.Forms.Controls.MtsLabel lbSamplebitrate;
        private Elnenor.Forms.Controls.MtsLabel lbQuality;
        private Elnenor.Forms.Controls.MtsLabel lbSamplerate;
        private Elnenor.Forms.Controls.MtsLabel lbAudioMode;
        private Elnenor.Forms.Controls.MtsLabel lbBitrate;

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.grpEncoding = new Elnenor.Forms.Controls.MtsGroupBox();
            this.tBrQuality = new Elnenor.Forms.Controls.MtsTrackBar();
            this.txtSamplebitrate = new Elnenor.Forms.Controls.ObmenoTextBox();
            this.cboAudioMode = new Elnenor.Forms.Controls.MtsComboBox();
            this.lbSamplebitrate = new Elnenor.Forms.Controls.MtsLabel();
            this.lbQuality = new Elnenor.Forms.Controls.MtsLabel();
            this.lbSamplerate = new Elnenor.Forms.Controls.MtsLabel();
            this.lbAudioMode = new Elnenor.Forms.Controls.MtsLabel();
            this.cboSamplerate = new Elnenor.Forms.Controls.MtsComboBox();
            this.lbBitrate = new Elnenor.Forms.Controls.MtsLabel();
            this.cboBitrate = new Elnenor.Forms.Controls.MtsComboBox();
            this.grpEncoding.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tBrQuality)).BeginInit();
            this.SuspendLayout();
            // 
            // grpEncoding
            // 
            this.grpEncoding.Controls.Add(this.tBrQuality);
            this.grpEncoding.Controls.Add(this.txtSamplebitrate);
            this.grpEncoding.Controls.Add(this.cboAudioMode);
            this.grpEncoding.Controls.Add(this.lbSamplebitrate);
            this.grpEncoding.Controls.Add(this.lbQuality);
            this.grpEncoding.Controls.Add(this.lbSamplerate);
            this.grpEncoding.Controls.Add(this.cboSamplerate);
            this.grpEncoding.Controls.Add(this.lbAudioMode);
            this.grpEncoding.Controls.Add(this.cboBitrate);
            this.grpEncoding.Controls.Add(this.lbBitrate);
            this.grpEncoding.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpEncoding.Location = new System.Drawing.Point(0, 0);
            this.grpEncoding.Name = "grpEncoding";
            this.grpEncoding.Size = new System.Drawing.Size(464, 206);
            this.grpEncoding.TabIndex = 0;
            this.grpEncoding.TabStop = false;
            this.grpEncoding.Text = "Encoding";
            // 
            // tBrQuality
            // 
            this.tBrQuality.AutoSize = false;
            this.tBrQuality.Location = new System.Drawing.Point(92, 146);
            this.tBrQuality.Maximum = 100;
            this.tBrQuality.Name = "tBrQuality";
            this.tBrQuality.Size = new System.Drawing.Size(208, 43);
            this.tBrQuality.TabIndex = 5;
            this.tBrQuality.TickFrequency = 10;
            this.tBrQuality.TickStyle = System.Windows.Forms.TickStyle.Both;
            // 
            // txtSamplebitrate
            // 
            this.txtSamplebitrate.Location = new System.Drawing.Point(100, 86);
            this.txtSamplebitrate.Name = "txtSamplebitrate";
            this.txtSamplebitrate.ReadOnly = true;
            this.txtSamplebitrate.Size = new System.Drawing.Size(120, 22);
            this.txtSamplebitrate.TabIndex = 3;
            this.txtSamplebitrate.Text = "16";
            // 
            // cboAudioMode
            // 
            this.cboAudioMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboAudioMode.Items.AddRange(new object[] {
            "Joint Stereo",
            "Stereo",
            "Mono",
            "Dual Channel"});
            this.cboAudioMode.Location = new System.Drawing.Point(100, 26);
            this.cboAudioMode.Name = "cboAudioMode";
            this.cboAudioMode.Size = new System.Drawing.Size(121, 22);
            this.cboAudioMode.TabIndex = 1;
            // 
            // lbSamplebitrate
            // 
            this.lbSamplebitrate.Location = new System.Drawing.Point(8, 26);
            this.lbSamplebitrate.Name = "lbSamplebitrate";
            this.lbSamplebitrate.Size = new System.Drawing.Size(88, 24);
            this.lbSamplebitrate.TabIndex = 0;
            this.lbSamplebitrate.Text = "Audio Mode";
            // 
            // lbQuality
            // 
            this.lbQuality.Location = new System.Drawing.Point(8, 56);
            this.lbQuality.Name = "lbQuality";
            this.lbQuality.Size = new System.Drawing.Size(88, 24);
            this.lbQuality.TabIndex = 0;
            this.lbQuality.Text = "Sample Rate";
            // 
            // lbSamplerate
            // 
            this.lbSamplerate.Location = new System.Drawing.Point(8, 86);
            this.lbSamplerate.Name = "lbSamplerate";
            this.lbSamplerate.Size = new System.Drawing.Size(88, 24);
            this.lbSamplerate.TabIndex = 0;
            this.lbSamplerate.Text = "Sample Bitrate";
            // 
            // lbAudioMode
            // 
            this.lbAudioMode.Location = new System.Drawing.Point(8, 116);
            this.lbAudioMode.Name = "lbAudioMode";
            this.lbAudioMode.Size = new System.Drawing.Size(88, 24);
            this.lbAudioMode.TabIndex = 0;
            this.lbAudioMode.Text = "Bitrate";
            // 
            // cboSamplerate
            // 
            this.cboSamplerate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSamplerate.Items.AddRange(new object[] {
            "44100",
            "48000"});
            this.cboSamplerate.Location = new System.Drawing.Point(100, 56);
            this.cboSamplerate.Name = "cboSamplerate";
            this.cboSamplerate.Size = new System.Drawing.Size(121, 22);
            this.cboSamplerate.TabIndex = 2;
            // 
            // lbBitrate
            // 
            this.lbBitrate.Location = new System.Drawing.Point(8, 154);
            this.lbBitrate.Name = "lbBitrate";
            this.lbBitrate.Size = new System.Drawing.Size(88, 25);
            this.lbBitrate.TabIndex = 0;
            this.lbBitrate.Text = "Quality";
            // 
            // cboBitrate
            // 
            this.cboBitrate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboBitrate.Items.AddRange(new object[] {
            "128",
            "160",
            "192",
            "224",
            "256",
            "320",
            "448"});
            this.cboBitrate.Location = new System.Drawing.Point(100, 116);
            this.cboBitrate.Name = "cboBitrate";
            this.cboBitrate.Size = new System.Drawing.Size(121, 22);
            this.cboBitrate.TabIndex = 4;
            // 
            // FrmMI2MP3Settings
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.ClientSize = new System.Drawing.Size(464, 416);
            this.Controls.Add(this.grpEncoding);
            this.Name = "FrmMI2MP3Settings";
            this.Controls.SetChildIndex(this.grpEncoding, 0);
            this.grpEncoding.ResumeLayout(false);
            this.grpEncoding.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tBrQuality)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
