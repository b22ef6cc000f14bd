namespace Engine.Extensibility.Plugins
{
    partial class FrmExternalAppOperation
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmExternalAppOperation));
            this.mtsLabelExePath = new Elnenor.Forms.Controls.MtsLabel();
            this.textPath = new Elnenor.Forms.Controls.ObmenoTextBox();
            this.textArguments = new Elnenor.Forms.Controls.ObmenoTextBox();
            this.mtsLabelArguments = new Elnenor.Forms.Controls.MtsLabel();
            this.textDir = new Elnenor.Forms.Controls.ObmenoTextBox();
            this.mtsLabelWorkingDir = new Elnenor.Forms.Controls.MtsLabel();
            this.buttonCancel = new Elnenor.Forms.Controls.MtsButton();
            this.buttonOK = new Elnenor.Forms.Controls.MtsButton();
            this.buttonBrowseExe = new Elnenor.Forms.Controls.MtsButton();
            this.buttonBrowseDir = new Elnenor.Forms.Controls.MtsButton();
            this.SuspendLayout();
            // 
            // mtsLabelExePath
            // 
            this.mtsLabelExePath.AutoSize = true;
            this.mtsLabelExePath.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.mtsLabelExePath.Location = new System.Drawing.Point(12, 18);
            this.mtsLabelExePath.Name = "mtsLabelExePath";
            this.mtsLabelExePath.Size = new System.Drawing.Size(24, 14);
            this.mtsLabelExePath.TabIndex = 18;
            this.mtsLabelExePath.Text = "#49338";
            // 
            // textPath
            // 
            this.textPath.Location = new System.Drawing.Point(141, 11);
            this.textPath.Name = "textPath";
            this.textPath.Size = new System.Drawing.Size(228, 22);
            this.textPath.TabIndex = 0;
            // 
            // textArguments
            // 
            this.textArguments.Location = new System.Drawing.Point(141, 39);
            this.textArguments.Name = "textArguments";
            this.textArguments.Size = new System.Drawing.Size(228, 22);
            this.textArguments.TabIndex = 2;
            // 
            // mtsLabelArguments
            // 
            this.mtsLabelArguments.AutoSize = true;
            this.mtsLabelArguments.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.mtsLabelArguments.Location = new System.Drawing.Point(12, 46);
            this.mtsLabelArguments.Name = "mtsLabelArguments";
            this.mtsLabelArguments.Size = new System.Drawing.Size(68, 14);
            this.mtsLabelArguments.TabIndex = 20;
            this.mtsLabelArguments.Text = "Arguments";
            // 
            // textDir
            // 
            this.textDir.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.textDir.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.textDir.Location = new System.Drawing.Point(141, 67);
            this.textDir.Name = "textDir";
            this.textDir.Size = new System.Drawing.Size(228, 22);
            this.textDir.TabIndex = 4;
            // 
            // mtsLabelWorkingDir
            // 
            this.mtsLabelWorkingDir.AutoSize = true;
            this.mtsLabelWorkingDir.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.mtsLabelWorkingDir.Location = new System.Drawing.Point(12, 74);
            this.mtsLabelWorkingDir.Name = "mtsLabelWorkingDir";
            this.mtsLabelWorkingDir.Size = new System.Drawing.Size(105, 14);
            this.mtsLabelWorkingDir.TabIndex = 22;
            this.mtsLabelWorkingDir.Text = "Working Directory";
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.buttonCancel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.buttonCancel.Image = global::SyvoRix.Properties.Resources.dialog_cancel;
            this.buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonCancel.Location = new System.Drawing.Point(321, 102);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(85, 25);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "#3908";
            this.buttonCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.buttonOK.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.buttonOK.Image = global::SyvoRix.Properties.Resources.dialog_apply;
            this.buttonOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonOK.Location = new System.Drawing.Point(230, 102);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(85, 25);
            this.buttonOK.TabIndex = 5;
            this.buttonOK.Text = "#117";
            this.buttonOK.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // buttonBrowseExe
            // 
            this.buttonBrowseExe.Location = new System.Drawing.Point(373, 10);
            this.buttonBrowseExe.Name = "buttonBrowseExe";
            this.buttonBrowseExe.Size = new System.Drawing.Size(33, 23);
            this.buttonBrowseExe.TabIndex = 1;
            this.buttonBrowseExe.Text = "...";
            this.buttonBrowseExe.UseVisualStyleBackColor = true;
            this.buttonBrowseExe.Click += new System.EventHandler(this.SelectExe);
            // 
            // buttonBrowseDir
            // 
            this.buttonBrowseDir.Location = new System.Drawing.Point(373, 66);
            this.buttonBrowseDir.Name = "buttonBrowseDir";
            this.buttonBrowseDir.Size = new System.Drawing.Size(33, 23);
            this.buttonBrowseDir.TabIndex = 3;
            this.buttonBrowseDir.Text = "...";
            this.buttonBrowseDir.UseVisualStyleBackColor = true;
            this.buttonBrowseDir.Click += new System.EventHandler(this.SelectWorkingDir);
            // 
            // FrmExternalAppOperation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(413, 134);
            this.Controls.Add(this.buttonBrowseDir);
            this.Controls.Add(this.buttonBrowseExe);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.textDir);
            this.Controls.Add(this.mtsLabelWorkingDir);
            this.Controls.Add(this.textArguments);
            this.Controls.Add(this.mtsLabelArguments);
            this.Controls.Add(this.textPath);
            this.Controls.Add(this.mtsLabelExePath);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmExternalAppOperation";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "FrmExternalAppOperation";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Elnenor.Forms.Controls.MtsLabel mtsLabelExePath;
        private Elnenor.Forms.Controls.ObmenoTextBox textPath;
        private Elnenor.Forms.Controls.ObmenoTextBox textArguments;
        private Elnenor.Forms.Controls.MtsLabel mtsLabelArguments;
        private Elnenor.Forms.Controls.ObmenoTextBox textDir;
        private Elnenor.Forms.Controls.MtsLabel mtsLabelWorkingDir;
        private Elnenor.Forms.Controls.MtsButton buttonCancel;
        private Elnenor.Forms.Controls.MtsButton buttonOK;
        private Elnenor.Forms.Controls.MtsButton buttonBrowseExe;
        private Elnenor.Forms.Controls.MtsButton buttonBrowseDir;
    }
}
