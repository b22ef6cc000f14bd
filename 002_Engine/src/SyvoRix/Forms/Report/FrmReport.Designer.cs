namespace SyvoRix.Forms.Report
{
	partial class FrmReport
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmReport));
            this.dgvEvents = new Elnenor.Forms.Controls.ObmenoDataGridView();
            this.IconColumn = new System.Windows.Forms.DataGridViewImageColumn();
            this.dateColumn = new Elnenor.Forms.Controls.ObmenoDataGridViewTextBoxColumn();
            this.descriptionColumn = new Elnenor.Forms.Controls.ObmenoDataGridViewTextBoxColumn();
            this.sourceColumn = new Elnenor.Forms.Controls.ObmenoDataGridViewTextBoxColumn();
            this.eventContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.gotoEvent = new System.Windows.Forms.ToolStripMenuItem();
            this.removeEvent = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.copyEvent = new System.Windows.Forms.ToolStripMenuItem();
            this.txtFilter = new Engine.Controls.MtsTextBoxEx();
            ((System.ComponentModel.ISupportInitialize)(this.dgvEvents)).BeginInit();
            this.eventContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvEvents
            // 
            this.dgvEvents.AllowUserToAddRows = false;
            this.dgvEvents.AllowUserToOrderColumns = true;
            this.dgvEvents.AllowUserToResizeRows = false;
            this.dgvEvents.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dgvEvents.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgvEvents.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvEvents.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.IconColumn,
            this.dateColumn,
            this.descriptionColumn,
            this.sourceColumn});
            this.dgvEvents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvEvents.EnableHeadersVisualStyles = false;
            this.dgvEvents.Location = new System.Drawing.Point(0, 0);
            this.dgvEvents.MultiSelect = false;
            this.dgvEvents.Name = "dgvEvents";
            this.dgvEvents.ReadOnly = true;
            this.dgvEvents.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dgvEvents.RowHeadersVisible = false;
            this.dgvEvents.RowTemplate.ContextMenuStrip = this.eventContextMenu;
            this.dgvEvents.RowTemplate.DefaultCellStyle.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.dgvEvents.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvEvents.ShowEditingIcon = false;
            this.dgvEvents.Size = new System.Drawing.Size(449, 214);
            this.dgvEvents.TabIndex = 0;
            this.dgvEvents.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvEvents_CellDoubleClick);
            this.dgvEvents.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvEvents_CellFormatting);
            this.dgvEvents.RowContextMenuStripNeeded += new System.Windows.Forms.DataGridViewRowContextMenuStripNeededEventHandler(this.dgvEvents_RowContextMenuStripNeeded);
            this.dgvEvents.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgvEvents_DataError);
            // 
            // IconColumn
            // 
            this.IconColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.IconColumn.DataPropertyName = "Icon";
            this.IconColumn.Frozen = true;
            this.IconColumn.HeaderText = "";
            this.IconColumn.Name = "Icon";
            this.IconColumn.ReadOnly = true;
            this.IconColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.IconColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.IconColumn.ToolTipText = "Moto Colors";
            this.IconColumn.Width = 20;
            // 
            // dateColumn
            // 
            this.dateColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.dateColumn.DataPropertyName = "ReportDate";
            this.dateColumn.HeaderText = "Date";
            this.dateColumn.Name = "ReportDate";
            this.dateColumn.ReadOnly = true;
            this.dateColumn.Width = 63;
            // 
            // descriptionColumn
            // 
            this.descriptionColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.descriptionColumn.DataPropertyName = "Description";
            this.descriptionColumn.HeaderText = "Description";
            this.descriptionColumn.Name = "Description";
            this.descriptionColumn.ReadOnly = true;
            // 
            // sourceColumn
            // 
            this.sourceColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.sourceColumn.DataPropertyName = "Address";
            this.sourceColumn.HeaderText = "Source";
            this.sourceColumn.Name = "Address";
            this.sourceColumn.ReadOnly = true;
            this.sourceColumn.Width = 58;
            // 
            // eventContextMenu
            // 
            this.eventContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.gotoEvent,
            this.removeEvent,
            this.copyEvent,
            this.toolStripSeparator1,
            this.toolStripMenuItem2,
            this.toolStripMenuItem3});
            this.eventContextMenu.Name = "contextMenuStrip";
            this.eventContextMenu.Size = new System.Drawing.Size(171, 98);
            this.eventContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.eventContextMenu_Opening);
            // 
            // gotoEvent
            // 
            this.gotoEvent.Name = "gotoEvent";
            this.gotoEvent.Size = new System.Drawing.Size(170, 22);
            this.gotoEvent.Text = "Jump to Event...";
            this.gotoEvent.Click += new System.EventHandler(this.gotoEvent_Click);
            // 
            // removeEvent
            // 
            this.removeEvent.Name = "removeEvent";
            this.removeEvent.Size = new System.Drawing.Size(170, 22);
            this.removeEvent.Text = "Remove Event...";
            this.removeEvent.Click += new System.EventHandler(this.removeEvent_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(167, 6);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(170, 22);
            this.toolStripMenuItem2.Text = "Show Unjustified Errors";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.filterUnjustifiedErrors_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(170, 22);
            this.toolStripMenuItem3.Text = "Show All Errors";
            this.toolStripMenuItem3.Click += new System.EventHandler(this.filterErrors_Click);
            // 
            // copyEvent
            // 
            this.copyEvent.Name = "copyEvent";
            this.copyEvent.Size = new System.Drawing.Size(170, 22);
            this.copyEvent.Text = "Copy";
            this.copyEvent.Click += new System.EventHandler(this.copyEvent_Click);
            // 
            // txtFilter
            // 
            this.txtFilter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.txtFilter.EmptyText = null;
            this.txtFilter.Location = new System.Drawing.Point(0, 214);
            this.txtFilter.Name = "txtFilter";
            this.txtFilter.ShowEmptyText = false;
            this.txtFilter.Size = new System.Drawing.Size(449, 22);
            this.txtFilter.TabIndex = 1;
            this.txtFilter.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtFilter_KeyDown);
            // 
            // FrmReport
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.ClientSize = new System.Drawing.Size(476, 236);
            this.Controls.Add(this.dgvEvents);
            this.Controls.Add(this.txtFilter);
            this.Name = "FrmReport";
            this.TopLevel = false;
            this.Controls.SetChildIndex(this.txtFilter, 0);
            this.Controls.SetChildIndex(this.dgvEvents, 0);
            ((System.ComponentModel.ISupportInitialize)(this.dgvEvents)).EndInit();
            this.eventContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

        private Elnenor.Forms.Controls.ObmenoDataGridView dgvEvents;
        private System.Windows.Forms.ContextMenuStrip eventContextMenu;
        private System.Windows.Forms.ToolStripMenuItem gotoEvent;
        private System.Windows.Forms.ToolStripMenuItem removeEvent;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;

        private System.ComponentModel.BindingList<Elnenor.Ingest.Db.EventReport> _events;
        private System.DateTime _oldest;
        private System.Windows.Forms.DataGridViewImageColumn IconColumn;
        private Elnenor.Forms.Controls.ObmenoDataGridViewTextBoxColumn dateColumn;
        private Elnenor.Forms.Controls.ObmenoDataGridViewTextBoxColumn descriptionColumn;
        private Elnenor.Forms.Controls.ObmenoDataGridViewTextBoxColumn sourceColumn;
        private bool _showErrors;
        private Engine.Controls.MtsTextBoxEx txtFilter;
        private System.Collections.Generic.List<System.Drawing.Image> _images;
        private Engine.Utility.Language.IObmenoLanguageProvider _lang;
        private MI2Database.IReportRepository _report;
        private Engine.IIngestManager _manager;
        private System.Windows.Forms.ToolStripMenuItem copyEvent;
    }
}
