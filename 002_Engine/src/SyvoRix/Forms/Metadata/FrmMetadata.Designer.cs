namespace SyvoRix.Forms.Metadata
{
    partial class FrmMetadata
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMetadata));
            this.btnLoadMetadata = new Elnenor.Forms.Controls.MtsButton();
            this.cmbProfile = new Elnenor.Forms.Controls.MtsComboBox();
            this.btnRemoveMetadata = new Elnenor.Forms.Controls.MtsButton();
            this.btnAddMetadata = new Elnenor.Forms.Controls.MtsButton();
            this.lblProfile = new Elnenor.Forms.Controls.MtsLabel();
            this.lblRemote = new Elnenor.Forms.Controls.MtsLabel();
            this.txtProject = new Elnenor.Forms.Controls.ObmenoTextBox();
            this.ctrlMetadataList = new MLIntegration.Controls.CtrlMetadataList();
            this.btnSaveMetadata = new Elnenor.Forms.Controls.MtsButton();
            this.btnCustomFields = new Elnenor.Forms.Controls.MtsButton();
            this.mtsLabel1 = new Elnenor.Forms.Controls.MtsLabel();
            this.SuspendLayout();
            // 
            // btnLoadMetadata
            // 
            this.btnLoadMetadata.Location = new System.Drawing.Point(656, 4);
            this.btnLoadMetadata.Name = "btnLoadMetadata";
            this.btnLoadMetadata.Size = new System.Drawing.Size(88, 25);
            this.btnLoadMetadata.TabIndex = 4;
            this.btnLoadMetadata.Text = "Load";
            this.btnLoadMetadata.UseVisualStyleBackColor = true;
            this.btnLoadMetadata.Click += new System.EventHandler(this.OnBtnLoadClick);
            // 
            // cmbProfile
            // 
            this.cmbProfile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbProfile.FormattingEnabled = true;
            this.cmbProfile.Location = new System.Drawing.Point(219, 6);
            this.cmbProfile.Name = "cmbProfile";
            this.cmbProfile.Size = new System.Drawing.Size(211, 22);
            this.cmbProfile.TabIndex = 3;
            this.cmbProfile.SelectedIndexChanged += new System.EventHandler(this.OnSelectedIndexChanged);
            // 
            // btnRemoveMetadata
            // 
            this.btnRemoveMetadata.Image = global::SyvoRix.Properties.Resources.remove;
            this.btnRemoveMetadata.Location = new System.Drawing.Point(49, 5);
            this.btnRemoveMetadata.Name = "btnRemoveMetadata";
            this.btnRemoveMetadata.Size = new System.Drawing.Size(40, 25);
            this.btnRemoveMetadata.TabIndex = 1;
            this.btnRemoveMetadata.Click += new System.EventHandler(this.OnBtnRemoveClick);
            // 
            // btnAddMetadata
            // 
            this.btnAddMetadata.Image = global::SyvoRix.Properties.Resources.add;
            this.btnAddMetadata.Location = new System.Drawing.Point(3, 5);
            this.btnAddMetadata.Name = "btnAddMetadata";
            this.btnAddMetadata.Size = new System.Drawing.Size(40, 25);
            this.btnAddMetadata.TabIndex = 0;
            this.btnAddMetadata.Click += new System.EventHandler(this.OnBtnAddMenu);
            // 
            // lblProfile
            // 
            this.lblProfile.AutoSize = true;
            this.lblProfile.Location = new System.Drawing.Point(153, 10);
            this.lblProfile.Name = "lblProfile";
            this.lblProfile.Size = new System.Drawing.Size(40, 14);
            this.lblProfile.TabIndex = 5;
            this.lblProfile.Text = "Profile";
            // 
            // lblRemote
            // 
            this.lblRemote.AutoSize = true;
            this.lblRemote.Location = new System.Drawing.Point(433, 9);
            this.lblRemote.Name = "lblRemote";
            this.lblRemote.Size = new System.Drawing.Size(65, 14);
            this.lblRemote.TabIndex = 6;
            this.lblRemote.Text = "Project File";
            // 
            // txtProject
            // 
            this.txtProject.Enabled = false;
            this.txtProject.Location = new System.Drawing.Point(524, 6);
            this.txtProject.Name = "txtProject";
            this.txtProject.ReadOnly = true;
            this.txtProject.Size = new System.Drawing.Size(126, 22);
            this.txtProject.TabIndex = 7;
            this.txtProject.TabStop = false;
            // 
            // ctrlMetadataList
            // 
            this.ctrlMetadataList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ctrlMetadataList.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.ctrlMetadataList.Location = new System.Drawing.Point(2, 38);
            this.ctrlMetadataList.Metadata = null;
            this.ctrlMetadataList.Name = "ctrlMetadataList";
            this.ctrlMetadataList.Size = new System.Drawing.Size(895, 260);
            this.ctrlMetadataList.TabIndex = 6;
            // 
            // btnSaveMetadata
            // 
            this.btnSaveMetadata.Image = global::SyvoRix.Properties.Resources.save;
            this.btnSaveMetadata.Location = new System.Drawing.Point(104, 5);
            this.btnSaveMetadata.Name = "btnSaveMetadata";
            this.btnSaveMetadata.Size = new System.Drawing.Size(40, 25);
            this.btnSaveMetadata.TabIndex = 2;
            this.btnSaveMetadata.Click += new System.EventHandler(this.OnBtnSaveClick);
            // 
            // btnCustomFields
            // 
            this.btnCustomFields.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCustomFields.Location = new System.Drawing.Point(752, 4);
            this.btnCustomFields.Name = "btnCustomFields";
            this.btnCustomFields.Size = new System.Drawing.Size(142, 25);
            this.btnCustomFields.TabIndex = 5;
            this.btnCustomFields.Text = "Project";
            this.btnCustomFields.UseVisualStyleBackColor = true;
            this.btnCustomFields.Click += new System.EventHandler(this.OnBtnCF_Click);
            // 
            // mtsLabel1
            // 
            this.mtsLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mtsLabel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))));
            this.mtsLabel1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.mtsLabel1.Location = new System.Drawing.Point(3, 33);
            this.mtsLabel1.Name = "mtsLabel1";
            this.mtsLabel1.Size = new System.Drawing.Size(890, 2);
            this.mtsLabel1.TabIndex = 8;
            this.mtsLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FrmMetadata
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(899, 300);
            this.Controls.Add(this.mtsLabel1);
            this.Controls.Add(this.ctrlMetadataList);
            this.Controls.Add(this.btnCustomFields);
            this.Controls.Add(this.btnSaveMetadata);
            this.Controls.Add(this.txtProject);
            this.Controls.Add(this.btnRemoveMetadata);
            this.Controls.Add(this.btnAddMetadata);
            this.Controls.Add(this.cmbProfile);
            this.Controls.Add(this.btnLoadMetadata);
            this.Controls.Add(this.lblRemote);
            this.Controls.Add(this.lblProfile);
            this.Name = "FrmMetadata";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.Text = "FrmMetadata";
            this.TopLevel = false;
            this.Controls.SetChildIndex(this.lblProfile, 0);
            this.Controls.SetChildIndex(this.lblRemote, 0);
            this.Controls.SetChildIndex(this.btnLoadMetadata, 0);
            this.Controls.SetChildIndex(this.cmbProfile, 0);
            this.Controls.SetChildIndex(this.btnAddMetadata, 0);
            this.Controls.SetChildIndex(this.btnRemoveMetadata, 0);
            this.Controls.SetChildIndex(this.txtProject, 0);
            this.Controls.SetChildIndex(this.btnSaveMetadata, 0);
            this.Controls.SetChildIndex(this.btnCustomFields, 0);
            this.Controls.SetChildIndex(this.ctrlMetadataList, 0);
            this.Controls.SetChildIndex(this.mtsLabel1, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Elnenor.Forms.Controls.MtsButton btnLoadMetadata;
        private Elnenor.Forms.Controls.MtsComboBox cmbProfile;
        private Elnenor.Forms.Controls.MtsButton btnRemoveMetadata;
        private Elnenor.Forms.Controls.MtsButton btnAddMetadata;
        private Elnenor.Forms.Controls.MtsLabel lblProfile;
        private Elnenor.Forms.Controls.MtsLabel lblRemote;
        private Elnenor.Forms.Controls.ObmenoTextBox txtProject;
        private MLIntegration.Controls.CtrlMetadataList ctrlMetadataList;
        private Elnenor.Forms.Controls.MtsButton btnSaveMetadata;
        private Elnenor.Forms.Controls.MtsButton btnCustomFields;
        private Elnenor.Forms.Controls.MtsLabel mtsLabel1;                       
    }
}
