/*
 * Shows and drives the batch tape-recording list of whichever encoder the ingest manager reports
 * as current. The manager's encoder-changed event calls SetBatchRecorder, which binds that
 * recorder's item collection to the grid and copies its framerate and drop-frame flag into every
 * timecode control. It also loads the record start, start timecode and TC mode into the side
 * controls. The toolbar handlers add, remove, reorder, import and export items through the
 * recorder, and the record button writes the side controls back before starting or stops a running
 * recording. The recorder's running-state event locks or unlocks editing, and Suicide must run to
 * detach the form from the manager's events.
 */
namespace SyvoRix.Forms
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using Resources2;
    using Engine;
    using Engine.Controls;
    using Engine.Controls.TimeCodeInput;
    using Engine.ExternalDevice;
    using Engine.Forms;
    using Engine.Utility;
    using Engine.Utility.Language;
    using Ingest.Batch.BatchRecord;
    using Ingest.Services.UI;
    using Elnenor.Forms;
    using Elnenor.Forms.Controls;
    using Elnenor.Utility;
    using SyvoRix.Forms.BatchCapture;
    using MLIntegration.Playlist;
    using MI2Database;
    using SyvoRix.Properties;

    public class FrmTapeRecord : FrmBase
    {
        /// <summary>
        /// The recorder being edited; null when no encoder is current, which keeps the grid and
        /// record button disabled.
        /// </summary>
        private IBatchRecorder m_BatchRecorder;
        private IIngestManager m_IngestManager;
        private IReportRepository m_ReportRepository;
        private IObmenoLanguageProvider m_Language;
        private IUserInterfaceService m_UIService;
        private IContainer components;
        private ObmenoDataGridView dgvItems;
        private DeviceControlPanel deviceControlPanel;
        private ToolStrip tsItems;
        private ToolStripButton tsbOpen;
        private ToolStripButton tsbSave;
        private ToolStripSeparator tsSeparator2;
        private ToolStripButton tsbRemove;
        private ToolStripButton tsbAdd;
        private ToolStripSeparator tsSeparator3;
        private ToolStripButton tsbSettings;
        private MtsLabel lblStartTC;
        private TimecodeInput tciStartTC;
        private MtsButton btnPrevious;
        private MtsButton btnRecord;
        private MtsGroupBox grpRecordSettings;
        private TimecodeInputColumn colInPoint;
        private TimecodeInputColumn colOutPoint;
        private GridButtonEditColumn colFilePath;
        private ObmenoDataGridViewTextBoxColumn colStatus;
        private TimecodeInput tciRecordStart;
        private MtsLabel lblRecordStart;
        private MtsComboBox cmbTCMode;
        private ToolStripButton tsbMoveUp;
        private ToolStripButton tsbMoveDown;
        private ToolStripSeparator tsSeparator4;
        private ToolStripButton tsbAddOutputEncoder;
        private ToolStripSeparator tsSeparator1;
        private MtsLabel lblFramerate;
        private ObmenoTextBox txtFramerate;

        /// <summary>
        /// The services are stored before InitializeComponent, and ApplyLanguage runs after it
        /// because it writes into controls the designer code creates. With AutoGenerateColumns off,
        /// the grid shows only the four designer columns, bound by DataPropertyName.
        /// </summary>
        public FrmTapeRecord(FrmMain _frmMain, IObmenoLanguageProvider lang, IReportRepository reportRep, IIngestManager mng, IUserInterfaceService uiServ)
            : base(_frmMain)
        {
            this.m_Language = lang;
            this.m_ReportRepository = reportRep;
            this.m_IngestManager = mng;
            this.m_UIService = uiServ;
            this.InitializeComponent();
            this.tsItems.Renderer = new ElnenorToolStripRender();
            // Hides the base form's main tool strip, since this panel uses its own vertical
            // tsItems strip.
            this.m_tsMain.Visible = false;
            this.colFilePath.ButtonClick += new EventHandler(this.colFilePath_ButtonClick);
            ((DataGridView)this.dgvItems).AutoGenerateColumns = false;
            this.ApplyLanguage();
            // These two subscriptions are removed in Suicide; while they stand, the manager holds
            // a reference to this form.
            this.m_IngestManager.OnCurrentEncoderChanged += new EventHandler<EncoderEventArgs>(this.IngestManager_OnCurrentEncoderChanged);
            this.m_IngestManager.OnEncoderRemoved += new EventHandler<EncoderEventArgs>(this.IngestManager_OnEncoderRemoved);
            ((DataGridView)this.dgvItems).RowPrePaint += new DataGridViewRowPrePaintEventHandler(this.dgvItems_RowPrePaint);
        }

        public IBatchRecorder BatchRecorder
        {
            get
            {
                return this.m_BatchRecorder;
            }
            set
            {
                // Routes through SetBatchRecorder so the grid binding, enabled states and
                // running-state subscription follow the new recorder.
                this.SetBatchRecorder(value);
            }
        }

        /// <summary>
        /// Replaces the designer texts of the column headers, labels and toolbar tooltips with
        /// statements from the language provider, each looked up by a section key and a statement
        /// key.
        /// </summary>
        private void ApplyLanguage()
        {
            IObmenoLanguageProvider language = this.m_Language;
            this.colInPoint.HeaderText = language.GetStatement(CryptoHelper.DecryptPayloadText(0x5d3a), CryptoHelper.DecryptPayloadText(0x5d56));
            this.colOutPoint.HeaderText = language.GetStatement(CryptoHelper.DecryptPayloadText(0x5d3a), CryptoHelper.DecryptPayloadText(0x5d66));
            this.colFilePath.HeaderText = language.GetStatement(CryptoHelper.DecryptPayloadText(0x25a), CryptoHelper.DecryptPayloadText(0x31c));
            this.colStatus.HeaderText = language.GetStatement(CryptoHelper.DecryptPayloadText(0x25a), CryptoHelper.DecryptPayloadText(0x5d78));
            this.lblRecordStart.Text = language.GetStatement(CryptoHelper.DecryptPayloadText(0x5d3a), CryptoHelper.DecryptPayloadText(0x5d88));
            this.lblStartTC.Text = language.GetStatement(CryptoHelper.DecryptPayloadText(0x5d3a), CryptoHelper.DecryptPayloadText(0x5d9c));
            this.tsbOpen.ToolTipText = language.GetStatement(CryptoHelper.DecryptPayloadText(0x25a), CryptoHelper.DecryptPayloadText(0x5dae));
            this.tsbSave.ToolTipText = language.GetStatement(CryptoHelper.DecryptPayloadText(0x25a), CryptoHelper.DecryptPayloadText(0x5dba));
            this.tsbRemove.ToolTipText = language.GetStatement(CryptoHelper.DecryptPayloadText(0x25a), CryptoHelper.DecryptPayloadText(0x2b4));
            this.tsbAdd.ToolTipText = language.GetStatement(CryptoHelper.DecryptPayloadText(0x25a), CryptoHelper.DecryptPayloadText(0x2aa));
            this.tsbSettings.ToolTipText = language.GetStatement(CryptoHelper.DecryptPayloadText(0x25a), CryptoHelper.DecryptPayloadText(0x5dc6));
            this.tsbMoveUp.ToolTipText = language.GetStatement(CryptoHelper.DecryptPayloadText(0x25a), CryptoHelper.DecryptPayloadText(0x5dda));
            this.tsbMoveDown.ToolTipText = language.GetStatement(CryptoHelper.DecryptPayloadText(0x25a), CryptoHelper.DecryptPayloadText(0x5de6));
            this.tsbAddOutputEncoder.ToolTipText = language.GetStatement(CryptoHelper.DecryptPayloadText(0x5df6), CryptoHelper.DecryptPayloadText(0x5e0a));
        }

        /// <summary>
        /// Swaps the recorder shown by the form: it detaches and saves into the old one, stores the
        /// new one, sets the enabled states, and then either loads the new recorder's values or
        /// clears the timecode inputs when it is null.
        /// </summary>
        private void SetBatchRecorder(IBatchRecorder batchRecorder)
        {
            // Before the old recorder is dropped, its handler is removed and the current control
            // values are written back to it. This keeps edits made on the form with the recorder
            // they belong to.
            if (this.m_BatchRecorder != null)
            {
                this.m_BatchRecorder.IsRunningChanged -= new Action<IBatchRecorder, bool>(this.BatchRecorder_IsRunningChanged);
                ((DataGridView)this.dgvItems).DataSource = null;
                this.m_BatchRecorder.RecordStart = this.tciRecordStart.Value;
                this.m_BatchRecorder.StartTC = this.tciStartTC.Value;
                // The cast assumes the combo's item order matches the MI2TapeRecordTCMode values,
                // index 0 and index 1.
                this.m_BatchRecorder.RecordTCMode = (MI2TapeRecordTCMode)this.cmbTCMode.SelectedIndex;
            }
            this.m_BatchRecorder = batchRecorder;
            bool hasRecorder = batchRecorder != null;
            this.dgvItems.Enabled = this.btnRecord.Enabled = hasRecorder;
            // The device panel and record settings also stay disabled for output-only recorders.
            // The && short-circuit keeps Settings from being read when batchRecorder is null.
            this.deviceControlPanel.Enabled = this.grpRecordSettings.Enabled = hasRecorder && !batchRecorder.Settings.OnlyForOutput;
            if (batchRecorder != null)
            {
                // The same framerate and drop-frame flag go into every timecode input, the device
                // panel and both grid columns, so all timecodes on the form are entered and shown
                // at the recorder's rate.
                this.txtFramerate.Text = batchRecorder.Settings.Framerate.ToString();
                this.tciRecordStart.Framerate = batchRecorder.Settings.Framerate;
                this.tciRecordStart.IsDropFrame = batchRecorder.Settings.IsDropFrame;
                this.tciStartTC.Framerate = batchRecorder.Settings.Framerate;
                this.tciStartTC.IsDropFrame = batchRecorder.Settings.IsDropFrame;
                this.deviceControlPanel.Framerate = batchRecorder.Settings.Framerate;
                this.deviceControlPanel.DropFrame = batchRecorder.Settings.IsDropFrame;
                this.colInPoint.Framerate = batchRecorder.Settings.Framerate;
                this.colInPoint.IsDropFrame = batchRecorder.Settings.IsDropFrame;
                this.colOutPoint.Framerate = batchRecorder.Settings.Framerate;
                this.colOutPoint.IsDropFrame = batchRecorder.Settings.IsDropFrame;
                ((DataGridView)this.dgvItems).DataSource = batchRecorder.Items;
                this.tciRecordStart.Value = batchRecorder.RecordStart;
                this.tciStartTC.Value = batchRecorder.StartTC;
                // Setting SelectedIndex raises cmbTCMode_SelectedIndexChanged, which enables the
                // start timecode only for index 1.
                this.cmbTCMode.SelectedIndex = (int)this.m_BatchRecorder.RecordTCMode;
                batchRecorder.IsRunningChanged += new Action<IBatchRecorder, bool>(this.BatchRecorder_IsRunningChanged);
            }
            else
            {
                this.tciRecordStart.Value = TimeCode.Empty;
                this.tciStartTC.Value = TimeCode.Empty;
            }
            // A null recorder also clears the device panel's control link.
            this.deviceControlPanel.DeviceControl = (this.m_BatchRecorder != null) ? this.m_BatchRecorder.DeviceControl : null;
        }

        /// <summary>
        /// Detaches from the manager's events before the base teardown runs.
        /// </summary>
        public override void Suicide()
        {
            this.m_IngestManager.OnCurrentEncoderChanged -= new EventHandler<EncoderEventArgs>(this.IngestManager_OnCurrentEncoderChanged);
            this.m_IngestManager.OnEncoderRemoved -= new EventHandler<EncoderEventArgs>(this.IngestManager_OnEncoderRemoved);
            base.Suicide();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Draws a one-pixel frame inside the client area; subtracting 1 keeps the right and
            // bottom edges inside the visible area, and the designer's Padding(1) leaves room for
            // it.
            e.Graphics.DrawRectangle(SystemPens.ControlText, 0, 0, base.Width - 1, base.Height - 1);
        }

        /// <summary>
        /// The file path cell's button opens a file picker that starts in the output folder. The
        /// chosen path goes into the current cell, and the same row's out point becomes the file's
        /// duration; the in point is left as it was.
        /// </summary>
        private void colFilePath_ButtonClick(object sender, EventArgs e)
        {
            string fileName = DialogHelper.SelectFile(this.m_UIService.SupportedFilesFilter, this.m_IngestManager.ApplicationSettings.Output.Folder.Folder);
            if (fileName != null)
            {
                ((DataGridView)this.dgvItems).CurrentCell.Value = fileName;
                ((DataGridView)this.dgvItems).Rows[((DataGridView)this.dgvItems).CurrentCell.RowIndex].Cells[this.colOutPoint.Name].Value = this.GetFileDuration(fileName);
            }
        }

        private void IngestManager_OnCurrentEncoderChanged(object sender, EncoderEventArgs e)
        {
            // Remembers the encoder so RowPrePaint and the removal check can use it, then shows
            // that encoder's recorder, or none.
            this.m_CurrentEncoder = e.Encoder;
            if (this.m_CurrentEncoder != null)
            {
                this.SetBatchRecorder(this.m_CurrentEncoder.BatchRecorder);
            }
            else
            {
                this.SetBatchRecorder(null);
            }
        }

        private void IngestManager_OnEncoderRemoved(object sender, EncoderEventArgs e)
        {
            // Only clears the tracked encoder when the removed one matches it by ID; the recorder
            // stays bound until an encoder-changed event arrives, but row colouring stops at once
            // because RowPrePaint needs a current encoder.
            if (this.m_CurrentEncoder != null)
            {
                if (this.m_CurrentEncoder.ID == e.Encoder.ID)
                {
                    this.m_CurrentEncoder = null;
                }
            }
        }

        /// <summary>
        /// Loads items from one of two file types, chosen by extension: one is handed whole to the
        /// recorder's Import, the other is read as an XML playlist whose track items are added one
        /// by one.
        /// </summary>
        private void tsbOpen_Click(object sender, EventArgs e)
        {
            if (this.m_BatchRecorder != null)
            {
                string fileName = DialogHelper.SelectFile(CryptoHelper.DecryptPayloadText(0x5e20), null);
                if (fileName != null)
                {
                    // Lower-casing makes the extension match regardless of case.
                    string extension = Path.GetExtension(fileName).ToLower();
                    if (extension == CryptoHelper.DecryptPayloadText(0x4292))
                    {
                        this.m_BatchRecorder.Import(fileName);
                        return;
                    }
                    if (extension == CryptoHelper.DecryptPayloadText(0x5e8c))
                    {
                        ObmenoMLPlaylist playlist = (ObmenoMLPlaylist)ObmenoSerializationHelper.DeserializeXML_File(fileName, typeof(ObmenoMLPlaylist), false);
                        // An empty, missing or unreadable playlist adds nothing.
                        if (playlist != null && playlist.Tracks != null && playlist.Tracks.Length != 0)
                        {
                            for (int i = 0; i < playlist.Tracks.Length; i++)
                            {
                                ObmenoMLPlaylist.Track track = playlist.Tracks[i];
                                if (track.Items != null && track.Items.Length != 0)
                                {
                                    for (int j = 0; j < track.Items.Length; j++)
                                    {
                                        ObmenoMLPlaylist.TrackItem trackItem = track.Items[j];
                                        ObmenoMLPlaylist.Data pathData = trackItem.GetData(CryptoHelper.DecryptPayloadText(0x5e98));
                                        ObmenoMLPlaylist.Data offsetData = trackItem.GetData(CryptoHelper.DecryptPayloadText(0x5eac));
                                        ObmenoMLPlaylist.Data outPointData = trackItem.GetData(CryptoHelper.DecryptPayloadText(0x5eb4));
                                        // A track item is added only when all three data entries
                                        // exist. Offset and out point are read as doubles and
                                        // turned into timecodes at the recorder's framerate. An
                                        // item that throws while converting or adding is skipped,
                                        // and the remaining items are still added.
                                        if (pathData != null && offsetData != null && outPointData != null)
                                        {
                                            try
                                            {
                                                this.m_BatchRecorder.Add(new BatchRecordItem(pathData.Value, new TimeCode(offsetData.GetDouble(), this.m_BatchRecorder.Framerate), new TimeCode(outPointData.GetDouble(), this.m_BatchRecorder.Framerate)));
                                            }
                                            catch
                                            {
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        private void tsbSave_Click(object sender, EventArgs e)
        {
            if (this.m_BatchRecorder != null)
            {
                // Export is delegated to the command router, which receives the whole recorder.
                IngestCommands.CommandRouter.ExportBatchRecord(this.m_BatchRecorder);
            }
        }

        /// <summary>
        /// Gets a file's length as a timecode at the file's own frame rate, not the recorder's. The
        /// analyzer's Duration is in milliseconds, so 90500 becomes 90.5 seconds. Any failure is
        /// reported to the report repository, and TimeCode.Empty is returned, so callers still get
        /// a value.
        /// </summary>
        private TimeCode GetFileDuration(string fileName)
        {
            TimeCode result = TimeCode.Empty;
            try
            {
                MediaFileAnalyzer mediaFileAnalyzer = new MediaFileAnalyzer();
                mediaFileAnalyzer.Analyze(fileName);
                double frameRate = mediaFileAnalyzer.FrameRate;
                double num = (double)mediaFileAnalyzer.Duration / 1000.0;
                result = new TimeCode(num, frameRate);
            }
            catch (Exception ex)
            {
                this.m_ReportRepository.Error(this.m_Language.GetStatement(CryptoHelper.DecryptPayloadText(0x3598), CryptoHelper.DecryptPayloadText(0x4e20)), string.Format(this.m_Language.GetStatement(CryptoHelper.DecryptPayloadText(0x282), CryptoHelper.DecryptPayloadText(0x5ebe)), ex.Message));
            }
            return result;
        }

        /// <summary>
        /// Collects the distinct row indices of all selected cells in SelectedCells order. For
        /// example, selected cells in rows 2, 2 and 5 give [2, 5]. With whole-row or multi-cell
        /// selection, each row still appears once.
        /// </summary>
        private List<int> GetSelectedRowIndices()
        {
            List<int> list = new List<int>();
            for (int i = 0; i < ((DataGridView)this.dgvItems).SelectedCells.Count; i++)
            {
                DataGridViewCell dataGridViewCell = ((DataGridView)this.dgvItems).SelectedCells[i];
                if (!list.Contains(dataGridViewCell.RowIndex))
                {
                    list.Add(dataGridViewCell.RowIndex);
                }
            }
            return list;
        }

        /// <summary>
        /// Deselects every other selected row and then selects the target. This leaves exactly that
        /// row selected after a move.
        /// </summary>
        private void SelectRow(int rowIndex)
        {
            List<int> list = this.GetSelectedRowIndices();
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] != rowIndex)
                {
                    ((DataGridView)this.dgvItems).Rows[list[i]].Selected = false;
                }
            }
            ((DataGridView)this.dgvItems).Rows[rowIndex].Selected = true;
        }

        private void dgvItems_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            // Rows are only coloured while an encoder and recorder are present and the row index
            // exists in the item list. This guards against grid rows that do not match the
            // collection, for example during rebinding.
            if (this.m_CurrentEncoder == null)
            {
                return;
            }
            if (this.m_BatchRecorder == null)
            {
                return;
            }
            if (e.RowIndex >= ((System.Collections.ObjectModel.Collection<BatchRecordItem>)this.m_BatchRecorder.Items).Count)
            {
                return;
            }
            // The text is always black. Completed rows are green, dropped or lost frames are
            // orange, routing failures and undefined or failed items are firebrick, and any other
            // status stays white. The row's DefaultCellStyle is rewritten on every paint, so
            // status changes show on the next repaint.
            Color foreColor = Color.Black;
            Color backColor = Color.White;
            BatchRecordItem batchRecordItem = ((System.Collections.ObjectModel.Collection<BatchRecordItem>)this.m_BatchRecorder.Items)[e.RowIndex];
            if (batchRecordItem.Status == RecorderItemState.Completed)
            {
                backColor = Color.Green;
            }
            else if (batchRecordItem.Status == RecorderItemState.DroppedFrames || batchRecordItem.Status == RecorderItemState.ContainsLostingFrases)
            {
                backColor = Color.Orange;
            }
            else if (batchRecordItem.Status == RecorderItemState.CanNotStartRouting)
            {
                backColor = Color.Firebrick;
            }
            else if (batchRecordItem.Status == RecorderItemState.Undefined || batchRecordItem.Status == RecorderItemState.Failed)
            {
                backColor = Color.Firebrick;
            }
            ((DataGridView)this.dgvItems).Rows[e.RowIndex].DefaultCellStyle.ForeColor = foreColor;
            ((DataGridView)this.dgvItems).Rows[e.RowIndex].DefaultCellStyle.BackColor = backColor;
        }

        private void tsbAdd_Click(object sender, EventArgs e)
        {
            if (this.m_BatchRecorder == null)
            {
                return;
            }
            // Multi-select picker starting in the output folder; a cancelled dialog gives null or
            // an empty array and adds nothing.
            string[] array = DialogHelper.SelectFileMulti(this.m_UIService.SupportedFilesFilter, this.m_IngestManager.ApplicationSettings.Output.Folder.Folder);
            if (array != null && array.Length != 0)
            {
                for (int i = 0; i < array.Length; i++)
                {
                    TimeCode timeCode = this.GetFileDuration(array[i]);
                    // Each file spans from zero to its measured duration, both at the frame rate
                    // the duration came back with.
                    this.m_BatchRecorder.Add(new BatchRecordItem(array[i], new TimeCode(0.0, timeCode.FrameRate), timeCode));
                }
            }
        }

        private void tsbRemove_Click(object sender, EventArgs e)
        {
            if (this.m_BatchRecorder == null)
            {
                return;
            }
            // Removes every row that has at least one selected cell. The indices go to the
            // recorder in SelectedCells order, unsorted.
            List<int> list = this.GetSelectedRowIndices();
            if (list.Count > 0)
            {
                this.m_BatchRecorder.Remove(list.ToArray());
            }
        }

        private void tsbSettings_Click(object sender, EventArgs e)
        {
            if (this.m_BatchRecorder != null)
            {
                // Output-only recorders get no settings dialog.
                if (!this.m_BatchRecorder.Settings.OnlyForOutput)
                {
                    this.m_BatchRecorder.ShowSettings();
                }
            }
        }

        private void tsbMoveUp_Click(object sender, EventArgs e)
        {
            if (this.m_BatchRecorder == null)
            {
                return;
            }
            if (((DataGridView)this.dgvItems).SelectedCells.Count == 0)
            {
                return;
            }
            // Only the row of the first selected cell moves. That row is deselected first, and if
            // the recorder reports a move, the row above is selected, so row 3 becomes row 2 and
            // stays highlighted. If MoveUp returns false, the row is left unselected.
            int rowIndex = ((DataGridView)this.dgvItems).SelectedCells[0].RowIndex;
            ((DataGridView)this.dgvItems).Rows[rowIndex].Selected = false;
            if (this.m_BatchRecorder.MoveUp(rowIndex))
            {
                this.SelectRow(rowIndex - 1);
            }
        }

        private void tsbMoveDown_Click(object sender, EventArgs e)
        {
            if (this.m_BatchRecorder == null)
            {
                return;
            }
            if (((DataGridView)this.dgvItems).SelectedCells.Count == 0)
            {
                return;
            }
            // Same as moving up in the other direction: row 3 becomes row 4 when MoveDown returns
            // true.
            int rowIndex = ((DataGridView)this.dgvItems).SelectedCells[0].RowIndex;
            ((DataGridView)this.dgvItems).Rows[rowIndex].Selected = false;
            if (this.m_BatchRecorder.MoveDown(rowIndex))
            {
                this.SelectRow(rowIndex + 1);
            }
        }

        private void tsbAddOutputEncoder_Click(object sender, EventArgs e)
        {
            // With no output sources, a message is shown instead of the dialog. Otherwise the
            // modal dialog is disposed once it closes.
            int outputSourceCount = this.m_IngestManager.GetOutputSourceCount();
            if (outputSourceCount == 0)
            {
                this.m_UIService.MessageBox.Show(this.m_Language.GetStatement(CryptoHelper.DecryptPayloadText(0x282), CryptoHelper.DecryptPayloadText(0x5ed8)));
            }
            else
            {
                FrmAddOutputEncoder frmAddOutputEncoder = new FrmAddOutputEncoder(this.m_Language, this.m_IngestManager, this.m_UIService);
                frmAddOutputEncoder.ShowDialog();
                frmAddOutputEncoder.Dispose();
            }
        }

        private void btnPrevious_Click(object sender, EventArgs e)
        {
            if (this.m_BatchRecorder != null)
            {
                // Steps the controlled device backwards; the button is created hidden in
                // InitializeComponent.
                this.m_BatchRecorder.DeviceControl.SetMode(DeviceMode.StepRew);
            }
        }

        private void BatchRecorder_IsRunningChanged(IBatchRecorder batchRecorder, bool isRunning)
        {
            // The event can arrive on another thread, so the call is re-posted to the UI thread
            // with BeginInvoke and the current call returns.
            if (base.InvokeRequired)
            {
                base.BeginInvoke(new Action<IBatchRecorder, bool>(this.BatchRecorder_IsRunningChanged), new object[]
                {
                    batchRecorder,
                    isRunning
                });
                return;
            }
            // The recorder's live IsRunning wins over the argument, so a queued call reflects the
            // state at the time it is handled. While running, the grid is read-only, the settings
            // and device panel are disabled, and the record button is black. When stopped, the
            // button turns firebrick and the controls are re-enabled unless the recorder is
            // output-only.
            if ((batchRecorder != null) ? batchRecorder.IsRunning : isRunning)
            {
                this.btnRecord.ForeColor = Color.Black;
                this.deviceControlPanel.Enabled = false;
                ((DataGridView)this.dgvItems).ReadOnly = true;
                this.grpRecordSettings.Enabled = false;
                return;
            }
            this.btnRecord.ForeColor = Color.Firebrick;
            this.deviceControlPanel.Enabled = (batchRecorder != null && !batchRecorder.Settings.OnlyForOutput);
            ((DataGridView)this.dgvItems).ReadOnly = false;
            this.grpRecordSettings.Enabled = (batchRecorder != null && !batchRecorder.Settings.OnlyForOutput);
        }

        private void cmbTCMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The start timecode and its label are editable only when the TC mode index is 1.
            this.lblStartTC.Enabled = (this.tciStartTC.Enabled = (this.cmbTCMode.SelectedIndex == 1));
        }

        /// <summary>
        /// One button both starts and stops; a running recorder is only stopped, and the form's
        /// values are not written back.
        /// </summary>
        private void btnRecord_Click(object sender, EventArgs e)
        {
            if (this.m_BatchRecorder == null)
            {
                return;
            }
            if (this.m_BatchRecorder.IsRunning)
            {
                this.m_BatchRecorder.Stop();
                return;
            }
            // The main form is set as invoker, and record start, start timecode and TC mode are
            // copied from the controls before Start, so the recorder uses what is on screen.
            this.m_BatchRecorder.Invoker = this.m_FrmMain;
            this.m_BatchRecorder.RecordStart = this.tciRecordStart.Value;
            this.m_BatchRecorder.StartTC = this.tciStartTC.Value;
            this.m_BatchRecorder.RecordTCMode = (MI2TapeRecordTCMode)this.cmbTCMode.SelectedIndex;
            this.m_BatchRecorder.Start();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the grid with its four bound columns, the device panel, the record button, the
        /// right-docked vertical toolbar, the framerate box and the record settings group. The
        /// grid, device panel, record button and settings group start disabled until
        /// SetBatchRecorder enables them. The timecode inputs start at framerate 100 until a
        /// recorder's rate is applied.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(FrmTapeRecord));
            this.dgvItems = new Elnenor.Forms.Controls.ObmenoDataGridView();
            this.colInPoint = new Engine.Controls.TimeCodeInput.TimecodeInputColumn();
            this.colOutPoint = new Engine.Controls.TimeCodeInput.TimecodeInputColumn();
            this.colFilePath = new Engine.Controls.GridButtonEditColumn();
            this.colStatus = new Elnenor.Forms.Controls.ObmenoDataGridViewTextBoxColumn();
            this.deviceControlPanel = new SyvoRix.Forms.BatchCapture.DeviceControlPanel();
            this.tsItems = new System.Windows.Forms.ToolStrip();
            this.tsbAddOutputEncoder = new System.Windows.Forms.ToolStripButton();
            this.tsSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbOpen = new System.Windows.Forms.ToolStripButton();
            this.tsbSave = new System.Windows.Forms.ToolStripButton();
            this.tsSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbRemove = new System.Windows.Forms.ToolStripButton();
            this.tsbAdd = new System.Windows.Forms.ToolStripButton();
            this.tsSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbMoveUp = new System.Windows.Forms.ToolStripButton();
            this.tsbMoveDown = new System.Windows.Forms.ToolStripButton();
            this.tsSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbSettings = new System.Windows.Forms.ToolStripButton();
            this.lblStartTC = new Elnenor.Forms.Controls.MtsLabel();
            this.tciStartTC = new Engine.Controls.TimeCodeInput.TimecodeInput();
            this.btnPrevious = new Elnenor.Forms.Controls.MtsButton();
            this.btnRecord = new Elnenor.Forms.Controls.MtsButton();
            this.grpRecordSettings = new Elnenor.Forms.Controls.MtsGroupBox();
            this.tciRecordStart = new Engine.Controls.TimeCodeInput.TimecodeInput();
            this.lblRecordStart = new Elnenor.Forms.Controls.MtsLabel();
            this.cmbTCMode = new Elnenor.Forms.Controls.MtsComboBox();
            this.lblFramerate = new Elnenor.Forms.Controls.MtsLabel();
            this.txtFramerate = new Elnenor.Forms.Controls.ObmenoTextBox();
            ((System.ComponentModel.ISupportInitialize)this.dgvItems).BeginInit();
            this.tsItems.SuspendLayout();
            this.grpRecordSettings.SuspendLayout();
            base.SuspendLayout();
            this.dgvItems.AllowUserToAddRows = false;
            this.dgvItems.AllowUserToDeleteRows = false;
            this.dgvItems.AllowUserToResizeRows = false;
            this.dgvItems.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            this.dgvItems.ColumnHeadersHeight = 22;
            this.dgvItems.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvItems.Columns.AddRange(new DataGridViewColumn[]
            {
                this.colInPoint,
                this.colOutPoint,
                this.colFilePath,
                this.colStatus
            });
            this.dgvItems.Enabled = false;
            this.dgvItems.Location = new Point(0, 66);
            this.dgvItems.Name = CryptoHelper.DecryptPayloadText(0x5eee);
            this.dgvItems.RowHeadersWidth = 20;
            this.dgvItems.BorderStyle = BorderStyle.FixedSingle;
            this.dgvItems.Size = new Size(757, 192);
            this.dgvItems.TabIndex = 1;
            this.colInPoint.DataPropertyName = CryptoHelper.DecryptPayloadText(0x5d56);
            this.colInPoint.HeaderText = CryptoHelper.DecryptPayloadText(0x5f06);
            this.colInPoint.Name = CryptoHelper.DecryptPayloadText(0x5f18);
            this.colInPoint.Width = 110;
            this.colOutPoint.DataPropertyName = CryptoHelper.DecryptPayloadText(0x5d66);
            this.colOutPoint.HeaderText = CryptoHelper.DecryptPayloadText(0x5f2e);
            this.colOutPoint.Name = CryptoHelper.DecryptPayloadText(0x5f42);
            this.colOutPoint.Width = 110;
            this.colFilePath.DataPropertyName = CryptoHelper.DecryptPayloadText(0x5f5a);
            this.colFilePath.HeaderText = CryptoHelper.DecryptPayloadText(0x5f7a);
            this.colFilePath.Name = CryptoHelper.DecryptPayloadText(0x5f90);
            this.colFilePath.Width = 400;
            this.colStatus.DataPropertyName = CryptoHelper.DecryptPayloadText(0x5faa);
            this.colStatus.HeaderText = CryptoHelper.DecryptPayloadText(0x5d78);
            this.colStatus.Name = CryptoHelper.DecryptPayloadText(0x5fc2);
            this.colStatus.ReadOnly = true;
            this.deviceControlPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            this.deviceControlPanel.Enabled = false;
            this.deviceControlPanel.Font = new Font(CryptoHelper.DecryptPayloadText(0x892), 8.25f, FontStyle.Regular, GraphicsUnit.Point, 162);
            this.deviceControlPanel.Location = new Point(1, 1);
            this.deviceControlPanel.Name = CryptoHelper.DecryptPayloadText(0x5fd8);
            this.deviceControlPanel.Padding = new Padding(2);
            this.deviceControlPanel.Size = new Size(842, 62);
            this.deviceControlPanel.TabIndex = 6;
            this.tsItems.Dock = DockStyle.Right;
            this.tsItems.GripStyle = ToolStripGripStyle.Hidden;
            this.tsItems.Items.AddRange(new ToolStripItem[]
            {
                this.tsbAddOutputEncoder,
                this.tsSeparator1,
                this.tsbOpen,
                this.tsbSave,
                this.tsSeparator2,
                this.tsbRemove,
                this.tsbAdd,
                this.tsSeparator3,
                this.tsbMoveUp,
                this.tsbMoveDown,
                this.tsSeparator4,
                this.tsbSettings
            });
            this.tsItems.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
            this.tsItems.Location = new Point(863, 0);
            this.tsItems.Name = CryptoHelper.DecryptPayloadText(0x1dec);
            this.tsItems.RenderMode = ToolStripRenderMode.System;
            this.tsItems.Size = new Size(24, 260);
            this.tsItems.TabIndex = 137;
            this.tsItems.Text = CryptoHelper.DecryptPayloadText(0x1e06);
            this.tsbAddOutputEncoder.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbAddOutputEncoder.Image = (Image)Resources.add_boxed;
            this.tsbAddOutputEncoder.ImageTransparentColor = Color.Magenta;
            this.tsbAddOutputEncoder.Name = CryptoHelper.DecryptPayloadText(0x6004);
            this.tsbAddOutputEncoder.Overflow = ToolStripItemOverflow.Never;
            this.tsbAddOutputEncoder.Size = new Size(21, 20);
            this.tsbAddOutputEncoder.Text = CryptoHelper.DecryptPayloadText(0x602c);
            this.tsbAddOutputEncoder.Click += new EventHandler(this.tsbAddOutputEncoder_Click);
            this.tsSeparator1.Name = CryptoHelper.DecryptPayloadText(0x6054);
            this.tsSeparator1.Size = new Size(21, 6);
            this.tsbOpen.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbOpen.Image = (Image)Resources.openfolder;
            this.tsbOpen.ImageTransparentColor = Color.Magenta;
            this.tsbOpen.Name = CryptoHelper.DecryptPayloadText(0x607e);
            this.tsbOpen.Size = new Size(21, 20);
            this.tsbOpen.Text = CryptoHelper.DecryptPayloadText(0x6094);
            this.tsbOpen.ToolTipText = CryptoHelper.DecryptPayloadText(0x5dae);
            this.tsbOpen.Click += new EventHandler(this.tsbOpen_Click);
            this.tsbSave.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbSave.Image = (Image)Resources.save;
            this.tsbSave.ImageTransparentColor = Color.Magenta;
            this.tsbSave.Name = CryptoHelper.DecryptPayloadText(0x60b8);
            this.tsbSave.Overflow = ToolStripItemOverflow.Never;
            this.tsbSave.Size = new Size(21, 20);
            this.tsbSave.Text = CryptoHelper.DecryptPayloadText(0x60ce);
            this.tsbSave.ToolTipText = CryptoHelper.DecryptPayloadText(0x5dba);
            this.tsbSave.Click += new EventHandler(this.tsbSave_Click);
            this.tsSeparator2.Name = CryptoHelper.DecryptPayloadText(0x1e9a);
            this.tsSeparator2.Size = new Size(21, 6);
            this.tsbRemove.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbRemove.Image = (Image)Resources.remove;
            this.tsbRemove.ImageTransparentColor = Color.Magenta;
            this.tsbRemove.Name = CryptoHelper.DecryptPayloadText(0x60f2);
            this.tsbRemove.Size = new Size(21, 20);
            this.tsbRemove.Text = CryptoHelper.DecryptPayloadText(0x610c);
            this.tsbRemove.ToolTipText = CryptoHelper.DecryptPayloadText(0x2b4);
            this.tsbRemove.Click += new EventHandler(this.tsbRemove_Click);
            this.tsbAdd.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbAdd.Image = (Image)Resources.add;
            this.tsbAdd.ImageTransparentColor = Color.Magenta;
            this.tsbAdd.Name = CryptoHelper.DecryptPayloadText(0x6130);
            this.tsbAdd.Size = new Size(21, 20);
            this.tsbAdd.Text = CryptoHelper.DecryptPayloadText(0x6144);
            this.tsbAdd.ToolTipText = CryptoHelper.DecryptPayloadText(0x2aa);
            this.tsbAdd.Click += new EventHandler(this.tsbAdd_Click);
            this.tsSeparator3.Name = CryptoHelper.DecryptPayloadText(0x1e48);
            this.tsSeparator3.Size = new Size(21, 6);
            this.tsbMoveUp.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbMoveUp.Image = (Image)Resources.up_arrow;
            this.tsbMoveUp.ImageTransparentColor = Color.Magenta;
            this.tsbMoveUp.Name = CryptoHelper.DecryptPayloadText(0x6168);
            this.tsbMoveUp.Size = new Size(21, 20);
            this.tsbMoveUp.Click += new EventHandler(this.tsbMoveUp_Click);
            this.tsbMoveDown.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbMoveDown.Image = (Image)Resources.down_arrow;
            this.tsbMoveDown.ImageTransparentColor = Color.Magenta;
            this.tsbMoveDown.Name = CryptoHelper.DecryptPayloadText(0x6182);
            this.tsbMoveDown.Size = new Size(21, 20);
            this.tsbMoveDown.Click += new EventHandler(this.tsbMoveDown_Click);
            this.tsSeparator4.Name = CryptoHelper.DecryptPayloadText(0x1e1e);
            this.tsSeparator4.Size = new Size(21, 6);
            this.tsbSettings.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbSettings.Image = (Image)Resources.settings;
            this.tsbSettings.ImageTransparentColor = Color.Magenta;
            this.tsbSettings.Name = CryptoHelper.DecryptPayloadText(0x61a0);
            this.tsbSettings.Size = new Size(21, 20);
            this.tsbSettings.Text = CryptoHelper.DecryptPayloadText(0x6094);
            this.tsbSettings.Click += new EventHandler(this.tsbSettings_Click);
            this.lblStartTC.AutoSize = true;
            this.lblStartTC.Enabled = false;
            this.lblStartTC.Location = new Point(6, 90);
            this.lblStartTC.Name = CryptoHelper.DecryptPayloadText(0x61be);
            this.lblStartTC.Size = new Size(53, 14);
            this.lblStartTC.TabIndex = 138;
            this.lblStartTC.Text = CryptoHelper.DecryptPayloadText(0x61da);
            this.tciStartTC.BorderStyle = BorderStyle.Fixed3D;
            this.tciStartTC.EditingControlDataGridView = null;
            this.tciStartTC.EditingControlRowIndex = 0;
            this.tciStartTC.EditingControlValueChanged = false;
            this.tciStartTC.Enabled = false;
            this.tciStartTC.Framerate = 100.0;
            this.tciStartTC.Location = new Point(5, 109);
            this.tciStartTC.Name = CryptoHelper.DecryptPayloadText(0x61ee);
            this.tciStartTC.RateForeColor = SystemColors.WindowText;
            this.tciStartTC.Size = new Size(113, 23);
            this.tciStartTC.TabIndex = 139;
            this.tciStartTC.Text = CryptoHelper.DecryptPayloadText(0x6208);
            this.tciStartTC.TextElignment = HorizontalAlignment.Center;
            this.tciStartTC.TotalFrames = 0L;
            this.btnPrevious.Location = new Point(7, 137);
            this.btnPrevious.Name = CryptoHelper.DecryptPayloadText(0x6228);
            this.btnPrevious.Size = new Size(75, 23);
            this.btnPrevious.TabIndex = 140;
            this.btnPrevious.Text = CryptoHelper.DecryptPayloadText(0x6242);
            this.btnPrevious.UseVisualStyleBackColor = true;
            this.btnPrevious.Visible = false;
            this.btnPrevious.Click += new EventHandler(this.btnPrevious_Click);
            this.btnRecord.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            this.btnRecord.Enabled = false;
            this.btnRecord.FlatStyle = FlatStyle.Popup;
            this.btnRecord.Font = new Font(CryptoHelper.DecryptPayloadText(0x6252), 21.75f);
            this.btnRecord.ForeColor = Color.Firebrick;
            this.btnRecord.Location = new Point(844, 1);
            this.btnRecord.Name = CryptoHelper.DecryptPayloadText(0x6266);
            this.btnRecord.Size = new Size(41, 62);
            this.btnRecord.TabIndex = 142;
            this.btnRecord.Text = CryptoHelper.DecryptPayloadText(0x6280);
            this.btnRecord.UseVisualStyleBackColor = true;
            this.btnRecord.Click += new EventHandler(this.btnRecord_Click);
            this.grpRecordSettings.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right);
            this.grpRecordSettings.Controls.Add(this.tciRecordStart);
            this.grpRecordSettings.Controls.Add(this.lblRecordStart);
            this.grpRecordSettings.Controls.Add(this.cmbTCMode);
            this.grpRecordSettings.Controls.Add(this.tciStartTC);
            this.grpRecordSettings.Controls.Add(this.btnPrevious);
            this.grpRecordSettings.Controls.Add(this.lblStartTC);
            this.grpRecordSettings.Enabled = false;
            this.grpRecordSettings.Location = new Point(761, 60);
            this.grpRecordSettings.Name = CryptoHelper.DecryptPayloadText(0x6286);
            this.grpRecordSettings.Size = new Size(125, 198);
            this.grpRecordSettings.TabIndex = 144;
            this.grpRecordSettings.TabStop = false;
            this.tciRecordStart.BorderStyle = BorderStyle.Fixed3D;
            this.tciRecordStart.EditingControlDataGridView = null;
            this.tciRecordStart.EditingControlRowIndex = 0;
            this.tciRecordStart.EditingControlValueChanged = false;
            this.tciRecordStart.Framerate = 100.0;
            this.tciRecordStart.Location = new Point(6, 60);
            this.tciRecordStart.Name = CryptoHelper.DecryptPayloadText(0x62a0);
            this.tciRecordStart.RateForeColor = SystemColors.WindowText;
            this.tciRecordStart.Size = new Size(113, 23);
            this.tciRecordStart.TabIndex = 146;
            this.tciRecordStart.Text = CryptoHelper.DecryptPayloadText(0x6208);
            this.tciRecordStart.TextElignment = HorizontalAlignment.Center;
            this.tciRecordStart.TotalFrames = 0L;
            this.lblRecordStart.AutoSize = true;
            this.lblRecordStart.Location = new Point(7, 41);
            this.lblRecordStart.Name = CryptoHelper.DecryptPayloadText(0x62bc);
            this.lblRecordStart.Size = new Size(57, 14);
            this.lblRecordStart.TabIndex = 145;
            this.lblRecordStart.Text = CryptoHelper.DecryptPayloadText(0x62da);
            this.cmbTCMode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbTCMode.FormattingEnabled = true;
            this.cmbTCMode.Items.AddRange(new object[]
            {
                CryptoHelper.DecryptPayloadText(0x62f0),
                CryptoHelper.DecryptPayloadText(0x6300)
            });
            this.cmbTCMode.Location = new Point(6, 13);
            this.cmbTCMode.Name = CryptoHelper.DecryptPayloadText(0x6314);
            this.cmbTCMode.Size = new Size(112, 22);
            this.cmbTCMode.TabIndex = 144;
            this.cmbTCMode.SelectedIndexChanged += new EventHandler(this.cmbTCMode_SelectedIndexChanged);
            this.lblFramerate.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            this.lblFramerate.AutoSize = true;
            this.lblFramerate.Location = new Point(749, 8);
            this.lblFramerate.Name = CryptoHelper.DecryptPayloadText(0x6336);
            this.lblFramerate.Size = new Size(62, 14);
            this.lblFramerate.TabIndex = 148;
            this.lblFramerate.Text = CryptoHelper.DecryptPayloadText(0x6356);
            this.txtFramerate.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            this.txtFramerate.Location = new Point(752, 32);
            this.txtFramerate.Name = CryptoHelper.DecryptPayloadText(0x636c);
            this.txtFramerate.ReadOnly = true;
            this.txtFramerate.Size = new Size(73, 22);
            this.txtFramerate.TabIndex = 149;
            base.ClientSize = new Size(914, 260);
            base.Padding = new Padding(1);
            base.Controls.Add(this.txtFramerate);
            base.Controls.Add(this.lblFramerate);
            base.Controls.Add(this.btnRecord);
            base.Controls.Add(this.dgvItems);
            base.Controls.Add(this.deviceControlPanel);
            base.Controls.Add(this.grpRecordSettings);
            base.Controls.Add(this.tsItems);
            base.Name = CryptoHelper.DecryptPayloadText(0x638c);
            base.Controls.SetChildIndex(this.tsItems, 0);
            base.Controls.SetChildIndex(this.grpRecordSettings, 0);
            base.Controls.SetChildIndex(this.deviceControlPanel, 0);
            base.Controls.SetChildIndex(this.dgvItems, 0);
            base.Controls.SetChildIndex(this.btnRecord, 0);
            base.Controls.SetChildIndex(this.lblFramerate, 0);
            base.Controls.SetChildIndex(this.txtFramerate, 0);
            ((System.ComponentModel.ISupportInitialize)this.dgvItems).EndInit();
            this.tsItems.ResumeLayout(false);
            this.tsItems.PerformLayout();
            this.grpRecordSettings.ResumeLayout(false);
            this.grpRecordSettings.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
