namespace MatrixSwitchControl
{
    partial class FrmMatrixPoint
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMatrixPoint));
            this.m_btnOK = new Elnenor.Forms.Controls.MtsButton();
            this.m_btnCancel = new Elnenor.Forms.Controls.MtsButton();
            this.m_txtName = new Elnenor.Forms.Controls.ObmenoTextBox();
            this.m_lblName = new Elnenor.Forms.Controls.MtsLabel();
            this.m_numNumber = new Elnenor.Forms.Controls.MtsNumericUpDown();
            this.m_lblNumber = new Elnenor.Forms.Controls.MtsLabel();
            ((System.ComponentModel.ISupportInitialize)(this.m_numNumber)).BeginInit();
            this.SuspendLayout();
            // 
            // m_btnOK
            // 
            this.m_btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnOK.Cursor = System.Windows.Forms.Cursors.Default;
            this.m_btnOK.Image = global::MatrixSwitchControl.Properties.Resources.dialog_apply;
            this.m_btnOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_btnOK.Location = new System.Drawing.Point(103, 68);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Size = new System.Drawing.Size(85, 25);
            this.m_btnOK.TabIndex = 9;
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
            this.m_btnCancel.Location = new System.Drawing.Point(194, 68);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(85, 25);
            this.m_btnCancel.TabIndex = 8;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
            // 
            // m_txtName
            // 
            this.m_txtName.Location = new System.Drawing.Point(69, 36);
            this.m_txtName.MaxLength = 10;
            this.m_txtName.Name = "m_txtName";
            this.m_txtName.Size = new System.Drawing.Size(210, 22);
            this.m_txtName.TabIndex = 10;
            // 
            // m_lblName
            // 
            this.m_lblName.AutoSize = true;
            this.m_lblName.Location = new System.Drawing.Point(10, 42);
            this.m_lblName.Name = "m_lblName";
            this.m_lblName.Size = new System.Drawing.Size(38, 14);
            this.m_lblName.TabIndex = 11;
            this.m_lblName.Text = "Name";
            // 
            // m_numNumber
            // 
            this.m_numNumber.Location = new System.Drawing.Point(69, 8);
            this.m_numNumber.Maximum = new decimal(new int[] {
            1024,
            0,
            0,
            0});
            this.m_numNumber.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numNumber.Name = "m_numNumber";
            this.m_numNumber.Size = new System.Drawing.Size(76, 22);
            this.m_numNumber.TabIndex = 12;
            this.m_numNumber.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // m_lblNumber
            // 
            this.m_lblNumber.AutoSize = true;
            this.m_lblNumber.Location = new System.Drawing.Point(10, 10);
            this.m_lblNumber.Name = "m_lblNumber";
            this.m_lblNumber.Size = new System.Drawing.Size(22, 14);
            this.m_lblNumber.TabIndex = 13;
            this.m_lblNumber.Text = "No";
            // 
            // FrmMatrixPoint
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(285, 100);
            this.Controls.Add(this.m_lblNumber);
            this.Controls.Add(this.m_numNumber);
            this.Controls.Add(this.m_lblName);
            this.Controls.Add(this.m_txtName);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.m_btnCancel);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmMatrixPoint";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Matrix Point";
            ((System.ComponentModel.ISupportInitialize)(this.m_numNumber)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Elnenor.Forms.Controls.MtsButton m_btnOK;
        private Elnenor.Forms.Controls.MtsButton m_btnCancel;
        private Elnenor.Forms.Controls.ObmenoTextBox m_txtName;
        private Elnenor.Forms.Controls.MtsLabel m_lblName;
        private Elnenor.Forms.Controls.MtsNumericUpDown m_numNumber;
        private Elnenor.Forms.Controls.MtsLabel m_lblNumber;
    }
}
