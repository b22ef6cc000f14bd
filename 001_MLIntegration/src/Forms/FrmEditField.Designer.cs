namespace MLIntegration.Forms
{
    using Elnenor.Forms.Controls;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    partial class FrmEditField
    {
        private IContainer components = null;


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {                
                components.Dispose();
            }           
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmEditField));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            this.m_txtName = new ObmenoTextBox();
            this.m_txtDescription = new ObmenoTextBox();
            this.m_cmbType = new MtsComboBox();
            this.m_cmbEditType = new MtsComboBox();
            this.m_numRowHeight = new MtsNumericUpDown();
            this.m_numDecimalDigits = new MtsNumericUpDown();
            this.m_btnOK = new MtsButton();
            this.m_btnCancel = new MtsButton();
            this.m_lblName = new MtsLabel();
            this.m_lblType = new MtsLabel();
            this.m_lblEditType = new MtsLabel();
            this.m_lblRowHeight = new MtsLabel();
            this.m_lblDecDigits = new MtsLabel();
            this.m_lblDescription = new MtsLabel();
            this.tabControl1 = new MtsTabControl();
            this.m_tabGeneral = new TabPage();
            this.m_tabListColumns = new TabPage();
            this.m_btnAddProjectField = new MtsButton();
            this.m_dgColumns = new ObmenoDataGridView();
            this.m_colField = new ObmenoDataGridViewTextBoxColumn();
            this.m_colType = new ObmenoDataGridViewTextBoxColumn();
            this.m_colDefaultValue = new ObmenoDataGridViewTextBoxColumn();
            this.m_colVisible = new MtsDataGridViewCheckBoxColumn();
            this.m_colReadOnly = new MtsDataGridViewCheckBoxColumn();
            this.m_btnDown = new MtsButton();
            this.m_btnUp = new MtsButton();
            this.m_btnRemove = new MtsButton();
            this.m_btnAddCustomField = new MtsButton();
            this.dataGridViewTextBoxColumn1 = new ObmenoDataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new ObmenoDataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new ObmenoDataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.m_numRowHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numDecimalDigits)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.m_tabGeneral.SuspendLayout();
            this.m_tabListColumns.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dgColumns)).BeginInit();
            this.SuspendLayout();
            // 
            // m_txtName
            // 
            this.m_txtName.Location = new System.Drawing.Point(126, 7);
            this.m_txtName.Name = "m_txtName";
            this.m_txtName.Size = new System.Drawing.Size(224, 22);
            this.m_txtName.TabIndex = 0;
            // 
            // m_txtDescription
            // 
            this.m_txtDescription.Location = new System.Drawing.Point(126, 147);
            this.m_txtDescription.Multiline = true;
            this.m_txtDescription.Name = "m_txtDescription";
            this.m_txtDescription.Size = new System.Drawing.Size(224, 88);
            this.m_txtDescription.TabIndex = 5;
            // 
            // m_cmbType
            // 
            this.m_cmbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbType.FormattingEnabled = true;
            this.m_cmbType.Location = new System.Drawing.Point(126, 35);
            this.m_cmbType.Name = "m_cmbType";
            this.m_cmbType.Size = new System.Drawing.Size(121, 22);
            this.m_cmbType.TabIndex = 1;
            this.m_cmbType.SelectedIndexChanged += new System.EventHandler(this.m_cmbType_SelectedIndexChanged);
            // 
            // m_cmbEditType
            // 
            this.m_cmbEditType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbEditType.FormattingEnabled = true;
            this.m_cmbEditType.Location = new System.Drawing.Point(126, 63);
            this.m_cmbEditType.Name = "m_cmbEditType";
            this.m_cmbEditType.Size = new System.Drawing.Size(121, 22);
            this.m_cmbEditType.TabIndex = 2;
            this.m_cmbEditType.SelectedIndexChanged += new System.EventHandler(this.m_cmbEditType_SelectedIndexChanged);
            // 
            // m_numRowHeight
            // 
            this.m_numRowHeight.Location = new System.Drawing.Point(126, 91);
            this.m_numRowHeight.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.m_numRowHeight.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numRowHeight.Name = "m_numRowHeight";
            this.m_numRowHeight.Size = new System.Drawing.Size(61, 22);
            this.m_numRowHeight.TabIndex = 3;
            this.m_numRowHeight.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // m_numDecimalDigits
            // 
            this.m_numDecimalDigits.Location = new System.Drawing.Point(126, 119);
            this.m_numDecimalDigits.Maximum = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.m_numDecimalDigits.Name = "m_numDecimalDigits";
            this.m_numDecimalDigits.Size = new System.Drawing.Size(61, 22);
            this.m_numDecimalDigits.TabIndex = 4;
            // 
            // m_btnOK
            // 
            this.m_btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnOK.Cursor = System.Windows.Forms.Cursors.Default;
            this.m_btnOK.Image = global::MLIntegration.Properties.Resources.dialog_apply;
            this.m_btnOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_btnOK.Location = new System.Drawing.Point(279, 296);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Size = new System.Drawing.Size(85, 25);
            this.m_btnOK.TabIndex = 6;
            this.m_btnOK.Text = "OK";
            this.m_btnOK.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnCancel.Cursor = System.Windows.Forms.Cursors.Default;
            this.m_btnCancel.Image = global::MLIntegration.Properties.Resources.dialog_cancel;
            this.m_btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_btnCancel.Location = new System.Drawing.Point(370, 296);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(85, 25);
            this.m_btnCancel.TabIndex = 7;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
            // 
            // m_lblName
            // 
            this.m_lblName.AutoSize = true;
            this.m_lblName.Location = new System.Drawing.Point(6, 12);
            this.m_lblName.Name = "m_lblName";
            this.m_lblName.Size = new System.Drawing.Size(38, 14);
            this.m_lblName.TabIndex = 17;
            this.m_lblName.Text = "Name";
            // 
            // m_lblType
            // 
            this.m_lblType.AutoSize = true;
            this.m_lblType.Location = new System.Drawing.Point(6, 40);
            this.m_lblType.Name = "m_lblType";
            this.m_lblType.Size = new System.Drawing.Size(35, 14);
            this.m_lblType.TabIndex = 18;
            this.m_lblType.Text = "Type";
            // 
            // m_lblEditType
            // 
            this.m_lblEditType.AutoSize = true;
            this.m_lblEditType.Location = new System.Drawing.Point(6, 65);
            this.m_lblEditType.Name = "m_lblEditType";
            this.m_lblEditType.Size = new System.Drawing.Size(60, 14);
            this.m_lblEditType.TabIndex = 19;
            this.m_lblEditType.Text = "Edit Type";
            // 
            // m_lblRowHeight
            // 
            this.m_lblRowHeight.AutoSize = true;
            this.m_lblRowHeight.Location = new System.Drawing.Point(6, 95);
            this.m_lblRowHeight.Name = "m_lblRowHeight";
            this.m_lblRowHeight.Size = new System.Drawing.Size(71, 14);
            this.m_lblRowHeight.TabIndex = 21;
            this.m_lblRowHeight.Text = "Row Height";
            // 
            // m_lblDecDigits
            // 
            this.m_lblDecDigits.AutoSize = true;
            this.m_lblDecDigits.Location = new System.Drawing.Point(6, 123);
            this.m_lblDecDigits.Name = "m_lblDecDigits";
            this.m_lblDecDigits.Size = new System.Drawing.Size(81, 14);
            this.m_lblDecDigits.TabIndex = 22;
            this.m_lblDecDigits.Text = "Decimal Digits";
            // 
            // m_lblDescription
            // 
            this.m_lblDescription.AutoSize = true;
            this.m_lblDescription.Location = new System.Drawing.Point(6, 148);
            this.m_lblDescription.Name = "m_lblDescription";
            this.m_lblDescription.Size = new System.Drawing.Size(67, 14);
            this.m_lblDescription.TabIndex = 23;
            this.m_lblDescription.Text = "Description";
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.m_tabGeneral);
            this.tabControl1.Controls.Add(this.m_tabListColumns);
            this.tabControl1.Location = new System.Drawing.Point(5, 5);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(450, 281);
            this.tabControl1.TabIndex = 0;
            // 
            // m_tabGeneral
            // 
            this.m_tabGeneral.Controls.Add(this.m_lblName);
            this.m_tabGeneral.Controls.Add(this.m_lblDescription);
            this.m_tabGeneral.Controls.Add(this.m_txtName);
            this.m_tabGeneral.Controls.Add(this.m_lblDecDigits);
            this.m_tabGeneral.Controls.Add(this.m_txtDescription);
            this.m_tabGeneral.Controls.Add(this.m_lblRowHeight);
            this.m_tabGeneral.Controls.Add(this.m_cmbType);
            this.m_tabGeneral.Controls.Add(this.m_lblEditType);
            this.m_tabGeneral.Controls.Add(this.m_cmbEditType);
            this.m_tabGeneral.Controls.Add(this.m_lblType);
            this.m_tabGeneral.Controls.Add(this.m_numRowHeight);
            this.m_tabGeneral.Controls.Add(this.m_numDecimalDigits);
            this.m_tabGeneral.Location = new System.Drawing.Point(4, 23);
            this.m_tabGeneral.Name = "m_tabGeneral";
            this.m_tabGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.m_tabGeneral.Size = new System.Drawing.Size(442, 254);
            this.m_tabGeneral.TabIndex = 0;
            this.m_tabGeneral.Text = "General";
            this.m_tabGeneral.UseVisualStyleBackColor = true;
            // 
            // m_tabListColumns
            // 
            this.m_tabListColumns.Controls.Add(this.m_btnAddProjectField);
            this.m_tabListColumns.Controls.Add(this.m_dgColumns);
            this.m_tabListColumns.Controls.Add(this.m_btnDown);
            this.m_tabListColumns.Controls.Add(this.m_btnUp);
            this.m_tabListColumns.Controls.Add(this.m_btnRemove);
            this.m_tabListColumns.Controls.Add(this.m_btnAddCustomField);
            this.m_tabListColumns.Location = new System.Drawing.Point(4, 23);
            this.m_tabListColumns.Name = "m_tabListColumns";
            this.m_tabListColumns.Padding = new System.Windows.Forms.Padding(3);
            this.m_tabListColumns.Size = new System.Drawing.Size(442, 254);
            this.m_tabListColumns.TabIndex = 1;
            this.m_tabListColumns.Text = "List Columns";
            this.m_tabListColumns.UseVisualStyleBackColor = true;
            // 
            // m_btnAddProjectField
            // 
            this.m_btnAddProjectField.Image = global::MLIntegration.Properties.Resources.add;
            this.m_btnAddProjectField.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_btnAddProjectField.Location = new System.Drawing.Point(107, 223);
            this.m_btnAddProjectField.Name = "m_btnAddProjectField";
            this.m_btnAddProjectField.Size = new System.Drawing.Size(95, 25);
            this.m_btnAddProjectField.TabIndex = 3;
            this.m_btnAddProjectField.Text = "Project";
            this.m_btnAddProjectField.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.m_btnAddProjectField.Click += new System.EventHandler(this.m_btnAddProjectField_Click);
            // 
            // m_dgColumns
            // 
            this.m_dgColumns.AllowUserToAddRows = false;
            this.m_dgColumns.AllowUserToDeleteRows = false;
            this.m_dgColumns.AllowUserToResizeRows = false;
            this.m_dgColumns.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dgColumns.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dgColumns.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.m_colField,
            this.m_colType,
            this.m_colDefaultValue,
            this.m_colVisible,
            this.m_colReadOnly});
            this.m_dgColumns.Location = new System.Drawing.Point(6, 6);
            this.m_dgColumns.MultiSelect = false;
            this.m_dgColumns.Name = "m_dgColumns";
            this.m_dgColumns.RowHeadersVisible = false;
            this.m_dgColumns.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_dgColumns.Size = new System.Drawing.Size(430, 211);
            this.m_dgColumns.TabIndex = 1;
            this.m_dgColumns.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.m_dgColumns_EditingControlShowing);
            this.m_dgColumns.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.m_dgColumns_DataError);
            // 
            // m_colField
            // 
            this.m_colField.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(56)))), ((int)(((byte)(56)))));
            this.m_colField.DefaultCellStyle = dataGridViewCellStyle1;
            this.m_colField.HeaderText = "Field";
            this.m_colField.Name = "m_colField";
            this.m_colField.ReadOnly = true;
            this.m_colField.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // m_colType
            // 
            this.m_colType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.m_colType.HeaderText = "Type";
            this.m_colType.Name = "m_colType";
            this.m_colType.ReadOnly = true;
            this.m_colType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.m_colType.Width = 75;
            // 
            // m_colDefaultValue
            // 
            this.m_colDefaultValue.HeaderText = "Def. Value";
            this.m_colDefaultValue.Name = "m_colDefaultValue";
            this.m_colDefaultValue.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.m_colDefaultValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.m_colDefaultValue.Width = 75;
            // 
            // m_colVisible
            // 
            this.m_colVisible.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.m_colVisible.HeaderText = "Visible";
            this.m_colVisible.Name = "m_colVisible";
            this.m_colVisible.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.m_colVisible.Width = 50;
            // 
            // m_colReadOnly
            // 
            this.m_colReadOnly.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.m_colReadOnly.HeaderText = "Read Only";
            this.m_colReadOnly.Name = "m_colReadOnly";
            this.m_colReadOnly.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.m_colReadOnly.Width = 75;
            // 
            // m_btnDown
            // 
            this.m_btnDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnDown.Font = new System.Drawing.Font("Wingdings 3", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.m_btnDown.Location = new System.Drawing.Point(396, 223);
            this.m_btnDown.Name = "m_btnDown";
            this.m_btnDown.Size = new System.Drawing.Size(40, 25);
            this.m_btnDown.TabIndex = 6;
            this.m_btnDown.Text = "q";
            this.m_btnDown.UseVisualStyleBackColor = true;
            this.m_btnDown.Click += new System.EventHandler(this.m_btnDown_Click);
            // 
            // m_btnUp
            // 
            this.m_btnUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnUp.Font = new System.Drawing.Font("Wingdings 3", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.m_btnUp.Location = new System.Drawing.Point(350, 223);
            this.m_btnUp.Name = "m_btnUp";
            this.m_btnUp.Size = new System.Drawing.Size(40, 25);
            this.m_btnUp.TabIndex = 5;
            this.m_btnUp.Text = "p";
            this.m_btnUp.UseVisualStyleBackColor = true;
            this.m_btnUp.Click += new System.EventHandler(this.m_btnUp_Click);
            // 
            // m_btnRemove
            // 
            this.m_btnRemove.Image = global::MLIntegration.Properties.Resources.remove;
            this.m_btnRemove.Location = new System.Drawing.Point(208, 223);
            this.m_btnRemove.Name = "m_btnRemove";
            this.m_btnRemove.Size = new System.Drawing.Size(40, 25);
            this.m_btnRemove.TabIndex = 4;
            this.m_btnRemove.Click += new System.EventHandler(this.m_btnRemove_Click);
            // 
            // m_btnAddCustomField
            // 
            this.m_btnAddCustomField.Image = global::MLIntegration.Properties.Resources.add;
            this.m_btnAddCustomField.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_btnAddCustomField.Location = new System.Drawing.Point(6, 223);
            this.m_btnAddCustomField.Name = "m_btnAddCustomField";
            this.m_btnAddCustomField.Size = new System.Drawing.Size(95, 25);
            this.m_btnAddCustomField.TabIndex = 2;
            this.m_btnAddCustomField.Text = "Custom";
            this.m_btnAddCustomField.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.m_btnAddCustomField.Click += new System.EventHandler(this.m_btnAddCustomField_Click);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(56)))), ((int)(((byte)(56)))));
            this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewTextBoxColumn1.HeaderText = "Field";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewTextBoxColumn2.HeaderText = "Type";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn2.Width = 75;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.HeaderText = "Def. Value";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTextBoxColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn3.Width = 75;
            // 
            // FrmEditField
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(463, 327);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.m_btnCancel);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmEditField";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Field";
            ((System.ComponentModel.ISupportInitialize)(this.m_numRowHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numDecimalDigits)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.m_tabGeneral.ResumeLayout(false);
            this.m_tabGeneral.PerformLayout();
            this.m_tabListColumns.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_dgColumns)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        private ObmenoTextBox m_txtName;
        private ObmenoTextBox m_txtDescription;
        private MtsComboBox m_cmbType;
        private MtsComboBox m_cmbEditType;
        private MtsNumericUpDown m_numRowHeight;
        private MtsNumericUpDown m_numDecimalDigits;
        private MtsButton m_btnOK;
        private MtsButton m_btnCancel;
        private MtsLabel m_lblName;
        private MtsLabel m_lblType;
        private MtsLabel m_lblEditType;
        private MtsLabel m_lblRowHeight;
        private MtsLabel m_lblDecDigits;
        private MtsLabel m_lblDescription;
        private MtsTabControl tabControl1;
        private TabPage m_tabGeneral;
        private TabPage m_tabListColumns;
        private MtsButton m_btnRemove;
        private MtsButton m_btnAddCustomField;
        private MtsButton m_btnDown;
        private MtsButton m_btnUp;
        private ObmenoDataGridView m_dgColumns;
        private MtsButton m_btnAddProjectField;
        private ObmenoDataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private ObmenoDataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private ObmenoDataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private ObmenoDataGridViewTextBoxColumn m_colField;
        private ObmenoDataGridViewTextBoxColumn m_colType;
        private ObmenoDataGridViewTextBoxColumn m_colDefaultValue;
        private MtsDataGridViewCheckBoxColumn m_colVisible;
        private MtsDataGridViewCheckBoxColumn m_colReadOnly;
    }
}
