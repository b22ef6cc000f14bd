namespace MatrixSwitchControl
{
    partial class CtrlMatrixSettings
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Elnenor.Forms.Controls.MtsButton m_btnDestMvDown;
        private Elnenor.Forms.Controls.MtsButton m_btnDestMvUp;
        private Elnenor.Forms.Controls.MtsButton m_btnSrcMvDown;
        private Elnenor.Forms.Controls.MtsButton m_btnSrcMvUp;
        private Elnenor.Forms.Controls.MtsPanel panel1;
        private Elnenor.Forms.Controls.MtsRadioButton m_rdDestFixedRange;
        private Elnenor.Forms.Controls.MtsRadioButton m_rdDestSelected;
        private Elnenor.Forms.Controls.MtsNumericUpDown m_numDest;
        private Elnenor.Forms.Controls.MtsRadioButton m_rdSrcFixedRange;
        private Elnenor.Forms.Controls.MtsRadioButton m_rdSrcSelected;
        private Elnenor.Forms.Controls.MtsButton m_btnDestRemove;
        private Elnenor.Forms.Controls.MtsButton m_btnDestAdd;
        private Elnenor.Forms.Controls.MtsButton m_btnSrcRemove;
        private Elnenor.Forms.Controls.MtsButton m_btnSrcAdd;
        private Elnenor.Forms.Controls.ObmenoListView m_lvDestinations;
        private System.Windows.Forms.ColumnHeader colDestNo;
        private System.Windows.Forms.ColumnHeader colDestName;
        private Elnenor.Forms.Controls.ObmenoListView m_lvSources;
        private System.Windows.Forms.ColumnHeader colSrcNo;
        private System.Windows.Forms.ColumnHeader colSrcName;
        private Elnenor.Forms.Controls.MtsNumericUpDown m_numSource;
        private Elnenor.Forms.Controls.MtsButton m_btnExport;
        private Elnenor.Forms.Controls.MtsButton m_btnImport;
        private Elnenor.Forms.Controls.MtsNumericUpDown m_numSrcRangeStart;
        private Elnenor.Forms.Controls.MtsNumericUpDown m_numSrcRangeEnd;
        private Elnenor.Forms.Controls.MtsRadioButton m_rdSrcRange;
        private Elnenor.Forms.Controls.MtsLabel label1;
        private Elnenor.Forms.Controls.MtsLabel label2;
        private Elnenor.Forms.Controls.MtsNumericUpDown m_numDstRangeStart;
        private Elnenor.Forms.Controls.MtsNumericUpDown m_numDstRangeEnd;
        private Elnenor.Forms.Controls.MtsRadioButton m_rdDestRange;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CtrlMatrixSettings));
            this.m_btnDestMvDown = new Elnenor.Forms.Controls.MtsButton();
            this.m_btnDestMvUp = new Elnenor.Forms.Controls.MtsButton();
            this.m_btnSrcMvDown = new Elnenor.Forms.Controls.MtsButton();
            this.m_btnSrcMvUp = new Elnenor.Forms.Controls.MtsButton();
            this.panel1 = new Elnenor.Forms.Controls.MtsPanel();
            this.label2 = new Elnenor.Forms.Controls.MtsLabel();
            this.m_numDstRangeStart = new Elnenor.Forms.Controls.MtsNumericUpDown();
            this.m_numDstRangeEnd = new Elnenor.Forms.Controls.MtsNumericUpDown();
            this.m_rdDestRange = new Elnenor.Forms.Controls.MtsRadioButton();
            this.m_rdDestFixedRange = new Elnenor.Forms.Controls.MtsRadioButton();
            this.m_rdDestSelected = new Elnenor.Forms.Controls.MtsRadioButton();
            this.m_numDest = new Elnenor.Forms.Controls.MtsNumericUpDown();
            this.m_rdSrcFixedRange = new Elnenor.Forms.Controls.MtsRadioButton();
            this.m_rdSrcSelected = new Elnenor.Forms.Controls.MtsRadioButton();
            this.m_btnDestRemove = new Elnenor.Forms.Controls.MtsButton();
            this.m_btnDestAdd = new Elnenor.Forms.Controls.MtsButton();
            this.m_btnSrcRemove = new Elnenor.Forms.Controls.MtsButton();
            this.m_btnSrcAdd = new Elnenor.Forms.Controls.MtsButton();
            this.m_lvDestinations = new Elnenor.Forms.Controls.ObmenoListView();
            this.colDestNo = new System.Windows.Forms.ColumnHeader();
            this.colDestName = new System.Windows.Forms.ColumnHeader();
            this.m_lvSources = new Elnenor.Forms.Controls.ObmenoListView();
            this.colSrcNo = new System.Windows.Forms.ColumnHeader();
            this.colSrcName = new System.Windows.Forms.ColumnHeader();
            this.m_numSource = new Elnenor.Forms.Controls.MtsNumericUpDown();
            this.m_btnExport = new Elnenor.Forms.Controls.MtsButton();
            this.m_btnImport = new Elnenor.Forms.Controls.MtsButton();
            this.m_numSrcRangeStart = new Elnenor.Forms.Controls.MtsNumericUpDown();
            this.m_numSrcRangeEnd = new Elnenor.Forms.Controls.MtsNumericUpDown();
            this.m_rdSrcRange = new Elnenor.Forms.Controls.MtsRadioButton();
            this.label1 = new Elnenor.Forms.Controls.MtsLabel();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_numDstRangeStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numDstRangeEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numDest)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numSrcRangeStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numSrcRangeEnd)).BeginInit();
            this.SuspendLayout();
            // 
            // m_btnDestMvDown
            // 
            this.m_btnDestMvDown.Font = new System.Drawing.Font("Wingdings 3", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.m_btnDestMvDown.Location = new System.Drawing.Point(430, 283);
            this.m_btnDestMvDown.Name = "m_btnDestMvDown";
            this.m_btnDestMvDown.Size = new System.Drawing.Size(29, 25);
            this.m_btnDestMvDown.TabIndex = 47;
            this.m_btnDestMvDown.Text = "q";
            this.m_btnDestMvDown.UseVisualStyleBackColor = true;
            this.m_btnDestMvDown.Click += new System.EventHandler(this.m_btnDestMvDown_Click);
            // 
            // m_btnDestMvUp
            // 
            this.m_btnDestMvUp.Font = new System.Drawing.Font("Wingdings 3", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.m_btnDestMvUp.Location = new System.Drawing.Point(395, 283);
            this.m_btnDestMvUp.Name = "m_btnDestMvUp";
            this.m_btnDestMvUp.Size = new System.Drawing.Size(29, 25);
            this.m_btnDestMvUp.TabIndex = 46;
            this.m_btnDestMvUp.Text = "p";
            this.m_btnDestMvUp.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.m_btnDestMvUp.UseVisualStyleBackColor = true;
            this.m_btnDestMvUp.Click += new System.EventHandler(this.m_btnDestMvUp_Click);
            // 
            // m_btnSrcMvDown
            // 
            this.m_btnSrcMvDown.Font = new System.Drawing.Font("Wingdings 3", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.m_btnSrcMvDown.Location = new System.Drawing.Point(194, 283);
            this.m_btnSrcMvDown.Name = "m_btnSrcMvDown";
            this.m_btnSrcMvDown.Size = new System.Drawing.Size(29, 25);
            this.m_btnSrcMvDown.TabIndex = 45;
            this.m_btnSrcMvDown.Text = "q";
            this.m_btnSrcMvDown.UseVisualStyleBackColor = true;
            this.m_btnSrcMvDown.Click += new System.EventHandler(this.m_btnSrcMvDown_Click);
            // 
            // m_btnSrcMvUp
            // 
            this.m_btnSrcMvUp.Font = new System.Drawing.Font("Wingdings 3", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.m_btnSrcMvUp.Location = new System.Drawing.Point(159, 283);
            this.m_btnSrcMvUp.Name = "m_btnSrcMvUp";
            this.m_btnSrcMvUp.Size = new System.Drawing.Size(29, 25);
            this.m_btnSrcMvUp.TabIndex = 44;
            this.m_btnSrcMvUp.Text = "p";
            this.m_btnSrcMvUp.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.m_btnSrcMvUp.UseVisualStyleBackColor = true;
            this.m_btnSrcMvUp.Click += new System.EventHandler(this.m_btnSrcMvUp_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.m_numDstRangeStart);
            this.panel1.Controls.Add(this.m_numDstRangeEnd);
            this.panel1.Controls.Add(this.m_rdDestRange);
            this.panel1.Controls.Add(this.m_rdDestFixedRange);
            this.panel1.Controls.Add(this.m_rdDestSelected);
            this.panel1.Controls.Add(this.m_numDest);
            this.panel1.Location = new System.Drawing.Point(243, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(227, 94);
            this.panel1.TabIndex = 43;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(147, 38);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(10, 13);
            this.label2.TabIndex = 57;
            this.label2.Text = "-";
            // 
            // m_numDstRangeStart
            // 
            this.m_numDstRangeStart.Enabled = false;
            this.m_numDstRangeStart.Location = new System.Drawing.Point(88, 33);
            this.m_numDstRangeStart.Maximum = new decimal(new int[] {
            1024,
            0,
            0,
            0});
            this.m_numDstRangeStart.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numDstRangeStart.Name = "m_numDstRangeStart";
            this.m_numDstRangeStart.Size = new System.Drawing.Size(55, 22);
            this.m_numDstRangeStart.TabIndex = 56;
            this.m_numDstRangeStart.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // m_numDstRangeEnd
            // 
            this.m_numDstRangeEnd.Enabled = false;
            this.m_numDstRangeEnd.Location = new System.Drawing.Point(161, 33);
            this.m_numDstRangeEnd.Maximum = new decimal(new int[] {
            1024,
            0,
            0,
            0});
            this.m_numDstRangeEnd.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numDstRangeEnd.Name = "m_numDstRangeEnd";
            this.m_numDstRangeEnd.Size = new System.Drawing.Size(55, 22);
            this.m_numDstRangeEnd.TabIndex = 55;
            this.m_numDstRangeEnd.Value = new decimal(new int[] {
            256,
            0,
            0,
            0});
            // 
            // m_rdDestRange
            // 
            this.m_rdDestRange.AutoSize = true;
            this.m_rdDestRange.Location = new System.Drawing.Point(3, 36);
            this.m_rdDestRange.Name = "m_rdDestRange";
            this.m_rdDestRange.Size = new System.Drawing.Size(59, 18);
            this.m_rdDestRange.TabIndex = 54;
            this.m_rdDestRange.Text = "Range";
            this.m_rdDestRange.UseVisualStyleBackColor = true;
            this.m_rdDestRange.CheckedChanged += new System.EventHandler(this.m_rdDestRangeSelected_CheckedChanged);
            // 
            // m_rdDestFixedRange
            // 
            this.m_rdDestFixedRange.AutoSize = true;
            this.m_rdDestFixedRange.Checked = true;
            this.m_rdDestFixedRange.Location = new System.Drawing.Point(3, 7);
            this.m_rdDestFixedRange.Name = "m_rdDestFixedRange";
            this.m_rdDestFixedRange.Size = new System.Drawing.Size(123, 18);
            this.m_rdDestFixedRange.TabIndex = 27;
            this.m_rdDestFixedRange.TabStop = true;
            this.m_rdDestFixedRange.Text = "Destination Count";
            this.m_rdDestFixedRange.UseVisualStyleBackColor = true;
            this.m_rdDestFixedRange.CheckedChanged += new System.EventHandler(this.m_rdDestRangeSelected_CheckedChanged);
            // 
            // m_rdDestSelected
            // 
            this.m_rdDestSelected.AutoSize = true;
            this.m_rdDestSelected.Location = new System.Drawing.Point(3, 65);
            this.m_rdDestSelected.Name = "m_rdDestSelected";
            this.m_rdDestSelected.Size = new System.Drawing.Size(168, 18);
            this.m_rdDestSelected.TabIndex = 28;
            this.m_rdDestSelected.Text = "Only selected destinations";
            this.m_rdDestSelected.UseVisualStyleBackColor = true;
            this.m_rdDestSelected.CheckedChanged += new System.EventHandler(this.m_rdDestRangeSelected_CheckedChanged);
            // 
            // m_numDest
            // 
            this.m_numDest.Location = new System.Drawing.Point(160, 3);
            this.m_numDest.Maximum = new decimal(new int[] {
            1024,
            0,
            0,
            0});
            this.m_numDest.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numDest.Name = "m_numDest";
            this.m_numDest.Size = new System.Drawing.Size(55, 22);
            this.m_numDest.TabIndex = 3;
            this.m_numDest.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // m_rdSrcFixedRange
            // 
            this.m_rdSrcFixedRange.AutoSize = true;
            this.m_rdSrcFixedRange.Checked = true;
            this.m_rdSrcFixedRange.Location = new System.Drawing.Point(7, 7);
            this.m_rdSrcFixedRange.Name = "m_rdSrcFixedRange";
            this.m_rdSrcFixedRange.Size = new System.Drawing.Size(100, 18);
            this.m_rdSrcFixedRange.TabIndex = 42;
            this.m_rdSrcFixedRange.TabStop = true;
            this.m_rdSrcFixedRange.Text = "Source Count";
            this.m_rdSrcFixedRange.UseVisualStyleBackColor = true;
            this.m_rdSrcFixedRange.CheckedChanged += new System.EventHandler(this.m_rdSrcRangeSelected_CheckedChanged);
            // 
            // m_rdSrcSelected
            // 
            this.m_rdSrcSelected.AutoSize = true;
            this.m_rdSrcSelected.Location = new System.Drawing.Point(7, 65);
            this.m_rdSrcSelected.Name = "m_rdSrcSelected";
            this.m_rdSrcSelected.Size = new System.Drawing.Size(144, 18);
            this.m_rdSrcSelected.TabIndex = 41;
            this.m_rdSrcSelected.Text = "Only selected sources";
            this.m_rdSrcSelected.UseVisualStyleBackColor = true;
            this.m_rdSrcSelected.CheckedChanged += new System.EventHandler(this.m_rdSrcRangeSelected_CheckedChanged);
            // 
            // m_btnDestRemove
            // 
            this.m_btnDestRemove.Enabled = false;
            this.m_btnDestRemove.Image = global::MatrixSwitchControl.Properties.Resources.remove;
            this.m_btnDestRemove.Location = new System.Drawing.Point(289, 283);
            this.m_btnDestRemove.Name = "m_btnDestRemove";
            this.m_btnDestRemove.Size = new System.Drawing.Size(40, 25);
            this.m_btnDestRemove.TabIndex = 40;
            this.m_btnDestRemove.Click += new System.EventHandler(this.m_btnDestRemove_Click);
            // 
            // m_btnDestAdd
            // 
            this.m_btnDestAdd.Enabled = false;
            this.m_btnDestAdd.Image = global::MatrixSwitchControl.Properties.Resources.add;
            this.m_btnDestAdd.Location = new System.Drawing.Point(243, 283);
            this.m_btnDestAdd.Name = "m_btnDestAdd";
            this.m_btnDestAdd.Size = new System.Drawing.Size(40, 25);
            this.m_btnDestAdd.TabIndex = 39;
            this.m_btnDestAdd.Click += new System.EventHandler(this.m_btnDestAdd_Click);
            // 
            // m_btnSrcRemove
            // 
            this.m_btnSrcRemove.Enabled = false;
            this.m_btnSrcRemove.Image = global::MatrixSwitchControl.Properties.Resources.remove;
            this.m_btnSrcRemove.Location = new System.Drawing.Point(53, 283);
            this.m_btnSrcRemove.Name = "m_btnSrcRemove";
            this.m_btnSrcRemove.Size = new System.Drawing.Size(40, 25);
            this.m_btnSrcRemove.TabIndex = 38;
            this.m_btnSrcRemove.Click += new System.EventHandler(this.m_btnSrcRemove_Click);
            // 
            // m_btnSrcAdd
            // 
            this.m_btnSrcAdd.Enabled = false;
            this.m_btnSrcAdd.Image = global::MatrixSwitchControl.Properties.Resources.add;
            this.m_btnSrcAdd.Location = new System.Drawing.Point(7, 283);
            this.m_btnSrcAdd.Name = "m_btnSrcAdd";
            this.m_btnSrcAdd.Size = new System.Drawing.Size(40, 25);
            this.m_btnSrcAdd.TabIndex = 37;
            this.m_btnSrcAdd.Click += new System.EventHandler(this.m_btnSrcAdd_Click);
            // 
            // m_lvDestinations
            // 
            this.m_lvDestinations.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colDestNo,
            this.colDestName});
            this.m_lvDestinations.Enabled = false;
            this.m_lvDestinations.FullRowSelect = true;
            this.m_lvDestinations.HideSelection = false;
            this.m_lvDestinations.Location = new System.Drawing.Point(243, 100);
            this.m_lvDestinations.MultiSelect = false;
            this.m_lvDestinations.Name = "m_lvDestinations";
            this.m_lvDestinations.Size = new System.Drawing.Size(215, 179);
            this.m_lvDestinations.TabIndex = 36;
            this.m_lvDestinations.UseCompatibleStateImageBehavior = false;
            this.m_lvDestinations.View = System.Windows.Forms.View.Details;
            this.m_lvDestinations.SelectedIndexChanged += new System.EventHandler(this.m_lvDestinations_SelectedIndexChanged);
            // 
            // colDestNo
            // 
            this.colDestNo.Text = "No";
            // 
            // colDestName
            // 
            this.colDestName.Text = "Name";
            this.colDestName.Width = 115;
            // 
            // m_lvSources
            // 
            this.m_lvSources.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colSrcNo,
            this.colSrcName});
            this.m_lvSources.Enabled = false;
            this.m_lvSources.FullRowSelect = true;
            this.m_lvSources.HideSelection = false;
            this.m_lvSources.Location = new System.Drawing.Point(7, 100);
            this.m_lvSources.MultiSelect = false;
            this.m_lvSources.Name = "m_lvSources";
            this.m_lvSources.Size = new System.Drawing.Size(215, 179);
            this.m_lvSources.TabIndex = 35;
            this.m_lvSources.UseCompatibleStateImageBehavior = false;
            this.m_lvSources.View = System.Windows.Forms.View.Details;
            this.m_lvSources.SelectedIndexChanged += new System.EventHandler(this.m_lvSources_SelectedIndexChanged);
            // 
            // colSrcNo
            // 
            this.colSrcNo.Text = "No";
            // 
            // colSrcName
            // 
            this.colSrcName.Text = "Name";
            this.colSrcName.Width = 115;
            // 
            // m_numSource
            // 
            this.m_numSource.Location = new System.Drawing.Point(169, 3);
            this.m_numSource.Maximum = new decimal(new int[] {
            1024,
            0,
            0,
            0});
            this.m_numSource.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numSource.Name = "m_numSource";
            this.m_numSource.Size = new System.Drawing.Size(55, 22);
            this.m_numSource.TabIndex = 34;
            this.m_numSource.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // m_btnExport
            // 
            this.m_btnExport.Image = global::MatrixSwitchControl.Properties.Resources.saveHS;
            this.m_btnExport.Location = new System.Drawing.Point(53, 314);
            this.m_btnExport.Name = "m_btnExport";
            this.m_btnExport.Size = new System.Drawing.Size(40, 25);
            this.m_btnExport.TabIndex = 49;
            this.m_btnExport.UseVisualStyleBackColor = true;
            this.m_btnExport.Click += new System.EventHandler(this.m_btnExport_Click);
            // 
            // m_btnImport
            // 
            this.m_btnImport.Image = global::MatrixSwitchControl.Properties.Resources.openfolder;
            this.m_btnImport.Location = new System.Drawing.Point(7, 314);
            this.m_btnImport.Name = "m_btnImport";
            this.m_btnImport.Size = new System.Drawing.Size(40, 25);
            this.m_btnImport.TabIndex = 48;
            this.m_btnImport.UseVisualStyleBackColor = true;
            this.m_btnImport.Click += new System.EventHandler(this.m_btnImport_Click);
            // 
            // m_numSrcRangeStart
            // 
            this.m_numSrcRangeStart.Enabled = false;
            this.m_numSrcRangeStart.Location = new System.Drawing.Point(96, 33);
            this.m_numSrcRangeStart.Maximum = new decimal(new int[] {
            1024,
            0,
            0,
            0});
            this.m_numSrcRangeStart.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numSrcRangeStart.Name = "m_numSrcRangeStart";
            this.m_numSrcRangeStart.Size = new System.Drawing.Size(55, 22);
            this.m_numSrcRangeStart.TabIndex = 52;
            this.m_numSrcRangeStart.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // m_numSrcRangeEnd
            // 
            this.m_numSrcRangeEnd.Enabled = false;
            this.m_numSrcRangeEnd.Location = new System.Drawing.Point(169, 33);
            this.m_numSrcRangeEnd.Maximum = new decimal(new int[] {
            1024,
            0,
            0,
            0});
            this.m_numSrcRangeEnd.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numSrcRangeEnd.Name = "m_numSrcRangeEnd";
            this.m_numSrcRangeEnd.Size = new System.Drawing.Size(55, 22);
            this.m_numSrcRangeEnd.TabIndex = 51;
            this.m_numSrcRangeEnd.Value = new decimal(new int[] {
            256,
            0,
            0,
            0});
            // 
            // m_rdSrcRange
            // 
            this.m_rdSrcRange.AutoSize = true;
            this.m_rdSrcRange.Location = new System.Drawing.Point(7, 36);
            this.m_rdSrcRange.Name = "m_rdSrcRange";
            this.m_rdSrcRange.Size = new System.Drawing.Size(59, 18);
            this.m_rdSrcRange.TabIndex = 50;
            this.m_rdSrcRange.Text = "Range";
            this.m_rdSrcRange.UseVisualStyleBackColor = true;
            this.m_rdSrcRange.CheckedChanged += new System.EventHandler(this.m_rdSrcRangeSelected_CheckedChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(155, 38);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(10, 13);
            this.label1.TabIndex = 53;
            this.label1.Text = "-";
            // 
            // CtrlMatrixSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_numSrcRangeStart);
            this.Controls.Add(this.m_numSrcRangeEnd);
            this.Controls.Add(this.m_rdSrcRange);
            this.Controls.Add(this.m_btnExport);
            this.Controls.Add(this.m_btnImport);
            this.Controls.Add(this.m_btnDestMvDown);
            this.Controls.Add(this.m_btnDestMvUp);
            this.Controls.Add(this.m_btnSrcMvDown);
            this.Controls.Add(this.m_btnSrcMvUp);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.m_rdSrcFixedRange);
            this.Controls.Add(this.m_rdSrcSelected);
            this.Controls.Add(this.m_btnDestRemove);
            this.Controls.Add(this.m_btnDestAdd);
            this.Controls.Add(this.m_btnSrcRemove);
            this.Controls.Add(this.m_btnSrcAdd);
            this.Controls.Add(this.m_lvDestinations);
            this.Controls.Add(this.m_lvSources);
            this.Controls.Add(this.m_numSource);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.Name = "CtrlMatrixSettings";
            this.Size = new System.Drawing.Size(470, 343);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_numDstRangeStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numDstRangeEnd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numDest)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numSrcRangeStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numSrcRangeEnd)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
