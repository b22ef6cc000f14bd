using System;
using System.ComponentModel;
using System.Windows.Forms;
using Elnenor.Forms.Controls;
using IngestCommands;
using Resources2;

namespace SyvoRix.Forms.Files {
    public class FrmFiles : FrmBase {
        private BindingList<Elnenor.Ingest.Db.FileRecord> _files;

        private Engine.Utility.Language.IObmenoLanguageProvider _languageProvider;

        private MI2Database.IReportRepository _reportRepository;

        private MI2Database.IFileRepository _fileRepository;

        private Engine.IIngestManager _ingestManager;
        private Ingest.Services.UI.IUserInterfaceService _userInterfaceService;
        private System.Drawing.Rectangle _dragBox;
        private System.ComponentModel.IContainer components;
        private ObmenoDataGridView dgvFiles;
        private ImageList imgFileTypes;
        private Engine.Controls.MtsTextBoxEx txtFilter;
        private ContextMenuStrip cmsFiles;
        private ToolStripMenuItem mnuPlay;
        private ToolStripMenuItem mnuDelete;
        private ToolStripMenuItem mnuShowInFolder;
        private ToolStripSeparator mnuSeparator;
        private ToolStripMenuItem mnuProtect;
        private ToolStripMenuItem mnuCheckLostFiles;
        private ToolStripMenuItem mnuRemoveProtection;
        private ToolStripMenuItem mnuRunTool;
        private DataGridViewImageColumn colType;
        private ObmenoDataGridViewTextBoxColumn colDate;
        private ObmenoDataGridViewTextBoxColumn colFileName;
        private ObmenoDataGridViewTextBoxColumn colDuration;
        private ObmenoDataGridViewTextBoxColumn colSize;
        private ObmenoDataGridViewTextBoxColumn colFormat;

        public FrmFiles(FrmMain frmMain, Engine.Utility.Language.IObmenoLanguageProvider languageProvider, MI2Database.IReportRepository reportRepository, MI2Database.IFileRepository fileRepository, Engine.IIngestManager ingestManager, Ingest.Services.UI.IUserInterfaceService userInterfaceService) : base(frmMain) {
            _languageProvider = languageProvider;
            _reportRepository = reportRepository;
            _fileRepository = fileRepository;
            _ingestManager = ingestManager;
            _userInterfaceService = userInterfaceService;
            InitializeComponent();
            ApplyLanguage();
            _files = fileRepository.ExistingRecords;
            dgvFiles.DataSource = _files;
        }

        protected override CreateParams CreateParams {
            get {
                CreateParams createParams = base.CreateParams;
                createParams.Style = createParams.Style | 268435456;
                return createParams;
            }
        }

