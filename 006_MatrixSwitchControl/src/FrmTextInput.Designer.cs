namespace MatrixSwitchControl
{
    partial class FrmTextInput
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmTextInput));
            this.m_btnOK = new Elnenor.Forms.Controls.MtsButton();
            this.m_btnCancel = new Elnenor.Forms.Controls.MtsButton();
            this.m_lblName = new Elnenor.Forms.Controls.MtsLabel();
            this.m_txtText = new Elnenor.Forms.Controls.ObmenoTextBox();
            this.SuspendLayout();
            // 
            // m_btnOK
            // 
            this.m_btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnOK.Cursor = System.Windows.Forms.Cursors.Default;
            this.m_btnOK.Image = global::MatrixSwitchControl.Properties.Resources.dialog_apply;
            this.m_btnOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_btnOK.Location = new System.Drawing.Point(122, 63);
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
            this.m_btnCancel.Location = new System.Drawing.Point(213, 63);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(85, 25);
            this.m_btnCancel.TabIndex = 6;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
            // 
            // m_lblName
            // 
            this.m_lblName.AutoSize = true;
            this.m_lblName.Location = new System.Drawing.Point(10, 11);
            this.m_lblName.Name = "m_lblName";
            this.m_lblName.Size = new System.Drawing.Size(38, 14);
            this.m_lblName.TabIndex = 8;
            this.m_lblName.Text = "Name";
            // 
            // m_txtText
            // 
            this.m_txtText.Location = new System.Drawing.Point(11, 32);
            this.m_txtText.Name = "m_txtText";
            this.m_txtText.Size = new System.Drawing.Size(287, 22);
            this.m_txtText.TabIndex = 0;
            // 
            // FrmTextInput
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(304, 95);
            this.Controls.Add(this.m_txtText);
            this.Controls.Add(this.m_lblName);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.m_btnCancel);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmTextInput";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "FrmTextInput";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Elnenor.Forms.Controls.MtsButton m_btnOK;
        private Elnenor.Forms.Controls.MtsButton m_btnCancel;
        private Elnenor.Forms.Controls.MtsLabel m_lblName;
        private Elnenor.Forms.Controls.ObmenoTextBox m_txtText;
    }
}
