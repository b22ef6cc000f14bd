#pragma warning disable 1591

namespace Engine.Forms
{
    partial class FrmSaveAsProfile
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
            this.mtsBtnCancel = new Elnenor.Forms.Controls.MtsButton();
            this.mtsBtnSave = new Elnenor.Forms.Controls.MtsButton();
            this.txtCategory = new Elnenor.Forms.Controls.ObmenoTextBox();
            this.mtsLabel2 = new Elnenor.Forms.Controls.MtsLabel();
            this.mtsLabel3 = new Elnenor.Forms.Controls.MtsLabel();
            this.txtName = new Elnenor.Forms.Controls.ObmenoTextBox();
            this.SuspendLayout();
            // 
            // mtsBtnCancel
            // 
            this.mtsBtnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mtsBtnCancel.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.mtsBtnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.mtsBtnCancel.Image = global::SyvoRix.Properties.Resources.dialog_cancel;
            this.mtsBtnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.mtsBtnCancel.Location = new System.Drawing.Point(372, 78);
            this.mtsBtnCancel.Name = "mtsBtnCancel";
            this.mtsBtnCancel.Size = new System.Drawing.Size(85, 25);
            this.mtsBtnCancel.TabIndex = 50;
            this.mtsBtnCancel.Text = "&Cancel";
            this.mtsBtnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.mtsBtnCancel.Click += new System.EventHandler(this.mtsBtnCancel_Click);
            // 
            // mtsBtnSave
            // 
            this.mtsBtnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mtsBtnSave.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.mtsBtnSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.mtsBtnSave.Image = global::SyvoRix.Properties.Resources.dialog_apply;
            this.mtsBtnSave.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.mtsBtnSave.Location = new System.Drawing.Point(281, 78);
            this.mtsBtnSave.Name = "mtsBtnSave";
            this.mtsBtnSave.Size = new System.Drawing.Size(85, 25);
            this.mtsBtnSave.TabIndex = 49;
            this.mtsBtnSave.Text = "&OK";
            this.mtsBtnSave.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.mtsBtnSave.Click += new System.EventHandler(this.mtsBtnSave_Click);
            // 
            // txtCategory
            // 
            this.txtCategory.Enabled = false;
            this.txtCategory.Location = new System.Drawing.Point(113, 12);
            this.txtCategory.Name = "txtCategory";
            this.txtCategory.Size = new System.Drawing.Size(344, 22);
            this.txtCategory.TabIndex = 51;
            // 
            // mtsLabel2
            // 
            this.mtsLabel2.AutoSize = true;
            this.mtsLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.mtsLabel2.Location = new System.Drawing.Point(12, 15);
            this.mtsLabel2.Name = "mtsLabel2";
            this.mtsLabel2.Size = new System.Drawing.Size(56, 14);
            this.mtsLabel2.TabIndex = 52;
            this.mtsLabel2.Text = "Category";
            // 
            // mtsLabel3
            // 
            this.mtsLabel3.AutoSize = true;
            this.mtsLabel3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.mtsLabel3.Location = new System.Drawing.Point(12, 46);
            this.mtsLabel3.Name = "mtsLabel3";
            this.mtsLabel3.Size = new System.Drawing.Size(38, 14);
            this.mtsLabel3.TabIndex = 53;
            this.mtsLabel3.Text = "Name";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(113, 40);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(344, 22);
            this.txtName.TabIndex = 54;
            // 
            // FrmSaveAsProfile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(465, 112);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.mtsLabel3);
            this.Controls.Add(this.mtsLabel2);
            this.Controls.Add(this.txtCategory);
            this.Controls.Add(this.mtsBtnCancel);
            this.Controls.Add(this.mtsBtnSave);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSaveAsProfile";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FrmSaveAsProfile";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Elnenor.Forms.Controls.MtsButton mtsBtnCancel;
        private Elnenor.Forms.Controls.MtsButton mtsBtnSave;
        private Elnenor.Forms.Controls.ObmenoTextBox txtCategory;
        private Elnenor.Forms.Controls.MtsLabel mtsLabel2;
        private Elnenor.Forms.Controls.MtsLabel mtsLabel3;
        private Elnenor.Forms.Controls.ObmenoTextBox txtName;
    }
}
