using Elnenor.Forms.Controls;

namespace Engine.Forms.Settings
{
    partial class FrmMI2GarbageCollectionSettings
    {
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.gb_Thresholds = new MtsGroupBox();
            this.lb_sizeLimit1 = new MtsLabel();
            this.cb_MoveToFolder = new ObmenoCheckBox();
            this.btn_Browse = new MtsButton();
            this.tb_MoveToFolder = new MtsComboBox();
            this.chk_AgeProtection = new ObmenoCheckBox();
            this.obmenoPanel1 = new MtsPanel();
            this.lb_Days = new MtsLabel();
            this.lb_SizeLimitMB = new MtsLabel();
            this.nud_SpacePercentLimit = new MtsNumericUpDown();
            this.rb_SpacePercent = new MtsRadioButton();
            this.nud_SpaceMBLimit = new MtsNumericUpDown();
            this.rb_SpacePerc0 = new MtsRadioButton();
            this.rb_SpaceMB = new MtsRadioButton();
            this.nud_KeepDays = new MtsNumericUpDown();
            this.lb_SizeLimit2 = new MtsLabel();
            this.cb_GCEnabled = new ObmenoCheckBox();
            this.gb_Folders = new MtsGroupBox();
            this.lv_GarbageFolders = new ObmenoListView();
            this.colFolderName = new System.Windows.Forms.ColumnHeader();
            this.colFree = new System.Windows.Forms.ColumnHeader();
            this.colFreeGB = new System.Windows.Forms.ColumnHeader();
            this.colTotalGB = new System.Windows.Forms.ColumnHeader();
            this.btn_Remove = new MtsButton();
            this.btn_Add = new MtsButton();
            this.gb_Actions = new MtsGroupBox();
            this.cb_EnableAction = new ObmenoCheckBox();
            this.cb_Action = new MtsComboBox();
            this.cb_DeleteEmptyFolders = new ObmenoCheckBox();
            this.gb_Thresholds.SuspendLayout();
            this.obmenoPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_SpacePercentLimit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_SpaceMBLimit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_KeepDays)).BeginInit();
            this.gb_Folders.SuspendLayout();
            this.gb_Actions.SuspendLayout();
            this.SuspendLayout();

            this.gb_Thresholds.Controls.Add(this.lb_sizeLimit1);
            this.gb_Thresholds.Controls.Add(this.cb_MoveToFolder);
            this.gb_Thresholds.Controls.Add(this.btn_Browse);
            this.gb_Thresholds.Controls.Add(this.tb_MoveToFolder);
            this.gb_Thresholds.Controls.Add(this.chk_AgeProtection);
            this.gb_Thresholds.Controls.Add(this.obmenoPanel1);
            this.gb_Thresholds.Controls.Add(this.nud_KeepDays);
            this.gb_Thresholds.Controls.Add(this.lb_SizeLimit2);
            this.gb_Thresholds.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gb_Thresholds.Enabled = false;
            this.gb_Thresholds.Location = new System.Drawing.Point(0, 275);
            this.gb_Thresholds.Name = "gb_Thresholds";
            this.gb_Thresholds.Size = new System.Drawing.Size(461, 179);
            this.gb_Thresholds.TabIndex = 2;
            this.gb_Thresholds.TabStop = false;
            this.gb_Thresholds.Text = "Threshold settings";

            this.lb_sizeLimit1.AutoSize = true;
            this.lb_sizeLimit1.Location = new System.Drawing.Point(9, 26);
            this.lb_sizeLimit1.Name = "lb_sizeLimit1";
            this.lb_sizeLimit1.Size = new System.Drawing.Size(34, 14);
            this.lb_sizeLimit1.TabIndex = 4;
            this.lb_sizeLimit1.Text = "Limit";


            this.cb_MoveToFolder.Location = new System.Drawing.Point(12, 152);
            this.cb_MoveToFolder.Name = "cb_MoveToFolder";
            this.cb_MoveToFolder.Size = new System.Drawing.Size(128, 18);
            this.cb_MoveToFolder.TabIndex = 4;
            this.cb_MoveToFolder.Text = "Move to folder";
            this.cb_MoveToFolder.UseVisualStyleBackColor = true;
            this.cb_MoveToFolder.CheckedChanged += new System.EventHandler(this.OnMoveToFolderChanged);

            this.btn_Browse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Browse.Location = new System.Drawing.Point(389, 149);
            this.btn_Browse.Name = "btn_Browse";
            this.btn_Browse.Size = new System.Drawing.Size(67, 23);
            this.btn_Browse.TabIndex = 6;
            this.btn_Browse.Text = "Browse";
            this.btn_Browse.UseVisualStyleBackColor = true;
            this.btn_Browse.Click += new System.EventHandler(this.OnBrowseClick);

            this.tb_MoveToFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.tb_MoveToFolder.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.tb_MoveToFolder.Location = new System.Drawing.Point(143, 150);
            this.tb_MoveToFolder.Name = "tb_MoveToFolder";
            this.tb_MoveToFolder.Size = new System.Drawing.Size(243, 22);
            this.tb_MoveToFolder.TabIndex = 5;
            this.tb_MoveToFolder.TextUpdate += new System.EventHandler(this.OnSettingChanged);

            this.chk_AgeProtection.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.chk_AgeProtection.Location = new System.Drawing.Point(12, 111);
            this.chk_AgeProtection.Name = "chk_AgeProtection";
            this.chk_AgeProtection.Size = new System.Drawing.Size(254, 34);
            this.chk_AgeProtection.TabIndex = 2;
            this.chk_AgeProtection.Text = "Do not clean up files if they are newer than";
            this.chk_AgeProtection.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.chk_AgeProtection.UseVisualStyleBackColor = true;
            this.chk_AgeProtection.CheckedChanged += new System.EventHandler(this.OnAgeProtectionChanged);

            this.obmenoPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.obmenoPanel1.Controls.Add(this.lb_Days);
            this.obmenoPanel1.Controls.Add(this.lb_SizeLimitMB);
            this.obmenoPanel1.Controls.Add(this.nud_SpacePercentLimit);
            this.obmenoPanel1.Controls.Add(this.rb_SpacePercent);
            this.obmenoPanel1.Controls.Add(this.nud_SpaceMBLimit);
            this.obmenoPanel1.Controls.Add(this.rb_SpacePerc0);
            this.obmenoPanel1.Controls.Add(this.rb_SpaceMB);
            this.obmenoPanel1.Location = new System.Drawing.Point(49, 18);
            this.obmenoPanel1.Name = "obmenoPanel1";
            this.obmenoPanel1.Size = new System.Drawing.Size(409, 86);
            this.obmenoPanel1.TabIndex = 1;

            this.lb_Days.AutoSize = true;
            this.lb_Days.Location = new System.Drawing.Point(302, 10);
            this.lb_Days.Name = "lb_Days";
            this.lb_Days.Size = new System.Drawing.Size(28, 14);
            this.lb_Days.TabIndex = 4;
            this.lb_Days.Text = "days";

            this.lb_SizeLimitMB.AutoSize = true;
            this.lb_SizeLimitMB.Location = new System.Drawing.Point(277, 40);
            this.lb_SizeLimitMB.Name = "lb_SizeLimitMB";
            this.lb_SizeLimitMB.Size = new System.Drawing.Size(106, 14);
            this.lb_SizeLimitMB.TabIndex = 4;
            this.lb_SizeLimitMB.Text = "MB of your disk spa";

            this.nud_SpacePercentLimit.Enabled = false;
            this.nud_SpacePercentLimit.Location = new System.Drawing.Point(221, 34);
            this.nud_SpacePercentLimit.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.nud_SpacePercentLimit.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nud_SpacePercentLimit.Name = "nud_SpacePercentLimit";
            this.nud_SpacePercentLimit.Size = new System.Drawing.Size(50, 22);
            this.nud_SpacePercentLimit.TabIndex = 5;
            this.nud_SpacePercentLimit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nud_SpacePercentLimit.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nud_SpacePercentLimit.ValueChanged += new System.EventHandler(this.OnSettingChanged);

            this.rb_SpacePercent.AutoSize = true;
            this.rb_SpacePercent.Location = new System.Drawing.Point(10, 38);
            this.rb_SpacePercent.Name = "rb_SpacePercent";
            this.rb_SpacePercent.Size = new System.Drawing.Size(180, 18);
            this.rb_SpacePercent.TabIndex = 4;
            this.rb_SpacePercent.TabStop = true;
            this.rb_SpacePercent.Text = "Space percentage limit of";
            this.rb_SpacePercent.UseVisualStyleBackColor = true;
            this.rb_SpacePercent.CheckedChanged += new System.EventHandler(this.OnSettingChanged);

            this.nud_SpaceMBLimit.Increment = new decimal(new int[] {
            64,
            0,
            0,
            0});
            this.nud_SpaceMBLimit.Location = new System.Drawing.Point(221, 6);
            this.nud_SpaceMBLimit.Maximum = new decimal(new int[] {
            131072,
            0,
            0,
            0});
            this.nud_SpaceMBLimit.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.nud_SpaceMBLimit.Name = "nud_SpaceMBLimit";
            this.nud_SpaceMBLimit.Size = new System.Drawing.Size(75, 22);
            this.nud_SpaceMBLimit.TabIndex = 3;
            this.nud_SpaceMBLimit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nud_SpaceMBLimit.Value = new decimal(new int[] {
            1024,
            0,
            0,
            0});
            this.nud_SpaceMBLimit.ValueChanged += new System.EventHandler(this.OnSettingChanged);

            this.rb_SpacePerc0.AutoSize = true;
            this.rb_SpacePerc0.Location = new System.Drawing.Point(10, 65);
            this.rb_SpacePerc0.Name = "rb_SpacePerc0";
            this.rb_SpacePerc0.Size = new System.Drawing.Size(60, 18);
            this.rb_SpacePerc0.TabIndex = 6;
            this.rb_SpacePerc0.TabStop = true;
            this.rb_SpacePerc0.Text = "Delete.";
            this.rb_SpacePerc0.UseVisualStyleBackColor = true;
            this.rb_SpacePerc0.CheckedChanged += new System.EventHandler(this.OnSettingChanged);

            this.rb_SpaceMB.AutoSize = true;
            this.rb_SpaceMB.Checked = true;
            this.rb_SpaceMB.Location = new System.Drawing.Point(10, 8);
            this.rb_SpaceMB.Name = "rb_SpaceMB";
            this.rb_SpaceMB.Size = new System.Drawing.Size(180, 18);
            this.rb_SpaceMB.TabIndex = 2;
            this.rb_SpaceMB.TabStop = true;
            this.rb_SpaceMB.Text = "Space percentage limit of";
            this.rb_SpaceMB.UseVisualStyleBackColor = true;
            this.rb_SpaceMB.CheckedChanged += new System.EventHandler(this.OnSettingChanged);

            this.nud_KeepDays.Enabled = false;
            this.nud_KeepDays.Location = new System.Drawing.Point(270, 110);
            this.nud_KeepDays.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nud_KeepDays.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nud_KeepDays.Name = "nud_KeepDays";
            this.nud_KeepDays.Size = new System.Drawing.Size(59, 22);
            this.nud_KeepDays.TabIndex = 3;
            this.nud_KeepDays.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nud_KeepDays.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nud_KeepDays.ValueChanged += new System.EventHandler(this.OnSettingChanged);

            this.lb_SizeLimit2.AutoSize = true;
            this.lb_SizeLimit2.Location = new System.Drawing.Point(335, 113);
            this.lb_SizeLimit2.Name = "lb_SizeLimit2";
            this.lb_SizeLimit2.Size = new System.Drawing.Size(35, 14);
            this.lb_SizeLimit2.TabIndex = 4;
            this.lb_SizeLimit2.Text = "days.";

            this.cb_GCEnabled.AutoSize = true;
            this.cb_GCEnabled.Location = new System.Drawing.Point(15, 26);
            this.cb_GCEnabled.Name = "cb_GCEnabled";
            this.cb_GCEnabled.Size = new System.Drawing.Size(167, 18);
            this.cb_GCEnabled.TabIndex = 1;
            this.cb_GCEnabled.Text = "Automatic actions enabled";
            this.cb_GCEnabled.UseVisualStyleBackColor = true;
            this.cb_GCEnabled.CheckedChanged += new System.EventHandler(this.OnSettingChanged);

            this.gb_Folders.Controls.Add(this.lv_GarbageFolders);
            this.gb_Folders.Controls.Add(this.btn_Remove);
            this.gb_Folders.Controls.Add(this.btn_Add);
            this.gb_Folders.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gb_Folders.Location = new System.Drawing.Point(0, 108);
            this.gb_Folders.Name = "gb_Folders";
            this.gb_Folders.Size = new System.Drawing.Size(461, 167);
            this.gb_Folders.TabIndex = 1;
            this.gb_Folders.TabStop = false;
            this.gb_Folders.Text = "Cleanup folders";

            this.lv_GarbageFolders.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lv_GarbageFolders.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colFolderName,
            this.colFree,
            this.colFreeGB,
            this.colTotalGB});
            this.lv_GarbageFolders.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lv_GarbageFolders.FullRowSelect = true;
            this.lv_GarbageFolders.HideSelection = false;
            this.lv_GarbageFolders.Location = new System.Drawing.Point(7, 18);
            this.lv_GarbageFolders.MultiSelect = false;
            this.lv_GarbageFolders.Name = "lv_GarbageFolders";
            this.lv_GarbageFolders.Size = new System.Drawing.Size(442, 114);
            this.lv_GarbageFolders.TabIndex = 1;
            this.lv_GarbageFolders.UseCompatibleStateImageBehavior = false;
            this.lv_GarbageFolders.View = System.Windows.Forms.View.Details;
            this.lv_GarbageFolders.SelectedIndexChanged += new System.EventHandler(this.OnFolderSelectionChanged);

            this.colFolderName.Text = "Folder name";
            this.colFolderName.Width = 175;

            this.colFree.Text = "Unused";
            this.colFree.Width = 80;

            this.colFreeGB.Text = "free GB";
            this.colFreeGB.Width = 80;

            this.colTotalGB.Text = "Total GB";
            this.colTotalGB.Width = 95;

            this.btn_Remove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Remove.Location = new System.Drawing.Point(369, 138);
            this.btn_Remove.Name = "btn_Remove";
            this.btn_Remove.Size = new System.Drawing.Size(80, 23);
            this.btn_Remove.TabIndex = 3;
            this.btn_Remove.Text = "Remove";
            this.btn_Remove.UseVisualStyleBackColor = true;
            this.btn_Remove.Click += new System.EventHandler(this.OnRemoveFolderClick);

            this.btn_Add.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Add.Location = new System.Drawing.Point(283, 138);
            this.btn_Add.Name = "btn_Add";
            this.btn_Add.Size = new System.Drawing.Size(80, 23);
            this.btn_Add.TabIndex = 2;
            this.btn_Add.Text = "Add";
            this.btn_Add.UseVisualStyleBackColor = true;
            this.btn_Add.Click += new System.EventHandler(this.OnAddFolderClick);

            this.gb_Actions.Controls.Add(this.cb_EnableAction);
            this.gb_Actions.Controls.Add(this.cb_Action);
            this.gb_Actions.Controls.Add(this.cb_DeleteEmptyFolders);
            this.gb_Actions.Controls.Add(this.cb_GCEnabled);
            this.gb_Actions.Dock = System.Windows.Forms.DockStyle.Top;
            this.gb_Actions.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.gb_Actions.Location = new System.Drawing.Point(0, 0);
            this.gb_Actions.Name = "gb_Actions";
            this.gb_Actions.Padding = new System.Windows.Forms.Padding(4);
            this.gb_Actions.Size = new System.Drawing.Size(461, 108);
            this.gb_Actions.TabIndex = 0;
            this.gb_Actions.TabStop = false;
            this.gb_Actions.Text = "Actions";

            this.cb_EnableAction.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.cb_EnableAction.Location = new System.Drawing.Point(15, 75);
            this.cb_EnableAction.Name = "cb_EnableAction";
            this.cb_EnableAction.Size = new System.Drawing.Size(149, 27);
            this.cb_EnableAction.TabIndex = 3;
            this.cb_EnableAction.Text = "Execute action";
            this.cb_EnableAction.TextAlign = System.Drawing.ContentAlignment.TopLeft;

            this.cb_Action.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.cb_Action.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_Action.Location = new System.Drawing.Point(168, 72);
            this.cb_Action.Name = "cb_Action";
            this.cb_Action.Size = new System.Drawing.Size(276, 22);
            this.cb_Action.TabIndex = 4;

            this.cb_DeleteEmptyFolders.AutoSize = true;
            this.cb_DeleteEmptyFolders.Location = new System.Drawing.Point(15, 49);
            this.cb_DeleteEmptyFolders.Name = "cb_DeleteEmptyFolders";
            this.cb_DeleteEmptyFolders.Size = new System.Drawing.Size(264, 18);
            this.cb_DeleteEmptyFolders.TabIndex = 2;
            this.cb_DeleteEmptyFolders.Text = "Delete empty subfolders (recursive but 1 level)";
            this.cb_DeleteEmptyFolders.UseVisualStyleBackColor = true;

            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(461, 454);
            this.Controls.Add(this.gb_Folders);
            this.Controls.Add(this.gb_Thresholds);
            this.Controls.Add(this.gb_Actions);
            this.Name = "FrmMI2GarbageCollectionSettings";
            this.gb_Thresholds.ResumeLayout(false);
            this.gb_Thresholds.PerformLayout();
            this.obmenoPanel1.ResumeLayout(false);
            this.obmenoPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_SpacePercentLimit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_SpaceMBLimit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_KeepDays)).EndInit();
            this.gb_Folders.ResumeLayout(false);
            this.gb_Actions.ResumeLayout(false);
            this.gb_Actions.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private MtsGroupBox gb_Thresholds;
        private ObmenoCheckBox chk_AgeProtection;
        private MtsLabel lb_sizeLimit1;
        private ObmenoCheckBox cb_MoveToFolder;
        private MtsButton btn_Browse;
        private MtsComboBox tb_MoveToFolder;
        private MtsPanel obmenoPanel1;
        private MtsLabel lb_Days;
        private MtsLabel lb_SizeLimitMB;
        private MtsNumericUpDown nud_SpaceMBLimit;
        private MtsRadioButton rb_SpacePercent;
        private MtsNumericUpDown nud_SpacePercentLimit;
        private MtsRadioButton rb_SpacePerc0;
        private MtsRadioButton rb_SpaceMB;
        private MtsNumericUpDown nud_KeepDays;
        private MtsLabel lb_SizeLimit2;
        private ObmenoCheckBox cb_GCEnabled;
        private MtsGroupBox gb_Folders;
        private ObmenoListView lv_GarbageFolders;
        private System.Windows.Forms.ColumnHeader colFolderName;
        private System.Windows.Forms.ColumnHeader colFree;
        private System.Windows.Forms.ColumnHeader colFreeGB;
        private System.Windows.Forms.ColumnHeader colTotalGB;
        private MtsButton btn_Remove;
        private MtsButton btn_Add;
        private MtsGroupBox gb_Actions;
        private ObmenoCheckBox cb_EnableAction;
        private MtsComboBox cb_Action;
        private ObmenoCheckBox cb_DeleteEmptyFolders;
    }
}
