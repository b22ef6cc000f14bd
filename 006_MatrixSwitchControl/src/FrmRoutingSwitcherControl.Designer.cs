namespace MatrixSwitchControl
{
    partial class FrmRoutingSwitcherControl
    {
        private global::System.ComponentModel.IContainer components = null;

        private global::Elnenor.Forms.Controls.ObmenoListBox m_lbxPresets;

        private global::Elnenor.Forms.Controls.MtsLabel label1;

        private global::Elnenor.Forms.Controls.MtsLabel m_lblPresets;

        private global::Elnenor.Forms.Controls.MtsLabel label3;

        private global::Elnenor.Forms.Controls.MtsButton m_btnOK;

        private global::Elnenor.Forms.Controls.MtsButton m_btnCancel;

        private global::Elnenor.Forms.Controls.MtsPanel m_pnlDestHeader;

        private global::Elnenor.Forms.Controls.MtsLabel m_lblDest;

        private global::System.Windows.Forms.DataGridView m_dgMatrix;

        private global::Elnenor.Forms.Controls.MtsButton m_btnEdit;

        private global::Elnenor.Forms.Controls.MtsButton m_btnRemove;

        private global::Elnenor.Forms.Controls.MtsButton m_btnAdd;

        private global::Elnenor.Forms.Controls.MtsButton m_btnRunCommand;

        private global::Elnenor.Forms.Controls.ObmenoTextBox m_txtMessages;

        private global::Elnenor.Forms.Controls.MtsButton m_btnClearMessages;

        private global::Elnenor.Forms.Controls.MtsPanel m_pnlLeft;

        private global::Elnenor.Forms.Controls.MtsPanel m_pnlMatrix;

        private global::Elnenor.Forms.Controls.MtsPanel m_pnlBottom;

        private global::System.Windows.Forms.MenuStrip m_mnuMain;

        private global::System.Windows.Forms.ToolStripMenuItem m_mnuView;

        private global::System.Windows.Forms.ToolStripMenuItem m_mnuShowLeftPanel;

        private global::Elnenor.Forms.Controls.MtsButton m_btnRefreshMatrix;

        private global::Elnenor.Forms.Controls.MtsButton m_btnDisconnect;

        private global::Elnenor.Forms.Controls.MtsButton m_btnConnect;

        private global::Elnenor.Forms.Controls.MtsPanel m_ctrlConStatus;

        private global::Elnenor.Forms.Controls.ObmenoDataGridViewTextBoxColumn colSrcHeader;

        private global::Elnenor.Forms.Controls.MtsDataGridViewCheckBoxColumn colSource1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmRoutingSwitcherControl));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.m_lbxPresets = new global::Elnenor.Forms.Controls.ObmenoListBox();
            this.label1 = new global::Elnenor.Forms.Controls.MtsLabel();
            this.m_lblPresets = new global::Elnenor.Forms.Controls.MtsLabel();
            this.label3 = new global::Elnenor.Forms.Controls.MtsLabel();
            this.m_btnOK = new global::Elnenor.Forms.Controls.MtsButton();
            this.m_btnCancel = new global::Elnenor.Forms.Controls.MtsButton();
            this.m_pnlDestHeader = new global::Elnenor.Forms.Controls.MtsPanel();
            this.m_lblDest = new global::Elnenor.Forms.Controls.MtsLabel();
            this.m_dgMatrix = new System.Windows.Forms.DataGridView();
            this.colSrcHeader = new global::Elnenor.Forms.Controls.ObmenoDataGridViewTextBoxColumn();
            this.colSource1 = new global::Elnenor.Forms.Controls.MtsDataGridViewCheckBoxColumn();
            this.m_btnEdit = new global::Elnenor.Forms.Controls.MtsButton();
            this.m_btnRemove = new global::Elnenor.Forms.Controls.MtsButton();
            this.m_btnAdd = new global::Elnenor.Forms.Controls.MtsButton();
            this.m_btnRunCommand = new global::Elnenor.Forms.Controls.MtsButton();
            this.m_txtMessages = new global::Elnenor.Forms.Controls.ObmenoTextBox();
            this.m_btnClearMessages = new global::Elnenor.Forms.Controls.MtsButton();
            this.m_pnlLeft = new global::Elnenor.Forms.Controls.MtsPanel();
            this.m_btnDisconnect = new global::Elnenor.Forms.Controls.MtsButton();
            this.m_btnConnect = new global::Elnenor.Forms.Controls.MtsButton();
            this.m_pnlMatrix = new global::Elnenor.Forms.Controls.MtsPanel();
            this.m_ctrlConStatus = new global::Elnenor.Forms.Controls.MtsPanel();
            this.m_btnRefreshMatrix = new global::Elnenor.Forms.Controls.MtsButton();
            this.m_pnlBottom = new global::Elnenor.Forms.Controls.MtsPanel();
            this.m_mnuMain = new global::System.Windows.Forms.MenuStrip();
            this.m_mnuView = new global::System.Windows.Forms.ToolStripMenuItem();
            this.m_mnuShowLeftPanel = new global::System.Windows.Forms.ToolStripMenuItem();
            this.m_pnlDestHeader.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_dgMatrix)).BeginInit();
            this.m_pnlLeft.SuspendLayout();
            this.m_pnlMatrix.SuspendLayout();
            this.m_pnlBottom.SuspendLayout();
            this.m_mnuMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_lbxPresets
            // 
            this.m_lbxPresets.FormattingEnabled = true;
            this.m_lbxPresets.ItemHeight = 14;
            this.m_lbxPresets.Location = new System.Drawing.Point(3, 24);
            this.m_lbxPresets.Name = "m_lbxPresets";
            this.m_lbxPresets.Size = new System.Drawing.Size(130, 172);
            this.m_lbxPresets.TabIndex = 0;
            this.m_lbxPresets.SelectedIndexChanged += new global::System.EventHandler(this.m_lbxPresets_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Anchor = ((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom) | global::System.Windows.Forms.AnchorStyles.Left)));
            this.label1.BackColor = global::System.Drawing.Color.FromArgb(100, 100, 100);
            this.label1.Location = new System.Drawing.Point(137, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(2, 386);
            this.label1.TabIndex = 1;
            // 
            // m_lblPresets
            // 
            this.m_lblPresets.AutoSize = true;
            this.m_lblPresets.Location = new System.Drawing.Point(5, 3);
            this.m_lblPresets.Name = "m_lblPresets";
            this.m_lblPresets.Size = new System.Drawing.Size(47, 14);
            this.m_lblPresets.TabIndex = 2;
            this.m_lblPresets.Text = "Presets";
            // 
            // label3
            // 
            this.label3.Anchor = ((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left) | global::System.Windows.Forms.AnchorStyles.Right)));
            this.label3.BackColor = global::System.Drawing.Color.FromArgb(100, 100, 100);
            this.label3.Location = new System.Drawing.Point(2, 4);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(652, 2);
            this.label3.TabIndex = 3;
            // 
            // m_btnOK
            // 
            this.m_btnOK.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnOK.Cursor = global::System.Windows.Forms.Cursors.Default;
            this.m_btnOK.Image = global::MatrixSwitchControl.Properties.Resources.dialog_apply;
            this.m_btnOK.ImageAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            this.m_btnOK.Location = new System.Drawing.Point(473, 111);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Size = new System.Drawing.Size(85, 25);
            this.m_btnOK.TabIndex = 5;
            this.m_btnOK.Text = "OK";
            this.m_btnOK.TextAlign = global::System.Drawing.ContentAlignment.MiddleRight;
            this.m_btnOK.Click += new global::System.EventHandler(this.m_btnOK_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnCancel.Cursor = global::System.Windows.Forms.Cursors.Default;
            this.m_btnCancel.Image = global::MatrixSwitchControl.Properties.Resources.dialog_cancel;
            this.m_btnCancel.ImageAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            this.m_btnCancel.Location = new System.Drawing.Point(564, 111);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(85, 25);
            this.m_btnCancel.TabIndex = 4;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.TextAlign = global::System.Drawing.ContentAlignment.MiddleRight;
            this.m_btnCancel.Click += new global::System.EventHandler(this.m_btnCancel_Click);
            // 
            // m_pnlDestHeader
            // 
            this.m_pnlDestHeader.Anchor = ((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left) | global::System.Windows.Forms.AnchorStyles.Right)));
            this.m_pnlDestHeader.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_pnlDestHeader.Controls.Add(this.m_lblDest);
            this.m_pnlDestHeader.Location = new System.Drawing.Point(104, 4);
            this.m_pnlDestHeader.Name = "m_pnlDestHeader";
            this.m_pnlDestHeader.Size = new System.Drawing.Size(406, 21);
            this.m_pnlDestHeader.TabIndex = 18;
            // 
            // m_lblDest
            // 
            this.m_lblDest.Anchor = ((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left) | global::System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblDest.AutoSize = true;
            this.m_lblDest.Location = new System.Drawing.Point(6, 3);
            this.m_lblDest.Name = "m_lblDest";
            this.m_lblDest.Size = new System.Drawing.Size(73, 14);
            this.m_lblDest.TabIndex = 15;
            this.m_lblDest.Text = "Destinations";
            // 
            // m_dgMatrix
            // 
            this.m_dgMatrix.AllowUserToAddRows = false;
            this.m_dgMatrix.AllowUserToDeleteRows = false;
            this.m_dgMatrix.AllowUserToResizeRows = false;
            this.m_dgMatrix.Anchor = ((global::System.Windows.Forms.AnchorStyles)((((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom) | global::System.Windows.Forms.AnchorStyles.Left) | global::System.Windows.Forms.AnchorStyles.Right)));
            this.m_dgMatrix.ColumnHeadersHeightSizeMode = global::System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dgMatrix.Columns.AddRange(new global::System.Windows.Forms.DataGridViewColumn[] {
                this.colSrcHeader,
                this.colSource1});
            this.m_dgMatrix.EditMode = global::System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.m_dgMatrix.Location = new System.Drawing.Point(3, 24);
            this.m_dgMatrix.MultiSelect = false;
            this.m_dgMatrix.Name = "m_dgMatrix";
            this.m_dgMatrix.RowHeadersBorderStyle = global::System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.m_dgMatrix.RowHeadersVisible = false;
            this.m_dgMatrix.RowTemplate.Resizable = global::System.Windows.Forms.DataGridViewTriState.False;
            this.m_dgMatrix.SelectionMode = global::System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_dgMatrix.Size = new System.Drawing.Size(507, 337);
            this.m_dgMatrix.TabIndex = 17;
            this.m_dgMatrix.ColumnWidthChanged += new global::System.Windows.Forms.DataGridViewColumnEventHandler(this.m_dgMatrix_ColumnWidthChanged);
            this.m_dgMatrix.CellContentClick += new global::System.Windows.Forms.DataGridViewCellEventHandler(this.m_dgMatrix_CellContentClick);
            // 
            // colSrcHeader
            // 
            this.colSrcHeader.AutoSizeMode = global::System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colSrcHeader.Frozen = true;
            this.colSrcHeader.HeaderText = "Sources";
            this.colSrcHeader.Name = "colSrcHeader";
            this.colSrcHeader.ReadOnly = true;
            this.colSrcHeader.Resizable = global::System.Windows.Forms.DataGridViewTriState.True;
            // 
            // colSource1
            // 
            this.colSource1.AutoSizeMode = global::System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle1.Alignment = global::System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.NullValue = false;
            dataGridViewCellStyle1.WrapMode = global::System.Windows.Forms.DataGridViewTriState.True;
            this.colSource1.DefaultCellStyle = dataGridViewCellStyle1;
            this.colSource1.HeaderText = "128";
            this.colSource1.Name = "colSource1";
            this.colSource1.Width = 35;
            // 
            // m_btnEdit
            // 
            this.m_btnEdit.Image = global::MatrixSwitchControl.Properties.Resources.edit;
            this.m_btnEdit.Location = new System.Drawing.Point(94, 204);
            this.m_btnEdit.Name = "m_btnEdit";
            this.m_btnEdit.Size = new System.Drawing.Size(40, 25);
            this.m_btnEdit.TabIndex = 21;
            this.m_btnEdit.Click += new global::System.EventHandler(this.m_btnEdit_Click);
            // 
            // m_btnRemove
            // 
            this.m_btnRemove.Image = global::MatrixSwitchControl.Properties.Resources.remove;
            this.m_btnRemove.Location = new System.Drawing.Point(48, 204);
            this.m_btnRemove.Name = "m_btnRemove";
            this.m_btnRemove.Size = new System.Drawing.Size(40, 25);
            this.m_btnRemove.TabIndex = 20;
            this.m_btnRemove.Click += new global::System.EventHandler(this.m_btnRemove_Click);
            // 
            // m_btnAdd
            // 
            this.m_btnAdd.Image = global::MatrixSwitchControl.Properties.Resources.add;
            this.m_btnAdd.Location = new System.Drawing.Point(2, 204);
            this.m_btnAdd.Name = "m_btnAdd";
            this.m_btnAdd.Size = new System.Drawing.Size(40, 25);
            this.m_btnAdd.TabIndex = 19;
            this.m_btnAdd.Click += new global::System.EventHandler(this.m_btnAdd_Click);
            // 
            // m_btnRunCommand
            // 
            this.m_btnRunCommand.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnRunCommand.Location = new System.Drawing.Point(416, 365);
            this.m_btnRunCommand.Name = "m_btnRunCommand";
            this.m_btnRunCommand.Size = new System.Drawing.Size(95, 23);
            this.m_btnRunCommand.TabIndex = 25;
            this.m_btnRunCommand.Text = "Run Command";
            this.m_btnRunCommand.UseVisualStyleBackColor = true;
            this.m_btnRunCommand.Click += new global::System.EventHandler(this.m_btnRunCommand_Click);
            // 
            // m_txtMessages
            // 
            this.m_txtMessages.Anchor = ((global::System.Windows.Forms.AnchorStyles)((((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom) | global::System.Windows.Forms.AnchorStyles.Left) | global::System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtMessages.Location = new System.Drawing.Point(5, 10);
            this.m_txtMessages.Multiline = true;
            this.m_txtMessages.Name = "m_txtMessages";
            this.m_txtMessages.ReadOnly = true;
            this.m_txtMessages.ScrollBars = global::System.Windows.Forms.ScrollBars.Vertical;
            this.m_txtMessages.Size = new System.Drawing.Size(646, 96);
            this.m_txtMessages.TabIndex = 24;
            this.m_txtMessages.WordWrap = false;
            // 
            // m_btnClearMessages
            // 
            this.m_btnClearMessages.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left)));
            this.m_btnClearMessages.Location = new System.Drawing.Point(3, 114);
            this.m_btnClearMessages.Name = "m_btnClearMessages";
            this.m_btnClearMessages.Size = new System.Drawing.Size(132, 23);
            this.m_btnClearMessages.TabIndex = 25;
            this.m_btnClearMessages.Text = "Clear Messages";
            this.m_btnClearMessages.UseVisualStyleBackColor = true;
            this.m_btnClearMessages.Click += new global::System.EventHandler(this.m_btnClearMessages_Click);
            // 
            // m_pnlLeft
            // 
            this.m_pnlLeft.Controls.Add(this.m_btnDisconnect);
            this.m_pnlLeft.Controls.Add(this.m_lblPresets);
            this.m_pnlLeft.Controls.Add(this.m_lbxPresets);
            this.m_pnlLeft.Controls.Add(this.label1);
            this.m_pnlLeft.Controls.Add(this.m_btnAdd);
            this.m_pnlLeft.Controls.Add(this.m_btnEdit);
            this.m_pnlLeft.Controls.Add(this.m_btnRemove);
            this.m_pnlLeft.Dock = global::System.Windows.Forms.DockStyle.Left;
            this.m_pnlLeft.Location = new System.Drawing.Point(0, 24);
            this.m_pnlLeft.Name = "m_pnlLeft";
            this.m_pnlLeft.Size = new System.Drawing.Size(141, 393);
            this.m_pnlLeft.TabIndex = 26;
            // 
            // m_btnDisconnect
            // 
            this.m_btnDisconnect.Location = new System.Drawing.Point(48, 363);
            this.m_btnDisconnect.Name = "m_btnDisconnect";
            this.m_btnDisconnect.Size = new System.Drawing.Size(75, 23);
            this.m_btnDisconnect.TabIndex = 23;
            this.m_btnDisconnect.Text = "Disconnect";
            this.m_btnDisconnect.UseVisualStyleBackColor = true;
            this.m_btnDisconnect.Visible = false;
            this.m_btnDisconnect.Click += new global::System.EventHandler(this.m_btnDisconnect_Click);
            // 
            // m_btnConnect
            // 
            this.m_btnConnect.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left)));
            this.m_btnConnect.Image = global::MatrixSwitchControl.Properties.Resources.Connect;
            this.m_btnConnect.Location = new System.Drawing.Point(29, 365);
            this.m_btnConnect.Name = "m_btnConnect";
            this.m_btnConnect.Size = new System.Drawing.Size(30, 23);
            this.m_btnConnect.TabIndex = 22;
            this.m_btnConnect.UseVisualStyleBackColor = true;
            this.m_btnConnect.Click += new global::System.EventHandler(this.m_btnConnect_Click);
            // 
            // m_pnlMatrix
            // 
            this.m_pnlMatrix.Controls.Add(this.m_ctrlConStatus);
            this.m_pnlMatrix.Controls.Add(this.m_btnConnect);
            this.m_pnlMatrix.Controls.Add(this.m_btnRefreshMatrix);
            this.m_pnlMatrix.Controls.Add(this.m_pnlDestHeader);
            this.m_pnlMatrix.Controls.Add(this.m_dgMatrix);
            this.m_pnlMatrix.Controls.Add(this.m_btnRunCommand);
            this.m_pnlMatrix.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.m_pnlMatrix.Location = new System.Drawing.Point(141, 24);
            this.m_pnlMatrix.Name = "m_pnlMatrix";
            this.m_pnlMatrix.Size = new System.Drawing.Size(514, 393);
            this.m_pnlMatrix.TabIndex = 27;
            // 
            // m_ctrlConStatus
            // 
            this.m_ctrlConStatus.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left)));
            this.m_ctrlConStatus.BackColor = global::System.Drawing.Color.Red;
            this.m_ctrlConStatus.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_ctrlConStatus.Location = new System.Drawing.Point(3, 366);
            this.m_ctrlConStatus.Name = "m_ctrlConStatus";
            this.m_ctrlConStatus.Size = new System.Drawing.Size(20, 20);
            this.m_ctrlConStatus.TabIndex = 25;
            // 
            // m_btnRefreshMatrix
            // 
            this.m_btnRefreshMatrix.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left)));
            this.m_btnRefreshMatrix.Image = global::MatrixSwitchControl.Properties.Resources.refresh;
            this.m_btnRefreshMatrix.Location = new System.Drawing.Point(64, 365);
            this.m_btnRefreshMatrix.Name = "m_btnRefreshMatrix";
            this.m_btnRefreshMatrix.Size = new System.Drawing.Size(30, 23);
            this.m_btnRefreshMatrix.TabIndex = 25;
            this.m_btnRefreshMatrix.Click += new global::System.EventHandler(this.m_btnRefreshMatrix_Click);
            // 
            // m_pnlBottom
            // 
            this.m_pnlBottom.Controls.Add(this.m_txtMessages);
            this.m_pnlBottom.Controls.Add(this.label3);
            this.m_pnlBottom.Controls.Add(this.m_btnCancel);
            this.m_pnlBottom.Controls.Add(this.m_btnClearMessages);
            this.m_pnlBottom.Controls.Add(this.m_btnOK);
            this.m_pnlBottom.Dock = global::System.Windows.Forms.DockStyle.Bottom;
            this.m_pnlBottom.Location = new System.Drawing.Point(0, 417);
            this.m_pnlBottom.Name = "m_pnlBottom";
            this.m_pnlBottom.Size = new System.Drawing.Size(655, 141);
            this.m_pnlBottom.TabIndex = 28;
            // 
            // m_mnuMain
            // 
            this.m_mnuMain.Items.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
                this.m_mnuView});
            this.m_mnuMain.Location = new System.Drawing.Point(0, 0);
            this.m_mnuMain.Name = "m_mnuMain";
            this.m_mnuMain.Size = new System.Drawing.Size(655, 24);
            this.m_mnuMain.TabIndex = 29;
            this.m_mnuMain.Text = "menuStrip1";
            // 
            // m_mnuView
            // 
            this.m_mnuView.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
                this.m_mnuShowLeftPanel});
            this.m_mnuView.Name = "m_mnuView";
            this.m_mnuView.Size = new System.Drawing.Size(44, 20);
            this.m_mnuView.Text = "View";
            this.m_mnuView.DropDownOpening += new global::System.EventHandler(this.m_mnuView_DropDownOpening);
            // 
            // m_mnuShowLeftPanel
            // 
            this.m_mnuShowLeftPanel.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.m_mnuShowLeftPanel.Name = "m_mnuShowLeftPanel";
            this.m_mnuShowLeftPanel.Size = new System.Drawing.Size(158, 22);
            this.m_mnuShowLeftPanel.Text = "Show Left Panel";
            this.m_mnuShowLeftPanel.Click += new global::System.EventHandler(this.m_mnuShowLeftPanel_Click);
            // 
            // FrmRoutingSwitcherControl
            // 
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new global::System.Drawing.Size(655, 558);
            this.Controls.Add(this.m_pnlMatrix);
            this.Controls.Add(this.m_pnlLeft);
            this.Controls.Add(this.m_pnlBottom);
            this.Controls.Add(this.m_mnuMain);
            this.Font = new global::System.Drawing.Font("Tahoma", 9F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.MainMenuStrip = this.m_mnuMain;
            this.MaximizeBox = false;
            this.MinimumSize = new global::System.Drawing.Size(275, 375);
            this.Name = "FrmRoutingSwitcherControl";
            this.SizeGripStyle = global::System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Routing Switcher Control";
            this.Load += new global::System.EventHandler(this.FrmRoutingSwitcherControl_Load);
            this.FormClosing += new global::System.Windows.Forms.FormClosingEventHandler(this.FrmRoutingSwitcherControl_FormClosing);
            this.m_pnlDestHeader.ResumeLayout(false);
            this.m_pnlDestHeader.PerformLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.m_dgMatrix)).EndInit();
            this.m_pnlLeft.ResumeLayout(false);
            this.m_pnlLeft.PerformLayout();
            this.m_pnlMatrix.ResumeLayout(false);
            this.m_pnlBottom.ResumeLayout(false);
            this.m_pnlBottom.PerformLayout();
            this.m_mnuMain.ResumeLayout(false);
            this.m_mnuMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
