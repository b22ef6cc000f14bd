using Elnenor.Forms.Controls;

namespace Engine.Forms.Settings
{
    public partial class FrmQuickRecordPresets : global::Engine.Forms.Settings.FrmMI2SettingsBase
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lst_Profile = new ObmenoListBox();
            this.btn_Add = new MtsButton();
            this.chk_EnableSimpleRecord = new ObmenoCheckBox();

            this.SuspendLayout();

            // lst_Profile
            this.lst_Profile.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lst_Profile.Enabled = false;
            this.lst_Profile.FormattingEnabled = true;
            this.lst_Profile.ItemHeight = 14;
            this.lst_Profile.Location = new System.Drawing.Point(5, 89);
            this.lst_Profile.Name = "lst_Profile";
            this.lst_Profile.Size = new System.Drawing.Size(454, 270);
            this.lst_Profile.TabIndex = 3;

            // btn_Add
            this.btn_Add.Enabled = false;
            this.btn_Add.Location = new System.Drawing.Point(5, 60);
            this.btn_Add.Name = "btn_Add";
            this.btn_Add.Size = new System.Drawing.Size(185, 23);
            this.btn_Add.TabIndex = 18;
            this.btn_Add.Text = "btn_Add";
            this.btn_Add.UseVisualStyleBackColor = true;
            this.btn_Add.Click += new System.EventHandler(this.btn_Add_Click);

            // chk_EnableSimpleRecord
            this.chk_EnableSimpleRecord.AutoSize = true;
            this.chk_EnableSimpleRecord.Location = new System.Drawing.Point(8, 6);
            this.chk_EnableSimpleRecord.Name = "chk_EnableSimpleRecord";
            this.chk_EnableSimpleRecord.Size = new System.Drawing.Size(138, 18);
            this.chk_EnableSimpleRecord.TabIndex = 19;
            this.chk_EnableSimpleRecord.Text = "chk_EnableQuickRecord";
            this.chk_EnableSimpleRecord.UseVisualStyleBackColor = true;
            this.chk_EnableSimpleRecord.CheckedChanged += new System.EventHandler(this.chk_EnableSimpleRecord_CheckedChanged);

            // FrmQuickRecordPresets
            this.ClientSize = new System.Drawing.Size(466, 366);
            this.Controls.Add(this.chk_EnableSimpleRecord);
            this.Controls.Add(this.btn_Add);
            this.Controls.Add(this.lst_Profile);
            this.Name = "FrmQuickRecordPresets";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region Declaration

        private ObmenoListBox lst_Profile;
        private MtsButton btn_Add;
        private ObmenoCheckBox chk_EnableSimpleRecord;

        #endregion
    }
}
