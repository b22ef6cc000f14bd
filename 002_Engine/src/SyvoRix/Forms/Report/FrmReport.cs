/*
 * Shows event reports from a report repository in a read-only grid. `_oldest` is the cutoff time
 * and `_showErrors` picks which repository query runs. Every reload goes through
 * `UpdateEventsGrid`, which replaces the bound list. The grid formats icons, re-syncs sorting with
 * the list, and scrolls to the top as rows arrive. A row context menu works on the single selected
 * row: jump, remove, copy, and switching between the two query modes. The text box filters the
 * bound list when Enter is pressed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using Engine.Controls;
using Engine.Resource;
using Engine.Utility.Language;
using Elnenor.Forms;
using Elnenor.Forms.Controls;
using MI2Database;
using Elnenor.Ingest.Db;
using Elnenor.Ingest;
using Engine;

namespace SyvoRix.Forms.Report
{
	public partial class FrmReport : FrmBase
	{
		#region Construction destruction

        /// <summary>
        /// Adds the visible style to the creation parameters, so the handle that the constructor
        /// forces into existence is created already visible; the designer sets `TopLevel` to false,
        /// so this is a child window.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.Style |= 0x10000000; // WS_VISIBLE
                return cp;
            }
        }

        public FrmReport(FrmMain _frmMain, IObmenoLanguageProvider lang, IReportRepository reportRep, IIngestManager mng)
            : base(_frmMain)
        {
            // Must run first, because every line below writes to controls that it creates.
            InitializeComponent();

            _lang = lang;

            _report = reportRep;

            _manager = mng;

            // The order of adds is the icon index used by `dgvEvents_CellFormatting`: 0 error, 1
            // warning, 2 info.
            _images = new List<Image>(3);

            _images.Add(MI2ResourceManager.FromResourcePath("Icons16.ErrorIcon.png"));
            _images.Add(MI2ResourceManager.FromResourcePath("Icons16.WarningIcon.png"));
            _images.Add(MI2ResourceManager.FromResourcePath("Icons16.InfoIcon.png"));

            // Make sure strings are updated
            UpdatePropertiesWithLanguage();

            // Specify right render
            eventContextMenu.Renderer = new ElnenorToolStripRender();

            // Turned off before the first binding, so only the four designer columns appear and no
            // column is generated per `EventReport` property.
            dgvEvents.AutoGenerateColumns = false;

            _oldest = _report.StartupTime;

            _showErrors = false;
            
            // `_oldest` is the startup time and `_showErrors` is false, so the first view uses
            // `ReportsAfterNoInfo` since startup. The `Sorted` and `RowsAdded` handlers are
            // attached afterwards, so this first binding does not trigger them.
            UpdateEventsGrid();

            // Force sort refresh
            dgvEvents.Sorted += dgvEvents_Sorted;

            // On rows added, scroll to first row, if available
            dgvEvents.RowsAdded += dgvEvents_RowsAdded;

            // Show the filter placeholder text
            txtFilter.ShowEmptyText = true;

            // Force handle creation
            this.CreateHandle();

            // Create the grid control
            this.dgvEvents.CreateControl();
        }

		#endregion	
		#region Language Management

		/// <summary>
		/// Update labels
		/// </summary>
        private void UpdatePropertiesWithLanguage()
		{
			// Update language
			IObmenoLanguageProvider lang = _lang;
			if (lang != null)
			{
                IconColumn.HeaderText = lang.GetStatement("FrmReport", "IconColumnLabel");

                this.dateColumn.HeaderText = lang.GetStatement("General", "Date");
                this.descriptionColumn.HeaderText = lang.GetStatement("General", "Description");
                this.sourceColumn.HeaderText = lang.GetStatement("General", "Source");
                this.gotoEvent.Text = lang.GetStatement("FrmReport", "JumpMenu");
                this.toolStripMenuItem2.Text = lang.GetStatement("FrmReport", "ShowUnjustifiedMenu");
                this.toolStripMenuItem3.Text = lang.GetStatement("FrmReport", "ShowAllMenu");

                this.removeEvent.Text = lang.GetStatement("FrmReport", "RemoveMenu");
                this.copyEvent.Text = lang.GetStatement("General", "Copy");
                this.txtFilter.EmptyText = lang.GetStatement("FrmReport", "FilterBox");
			}
		}

		#endregion
		/// <summary>
		/// Moves the cutoff and reloads; any filter text or removed rows are lost, because a new
		/// list is bound.
		/// </summary>
		public void ResetData(DateTime oldest)
		{
			_oldest = oldest;

			UpdateEventsGrid();
		}

        private void dgvEvents_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // For the icon column, the bound value is an index into `_images` and must be 0, 1 or
            // 2; the cell receives the `Image` itself.
            if (this.dgvEvents.Columns[e.ColumnIndex].DataPropertyName == "Icon")
            {
                e.Value = _images[
                    Convert.ToInt32(e.Value)
                ];
                e.FormattingApplied = true;
            }
        }

        private void txtFilter_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter hands the raw text to the bound list's own filter; it is not applied to the
            // grid, and it is dropped at the next reload.
            if (e.KeyCode == Keys.Return)
            {
                (_events as IBindingListView).Filter = txtFilter.Text;
            }
        }

        private void dgvEvents_Sorted(object sender, EventArgs e)
        {
            IBindingList list = _events;

            // Column names equal their data property names (Icon, ReportDate, Description,
            // Address), so the list's sort property can be looked up as a grid column. The grid is
            // re-sorted only when its column or direction differs from the list's.
            if (this.dgvEvents.Columns[list.SortProperty.Name] != dgvEvents.SortedColumn ||
                !((list.SortDirection == System.ComponentModel.ListSortDirection.Ascending &&
                this.dgvEvents.SortOrder == SortOrder.Ascending) ||
                (list.SortDirection == System.ComponentModel.ListSortDirection.Descending &&
                this.dgvEvents.SortOrder == SortOrder.Descending)))
            {
                this.dgvEvents.Sort(this.dgvEvents.Columns[list.SortProperty.Name], list.SortDirection);
            }
        }

        private void dgvEvents_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            try
            {
                // Any exception from setting the scroll position is swallowed, so adding rows
                // never fails because of scrolling.
                dgvEvents.FirstDisplayedScrollingRowIndex = 0;
            }
            catch { }
        }

        private void gotoEvent_Click(object sender, EventArgs e)
        {
            EventReport report = dgvEvents.SelectedRows[0].DataBoundItem as EventReport;

            // One second before the selected report's date, so that report and everything after it
            // fall past the new cutoff.
            _oldest = report.ReportDate - new TimeSpan(0, 0, 1);

            UpdateEventsGrid();
        }

        /// <summary>
        /// Binds the events since _oldest: all of them, or without the information entries while
        /// only the errors to explain are shown.
        /// </summary>
        private void UpdateEventsGrid()
        {
            // `_showErrors` true loads every report after `_oldest`; false uses the query that
            // leaves out the information entries.
            _events = _showErrors ? _report.ReportsAfter(_oldest) : _report.ReportsAfterNoInfo(_oldest);
            (_events as ISynchronizable).Invoker = this;
            dgvEvents.DataSource = _events;
        }

        /// <summary>Takes the selected event off the list; the database keeps it.</summary>
        private void removeEvent_Click(object sender, EventArgs e)
        {
            _events.Remove(dgvEvents.SelectedRows[0].DataBoundItem as EventReport);
        }

        private void filterUnjustifiedErrors_Click(object sender, EventArgs e)
        {
            _showErrors = false;

            UpdateEventsGrid();
        }

        private void filterErrors_Click(object sender, EventArgs e)
        {
            _showErrors = true;
            
            UpdateEventsGrid();
        }

        private void copyEvent_Click(object sender, EventArgs e)
        {
            // Cells are read in column index order using raw values, so the icon cell contributes
            // its number rather than the image. For example, cells 0, a date, "Disk full" and "A1"
            // give "0\t<date>\tDisk full\tA1".
            EventReport report = dgvEvents.SelectedRows[0].DataBoundItem as EventReport;
            string text = "";
            for (int l = 0; l < dgvEvents.SelectedRows[0].Cells.Count; l++)
            {
                if (dgvEvents.SelectedRows[0].Cells[l].Value != null)
                {
                    text += dgvEvents.SelectedRows[0].Cells[l].Value.ToString() + "\t";
                }
            }
            if (text.Length > 0)
            {
                // Drops the trailing tab left by the last appended value.
                text = text.Remove(text.Length - 1, 1);
            }
            Clipboard.SetText(text, TextDataFormat.Text);
        }

        private void dgvEvents_RowContextMenuStripNeeded(object sender, DataGridViewRowContextMenuStripNeededEventArgs e)
        {
            // Each row menu is forced to the same renderer that the constructor set on
            // `eventContextMenu`.
            if (e.ContextMenuStrip.Renderer == null || !(e.ContextMenuStrip.Renderer is ElnenorToolStripRender))
                e.ContextMenuStrip.Renderer = new ElnenorToolStripRender();

            DataGridViewRow row = dgvEvents.Rows[e.RowIndex];
            // Makes the right-clicked row the only selection, because every menu action reads
            // `SelectedRows[0]`. Deselecting shrinks the collection, so the loop always clears
            // index 0.
            if (!row.Selected)
            {
                while (dgvEvents.SelectedRows.Count > 0)
                {
                    dgvEvents.SelectedRows[0].Selected = false;
                }
                row.Selected = true;
            }
        }

        private void eventContextMenu_Opening(object sender, CancelEventArgs e)
        {
            if (eventContextMenu.Renderer == null || !(eventContextMenu.Renderer is ElnenorToolStripRender))
                eventContextMenu.Renderer = new ElnenorToolStripRender();

            // Only the item that switches to the other mode is shown: "Show All Errors" while
            // `_showErrors` is false, and the other one while it is true.
            toolStripMenuItem2.Visible = _showErrors;
            toolStripMenuItem3.Visible = !_showErrors;
        }

        private void dgvEvents_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A row index of -1 is the column header; double-clicking it opens nothing.
            if (e.RowIndex < 0)
                return;

            EventReport report = this.dgvEvents.Rows[e.RowIndex].DataBoundItem as EventReport;

            // The details form is modal and is disposed as soon as it closes.
            FrmReportDetails frmSystemReportDetails = new FrmReportDetails(report);
            frmSystemReportDetails.ShowDialog();
            frmSystemReportDetails.Dispose();
        }

        private void dgvEvents_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Grid binding errors are not thrown; instead they are logged through the repository
            // with localized title and detail texts.
            e.ThrowException = false;
            _report.Error(_lang.GetStatement("FrmReport", "TableLoadError"), String.Format(_lang.GetStatement("General", "ErrorDetails"), e.Exception.Message));
        }
	}
}
