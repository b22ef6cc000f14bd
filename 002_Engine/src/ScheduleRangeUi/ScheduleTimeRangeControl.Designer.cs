namespace ScheduleRangeUi
{
	partial class ScheduleTimeRangeControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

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

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.dtpStop = new System.Windows.Forms.DateTimePicker();
            this.dtpStart = new System.Windows.Forms.DateTimePicker();
            this.lblStopTime = new Elnenor.Forms.Controls.MtsLabel();
            this.lblStartTime = new Elnenor.Forms.Controls.MtsLabel();
            this.mtsGroupBox1 = new Elnenor.Forms.Controls.MtsGroupBox();
            this.mtsGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dtpStop
            // 
            this.dtpStop.CustomFormat = "G";
            this.dtpStop.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.dtpStop.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpStop.Location = new System.Drawing.Point(173, 48);
            this.dtpStop.Name = "dtpStop";
            this.dtpStop.Size = new System.Drawing.Size(198, 22);
            this.dtpStop.TabIndex = 1;
            // 
            // dtpStart
            // 
            this.dtpStart.CustomFormat = "G";
            this.dtpStart.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.dtpStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpStart.Location = new System.Drawing.Point(173, 14);
            this.dtpStart.Name = "dtpStart";
            this.dtpStart.Size = new System.Drawing.Size(198, 22);
            this.dtpStart.TabIndex = 0;
            // 
            // lblStopTime
            // 
            this.lblStopTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lblStopTime.Location = new System.Drawing.Point(9, 51);
            this.lblStopTime.Name = "lblStopTime";
            this.lblStopTime.Size = new System.Drawing.Size(159, 16);
            this.lblStopTime.TabIndex = 91;
            this.lblStopTime.Text = "Stop Time:";
            // 
            // lblStartTime
            // 
            this.lblStartTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lblStartTime.Location = new System.Drawing.Point(9, 17);
            this.lblStartTime.Name = "lblStartTime";
            this.lblStartTime.Size = new System.Drawing.Size(159, 16);
            this.lblStartTime.TabIndex = 92;
            this.lblStartTime.Text = "Start Time:";
            // 
            // mtsGroupBox1
            // 
            this.mtsGroupBox1.Controls.Add(this.lblStartTime);
            this.mtsGroupBox1.Controls.Add(this.dtpStop);
            this.mtsGroupBox1.Controls.Add(this.lblStopTime);
            this.mtsGroupBox1.Controls.Add(this.dtpStart);
            this.mtsGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mtsGroupBox1.Location = new System.Drawing.Point(0, 0);
            this.mtsGroupBox1.Name = "mtsGroupBox1";
            this.mtsGroupBox1.Size = new System.Drawing.Size(377, 81);
            this.mtsGroupBox1.TabIndex = 95;
            this.mtsGroupBox1.TabStop = false;
            // 
            // ScheduleTimeRangeControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.mtsGroupBox1);
            this.Name = "LocalSchedulerUserControl";
            this.Size = new System.Drawing.Size(377, 81);
            this.mtsGroupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#endregion
        private System.Windows.Forms.DateTimePicker dtpStop;
        private System.Windows.Forms.DateTimePicker dtpStart;
        private Elnenor.Forms.Controls.MtsLabel lblStopTime;
        private Elnenor.Forms.Controls.MtsLabel lblStartTime;
        private Elnenor.Forms.Controls.MtsGroupBox mtsGroupBox1;
    }
}