        private void ApplyLanguage() {
            Engine.Utility.Language.IObmenoLanguageProvider languageProvider = _languageProvider;
            if (languageProvider == null) return;
            colType.HeaderText = languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(30402), CryptoHelper.DecryptPayloadText(36098));
            colDate.HeaderText = languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(30402), CryptoHelper.DecryptPayloadText(36118));
            colFileName.HeaderText = languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(602), CryptoHelper.DecryptPayloadText(796));
            colDuration.HeaderText = languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(602), CryptoHelper.DecryptPayloadText(25858));
            colSize.HeaderText = languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(602), CryptoHelper.DecryptPayloadText(32896));
            colFormat.HeaderText = languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(602), CryptoHelper.DecryptPayloadText(29708));
            mnuPlay.Text = languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(30402), CryptoHelper.DecryptPayloadText(36136));
            mnuDelete.Text = languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(30402), CryptoHelper.DecryptPayloadText(36148));
            mnuShowInFolder.Text = languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(30402), CryptoHelper.DecryptPayloadText(36158));
            mnuRemoveProtection.Text = languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(30402), CryptoHelper.DecryptPayloadText(36182));
            mnuProtect.Text = languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(30402), CryptoHelper.DecryptPayloadText(36212));
            mnuCheckLostFiles.Text = languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(30402), CryptoHelper.DecryptPayloadText(36230));
            mnuRunTool.Text = languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(30402), CryptoHelper.DecryptPayloadText(36252));
            txtFilter.EmptyText = languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(30402), CryptoHelper.DecryptPayloadText(29792));
        }

        private void ResumeGridLayout() {
            dgvFiles.ResumeLayout();
        }

        private void SuspendGridLayout() {
            dgvFiles.SuspendLayout();
        }

        private void txtFilter_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Return) (dgvFiles.DataSource as IBindingListView).Filter = txtFilter.Text;
        }

        private void dgvFiles_MouseDown(object sender, MouseEventArgs e) {
            int rowIndex = dgvFiles.HitTest(e.X, e.Y).RowIndex;
            if (e.Button == MouseButtons.Left && rowIndex > -1) {
                _dragBox = new System.Drawing.Rectangle(e.X - 5, e.Y - 5, 10, 10);
                return;
            }
            _dragBox = System.Drawing.Rectangle.Empty;
        }

        private void dgvFiles_MouseUp(object sender, MouseEventArgs e) {
            _dragBox = System.Drawing.Rectangle.Empty;
        }

        private void dgvFiles_MouseMove(object sender, MouseEventArgs e) {
            if (e.Button == MouseButtons.Left && !_dragBox.IsEmpty && !_dragBox.Contains(e.Location)) StartFileDrag();
        }

        private void StartFileDrag() {
            if (dgvFiles.SelectedRows.Count > 0) {
                DataObject dataObject = new DataObject();
                System.Collections.Generic.List<string> fileNames = new System.Collections.Generic.List<string>(dgvFiles.SelectedRows.Count);
                for (int i = 0; i < dgvFiles.SelectedRows.Count; i++) {
                    Elnenor.Ingest.Db.FileRecord record = dgvFiles.SelectedRows[i].DataBoundItem as Elnenor.Ingest.Db.FileRecord;
                    fileNames.Add(record.FileName);
                }
                dataObject.SetData(DataFormats.FileDrop, fileNames.ToArray());
                DoDragDrop(dataObject, DragDropEffects.Copy);
            }
        }

        private void dgvFiles_CellDoubleClick(object sender, DataGridViewCellEventArgs e) {
            if (e.RowIndex < 0) return;
            Elnenor.Ingest.Db.FileRecord record = dgvFiles.Rows[e.RowIndex].DataBoundItem as Elnenor.Ingest.Db.FileRecord;
            if (CommandRouter.CheckFileExists(record, true)) CommandRouter.PlayFile(record.FileName);
        }

        private void dgvFiles_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e) {
            dgvFiles.FirstDisplayedScrollingRowIndex = 0;
        }

        private void dgvFiles_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e) {
            string propertyName = dgvFiles.Columns[e.ColumnIndex].DataPropertyName;
            if (propertyName == CryptoHelper.DecryptPayloadText(36098)) {
                string imageKey = CryptoHelper.DecryptPayloadText(36042);
                string fileType = e.Value.ToString().Trim().ToLowerInvariant();
                if (fileType == CryptoHelper.DecryptPayloadText(35610) || fileType == CryptoHelper.DecryptPayloadText(36326)) imageKey = CryptoHelper.DecryptPayloadText(35610);
                else if (fileType == CryptoHelper.DecryptPayloadText(36336) || fileType == CryptoHelper.DecryptPayloadText(35570)) imageKey = CryptoHelper.DecryptPayloadText(35570);
                else if (fileType == CryptoHelper.DecryptPayloadText(35646)) imageKey = CryptoHelper.DecryptPayloadText(35646);
                else if (fileType == CryptoHelper.DecryptPayloadText(35686)) imageKey = CryptoHelper.DecryptPayloadText(35686);
                else if (fileType == CryptoHelper.DecryptPayloadText(36346) || fileType == CryptoHelper.DecryptPayloadText(35722)) imageKey = CryptoHelper.DecryptPayloadText(35722);
                else if (fileType == CryptoHelper.DecryptPayloadText(36356) || fileType == CryptoHelper.DecryptPayloadText(35754)) imageKey = CryptoHelper.DecryptPayloadText(35754);
                else if (fileType == CryptoHelper.DecryptPayloadText(35790)) imageKey = CryptoHelper.DecryptPayloadText(35790);
                else if (fileType == CryptoHelper.DecryptPayloadText(35826)) imageKey = CryptoHelper.DecryptPayloadText(35826);
                else if (fileType == CryptoHelper.DecryptPayloadText(36366)) imageKey = CryptoHelper.DecryptPayloadText(35898);
                else if (fileType == CryptoHelper.DecryptPayloadText(35862)) imageKey = CryptoHelper.DecryptPayloadText(35862);
                else if (fileType == CryptoHelper.DecryptPayloadText(35934)) imageKey = CryptoHelper.DecryptPayloadText(35934);
                else if (fileType == CryptoHelper.DecryptPayloadText(35970)) imageKey = CryptoHelper.DecryptPayloadText(35970);
                else if (fileType == CryptoHelper.DecryptPayloadText(36006)) imageKey = CryptoHelper.DecryptPayloadText(36006);
                e.Value = imgFileTypes.Images[imageKey];
                e.FormattingApplied = true;
            } else if (propertyName == CryptoHelper.DecryptPayloadText(36276)) {
                string duration = new TimeSpan(Convert.ToInt64(e.Value) * 100L).ToString();
                if (duration.Contains(CryptoHelper.DecryptPayloadText(1038))) e.Value = duration.Substring(0, duration.Length - 5); else e.Value = duration + CryptoHelper.DecryptPayloadText(36376);
                e.FormattingApplied = true;
            } else if (propertyName == CryptoHelper.DecryptPayloadText(36306)) {
                long kiloBytes = Convert.ToInt64(e.Value) / 1024;
                if (kiloBytes > 1048576) {
                    e.Value = Math.Round(kiloBytes / new decimal(1048576), 2).ToString() + CryptoHelper.DecryptPayloadText(36386);
                } else {
                    if (kiloBytes > 1024) {
                        e.Value = Math.Round(kiloBytes / new decimal(1024), 2).ToString() + CryptoHelper.DecryptPayloadText(36396);
                    } else {
                        e.Value = kiloBytes.ToString() + CryptoHelper.DecryptPayloadText(36406);
                    }
                }
                e.FormattingApplied = true;
            }
        }

        private void dgvFiles_RowContextMenuStripNeeded(object sender, DataGridViewRowContextMenuStripNeededEventArgs e) {
            DataGridViewRow clickedRow = dgvFiles.Rows[e.RowIndex];
            if (!clickedRow.Selected) {
                if ((Control.ModifierKeys & Keys.Control) == Keys.None) foreach (DataGridViewRow row in dgvFiles.Rows) row.Selected = false;
                clickedRow.Selected = true;
            }
            bool hasProtected = false;
            bool hasUnprotected = false;
            bool hasSelection;
            foreach (DataGridViewRow row in dgvFiles.SelectedRows) {
                Elnenor.Ingest.Db.FileRecord record = row.DataBoundItem as Elnenor.Ingest.Db.FileRecord;
                if (record.IsProtected) {
                    hasProtected = true;
                    if (!hasUnprotected) continue;
                    break;
                } else {
                    hasUnprotected = true;
                    if (hasProtected) break;
                }
            }
            if (e.ContextMenuStrip.Renderer == null || !(e.ContextMenuStrip.Renderer is Elnenor.Forms.ElnenorToolStripRender)) e.ContextMenuStrip.Renderer = new Elnenor.Forms.ElnenorToolStripRender();
            hasSelection = dgvFiles.SelectedRows.Count > 0;
            e.ContextMenuStrip.Items[mnuProtect.Name].Available = hasUnprotected;
            e.ContextMenuStrip.Items[mnuRemoveProtection.Name].Available = hasProtected;
            e.ContextMenuStrip.Items[mnuRunTool.Name].Available = hasSelection;
        }

        private void mnuPlay_Click(object sender, EventArgs e) {
            Elnenor.Ingest.Db.FileRecord record = dgvFiles.SelectedRows[0].DataBoundItem as Elnenor.Ingest.Db.FileRecord;
            if (CommandRouter.CheckFileExists(record, true)) CommandRouter.PlayFile(record.FileName);
        }

        private void mnuProtect_Click(object sender, EventArgs e) {
            bool suspend = dgvFiles.SelectedRows.Count > 1;
            if (suspend) SuspendGridLayout();
            foreach (DataGridViewRow row in dgvFiles.SelectedRows) {
                Elnenor.Ingest.Db.FileRecord record = row.DataBoundItem as Elnenor.Ingest.Db.FileRecord;
                if (CommandRouter.CheckFileExists(record, false)) _fileRepository.ProtectFile(record.RecordID);
            }
            if (suspend) ResumeGridLayout();
        }

        private void mnuRemoveProtection_Click(object sender, EventArgs e) {
            bool suspend = dgvFiles.SelectedRows.Count > 1;
            if (suspend) SuspendGridLayout();
            bool askEach = true;
            foreach (DataGridViewRow row in dgvFiles.SelectedRows) {
                Elnenor.Ingest.Db.FileRecord record = row.DataBoundItem as Elnenor.Ingest.Db.FileRecord;
                if (CommandRouter.CheckFileExists(record, false)) {
                    if (askEach) {
                        System.Windows.Forms.DialogResult answer = _userInterfaceService.MessageBox.Show(string.Format(_languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(642), CryptoHelper.DecryptPayloadText(36416)), record.FileName), _languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(36448), CryptoHelper.DecryptPayloadText(36480)), MessageBoxIcon.Asterisk, MessageBoxButtons.YesNo, true);
                        if (answer == DialogResult.Abort) break; else {
                            if (answer == DialogResult.No) continue; else {
                                if (answer == DialogResult.Ignore) askEach = false; else if (answer != DialogResult.Yes) break;
                            }
                        }
                    }
                    _fileRepository.RemoveProtection(record.RecordID);
                }
            }
            if (suspend) ResumeGridLayout();
        }

        private void mnuDelete_Click(object sender, EventArgs e) {
            if (DialogResult.Yes != _userInterfaceService.MessageBox.Show(string.Format(_languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(642), CryptoHelper.DecryptPayloadText(36488)), dgvFiles.SelectedRows.Count), _languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(642), CryptoHelper.DecryptPayloadText(36512)), MessageBoxIcon.Question, MessageBoxButtons.YesNo)) return; else {
                bool suspend = dgvFiles.SelectedRows.Count > 1;
                if (suspend) SuspendGridLayout();
                bool askEach = true;
                foreach (DataGridViewRow row in dgvFiles.SelectedRows) {
                    Elnenor.Ingest.Db.FileRecord record = row.DataBoundItem as Elnenor.Ingest.Db.FileRecord;
                    if (CommandRouter.CheckFileExists(record, false)) {
                        if (record.IsProtected) {
                            if (askEach) {
                                System.Windows.Forms.DialogResult answer = _userInterfaceService.MessageBox.Show(string.Format(_languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(642), CryptoHelper.DecryptPayloadText(36534)), record.FileName), _languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(36448), CryptoHelper.DecryptPayloadText(36480)), MessageBoxIcon.Asterisk, MessageBoxButtons.YesNo, true);
                                if (answer == DialogResult.Abort) break; else {
                                    if (answer == DialogResult.No) continue; else {
                                        if (answer == DialogResult.Ignore) askEach = false; else if (answer != DialogResult.Yes) break;
                                    }
                                }
                            }
                            _fileRepository.RemoveProtection(record.RecordID);
                        }
                        _fileRepository.MarkForDeletion(record.RecordID);
                    }
                }
                if (suspend) ResumeGridLayout();
            }
        }

        private void mnuShowInFolder_Click(object sender, EventArgs e) {
            System.Collections.Generic.SortedList<string, System.Collections.Generic.List<string>> filesByFolder = new System.Collections.Generic.SortedList<string, System.Collections.Generic.List<string>>();
            foreach (DataGridViewRow row in dgvFiles.SelectedRows) {
                Elnenor.Ingest.Db.FileRecord record = row.DataBoundItem as Elnenor.Ingest.Db.FileRecord;
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(record.FileName);
                if (!filesByFolder.Keys.Contains(fileInfo.DirectoryName)) filesByFolder.Add(fileInfo.DirectoryName, new System.Collections.Generic.List<string>());
                filesByFolder[fileInfo.DirectoryName].Add(fileInfo.FullName);
            }
            foreach (string folder in filesByFolder.Keys) {
                System.Diagnostics.Process process = new System.Diagnostics.Process();
                process.StartInfo.FileName = System.Environment.ExpandEnvironmentVariables(CryptoHelper.DecryptPayloadText(36568));
                process.StartInfo.Arguments = CryptoHelper.DecryptPayloadText(36614) + filesByFolder[folder][0] + CryptoHelper.DecryptPayloadText(16816);
                process.StartInfo.CreateNoWindow = true;
                process.Start();
            }
        }

        private void OnFilesSorted(object sender, EventArgs e) {
            IBindingList bindingList = _files;
            if (dgvFiles.Columns[bindingList.SortProperty.Name] == dgvFiles.SortedColumn) {
                if (bindingList.SortDirection == ListSortDirection.Ascending && dgvFiles.SortOrder == SortOrder.Ascending) return;
                if (bindingList.SortDirection == ListSortDirection.Descending && dgvFiles.SortOrder == SortOrder.Descending) return;
            }
            dgvFiles.Sort(dgvFiles.Columns[bindingList.SortProperty.Name], bindingList.SortDirection);
        }

        private void mnuCheckLostFiles_Click(object sender, EventArgs e) {
            SuspendGridLayout();
            Elnenor.Ingest.Db.FileRecord[] records = new Elnenor.Ingest.Db.FileRecord[_files.Count];
            _files.CopyTo(records, 0);
            foreach (Elnenor.Ingest.Db.FileRecord record in records) {
                if (record != null) {
                    System.IO.FileInfo fileInfo = new System.IO.FileInfo(record.FileName);
                    if (!fileInfo.Exists) _fileRepository.MarkAsLost(record.RecordID);
                }
            }
            ResumeGridLayout();
        }

        private void mnuRunTool_Click(object sender, EventArgs e) {
            System.Collections.Generic.List<string> fileNames = new System.Collections.Generic.List<string>();
            foreach (DataGridViewRow row in dgvFiles.SelectedRows) {
                Elnenor.Ingest.Db.FileRecord record = row.DataBoundItem as Elnenor.Ingest.Db.FileRecord;
                fileNames.Add(record.FileName);
            }
            if (fileNames.Count > 0) CommandRouter.RunRegisteredTool(fileNames.ToArray()); else CommandRouter.RunRegisteredTool(null);
        }

        private void dgvFiles_DataError(object sender, DataGridViewDataErrorEventArgs e) {
            e.ThrowException = false;
            _reportRepository.Error(_languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(13720), CryptoHelper.DecryptPayloadText(30402)), string.Format(_languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(642), CryptoHelper.DecryptPayloadText(16502)), e.Exception.Message));
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            DataGridViewCellStyle defaultCellStyle = new DataGridViewCellStyle();
            this.dgvFiles = new ObmenoDataGridView();
            this.colType = new DataGridViewImageColumn();
            this.colDate = new ObmenoDataGridViewTextBoxColumn();
            this.colFileName = new ObmenoDataGridViewTextBoxColumn();
            this.colDuration = new ObmenoDataGridViewTextBoxColumn();
            this.colSize = new ObmenoDataGridViewTextBoxColumn();
            this.colFormat = new ObmenoDataGridViewTextBoxColumn();
            this.cmsFiles = new ContextMenuStrip(this.components);
            this.mnuPlay = new ToolStripMenuItem();
            this.mnuDelete = new ToolStripMenuItem();
            this.mnuShowInFolder = new ToolStripMenuItem();
            this.mnuRemoveProtection = new ToolStripMenuItem();
            this.mnuProtect = new ToolStripMenuItem();
            this.mnuSeparator = new ToolStripSeparator();
            this.mnuCheckLostFiles = new ToolStripMenuItem();
            this.mnuRunTool = new ToolStripMenuItem();
            this.imgFileTypes = new ImageList(this.components);
            this.txtFilter = new Engine.Controls.MtsTextBoxEx();
            ((System.ComponentModel.ISupportInitialize)(this.dgvFiles)).BeginInit();
            this.cmsFiles.SuspendLayout();
            this.SuspendLayout();
            this.dgvFiles.AllowUserToAddRows = false;
            this.dgvFiles.AllowUserToDeleteRows = false;
            this.dgvFiles.AllowUserToResizeRows = false;
            this.dgvFiles.BorderStyle = BorderStyle.FixedSingle;
            this.dgvFiles.CellBorderStyle = DataGridViewCellBorderStyle.None;
            this.dgvFiles.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvFiles.Columns.AddRange(new DataGridViewColumn[] { this.colType, this.colDate, this.colFileName, this.colDuration, this.colSize, this.colFormat });
            defaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle.Font = new System.Drawing.Font(CryptoHelper.DecryptPayloadText(2194), 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            defaultCellStyle.WrapMode = DataGridViewTriState.False;
            this.dgvFiles.DefaultCellStyle = defaultCellStyle;
            this.dgvFiles.Dock = DockStyle.Fill;
            this.dgvFiles.EnableHeadersVisualStyles = false;
            this.dgvFiles.Location = new System.Drawing.Point(0, 0);
            this.dgvFiles.Name = CryptoHelper.DecryptPayloadText(36638);
            this.dgvFiles.RowHeadersVisible = false;
            this.dgvFiles.RowHeadersWidth = 22;
            this.dgvFiles.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgvFiles.RowTemplate.ContextMenuStrip = this.cmsFiles;
            this.dgvFiles.RowTemplate.DefaultCellStyle.Font = new System.Drawing.Font(CryptoHelper.DecryptPayloadText(2194), 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.dgvFiles.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvFiles.Size = new System.Drawing.Size(474, 238);
            this.dgvFiles.TabIndex = 1;
            this.dgvFiles.CellDoubleClick += new DataGridViewCellEventHandler(this.dgvFiles_CellDoubleClick);
            this.dgvFiles.CellFormatting += new DataGridViewCellFormattingEventHandler(this.dgvFiles_CellFormatting);
            this.dgvFiles.RowContextMenuStripNeeded += new DataGridViewRowContextMenuStripNeededEventHandler(this.dgvFiles_RowContextMenuStripNeeded);
            this.dgvFiles.DataError += new DataGridViewDataErrorEventHandler(this.dgvFiles_DataError);
            this.colType.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.colType.DataPropertyName = CryptoHelper.DecryptPayloadText(36098);
            this.colType.Frozen = true;
            this.colType.HeaderText = CryptoHelper.DecryptPayloadText(36662);
            this.colType.Name = CryptoHelper.DecryptPayloadText(36668);
            this.colType.Resizable = DataGridViewTriState.False;
            this.colType.SortMode = DataGridViewColumnSortMode.Automatic;
            this.colType.ToolTipText = CryptoHelper.DecryptPayloadText(36694);
            this.colType.Width = 20;
            this.colDate.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.colDate.DataPropertyName = CryptoHelper.DecryptPayloadText(36722);
            this.colDate.HeaderText = CryptoHelper.DecryptPayloadText(36748);
            this.colDate.Name = CryptoHelper.DecryptPayloadText(36776);
            this.colDate.ReadOnly = true;
            this.colDate.Width = 111;
            this.colFileName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.colFileName.DataPropertyName = CryptoHelper.DecryptPayloadText(796);
            this.colFileName.HeaderText = CryptoHelper.DecryptPayloadText(1478);
            this.colFileName.Name = CryptoHelper.DecryptPayloadText(36808);
            this.colFileName.ReadOnly = true;
            this.colDuration.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.colDuration.DataPropertyName = CryptoHelper.DecryptPayloadText(36276);
            this.colDuration.HeaderText = CryptoHelper.DecryptPayloadText(25858);
            this.colDuration.Name = CryptoHelper.DecryptPayloadText(36834);
            this.colDuration.ReadOnly = true;
            this.colDuration.Width = 78;
            this.colSize.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.colSize.DataPropertyName = CryptoHelper.DecryptPayloadText(36306);
            this.colSize.HeaderText = CryptoHelper.DecryptPayloadText(32896);
            this.colSize.Name = CryptoHelper.DecryptPayloadText(36870);
            this.colSize.ReadOnly = true;
            this.colSize.Width = 85;
            this.colFormat.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.colFormat.DataPropertyName = CryptoHelper.DecryptPayloadText(36896);
            this.colFormat.HeaderText = CryptoHelper.DecryptPayloadText(29708);
            this.colFormat.Name = CryptoHelper.DecryptPayloadText(36920);
            this.colFormat.ReadOnly = true;
            this.colFormat.Width = 58;
            this.cmsFiles.Items.AddRange(new ToolStripItem[] { this.mnuPlay, this.mnuDelete, this.mnuShowInFolder, this.mnuRunTool, this.mnuRemoveProtection, this.mnuProtect, this.mnuSeparator, this.mnuCheckLostFiles });
            this.cmsFiles.Name = CryptoHelper.DecryptPayloadText(29960);
            this.cmsFiles.Size = new System.Drawing.Size(218, 142);
            this.mnuPlay.Name = CryptoHelper.DecryptPayloadText(36950);
            this.mnuPlay.Size = new System.Drawing.Size(217, 22);
            this.mnuPlay.Text = CryptoHelper.DecryptPayloadText(36136);
            this.mnuPlay.Click += new EventHandler(this.mnuPlay_Click);
            this.mnuDelete.Name = CryptoHelper.DecryptPayloadText(36996);
            this.mnuDelete.Size = new System.Drawing.Size(217, 22);
            this.mnuDelete.Text = CryptoHelper.DecryptPayloadText(37046);
            this.mnuDelete.Click += new EventHandler(this.mnuDelete_Click);
            this.mnuShowInFolder.Name = CryptoHelper.DecryptPayloadText(37070);
            this.mnuShowInFolder.Size = new System.Drawing.Size(217, 22);
            this.mnuShowInFolder.Text = CryptoHelper.DecryptPayloadText(37148);
            this.mnuShowInFolder.Click += new EventHandler(this.mnuShowInFolder_Click);
            this.mnuRemoveProtection.Name = CryptoHelper.DecryptPayloadText(37196);
            this.mnuRemoveProtection.Size = new System.Drawing.Size(217, 22);
            this.mnuRemoveProtection.Text = CryptoHelper.DecryptPayloadText(37266);
            this.mnuRemoveProtection.Click += new EventHandler(this.mnuRemoveProtection_Click);
            this.mnuProtect.Name = CryptoHelper.DecryptPayloadText(37304);
            this.mnuProtect.Size = new System.Drawing.Size(217, 22);
            this.mnuProtect.Text = CryptoHelper.DecryptPayloadText(36212);
            this.mnuProtect.Click += new EventHandler(this.mnuProtect_Click);
            this.mnuSeparator.Name = CryptoHelper.DecryptPayloadText(7752);
            this.mnuSeparator.Size = new System.Drawing.Size(214, 6);
            this.mnuCheckLostFiles.AutoToolTip = true;
            this.mnuCheckLostFiles.Name = CryptoHelper.DecryptPayloadText(37362);
            this.mnuCheckLostFiles.Size = new System.Drawing.Size(217, 22);
            this.mnuCheckLostFiles.Text = CryptoHelper.DecryptPayloadText(37426);
            this.mnuCheckLostFiles.ToolTipText = CryptoHelper.DecryptPayloadText(37482);
            this.mnuCheckLostFiles.Click += new EventHandler(this.mnuCheckLostFiles_Click);
            this.mnuRunTool.Name = CryptoHelper.DecryptPayloadText(37586);
            this.mnuRunTool.Size = new System.Drawing.Size(217, 22);
            this.mnuRunTool.Text = CryptoHelper.DecryptPayloadText(37652);
            this.mnuRunTool.Click += new EventHandler(this.mnuRunTool_Click);
            this.imgFileTypes.ColorDepth = ColorDepth.Depth32Bit;
            this.imgFileTypes.ImageSize = new System.Drawing.Size(16, 16);
            this.imgFileTypes.TransparentColor = System.Drawing.Color.Transparent;
            this.txtFilter.Dock = DockStyle.Bottom;
            this.txtFilter.EmptyText = null;
            this.txtFilter.Location = new System.Drawing.Point(0, 238);
            this.txtFilter.Name = CryptoHelper.DecryptPayloadText(30370);
            this.txtFilter.ShowEmptyText = false;
            this.txtFilter.Size = new System.Drawing.Size(474, 22);
            this.txtFilter.TabIndex = 2;
            this.txtFilter.KeyDown += new KeyEventHandler(this.txtFilter_KeyDown);
            this.ClientSize = new System.Drawing.Size(501, 260);
            this.Controls.Add(this.dgvFiles);
            this.Controls.Add(this.txtFilter);
            this.Name = CryptoHelper.DecryptPayloadText(37688);
            this.TopLevel = false;
            this.Controls.SetChildIndex(this.txtFilter, 0);
            this.Controls.SetChildIndex(this.dgvFiles, 0);
            ((System.ComponentModel.ISupportInitialize)(this.dgvFiles)).EndInit();
            this.cmsFiles.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
