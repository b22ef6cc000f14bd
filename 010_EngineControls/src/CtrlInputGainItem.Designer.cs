namespace Engine.Controls
{
    partial class CtrlInputGainItem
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.m_lblCaption = new Elnenor.Forms.Controls.MtsLabel();
            this.m_tbrRight = new Elnenor.Forms.Controls.MtsTrackBar();
            this.m_btnReset = new Elnenor.Forms.Controls.MtsButton();
            this.m_lblRightValue = new Elnenor.Forms.Controls.MtsLabel();
            this.m_lblLeftMax = new Elnenor.Forms.Controls.MtsLabel();
            this.m_lblLeftMin = new Elnenor.Forms.Controls.MtsLabel();
            this.m_vmtAudioInput = new Vumeter();
            ((System.ComponentModel.ISupportInitialize)(this.m_tbrRight)).BeginInit();
            this.SuspendLayout();
            // 
            // m_lblCaption
            // 
            this.m_lblCaption.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.m_lblCaption.Location = new System.Drawing.Point(10, 5);
            this.m_lblCaption.Margin = new System.Windows.Forms.Padding(3);
            this.m_lblCaption.Name = "m_lblCaption";
            this.m_lblCaption.Size = new System.Drawing.Size(61, 15);
            this.m_lblCaption.TabIndex = 2;
            this.m_lblCaption.Text = "<Name>";
            this.m_lblCaption.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_tbrRight
            // 
            this.m_tbrRight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.m_tbrRight.AutoSize = false;
            this.m_tbrRight.Location = new System.Drawing.Point(34, 32);
            this.m_tbrRight.Maximum = 24;
            this.m_tbrRight.Minimum = -24;
            this.m_tbrRight.Name = "m_tbrRight";
            this.m_tbrRight.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.m_tbrRight.Size = new System.Drawing.Size(31, 121);
            this.m_tbrRight.TabIndex = 6;
            this.m_tbrRight.TickFrequency = 3;
            this.m_tbrRight.TickStyle = System.Windows.Forms.TickStyle.Both;
            this.m_tbrRight.ValueChanged += new System.EventHandler(this.m_tbrRight_ValueChanged);
            // 
            // m_btnReset
            // 
            this.m_btnReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnReset.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.m_btnReset.Location = new System.Drawing.Point(1, 161);
            this.m_btnReset.Name = "m_btnReset";
            this.m_btnReset.Size = new System.Drawing.Size(43, 18);
            this.m_btnReset.TabIndex = 8;
            this.m_btnReset.Text = "Reset";
            this.m_btnReset.UseVisualStyleBackColor = true;
            this.m_btnReset.Click += new System.EventHandler(this.m_btnReset_Click);
            // 
            // m_lblRightValue
            // 
            this.m_lblRightValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblRightValue.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_lblRightValue.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.m_lblRightValue.Location = new System.Drawing.Point(46, 163);
            this.m_lblRightValue.Name = "m_lblRightValue";
            this.m_lblRightValue.Size = new System.Drawing.Size(33, 16);
            this.m_lblRightValue.TabIndex = 7;
            this.m_lblRightValue.Text = "0";
            this.m_lblRightValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_lblLeftMax
            // 
            this.m_lblLeftMax.AutoSize = true;
            this.m_lblLeftMax.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.m_lblLeftMax.Location = new System.Drawing.Point(39, 25);
            this.m_lblLeftMax.Name = "m_lblLeftMax";
            this.m_lblLeftMax.Size = new System.Drawing.Size(36, 11);
            this.m_lblLeftMax.TabIndex = 9;
            this.m_lblLeftMax.Text = "+24 dB";
            // 
            // m_lblLeftMin
            // 
            this.m_lblLeftMin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_lblLeftMin.AutoSize = true;
            this.m_lblLeftMin.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.m_lblLeftMin.Location = new System.Drawing.Point(42, 147);
            this.m_lblLeftMin.Name = "m_lblLeftMin";
            this.m_lblLeftMin.Size = new System.Drawing.Size(32, 11);
            this.m_lblLeftMin.TabIndex = 10;
            this.m_lblLeftMin.Text = "-24 dB";
            // 
            // m_vmtAudioInput
            // 
            this.m_vmtAudioInput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.m_vmtAudioInput.BackColor = System.Drawing.Color.Black;
            this.m_vmtAudioInput.FirstChannelName = "L";
            this.m_vmtAudioInput.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.m_vmtAudioInput.ForeColor = System.Drawing.Color.White;
            this.m_vmtAudioInput.HorizontalPadding = new System.Drawing.Point(15, 2);
            this.m_vmtAudioInput.Location = new System.Drawing.Point(3, 40);
            this.m_vmtAudioInput.Max = 0;
            this.m_vmtAudioInput.Min = -24;
            this.m_vmtAudioInput.Name = "m_vmtAudioInput";
            this.m_vmtAudioInput.OrangeThreshold = -12;
            this.m_vmtAudioInput.PeakColor = System.Drawing.Color.White;
            this.m_vmtAudioInput.RedThreshold = -6;
            this.m_vmtAudioInput.SecondChannelName = "R";
            this.m_vmtAudioInput.SingleBar = false;
            this.m_vmtAudioInput.Size = new System.Drawing.Size(34, 106);
            this.m_vmtAudioInput.TabIndex = 5;
            this.m_vmtAudioInput.ValueBarHeight = 20;
            this.m_vmtAudioInput.ValueDisplay = false;
            this.m_vmtAudioInput.Values = new System.Drawing.Point(-90, -90);
            this.m_vmtAudioInput.VericalPadding = new System.Drawing.Point(1, 2);
            this.m_vmtAudioInput.Vertical = true;
            // 
            // CtrlInputGainItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.m_vmtAudioInput);
            this.Controls.Add(this.m_lblLeftMin);
            this.Controls.Add(this.m_lblLeftMax);
            this.Controls.Add(this.m_btnReset);
            this.Controls.Add(this.m_lblRightValue);
            this.Controls.Add(this.m_tbrRight);
            this.Controls.Add(this.m_lblCaption);
            this.Name = "CtrlInputGainItem";
            this.Size = new System.Drawing.Size(81, 183);
            ((System.ComponentModel.ISupportInitialize)(this.m_tbrRight)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Elnenor.Forms.Controls.MtsLabel m_lblCaption;
        private Vumeter m_vmtAudioInput;
        private Elnenor.Forms.Controls.MtsTrackBar m_tbrRight;
        private Elnenor.Forms.Controls.MtsButton m_btnReset;
        private Elnenor.Forms.Controls.MtsLabel m_lblRightValue;
        private Elnenor.Forms.Controls.MtsLabel m_lblLeftMax;
        private Elnenor.Forms.Controls.MtsLabel m_lblLeftMin;
    }
}
