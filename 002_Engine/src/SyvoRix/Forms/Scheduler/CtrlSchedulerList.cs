/*
 * Shows an encoder's schedule items in a read-only, single-selection grid whose visible columns
 * and their order come from, and are saved back to, the ingest application settings. The
 * constructor builds the grid from the saved column indexes, wires the grid events and translates
 * headers; BindEncoder later supplies the encoder whose scheduler feeds the rows. Painting and
 * formatting handlers read the scheduler's Items at each row's index to colour rows and to render
 * times, offsets and durations. A header context menu toggles columns, and each toggle or column
 * drag rewrites the saved index list.
 */
namespace SyvoRix.Forms.Scheduler
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Threading;
	using System.Windows.Forms;
	using Elnenor.Forms.Controls;
	using Engine;
	using Engine.Encoding;
	using Engine.Utility.Language;
	using Ingest.Scheduler;
	using Ingest.Services;
	using Resources2;
	
	public partial class CtrlSchedulerList : MtsUserControl
	{
		/// <summary>
		/// True only while the constructor lays out columns, so the display-index handler does not
		/// overwrite the saved settings with half-built state.
		/// </summary>
		bool isLoading;
		IIngestEncoder encoder;
		/// <summary>
		/// Shown in the time columns instead of a date once an item's IsLifeOver is set.
		/// </summary>
		string lifeOverText;
		readonly string dateTimeFormat;
		ContextMenuStrip rowMenu;
		ToolStripMenuItem rowMenuItem;
		
		/// <summary>
		/// Raised with no arguments on a double-click in any cell.
		/// </summary>
		internal event Function RowActivated;
		
		
		
		/// <summary>
		/// Null until BindEncoder has stored an encoder, and also when that encoder has no
		/// scheduler, so each handler checks it before use.
		/// </summary>
		ICaptureScheduler Scheduler
		{
			get
			{
				if (encoder == null)
					return null;
				
				return encoder.Scheduler;
			}
		}
		
		
		
		public CtrlSchedulerList()
		{
			lifeOverText = CryptoHelper.DecryptPayloadText(25670);
			isLoading = true;
			InitializeComponent();
			
			// The time format depends on whether the current culture's short date pattern starts
			// with a given text, compared ignoring case.
			if (Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortDatePattern.StartsWith(CryptoHelper.DecryptPayloadText(25692), StringComparison.InvariantCultureIgnoreCase))
				dateTimeFormat = CryptoHelper.DecryptPayloadText(25698);
			else
				dateTimeFormat = CryptoHelper.DecryptPayloadText(25736);
			
			InitializeRowMenu();
			
			dataGridView.RowPrePaint += new DataGridViewRowPrePaintEventHandler(DataGridViewRowPrePaint);
			dataGridView.CellFormatting += new DataGridViewCellFormattingEventHandler(DataGridViewCellFormatting);
			dataGridView.DataError += new DataGridViewDataErrorEventHandler(DataGridViewDataError);
			dataGridView.MouseDown += new MouseEventHandler(DataGridViewMouseDown);
			dataGridView.ColumnStateChanged += new DataGridViewColumnStateChangedEventHandler(DataGridViewColumnStateChanged);
			dataGridView.CellDoubleClick += new DataGridViewCellEventHandler(DataGridViewCellDoubleClick);
			dataGridView.ColumnDisplayIndexChanged += new DataGridViewColumnEventHandler(DataGridViewColumnDisplayIndexChanged);
			// Every row built from the template gets the single-item row menu as its context menu.
			dataGridView.RowTemplate.ContextMenuStrip = rowMenu;
			
			ApplyLanguage();
			
			// Saved entries are column indexes in display order; an empty list falls back to the
			// first four columns: Name, Next Start, Duration and Next Stop.
			List<int> columnIndexes = ServiceLocator.GetService<IIngestManager>().ApplicationSettings.ElnenorIngest.SchedulerDataGridColumns;
			if (columnIndexes.Count == 0)
				columnIndexes = new List<int>(new int[] { 0, 1, 2, 3 });
			
			// Each listed column is placed at its position in the saved list, and every column is
			// hidden first so only listed ones end up visible.
			DataGridViewColumn[] orderedColumns = new DataGridViewColumn[columnIndexes.Count];
			foreach (DataGridViewColumn column in dataGridView.Columns)
			{
				column.Visible = false;
				int index = column.Index;
				if (columnIndexes.Contains(index))
					orderedColumns[columnIndexes.IndexOf(index)] = column;
			}
			
			// Display indexes are set in list order, and the menu item at the same index as the
			// column is checked, which relies on menu items and grid columns being in the same
			// order.
			for (int i = 0; i < columnIndexes.Count; i++)
			{
				orderedColumns[i].DisplayIndex = i;
				orderedColumns[i].Visible = true;
				((ToolStripMenuItem)columnMenu.Items[orderedColumns[i].Index]).Checked = true;
			}
			
			isLoading = false;
			dataGridView.AutoGenerateColumns = false;
			dataGridView.CreateControl();
		}
		
		
		
		/// <summary>
		/// Builds the per-row context menu with one item whose text is later replaced by
		/// ApplyLanguage when a language provider exists.
		/// </summary>
		void InitializeRowMenu()
		{
			rowMenu = new ContextMenuStrip();
			rowMenuItem = new ToolStripMenuItem();
			rowMenuItem.Click += new EventHandler(RowMenuItemClick);
			rowMenuItem.Text = CryptoHelper.DecryptPayloadText(25774);
			rowMenu.Items.Add(rowMenuItem);
		}
		
		
		
		/// <summary>
		/// Replaces the selected item with a clone: the original is removed from ItemList by name,
		/// and the copy is added back keyed by its own name only if that removal succeeded.
		/// </summary>
		void RowMenuItemClick(object sender, EventArgs e)
		{
			if (Scheduler != null && dataGridView.SelectedRows.Count > 0)
			{
				ScheduleItem item = dataGridView.SelectedRows[0].DataBoundItem as ScheduleItem;
				ScheduleItem copy = item.Clone();
				
				if (Scheduler.ItemList.Remove(item.Name))
					Scheduler.ItemList.Add(new KeyValuePair<ScheduleItem, string>(copy, copy.Name));
			}
		}
		
		
		
		internal void RefreshGrid()
		{
			dataGridView.Refresh();
		}
		
		
		
		/// <summary>
		/// A null encoder or one without a scheduler clears the grid, but the encoder is stored
		/// either way, so Scheduler can then return null.
		/// </summary>
		internal void BindEncoder(IIngestEncoder ingestEncoder)
		{
			if (ingestEncoder == null || ingestEncoder.Scheduler == null)
				dataGridView.DataSource = null;
			else
				dataGridView.DataSource = ingestEncoder.Scheduler.ItemList;
			
			encoder = ingestEncoder;
		}
		
		
		
		/// <summary>
		/// Without a language provider the designer texts stay; otherwise each column header and
		/// its matching menu item receive the same translated text.
		/// </summary>
		void ApplyLanguage()
		{
			IObmenoLanguageProvider languageProvider = ServiceLocator.GetService<IObmenoLanguageProvider>();
			if (languageProvider == null)
				return;
			
			lifeOverText = languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(602), CryptoHelper.DecryptPayloadText(25670));
			toolStripMenuItem_Name.Text = c_Name.HeaderText = languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(25788), CryptoHelper.DecryptPayloadText(25816));
			toolStripMenuItem_NextStart.Text = c_NextStart.HeaderText = languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(25788), CryptoHelper.DecryptPayloadText(25836));
			toolStripMenuItem_Duration.Text = c_Duration.HeaderText = languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(602), CryptoHelper.DecryptPayloadText(25858));
			toolStripMenuItem_NextStop.Text = c_NextStop.HeaderText = languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(25788), CryptoHelper.DecryptPayloadText(25878));
			toolStripMenuItem_NextStopAlt.Text = c_NextStopAlt.HeaderText = languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(25788), CryptoHelper.DecryptPayloadText(25900));
			toolStripMenuItem_Start.Text = c_Start.HeaderText = languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(25788), CryptoHelper.DecryptPayloadText(25920));
			toolStripMenuItem_Stop.Text = c_Stop.HeaderText = languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(25788), CryptoHelper.DecryptPayloadText(25942));
			toolStripMenuItem_Offset.Text = c_Offset.HeaderText = languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(25788), CryptoHelper.DecryptPayloadText(25962));
			toolStripMenuItem_StopOffset.Text = c_StopOffset.HeaderText = languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(25788), CryptoHelper.DecryptPayloadText(25978));
			toolStripMenuItem_Description.Text = c_Description.HeaderText = languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(25788), CryptoHelper.DecryptPayloadText(25996));
			toolStripMenuItem_Extra.Text = c_Extra.HeaderText = languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(25788), CryptoHelper.DecryptPayloadText(26014));
			rowMenuItem.Text = languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(25788), CryptoHelper.DecryptPayloadText(26032));
		}
		
		
		
		/// <summary>
		/// Items that are life-over get a silver background; otherwise the scheduler's active item,
		/// matched by reference, gets a firebrick foreground; all other rows are white on black.
		/// Rows past the end of Scheduler.Items are left alone.
		/// </summary>
		void DataGridViewRowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
		{
			if (encoder == null)
				return;
			
			if (Scheduler == null)
				return;
			
			if (e.RowIndex >= Scheduler.Items.Count)
				return;
			
			Color foreColor = Color.White;
			Color backColor = Color.Black;
			ScheduleItem item = Scheduler.Items[e.RowIndex];
			
			if (item.IsLifeOver)
				backColor = Color.Silver;
			else if ((object)Scheduler.ActiveItem == (object)item)
				foreColor = Color.Firebrick;
			
			dataGridView.Rows[e.RowIndex].DefaultCellStyle.ForeColor = foreColor;
			dataGridView.Rows[e.RowIndex].DefaultCellStyle.BackColor = backColor;
		}
		
		
		
		/// <summary>
		/// Overrides only some columns; others show the bound value unchanged. Rows are matched to
		/// Scheduler.Items by row index.
		/// </summary>
		void DataGridViewCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			if (Scheduler == null)
				return;
			
			if (e.RowIndex >= Scheduler.Items.Count)
				return;
			
			DataGridViewColumn column = dataGridView.Columns[e.ColumnIndex];
			
			if ((object)column == (object)c_Offset)
			{
				// SpecialString returning null means the bound value is kept as the cell text.
				string offsetText = ScheduleItem.SpecialString(Scheduler.Items[e.RowIndex].Offset);
				if (offsetText != null)
					e.Value = offsetText;
			}
			else if ((object)column == (object)c_Duration)
			{
				string durationText = ScheduleItem.SpecialString(Scheduler.Items[e.RowIndex].Duration);
				if (durationText != null)
					e.Value = durationText;
			}
			else if ((object)column == (object)c_NextStart)
			{
				if (Scheduler.Items[e.RowIndex].IsLifeOver)
					e.Value = lifeOverText;
				else
					e.Value = Scheduler.Items[e.RowIndex].NextStart.ToString(dateTimeFormat);
			}
			else if ((object)column == (object)c_NextStopAlt)
			{
				if (Scheduler.Items[e.RowIndex].IsLifeOver)
					e.Value = lifeOverText;
				else
					e.Value = Scheduler.Items[e.RowIndex].NextStop.ToString(dateTimeFormat);
			}
			else if ((object)column == (object)c_Start)
			{
				e.Value = Scheduler.Items[e.RowIndex].Start.ToString(dateTimeFormat);
			}
			else if ((object)column == (object)c_Stop)
			{
				e.Value = Scheduler.Items[e.RowIndex].Stop.ToString(dateTimeFormat);
			}
		}
		
		
		
		/// <summary>
		/// Handling the event, even with an empty body, stops the grid from raising its default
		/// error dialog for bad cell values.
		/// </summary>
		void DataGridViewDataError(object sender, DataGridViewDataErrorEventArgs e)
		{
		}
		
		
		
		/// <summary>
		/// Clicking empty grid space clears the selection; a right-click on a column header opens
		/// the column menu at the pointer.
		/// </summary>
		void DataGridViewMouseDown(object sender, MouseEventArgs e)
		{
			DataGridView.HitTestInfo hitTest = dataGridView.HitTest(e.X, e.Y);
			
			if (hitTest.Type == DataGridViewHitTestType.None)
				dataGridView.ClearSelection();
			
			if (hitTest.Type == DataGridViewHitTestType.ColumnHeader && e.Button == MouseButtons.Right)
				columnMenu.Show(this, e.X, e.Y);
		}
		
		
		
		/// <summary>
		/// Keeps the column menu's check marks in step with visibility, but only for columns whose
		/// Tag holds the menu index; columns without a Tag are ignored.
		/// </summary>
		void DataGridViewColumnStateChanged(object sender, DataGridViewColumnStateChangedEventArgs e)
		{
			if (e.StateChanged == DataGridViewElementStates.Visible)
			{
				if (e.Column.Tag == null)
					return;
				
				int index = (int)e.Column.Tag;
				ToolStripMenuItem menuItem = (ToolStripMenuItem)columnMenu.Items[index];
				menuItem.Checked = e.Column.Visible;
			}
		}
		
		
		
		void DataGridViewCellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			if (RowActivated != null)
				RowActivated();
		}
		
		
		
		/// <summary>
		/// Rebuilds the saved list from visible columns ordered by DisplayIndex; hidden columns
		/// leave null gaps that are skipped, so visible display indexes 0, 1 and 3 save as three
		/// entries.
		/// </summary>
		void DataGridViewColumnDisplayIndexChanged(object sender, DataGridViewColumnEventArgs e)
		{
			if (isLoading)
				return;
			
			DataGridViewColumn[] orderedColumns = new DataGridViewColumn[dataGridView.Columns.Count];
			foreach (DataGridViewColumn column in dataGridView.Columns)
			{
				if (column.Visible)
					orderedColumns[column.DisplayIndex] = column;
			}
			
			List<int> columnIndexes = new List<int>();
			foreach (DataGridViewColumn column in orderedColumns)
			{
				if (column != null)
					columnIndexes.Add(column.Index);
			}
			
			ServiceLocator.GetService<IIngestManager>().ApplicationSettings.ElnenorIngest.SchedulerDataGridColumns = columnIndexes;
		}
		
		
		
		/// <summary>
		/// The menu item's Tag string holds the column index, so Tag "2" toggles the Duration
		/// column.
		/// </summary>
		void ColumnMenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			ToolStripMenuItem menuItem = (ToolStripMenuItem)e.ClickedItem;
			menuItem.Checked = !menuItem.Checked;
			int columnIndex = Convert.ToInt32(menuItem.Tag);
			
			DataGridViewColumn[] orderedColumns = new DataGridViewColumn[dataGridView.Columns.Count];
			foreach (DataGridViewColumn column in dataGridView.Columns)
			{
				if (columnIndex == column.Index)
					column.Visible = menuItem.Checked;
				
				if (column.Visible)
					orderedColumns[column.DisplayIndex] = column;
			}
			
			// Visibility still changes during loading, but the setting is saved only afterwards.
			if (isLoading)
				return;
			
			List<int> columnIndexes = new List<int>();
			foreach (DataGridViewColumn column in orderedColumns)
			{
				if (column != null)
					columnIndexes.Add(column.Index);
			}
			
			ServiceLocator.GetService<IIngestManager>().ApplicationSettings.ElnenorIngest.SchedulerDataGridColumns = columnIndexes;
		}
	}
}
