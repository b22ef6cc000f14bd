/*
 * A WinForms user control that shows a list-valued metadata item as an editable grid bound to a
 * DataTable. Setting Field rebuilds the grid columns and an empty table from the field's column
 * definitions. Setting Metadata and MetadataItem after that binds the item's own table, so grid
 * edits land directly in the item. The add, delete, clear and custom-button actions change the
 * table and publish a MetadataUpdatedEvent through the event hub. Cell edits publish the same
 * event unless one of the loading or adding flags is set. For the mark-point field, a row of
 * buttons read from an XML file beside the executable adds prefilled rows.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Drawing;

using Engine.Utility;
using Engine.Events;

using Ingest.Services;
using Ingest.Events;

using Elnenor.Forms.Controls;

using MLIntegration.Misc;
using MLIntegration.Forms;



namespace MLIntegration.Controls
{
	public class CtrlListMetadata : MtsUserControl, IMetadataItemList
	{
		MLMetadata m_Metadata = null;
		MLField m_Field = null;
		MLMetadataItem m_MetadataItem = null;
		DataTable m_dtData = null;
		bool m_HasChanges = false;
		/// <summary>
		/// True while rows are added by code, so RowsAdded does not copy table values into cells
		/// and CellValueChanged does not publish for each default written.
		/// </summary>
		bool m_AddingNewRow = false;
		/// <summary>
		/// Suppresses change publishing while an item's table is being bound.
		/// </summary>
		bool m_LoadingMetadata = false;
		bool m_ProcessingRowsAdded = false;
		/// <summary>
		/// Custom buttons are read from file only once per control; after that they are rebuilt
		/// only when the edit dialog closes with OK.
		/// </summary>
		bool m_SubButtonsCreated = false;
		ObmenoMetadataCustomButtonCollection m_CustomButtons = null;

		IContainer components = null;
		ObmenoDataGridView m_dgMetadata;
		MtsPanel m_pnlButtons;
		MtsButton m_btnDeleteRow;
		MtsButton m_btnNewRow;
		MtsButton m_btnClear;
		MtsButton m_btnEditCustomButtons;
		MtsPanel m_pnlCustomButtons;


		public CtrlListMetadata()
		{
			InitializeComponent();

			// Only the columns added by addColumn are shown, each matched to a table column
			// through its DataPropertyName.
			m_dgMetadata.AutoGenerateColumns = false;
			m_dgMetadata.IsAccessible = false;

			m_dgMetadata.RowsAdded += new DataGridViewRowsAddedEventHandler(m_dgMetadata_RowsAdded);
			m_dgMetadata.CellValueChanged += new DataGridViewCellEventHandler(m_dgMetadata_CellValueChanged);
		}

		internal MLMetadataItem MetadataItem
		{
			get
			{
				return m_MetadataItem;
			}
			set
			{
				m_MetadataItem = value;

				// Binding happens only once Field, Metadata and MetadataItem are all set, so any
				// order of assignment ends bound.
				listMetadata();
			}
		}

		#region IMetadataItemControl Members

		public bool IsListMetadata
		{
			get
			{
				return true;
			}
		}

		public MLMetadata Metadata
		{
			get
			{
				return m_Metadata;
			}
			set
			{
				m_Metadata = value;

				listMetadata();
			}
		}

		public MLField Field
		{
			get
			{
				return m_Field;
			}
			set
			{
				m_Field = value;

				// Rebuilding binds a fresh empty table and drops any item table shown before, so
				// Field has to be set before Metadata and MetadataItem.
				prepareGrid();
			}
		}

		public void ApplyChanges()
		{
			try
			{
				// Commits a pending cell edit into the bound table; an edit that fails to commit
				// is ignored.
				m_dgMetadata.EndEdit();
			}
			catch
			{
			}
			m_HasChanges = false;
		}

		public void RemoveSelecteds()
		{
			removeSelectedRows();
		}

		public void ClearWindow()
		{
			try
			{
				if (m_dgMetadata.DataSource == null)
				{
					m_dgMetadata.Rows.Clear();
				}
				else
				{
					// Clone copies only the schema, so the grid shows an empty table with the same
					// columns while the item's own table keeps its rows.
					m_dtData = m_dtData.Clone();
					m_dgMetadata.DataSource = m_dtData;
				}
			}
			catch (Exception ex)
			{
				ex.GetType();
			}
		}

		public void AddMetadata(MLMetadataItem metaItem)
		{
		}

		public void RemoveMetadata(MLMetadataItem metaItem)
		{
		}

		public void UpdateItem(MLMetadataItem metaItem)
		{
		}

		#endregion

		private void prepareGrid()
		{
			if (m_Field == null)
			{
				return;
			}

			try
			{
				// Shows or hides the custom-button panel before the columns are rebuilt.
				checkCustomButtons();

				m_dgMetadata.DataSource = null;
				m_dgMetadata.Rows.Clear();
				m_dgMetadata.Columns.Clear();

				m_dtData = MLMetadata.CreateListMetadataValueTable(m_Field);

				for (int i = 0; i < m_Field.Columns.Count; i++)
				{
					addColumn(m_Field.Columns[i]);
				}

				m_dgMetadata.DataSource = m_dtData;
			}
			catch (Exception ex)
			{
				ex.GetType();
			}
		}

		private void addColumn(MLFieldColumn colfield)
		{
			MLField f = colfield.Field;

			MLGridValueColumn col = new MLGridValueColumn();
			col.HeaderText = f.Name;
			col.Tag = colfield;
			col.ReadOnly = colfield.ReadOnly;
			// Binds the column to the table column named by the field's GUID, the same key
			// addNewRow uses when it writes defaults.
			col.DataPropertyName = f.GUID;
			col.Visible = colfield.Visible;

			col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			m_dgMetadata.Columns.Add(col);
		}

		private void checkCustomButtons()
		{
			// Only this field GUID gets the custom-button panel and its edit button.
			if (m_Field.GUID == "Elnenor.Media.MarkPoints")
			{
				if (!m_SubButtonsCreated)
				{
					prepareSubButtons();
				}

				m_btnEditCustomButtons.Visible = true;
				m_pnlCustomButtons.Visible = true;
			}
			else
			{
				m_btnEditCustomButtons.Visible = false;
				m_pnlCustomButtons.Visible = false;
			}
		}

		private void prepareSubButtons()
		{
			m_SubButtonsCreated = true;

			// Handlers are detached before the panel is cleared; the cast holds because this
			// method adds every child of the panel as a CustomButton.
			for (int i = 0; i < m_pnlCustomButtons.Controls.Count; i++)
			{
				((Button)m_pnlCustomButtons.Controls[i]).Click -= new EventHandler(CustomButton_Click);
			}

			m_pnlCustomButtons.Controls.Clear();

			string sFilename = Path.Combine(Application.StartupPath, "MetadataCustomButtons.xml");
			m_CustomButtons = ObmenoSerializationHelper.DeserializeXML_File(sFilename, typeof(ObmenoMetadataCustomButtonCollection), false) as ObmenoMetadataCustomButtonCollection;

			// If the file cannot be deserialized, the panel is left empty.
			if (m_CustomButtons != null)
			{
				int x = 0;

				for (int i = 0; i < m_CustomButtons.Count; i++)
				{
					ObmenoMetadataCustomButton bi = m_CustomButtons[i];

					CustomButton btn = new CustomButton();
					btn.Text = bi.Name;
					btn.ButtonItem = bi;
					btn.Tag = "XC";
					btn.Font = this.Font;
					btn.Height = 22;
					// Widths of 20 or less fall back to 60, so a width of 15 gives 60 and a width
					// of 80 stays 80.
					btn.Width = bi.Width > 20 ? bi.Width : 60;

					// A ColorValue of zero keeps the default background colour.
					if (bi.ColorValue != 0)
					{
						btn.BackColor = Color.FromArgb(bi.ColorValue);
					}

					// Text colour is chosen from the background's brightness: a black background
					// (brightness 0) gets white text.
					if (btn.BackColor.GetBrightness() < 0.5)
					{
						btn.ForeColor = Color.White;
					}
					else
					{
						btn.ForeColor = Color.Black;
					}

					// Buttons are laid out left to right with a 10-pixel gap, so widths of 60 and
					// 80 place them at x = 0 and x = 70.
					btn.Location = new Point(x, 2);
					x += btn.Width + 10;
					btn.Click += new EventHandler(CustomButton_Click);

					m_pnlCustomButtons.Controls.Add(btn);
				}
			}
		}

		private void listMetadata()
		{
			if (m_Field == null || m_MetadataItem ==null || m_Metadata == null)
			{
				return;
			}

			m_LoadingMetadata = true;

			try
			{
				DataTable dt = m_MetadataItem.Value as DataTable;

				if (dt == null)
				{
					// If the item has no table yet, a new empty table built for the field becomes
					// its value, so grid edits write straight into the item. This needs Field to
					// have been set first.
					m_MetadataItem.Value = dt = MLMetadata.CreateListMetadataValueTable(m_Field);
				}
				else
				{
					// Marks existing rows as unchanged, so later edits show up as changes against
					// the loaded state.
					dt.AcceptChanges();
				}

				m_dtData = dt;
				m_dtData.AcceptChanges();
				m_dgMetadata.DataSource = m_dtData;
			}
			catch (Exception ex)
			{
				ex.GetType();
			}

			m_LoadingMetadata = false;
		}

		private DataGridViewRow addNewRow()
		{
			if (m_Field == null || m_MetadataItem == null)
			{
				return null;
			}

			try
			{
				m_AddingNewRow = true;

				DataRow dr = m_dtData.NewRow();
				m_dtData.Rows.Add(dr);
				// The grid row returned is the last visible one, read immediately after the table
				// row is added.
				DataGridViewRow row = m_dgMetadata.Rows[m_dgMetadata.Rows.GetLastRow(DataGridViewElementStates.Visible)];

				for (int i = 0; i < m_Field.Columns.Count; i++)
				{
					MLFieldColumn colField = m_Field.Columns[i];

					if (!String.IsNullOrEmpty(colField.DefaultValue))
					{
						try
						{
							object value = null;
							MLDataTypeInfo dataInfo = MLDataTypeInfo.Create(colField.Field);
						
							// A default may be an expression evaluated against the metadata; if
							// evaluation fails, the literal default text is parsed instead.
							if (m_Metadata.Evaluate(colField.Field, colField.DefaultValue, out value))
							{
								dr[colField.Field.GUID] = dataInfo.ParseFormattedValue(value);
							}
							else
							{
								dr[colField.Field.GUID] = dataInfo.ParseFormattedValue(colField.DefaultValue);
							}
						}
						catch
						{
						}
					}
				}

				m_AddingNewRow = false;

				return row;
			}
			catch (Exception ex)
			{
				ex.GetType();
			}

			return null;
		}

		private void removeSelectedRows()
		{
			if (m_Field == null || m_MetadataItem == null)
			{
				return;
			}

			try
			{
				// Selected rows are copied first because removing table rows changes the
				// SelectedRows collection while it is being read.
				List<DataGridViewRow> lRows = new List<DataGridViewRow>(m_dgMetadata.SelectedRows.Count);

				for (int i = 0; i < m_dgMetadata.SelectedRows.Count; i++)
				{
					lRows.Add(m_dgMetadata.SelectedRows[i]);
				}

				foreach (DataGridViewRow row in lRows)
				{
					// Uses the grid row's index as the index into the table rows.
					m_dtData.Rows.RemoveAt(row.Index);
				}

				ServiceLocator.GetService<IEventHub>().Publish<MetadataUpdatedEvent>(new MetadataUpdatedEvent(m_Metadata.Profile, m_MetadataItem), InvokeOption.Default);
			}
			catch (Exception ex)
			{
				ex.GetType();
			}
		}

		private void remaoveAll()
		{
			if (m_Field == null || m_MetadataItem == null)
			{
				return;
			}

			try
			{
				m_dtData.Rows.Clear();
				ServiceLocator.GetService<IEventHub>().Publish<MetadataUpdatedEvent>(new MetadataUpdatedEvent(m_Metadata.Profile, m_MetadataItem), InvokeOption.Default);
			}
			catch (Exception ex)
			{
				ex.GetType();
			}
		}

		private void m_btnNewRow_Click(object sender, EventArgs e)
		{
			addNewRow();
			// Publishes even when addNewRow returned null.
			ServiceLocator.GetService<IEventHub>().Publish<MetadataUpdatedEvent>(new MetadataUpdatedEvent(m_Metadata.Profile, m_MetadataItem), InvokeOption.Default);
		}

		private void m_btnDeleteRow_Click(object sender, EventArgs e)
		{
			removeSelectedRows();
		}

		private void m_btnClear_Click(object sender, EventArgs e)
		{
			remaoveAll();
		}

		private void m_btnEditCustomButtons_Click(object sender, EventArgs e)
		{
			FrmEditCustomButtons frm = new FrmEditCustomButtons();

			if (frm.ShowDialog(this.FindForm()) == DialogResult.OK)
			{
				prepareSubButtons();
			}
		}

		private void CustomButton_Click(object sender, EventArgs e)
		{
			ObmenoMetadataCustomButton bi = ((CustomButton)sender).ButtonItem;

			DataGridViewRow row = addNewRow();

			if (row == null)
			{
				return;
			}

			// addNewRow has already reset the flag, so it is raised again to keep the two writes
			// below from publishing one event each; a single event follows.
			m_AddingNewRow = true;

			DataRow dr = ((DataRowView)row.DataBoundItem).Row;

			dr["Elnenor.Media.MarkPointType"] = bi.TypeName;
			dr["Elnenor.Media.Description"] = bi.Description;

			ServiceLocator.GetService<IEventHub>().Publish<MetadataUpdatedEvent>(new MetadataUpdatedEvent(m_Metadata.Profile, m_MetadataItem), InvokeOption.Default);

			m_AddingNewRow = false;
		}

		/// <summary>
		/// Gives every new grid cell the data type info of its column's field. For rows that
		/// already hold data, it also copies the table value into the cell, reading the table
		/// column at the grid column's position i.
		/// </summary>
		void m_dgMetadata_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
		{
			m_ProcessingRowsAdded = true;

			for (int r = 0; r < e.RowCount; r++)
			{
				DataGridViewRow row = m_dgMetadata.Rows[e.RowIndex + r];

				for (int i = 0; i < row.Cells.Count; i++)
				{
					MLFieldColumn colField = m_dgMetadata.Columns[i].Tag as MLFieldColumn;

					if (colField != null)
					{
						object value = null;

						// Skipped while code is adding a row, so the defaults that addNewRow
						// writes are not overwritten.
						if (!m_AddingNewRow && m_dtData != null && e.RowIndex + r < m_dtData.Rows.Count)
						{
							value = m_dtData.Rows[e.RowIndex + r][i];
						}

						MLGridValueCell cell = (MLGridValueCell)row.Cells[i];
						cell.DataTypeInfo = MLDataTypeInfo.Create(colField.Field);

						if (value != null)
						{
							cell.Value = value;
						}
					}
				}
			}

			m_ProcessingRowsAdded = false;
		}

		void m_dgMetadata_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			// Only user edits publish; changes made while binding, while adding rows or inside
			// RowsAdded are ignored.
			if (m_ProcessingRowsAdded || m_AddingNewRow || m_LoadingMetadata)
			{
				return;
			}

			if (m_Field == null || m_MetadataItem == null || m_Metadata == null)
			{
				return;
			}

			ServiceLocator.GetService<IEventHub>().Publish<MetadataUpdatedEvent>(new MetadataUpdatedEvent(m_Metadata.Profile, m_MetadataItem), InvokeOption.Default);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Users cannot add or delete rows in the grid directly, so rows change only through the
		/// buttons; single full-row selection means delete removes at most one row.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_dgMetadata = new ObmenoDataGridView();
			this.m_pnlButtons = new MtsPanel();
			this.m_pnlCustomButtons = new MtsPanel();
			this.m_btnEditCustomButtons = new MtsButton();
			this.m_btnClear = new MtsButton();
			this.m_btnDeleteRow = new MtsButton();
			this.m_btnNewRow = new MtsButton();
			((ISupportInitialize)(this.m_dgMetadata)).BeginInit();
			this.m_pnlButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_dgMetadata
			// 
			this.m_dgMetadata.AllowUserToAddRows = false;
			this.m_dgMetadata.AllowUserToDeleteRows = false;
			this.m_dgMetadata.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.m_dgMetadata.Dock = DockStyle.Fill;
			this.m_dgMetadata.EditMode = DataGridViewEditMode.EditOnEnter;
			this.m_dgMetadata.Location = new Point(0, 0);
			this.m_dgMetadata.MultiSelect = false;
			this.m_dgMetadata.Name = "m_dgMetadata";
			this.m_dgMetadata.RowHeadersVisible = false;
			this.m_dgMetadata.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.m_dgMetadata.Size = new Size(797, 129);
			this.m_dgMetadata.TabIndex = 0;
			// 
			// m_pnlButtons
			// 
			this.m_pnlButtons.Controls.Add(this.m_pnlCustomButtons);
			this.m_pnlButtons.Controls.Add(this.m_btnEditCustomButtons);
			this.m_pnlButtons.Controls.Add(this.m_btnClear);
			this.m_pnlButtons.Controls.Add(this.m_btnDeleteRow);
			this.m_pnlButtons.Controls.Add(this.m_btnNewRow);
			this.m_pnlButtons.Dock = DockStyle.Bottom;
			this.m_pnlButtons.Location = new Point(0, 129);
			this.m_pnlButtons.Name = "m_pnlButtons";
			this.m_pnlButtons.Size = new Size(797, 26);
			this.m_pnlButtons.TabIndex = 1;
			// 
			// m_pnlCustomButtons
			// 
			this.m_pnlCustomButtons.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.m_pnlCustomButtons.Location = new Point(160, 0);
			this.m_pnlCustomButtons.Name = "m_pnlCustomButtons";
			this.m_pnlCustomButtons.Size = new Size(636, 26);
			this.m_pnlCustomButtons.TabIndex = 4;
			// 
			// m_btnEditCustomButtons
			// 
			this.m_btnEditCustomButtons.Font = new Font("Tahoma", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(162)));
			this.m_btnEditCustomButtons.Image = global::MLIntegration.Properties.Resources.settings;
			this.m_btnEditCustomButtons.Location = new Point(121, 2);
			this.m_btnEditCustomButtons.Name = "m_btnEditCustomButtons";
			this.m_btnEditCustomButtons.Size = new Size(31, 22);
			this.m_btnEditCustomButtons.TabIndex = 3;
			this.m_btnEditCustomButtons.UseVisualStyleBackColor = true;
			this.m_btnEditCustomButtons.Visible = false;
			this.m_btnEditCustomButtons.Click += new EventHandler(this.m_btnEditCustomButtons_Click);
			// 
			// m_btnClear
			// 
			this.m_btnClear.Font = new Font("Tahoma", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(162)));
			this.m_btnClear.Image = global::MLIntegration.Properties.Resources.clear;
			this.m_btnClear.Location = new Point(80, 2);
			this.m_btnClear.Name = "m_btnClear";
			this.m_btnClear.Size = new Size(31, 22);
			this.m_btnClear.TabIndex = 2;
			this.m_btnClear.UseVisualStyleBackColor = true;
			this.m_btnClear.Click += new EventHandler(this.m_btnClear_Click);
			// 
			// m_btnDeleteRow
			// 
			this.m_btnDeleteRow.Font = new Font("Tahoma", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(162)));
			this.m_btnDeleteRow.Image = global::MLIntegration.Properties.Resources.remove;
			this.m_btnDeleteRow.Location = new Point(35, 2);
			this.m_btnDeleteRow.Name = "m_btnDeleteRow";
			this.m_btnDeleteRow.Size = new Size(31, 22);
			this.m_btnDeleteRow.TabIndex = 1;
			this.m_btnDeleteRow.UseVisualStyleBackColor = true;
			this.m_btnDeleteRow.Click += new EventHandler(this.m_btnDeleteRow_Click);
			// 
			// m_btnNewRow
			// 
			this.m_btnNewRow.Font = new Font("Tahoma", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(162)));
			this.m_btnNewRow.Image = global::MLIntegration.Properties.Resources.add;
			this.m_btnNewRow.Location = new Point(0, 2);
			this.m_btnNewRow.Name = "m_btnNewRow";
			this.m_btnNewRow.Size = new Size(31, 22);
			this.m_btnNewRow.TabIndex = 0;
			this.m_btnNewRow.UseVisualStyleBackColor = true;
			this.m_btnNewRow.Click += new EventHandler(this.m_btnNewRow_Click);
			// 
			// CtrlListMetadata
			// 
			this.AutoScaleDimensions = new SizeF(7F, 14F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.m_dgMetadata);
			this.Controls.Add(this.m_pnlButtons);
			this.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(162)));
			this.Name = "CtrlListMetadata";
			this.Size = new Size(797, 155);
			((ISupportInitialize)(this.m_dgMetadata)).EndInit();
			this.m_pnlButtons.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Carries its configuration item, so the click handler knows which type and description to
		/// write into the new row.
		/// </summary>
		private class CustomButton : Button
		{
			public ObmenoMetadataCustomButton ButtonItem { get; set; }
		}
	}
}
