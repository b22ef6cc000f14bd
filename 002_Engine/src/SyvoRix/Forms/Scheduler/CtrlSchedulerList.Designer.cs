namespace SyvoRix.Forms.Scheduler
{
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Elnenor.Forms.Controls;
	
	public partial class CtrlSchedulerList : MtsUserControl
	{
		System.ComponentModel.IContainer components;
		Elnenor.Forms.Controls.ObmenoDataGridView dataGridView;
		Elnenor.Forms.Controls.ObmenoDataGridViewTextBoxColumn c_Name;
		Elnenor.Forms.Controls.ObmenoDataGridViewTextBoxColumn c_NextStart;
		Elnenor.Forms.Controls.ObmenoDataGridViewTextBoxColumn c_Duration;
		Elnenor.Forms.Controls.ObmenoDataGridViewTextBoxColumn c_NextStop;
		Elnenor.Forms.Controls.ObmenoDataGridViewTextBoxColumn c_NextStopAlt;
		Elnenor.Forms.Controls.ObmenoDataGridViewTextBoxColumn c_Start;
		Elnenor.Forms.Controls.ObmenoDataGridViewTextBoxColumn c_Stop;
		Elnenor.Forms.Controls.ObmenoDataGridViewTextBoxColumn c_Offset;
		Elnenor.Forms.Controls.ObmenoDataGridViewTextBoxColumn c_StopOffset;
		Elnenor.Forms.Controls.ObmenoDataGridViewTextBoxColumn c_Description;
		Elnenor.Forms.Controls.ObmenoDataGridViewTextBoxColumn c_Extra;
		System.Windows.Forms.ContextMenuStrip columnMenu;
		System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Name;
		System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_NextStart;
		System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Duration;
		System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_NextStop;
		System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_NextStopAlt;
		System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Start;
		System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Stop;
		System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Offset;
		System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_StopOffset;
		System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Description;
		System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Extra;
		
		/// <summary>
		/// Gets a value representing the collection of selected rows.
		/// </summary>
		public DataGridViewSelectedRowCollection SelectedRows
		{
			get
			{
				return dataGridView.SelectedRows;
			}
		}
		
		
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			
			base.Dispose(disposing);
		}
		
		
		
		void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
			this.dataGridView = new Elnenor.Forms.Controls.ObmenoDataGridView();
			this.c_Name = new Elnenor.Forms.Controls.ObmenoDataGridViewTextBoxColumn();
			this.c_NextStart = new Elnenor.Forms.Controls.ObmenoDataGridViewTextBoxColumn();
			this.c_Duration = new Elnenor.Forms.Controls.ObmenoDataGridViewTextBoxColumn();
			this.c_NextStop = new Elnenor.Forms.Controls.ObmenoDataGridViewTextBoxColumn();
			this.c_NextStopAlt = new Elnenor.Forms.Controls.ObmenoDataGridViewTextBoxColumn();
			this.c_Start = new Elnenor.Forms.Controls.ObmenoDataGridViewTextBoxColumn();
			this.c_Stop = new Elnenor.Forms.Controls.ObmenoDataGridViewTextBoxColumn();
			this.c_Offset = new Elnenor.Forms.Controls.ObmenoDataGridViewTextBoxColumn();
			this.c_StopOffset = new Elnenor.Forms.Controls.ObmenoDataGridViewTextBoxColumn();
			this.c_Description = new Elnenor.Forms.Controls.ObmenoDataGridViewTextBoxColumn();
			this.c_Extra = new Elnenor.Forms.Controls.ObmenoDataGridViewTextBoxColumn();
			this.columnMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMenuItem_Name = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_NextStart = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_Duration = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_NextStop = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_NextStopAlt = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_Start = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_Stop = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_Offset = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_StopOffset = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_Description = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_Extra = new System.Windows.Forms.ToolStripMenuItem();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
			this.columnMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// dataGridView
			// 
			this.dataGridView.AllowUserToAddRows = false;
			this.dataGridView.AllowUserToOrderColumns = true;
			this.dataGridView.AllowUserToResizeRows = false;
			this.dataGridView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.c_Name,
			this.c_NextStart,
			this.c_Duration,
			this.c_NextStop,
			this.c_NextStopAlt,
			this.c_Start,
			this.c_Stop,
			this.c_Offset,
			this.c_StopOffset,
			this.c_Description,
			this.c_Extra});
			this.dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGridView.Location = new System.Drawing.Point(0, 0);
			this.dataGridView.MultiSelect = false;
			this.dataGridView.Name = "dataGridView";
			this.dataGridView.ReadOnly = true;
			this.dataGridView.RowHeadersVisible = false;
			this.dataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this.dataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dataGridView.Size = new System.Drawing.Size(539, 258);
			this.dataGridView.TabIndex = 137;
			// 
			// c_Name
			// 
			this.c_Name.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			this.c_Name.DataPropertyName = "Name";
			this.c_Name.Frozen = true;
			this.c_Name.HeaderText = "Name";
			this.c_Name.MinimumWidth = 80;
			this.c_Name.Name = "c_Name";
			this.c_Name.ReadOnly = true;
			this.c_Name.Width = 92;
			// 
			// c_NextStart
			// 
			this.c_NextStart.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			this.c_NextStart.DataPropertyName = "NextStart";
			this.c_NextStart.HeaderText = "Next Start Time";
			this.c_NextStart.MinimumWidth = 100;
			this.c_NextStart.Name = "c_NextStart";
			this.c_NextStart.ReadOnly = true;
			// 
			// c_Duration
			// 
			this.c_Duration.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			this.c_Duration.DataPropertyName = "Duration";
			this.c_Duration.HeaderText = "Duration";
			this.c_Duration.MinimumWidth = 50;
			this.c_Duration.Name = "c_Duration";
			this.c_Duration.ReadOnly = true;
			this.c_Duration.Width = 78;
			// 
			// c_NextStop
			// 
			this.c_NextStop.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			this.c_NextStop.DataPropertyName = "NextStop";
			this.c_NextStop.HeaderText = "Next Stop Time";
			this.c_NextStop.MinimumWidth = 50;
			this.c_NextStop.Name = "c_NextStop";
			this.c_NextStop.ReadOnly = true;
			this.c_NextStop.Width = 87;
			// 
			// c_NextStopAlt
			// 
			this.c_NextStopAlt.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			this.c_NextStopAlt.DataPropertyName = "NextStopAlt";
			this.c_NextStopAlt.HeaderText = "Dtc. Stop Time";
			this.c_NextStopAlt.MinimumWidth = 100;
			this.c_NextStopAlt.Name = "c_NextStopAlt";
			this.c_NextStopAlt.ReadOnly = true;
			this.c_NextStopAlt.Visible = false;
			// 
			// c_Start
			// 
			this.c_Start.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			this.c_Start.DataPropertyName = "Start";
			this.c_Start.HeaderText = "Start Time";
			this.c_Start.MinimumWidth = 100;
			this.c_Start.Name = "c_Start";
			this.c_Start.ReadOnly = true;
			this.c_Start.Visible = false;
			// 
			// c_Stop
			// 
			this.c_Stop.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			this.c_Stop.DataPropertyName = "Stop";
			this.c_Stop.HeaderText = "Stop Time";
			this.c_Stop.MinimumWidth = 100;
			this.c_Stop.Name = "c_Stop";
			this.c_Stop.ReadOnly = true;
			this.c_Stop.Visible = false;
			// 
			// c_Offset
			// 
			this.c_Offset.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			this.c_Offset.DataPropertyName = "Offset";
			this.c_Offset.HeaderText = "Offset";
			this.c_Offset.MinimumWidth = 50;
			this.c_Offset.Name = "c_Offset";
			this.c_Offset.ReadOnly = true;
			this.c_Offset.Visible = false;
			// 
			// c_StopOffset
			// 
			this.c_StopOffset.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			this.c_StopOffset.DataPropertyName = "StopOffset";
			this.c_StopOffset.HeaderText = "Stop Offset";
			this.c_StopOffset.MinimumWidth = 60;
			this.c_StopOffset.Name = "c_StopOffset";
			this.c_StopOffset.ReadOnly = true;
			this.c_StopOffset.Visible = false;
			// 
			// c_Description
			// 
			this.c_Description.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			this.c_Description.DataPropertyName = "Description";
			this.c_Description.HeaderText = "Description";
			this.c_Description.MinimumWidth = 60;
			this.c_Description.Name = "c_Description";
			this.c_Description.ReadOnly = true;
			this.c_Description.Visible = false;
			// 
			// c_Extra
			// 
			this.c_Extra.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			this.c_Extra.DataPropertyName = Resources2.CryptoHelper.DecryptPayloadText(26678);
			this.c_Extra.HeaderText = Resources2.CryptoHelper.DecryptPayloadText(26014);
			this.c_Extra.MinimumWidth = 50;
			this.c_Extra.Name = Resources2.CryptoHelper.DecryptPayloadText(26692);
			this.c_Extra.ReadOnly = true;
			this.c_Extra.Visible = false;
			// 
			// columnMenu
			// 
			this.columnMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuItem_Name,
			this.toolStripMenuItem_NextStart,
			this.toolStripMenuItem_Duration,
			this.toolStripMenuItem_NextStop,
			this.toolStripMenuItem_NextStopAlt,
			this.toolStripMenuItem_Start,
			this.toolStripMenuItem_Stop,
			this.toolStripMenuItem_Offset,
			this.toolStripMenuItem_StopOffset,
			this.toolStripMenuItem_Description,
			this.toolStripMenuItem_Extra});
			this.columnMenu.Name = "columnMenu";
			this.columnMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.columnMenu.Size = new System.Drawing.Size(168, 246);
			this.columnMenu.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.ColumnMenuItemClicked);
			// 
			// toolStripMenuItem_Name
			// 
			this.toolStripMenuItem_Name.Enabled = false;
			this.toolStripMenuItem_Name.Name = "toolStripMenuItem_Name";
			this.toolStripMenuItem_Name.Size = new System.Drawing.Size(167, 22);
			this.toolStripMenuItem_Name.Tag = "0";
			this.toolStripMenuItem_Name.Text = "Name";
			// 
			// toolStripMenuItem_NextStart
			// 
			this.toolStripMenuItem_NextStart.Name = "toolStripMenuItem_NextStart";
			this.toolStripMenuItem_NextStart.Size = new System.Drawing.Size(167, 22);
			this.toolStripMenuItem_NextStart.Tag = "1";
			this.toolStripMenuItem_NextStart.Text = "Next Start Time";
			// 
			// toolStripMenuItem_Duration
			// 
			this.toolStripMenuItem_Duration.Name = "toolStripMenuItem_Duration";
			this.toolStripMenuItem_Duration.Size = new System.Drawing.Size(167, 22);
			this.toolStripMenuItem_Duration.Tag = "2";
			this.toolStripMenuItem_Duration.Text = "Duration";
			// 
			// toolStripMenuItem_NextStop
			// 
			this.toolStripMenuItem_NextStop.Name = "toolStripMenuItem_NextStop";
			this.toolStripMenuItem_NextStop.Size = new System.Drawing.Size(167, 22);
			this.toolStripMenuItem_NextStop.Tag = "3";
			this.toolStripMenuItem_NextStop.Text = "Next Stop Time";
			// 
			// toolStripMenuItem_NextStopAlt
			// 
			this.toolStripMenuItem_NextStopAlt.Name = "toolStripMenuItem_NextStopAlt";
			this.toolStripMenuItem_NextStopAlt.Size = new System.Drawing.Size(167, 22);
			this.toolStripMenuItem_NextStopAlt.Tag = "4";
			this.toolStripMenuItem_NextStopAlt.Text = "Dtc. Stop Time";
			// 
			// toolStripMenuItem_Start
			// 
			this.toolStripMenuItem_Start.Name = "toolStripMenuItem_Start";
			this.toolStripMenuItem_Start.Size = new System.Drawing.Size(167, 22);
			this.toolStripMenuItem_Start.Tag = "5";
			this.toolStripMenuItem_Start.Text = "Start Time";
			// 
			// toolStripMenuItem_Stop
			// 
			this.toolStripMenuItem_Stop.Name = "toolStripMenuItem_Stop";
			this.toolStripMenuItem_Stop.Size = new System.Drawing.Size(167, 22);
			this.toolStripMenuItem_Stop.Tag = "6";
			this.toolStripMenuItem_Stop.Text = "Stop Time";
			// 
			// toolStripMenuItem_Offset
			// 
			this.toolStripMenuItem_Offset.Name = "toolStripMenuItem_Offset";
			this.toolStripMenuItem_Offset.Size = new System.Drawing.Size(167, 22);
			this.toolStripMenuItem_Offset.Tag = "7";
			this.toolStripMenuItem_Offset.Text = "Offset";
			// 
			// toolStripMenuItem_StopOffset
			// 
			this.toolStripMenuItem_StopOffset.Name = "toolStripMenuItem_StopOffset";
			this.toolStripMenuItem_StopOffset.Size = new System.Drawing.Size(167, 22);
			this.toolStripMenuItem_StopOffset.Tag = "8";
			this.toolStripMenuItem_StopOffset.Text = "Stop Offset";
			// 
			// toolStripMenuItem_Description
			// 
			this.toolStripMenuItem_Description.Name = "toolStripMenuItem_Description";
			this.toolStripMenuItem_Description.Size = new System.Drawing.Size(167, 22);
			this.toolStripMenuItem_Description.Tag = "9";
			this.toolStripMenuItem_Description.Text = "Description";
			// 
			// toolStripMenuItem_Extra
			// 
			this.toolStripMenuItem_Extra.Name = Resources2.CryptoHelper.DecryptPayloadText(27674);
			this.toolStripMenuItem_Extra.Size = new System.Drawing.Size(167, 22);
			this.toolStripMenuItem_Extra.Tag = "10";
			this.toolStripMenuItem_Extra.Text = Resources2.CryptoHelper.DecryptPayloadText(27748);
			// 
			// CtrlSchedulerList
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.dataGridView);
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
			this.Name = "CtrlSchedulerList";
			this.Size = new System.Drawing.Size(539, 258);
			((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
			this.columnMenu.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
