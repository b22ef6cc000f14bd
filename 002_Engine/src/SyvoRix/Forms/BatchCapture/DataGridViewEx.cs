/*
 * Shows a capture list as an editable grid with timecode columns and a status-colored row number
 * column. The constructor builds a fixed set of columns and a table of named cell styles. The
 * CaptureList setter binds the list, maps each column to an item property and subscribes to
 * ListChanged so the row-number cell is recolored when an item's status changes. Key handling adds
 * Enter-to-edit, Delete-to-reset and an in-grid copy/paste. The internal helpers act once per row
 * that holds any selected cell.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Elnenor.Forms.Controls;
using System.Windows.Forms;
using Ingest.Batch.BatchCapture;
using System.ComponentModel;
using Engine.Controls.TimeCodeInput;

namespace SyvoRix.Forms.BatchCapture
{
    public class DataGridViewEx : ObmenoDataGridView
    {
        Keys _lastKeysDown;
        /// <summary>
        /// Set by every cell value change and cleared when a cell edit ends.
        /// </summary>
        bool HasUnsavedChanges;
        /// <summary>
        /// Holds the cell itself, not a copy of its value, so a paste writes whatever that cell
        /// contains at paste time.
        /// </summary>
        DataGridViewCell _copiedCell = null;
        CaptureList _captureList;
        /// <summary>
        /// Styles looked up by name; the status keys match the status strings, except "Fault",
        /// which has no entry of its own and reuses "Idle".
        /// </summary>
        Dictionary<string, DataGridViewCellStyle> CellStyles = new Dictionary<string, DataGridViewCellStyle>();
        TimecodeInputColumn _tcColIn;
        TimecodeInputColumn _tcColOut;
        TimecodeInputColumn _tcColDuration;
        /// <summary>
        /// Serializes rebinding in the CaptureList setter against the ListChanged handler.
        /// </summary>
        object _syncObj = new object();
        /// <summary>
        /// Reaches the timecode columns only when the Framerate setter runs; the constructor does
        /// not push it.
        /// </summary>
        double _fps = 25.0;
        /// <summary>
        /// Resolved during field initialization, which runs before the constructor body, so the
        /// header texts below can use it.
        /// </summary>
        Engine.Utility.Language.IObmenoLanguageProvider _lang = Ingest.Services.ServiceLocator.GetService<Engine.Utility.Language.IObmenoLanguageProvider>();

        public DataGridViewEx()
        {
            // Columns are created here and bound later by DataPropertyName, so binding a list must
            // not add its own columns.
            AutoGenerateColumns = false;
            AllowUserToDeleteRows = true;
            AllowUserToAddRows = false;
            RowHeadersVisible = true;
            AllowUserToResizeRows = false;
            BorderStyle = BorderStyle.FixedSingle;
            RowHeadersWidth = 24;
            RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;

            // Main styles
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            style.SelectionBackColor = Color.FromArgb(214, 224, 244);
            style.SelectionForeColor = Color.Brown;
            CellStyles.Add("normal", style);
            style = new DataGridViewCellStyle();
            style.SelectionBackColor = Color.FromArgb(214, 224, 244);
            style.SelectionForeColor = Color.Brown;
            CellStyles.Add("linkMAM", style);
            style = new DataGridViewCellStyle();
            style.SelectionBackColor = Color.FromArgb(214, 224, 244);
            style.SelectionForeColor = Color.Brown;
            style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            CellStyles.Add("linkFile", style);
            style = new DataGridViewCellStyle();
            style.Font = new Font("Tahoma", 7, FontStyle.Bold);
            style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            style.SelectionBackColor = Color.FromArgb(214, 224, 244);
            style.SelectionForeColor = Color.Brown;
            CellStyles.Add("rowId", style);
            style = new DataGridViewCellStyle();
            style.BackColor = SystemColors.ButtonFace;
            style.Font = new Font("Tahoma", 7);
            style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            style.SelectionBackColor = SystemColors.ButtonFace;
            style.SelectionForeColor = Color.Brown;
            CellStyles.Add("readonly", style);

            // Status styles
            DataGridViewCellStyle styleStatus = (DataGridViewCellStyle)style.Clone();
            styleStatus.BackColor = Color.Red;
            styleStatus.SelectionBackColor = styleStatus.BackColor;
            CellStyles.Add("Idle", styleStatus);

            styleStatus = (DataGridViewCellStyle)style.Clone();
            styleStatus.BackColor = Color.FromArgb(230, 255, 214);
            styleStatus.SelectionBackColor = styleStatus.BackColor;
            CellStyles.Add("Busy", styleStatus);

            styleStatus = (DataGridViewCellStyle)style.Clone();
            styleStatus.BackColor = Color.FromArgb(255, 192, 112);
            styleStatus.SelectionBackColor = styleStatus.BackColor;
            CellStyles.Add("Done", styleStatus);

            styleStatus = (DataGridViewCellStyle)style.Clone();
            styleStatus.BackColor = Color.FromArgb(255, 247, 194);
            styleStatus.SelectionBackColor = styleStatus.BackColor;
            CellStyles.Add("Stopped", styleStatus);

            // ID
            DataGridViewColumn col = null;
            col = new DataGridViewTextBoxColumn();
            col.Name = "ColId";
            col.HeaderText = "";
            col.Width = 20;
            col.Resizable = DataGridViewTriState.False;
            col.ReadOnly = true;
            col.Frozen = true;
            // This is only the default: UpdateCellColoring replaces the Style of each row-number
            // cell according to its row's status.
            col.DefaultCellStyle = CellStyles["readonly"];
            Columns.Add(col);

            // Check
            col = new DataGridViewCheckBoxColumn(false);
            col.Name = "ColCheck";
            col.HeaderText = "";
            col.Resizable = DataGridViewTriState.False;
            col.Width = 20;
            col.DefaultCellStyle = CellStyles["linkFile"];

            Columns.Add(col);

            // TC IN
            col = new TimecodeInputColumn();
            col.Name = "ColTcIn";
            col.HeaderText = _lang.GetStatement("CaptureGrid", "TcIn");
            col.Resizable = DataGridViewTriState.False;
            col.Width = 110;
            col.DefaultCellStyle = CellStyles["normal"];
            // Kept so that Framerate and IsDropFrame can reach the three timecode columns without
            // a lookup by name.
            _tcColIn = (TimecodeInputColumn)col;
            Columns.Add(col);

            // TC OUT
            col = new TimecodeInputColumn();
            col.Name = "ColTcOut";
            col.HeaderText = _lang.GetStatement("CaptureGrid", "TcOut");
            col.Resizable = DataGridViewTriState.False;
            col.Width = 110;
            col.DefaultCellStyle = CellStyles["normal"];
            _tcColOut = (TimecodeInputColumn)col;
            Columns.Add(col);

            // LINK
            col = new DataGridViewCheckBoxColumn();
            col.Name = "CollinkFile";
            col.HeaderText = _lang.GetStatement("CaptureGrid", "LinkAfterCapture");
            col.Resizable = DataGridViewTriState.False;
            col.Width = 25;
            col.DefaultCellStyle = CellStyles["linkFile"];
            Columns.Add(col);

            // DURATION
            col = new TimecodeInputColumn();
            col.Name = "ColDuration";
            col.HeaderText = _lang.GetStatement("CaptureGrid", "Duration");
            col.Resizable = DataGridViewTriState.False;
            col.Width = 110;
            col.DefaultCellStyle = CellStyles["normal"];
            _tcColDuration = (TimecodeInputColumn)col;
            Columns.Add(col);

            // CLIP PROXY PATH
            col = new DataGridViewTextBoxColumn();
            col.Name = "ColClipProxyPath";
            col.HeaderText = _lang.GetStatement("CaptureGrid", "ColFile");
            col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            col.DefaultCellStyle = CellStyles["linkMAM"];
            Columns.Add(col);

            // CLIP PROXY EXTENSION
            col = new DataGridViewColumn(new Engine.Controls.DataGridViewTextBoxCellEx());
            col.Name = "ColclipProxyExtension";
            col.HeaderText = _lang.GetStatement("CaptureGrid", "ClipProxyExtension");
            col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            col.DefaultCellStyle = CellStyles["linkMAM"];
            Columns.Add(col);

            // TRANSCODE
            col = new DataGridViewTextBoxColumn();
            col.Name = "ColClipTranscodeStatus";
            col.HeaderText = _lang.GetStatement("CaptureGrid", "ColTranscode");
            col.Width = 120;
            col.DefaultCellStyle = CellStyles["linkMAM"];
            Columns.Add(col);

            // STATUS
            col = new DataGridViewTextBoxColumn();
            col.Name = "ColStatus";
            col.HeaderText = _lang.GetStatement("CaptureGrid", "Status");
            col.Width = 80;
            col.ReadOnly = true;
            col.Resizable = DataGridViewTriState.False;
            col.DefaultCellStyle = CellStyles["rowId"];
            Columns.Add(col);
        }

        /// <summary>
        /// The row-number column is not bound; its text is the 1-based row index computed at
        /// display time, so row index 4 shows "5". Formatting it also recolors it from the row's
        /// ColStatus value, so the color follows the status even without a ListChanged event.
        /// </summary>
        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            if (Columns[e.ColumnIndex].Name == "ColId")
            {
                e.Value = (e.RowIndex + 1).ToString();
                e.FormattingApplied = true;
                string status = Rows[e.RowIndex].Cells["ColStatus"].Value as string;
                UpdateCellColoring(this[e.ColumnIndex, e.RowIndex], status);
            }
            else
                base.OnCellFormatting(e);
        }

        /// <summary>
        /// Enter opens the current cell for editing and returns before base handling, so the
        /// default move to the next row does not happen when cells are selected. Delete, Ctrl+C and
        /// Ctrl+V run their own step and then fall through to base handling.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            this._lastKeysDown = e.KeyCode;
            if (e.KeyCode == Keys.Return)
            {
                if (this.SelectedCells.Count > 0)
                {
                    this.BeginEdit(false);
                    return;
                }
            }
            else if (e.KeyCode == Keys.Delete && e.Modifiers == 0)
            {
                // Each selected cell is reset to its column's default new-row value; other
                // read-only cells are left alone.
                foreach (DataGridViewCell c in this.SelectedCells)
                {
                    string colName = Columns[c.ColumnIndex].Name;
                    // The status column is tested before the read-only check, so its read-only
                    // flag does not stop the reset; only "Busy", "Idle" and "Fault" are cleared,
                    // while "Done" and "Stopped" are kept.
                    if (colName == "ColStatus" && c.Value != null)
                    {
                        if (c.Value.ToString() == "Busy" || c.Value.ToString() == "Idle" || c.Value.ToString() == "Fault")
                        {
                            c.Value = c.DefaultNewRowValue;
                        }
                    }
                    else if (!c.ReadOnly)
                    {
                        c.Value = c.DefaultNewRowValue;
                    }
                }
            }
            else if (e.KeyCode == Keys.C && e.Modifiers == Keys.Control)
            {
                // Only one cell is kept: the last one this loop visits.
                foreach (DataGridViewCell c in this.SelectedCells)
                {
                    this._copiedCell = c;
                }
            }
            else if (e.KeyCode == Keys.V && e.Modifiers == Keys.Control)
            {
                if (this._copiedCell == null)
                    return;
                foreach (DataGridViewCell c in this.SelectedCells)
                {
                    // A paste lands only where the value type matches the copied cell and the
                    // target is editable; copying TcIn onto a checkbox cell does nothing.
                    if (this._copiedCell.ValueType == c.ValueType && !c.ReadOnly)
                        c.Value = this._copiedCell.Value;
                }
            }
            base.OnKeyDown(e);
        }

        protected override void OnCellEndEdit(DataGridViewCellEventArgs e)
        {
            // Any finished edit clears the flag, whether or not the value changed.
            if (HasUnsavedChanges)
            {
                HasUnsavedChanges = false;
            }
            base.OnCellEndEdit(e);
        }
        protected override void OnCellValueChanged(DataGridViewCellEventArgs e)
        {
            HasUnsavedChanges = true;

            base.OnCellValueChanged(e);
        }
        /// <summary>
        /// Hidden from designer serialization. Setting it updates all three timecode columns at
        /// once so In, Out and Duration always use the same rate.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double Framerate
        {
            get { return _fps; }
            set
            {
                _fps = value;
                _tcColIn.Framerate = _fps;
                _tcColOut.Framerate = _fps;
                _tcColDuration.Framerate = _fps;
            }
        }

        bool _isDropFrame = false;
        /// <summary>
        /// Follows the same pattern as Framerate: one value is copied to all three timecode
        /// columns.
        /// </summary>
        public bool IsDropFrame
        {
            get { return _isDropFrame; }
            set
            {
                _isDropFrame = value;
                _tcColIn.IsDropFrame = _isDropFrame;
                _tcColOut.IsDropFrame = _isDropFrame;
                _tcColDuration.IsDropFrame = _isDropFrame;
            }
        }

        /// <summary>
        /// The whole swap runs under the lock. The handler is detached from the old list first so
        /// that list stops recoloring this grid. The DataPropertyName mappings are applied after
        /// DataSource is set. Assigning null unbinds the grid and leaves no handler attached.
        /// </summary>
        public CaptureList CaptureList
        {
            get { return _captureList; }
            set
            {
                lock (_syncObj)
                {
                    if (_captureList != null)
                    {
                        _captureList.ListChanged -= new ListChangedEventHandler(captureList_ListChanged);
                    }
                    _captureList = value;
                    this.DataSource = value;

                    this.Columns["ColCheck"].DataPropertyName = "EnableCapture";
                    this.Columns["ColTcIn"].DataPropertyName = "TcIn";
                    this.Columns["ColTcOut"].DataPropertyName = "TcOut";
                    this.Columns["CollinkFile"].DataPropertyName = "LinkAfterCapture";
                    this.Columns["ColClipProxyPath"].DataPropertyName = "ClipProxyPath";
                    this.Columns["ColclipProxyExtension"].DataPropertyName = "ClipProxyExtension";
                    this.Columns["ColClipTranscodeStatus"].DataPropertyName = "ClipTranscodeStatus";
                    this.Columns["ColStatus"].DataPropertyName = "Status";
                    this.Columns["ColDuration"].DataPropertyName = "Duration";

                    if (_captureList != null)
                    {
                        _captureList.ListChanged += new ListChangedEventHandler(captureList_ListChanged);

                        // Row index ii is paired with list index ii, giving each row-number cell
                        // its starting color from that item's status.
                        for (int ii = 0; ii < this.Rows.Count; ++ii)
                        {
                            UpdateCellColoring(this.Rows[ii].Cells["ColId"], _captureList[ii].Status);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reacts only to ItemChanged events with a real index that is still inside the list. Any
        /// exception from the lookup or the coloring is swallowed, which leaves the cell's previous
        /// color in place.
        /// </summary>
        void captureList_ListChanged(object sender, ListChangedEventArgs e)
        {
            lock (_syncObj)
            {
                if (e.ListChangedType == ListChangedType.ItemChanged && e.NewIndex != -1)
                {
                    if (_captureList != null && e.NewIndex < _captureList.Count)
                    {
                        try
                        {
                            CaptureItem captureItem = _captureList[e.NewIndex];
                            DataGridViewCell cell = this["ColId", e.NewIndex];
                            UpdateCellColoring(cell, captureItem.Status);
                        }
                        catch { }
                    }
                }
            }
        }

        /// <summary>
        /// Maps a status string to a named style: "Busy" gives green, "Done" orange, "Stopped"
        /// yellow, and both "Fault" and "Idle" red. Null or any other string falls back to the
        /// "readonly" style.
        /// </summary>
        void UpdateCellColoring(DataGridViewCell cell, string status)
        {
            if (status == "Busy")
                cell.Style = CellStyles["Busy"];
            else if (status == "Done")
                cell.Style = CellStyles["Done"];
            else if (status == "Fault")
                cell.Style = CellStyles["Idle"];
            else if (status == "Idle")
                cell.Style = CellStyles["Idle"];
            else if (status == "Stopped")
                cell.Style = CellStyles["Stopped"];
            else
                cell.Style = CellStyles["readonly"];
        }

        /// <summary>
        /// Writes the given timecode into the TcIn cell of every row that has at least one selected
        /// cell. The list stops a row from being written more than once, so three selected cells in
        /// one row produce a single write.
        /// </summary>
        internal void SetStartTime(Engine.Utility.TimeCode value)
        {
            List<DataGridViewRow> rows = new List<DataGridViewRow>();
            foreach (DataGridViewCell c in this.SelectedCells)
            {
                DataGridViewRow r = this.Rows[c.RowIndex];
                if (rows.Contains(r))
                    continue;
                r.Cells["ColTcIn"].Value = value;
                rows.Add(r);
            }
        }

        /// <summary>
        /// Same per-row logic as SetStartTime, but writes to the TcOut cell.
        /// </summary>
        internal void SetEndTime(Engine.Utility.TimeCode value)
        {
            List<DataGridViewRow> rows = new List<DataGridViewRow>();
            foreach (DataGridViewCell c in this.SelectedCells)
            {
                DataGridViewRow r = this.Rows[c.RowIndex];
                if (rows.Contains(r))
                    continue;
                r.Cells["ColTcOut"].Value = value;
                rows.Add(r);
            }
        }

        /// <summary>
        /// Returns each distinct row index in the order it first appears in SelectedCells, without
        /// sorting; selected cells in rows 3, 1 and 3 give [3, 1].
        /// </summary>
        internal int[] GetSelectedRowIndexes()
        {
            List<int> selectedRows = new List<int>();
            for (int ii = 0; ii < this.SelectedCells.Count; ++ii)
            {
                DataGridViewCell c = this.SelectedCells[ii];
                if (!selectedRows.Contains(c.RowIndex))
                    selectedRows.Add(c.RowIndex);
            }
            return selectedRows.ToArray();
        }
    }
}
