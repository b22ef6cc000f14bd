/*
 * Shows event reports in a grid, filtered by a date range, three type checkboxes and a text
 * filter, and supplies the loaded rows for log export. The constructor loads three type images,
 * builds the controls and then sets localized captions. The search button, or Enter in the filter
 * box, calls LoadReports, which asks the repository for a list and binds it to the grid. Cell
 * formatting, the details dialog and GetLogsForExport all read that bound list, so an export
 * reflects the last search. ClearReports unbinds the grid and empties the list.
 */
using Engine.Resource;
using Engine.Utility.Language;
using SyvoRix.Forms.Report;
using MI2Database;
using Diagnostics;
using Resources2;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Elnenor.Ingest.Db;
using System.ComponentModel;

namespace EventReports
{
    internal class EventReportControl : Elnenor.Forms.Controls.MtsUserControl, Logging.Export.ILogExporter
    {

        /// <summary>
        /// Holds the result of the last LoadReports call and is null until the first search. It is
        /// the same instance bound to the grid, so clearing it also empties what GetLogsForExport
        /// sees.
        /// </summary>
        private List<EventReport> reports;
        private IObmenoLanguageProvider languageProvider;
        private IReportRepository reportRepository;

        /// <summary>
        /// Indexed by the numeric report type in the type column. It holds exactly three images, so
        /// type values 0 to 2 each pick an image and any other value throws when the cell is
        /// formatted.
        /// </summary>
        private List<Image> reportTypeImages;

        private IContainer components;
        private Elnenor.Forms.Controls.MtsGroupBox filterGroupBox;
        private Elnenor.Forms.Controls.ObmenoDataGridView reportsGrid;
        private DataGridViewImageColumn typeColumn;
        private Elnenor.Forms.Controls.ObmenoDataGridViewTextBoxColumn sourceColumn;
        private Elnenor.Forms.Controls.ObmenoDataGridViewTextBoxColumn detailsColumn;
        private Elnenor.Forms.Controls.ObmenoDataGridViewTextBoxColumn dateColumn;
        private DateTimePicker endDatePicker;
        private Elnenor.Forms.Controls.MtsLabel endDateLabel;
        private Elnenor.Forms.Controls.MtsLabel startDateLabel;
        private DateTimePicker startDatePicker;
        private Elnenor.Forms.Controls.ObmenoCheckBox thirdTypeCheckBox;
        private Elnenor.Forms.Controls.ObmenoCheckBox secondTypeCheckBox;
        private Elnenor.Forms.Controls.ObmenoCheckBox firstTypeCheckBox;
        private Elnenor.Forms.Controls.MtsButton searchButton;
        private Elnenor.Forms.Controls.ObmenoDataGridViewTextBoxColumn spareSourceColumn;
        private Elnenor.Forms.Controls.ObmenoDataGridViewTextBoxColumn spareDetailsColumn;
        private Elnenor.Forms.Controls.ObmenoDataGridViewTextBoxColumn spareDateColumn;
        private Elnenor.Forms.Controls.MtsLabel filterLabel;
        private Elnenor.Forms.Controls.ObmenoTextBox filterTextBox;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public EventReportControl(IObmenoLanguageProvider languageProvider, IReportRepository reportRepository)
        {
            this.languageProvider = languageProvider;
            this.reportRepository = reportRepository;

            // The images are loaded before the grid exists, so they are ready when the first cell
            // is formatted.
            this.reportTypeImages = new List<Image>(3);
            this.reportTypeImages.Add(MI2ResourceManager.FromResourcePath(CryptoHelper.DecryptPayloadText(29556)));
            this.reportTypeImages.Add(MI2ResourceManager.FromResourcePath(CryptoHelper.DecryptPayloadText(29598)));
            this.reportTypeImages.Add(MI2ResourceManager.FromResourcePath(CryptoHelper.DecryptPayloadText(29632)));

            // Must run before ApplyLanguage, which writes to the columns, labels and checkboxes
            // created here.
            this.InitializeComponent();

            this.ApplyLanguage();

            // Stops the bound EventReport properties from adding columns of their own. Only the
            // four designer columns, matched by DataPropertyName, are shown.
            this.reportsGrid.AutoGenerateColumns = false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ApplyLanguage()
        {
            IObmenoLanguageProvider data = this.languageProvider;
            // Without a provider, the captions set in InitializeComponent stay in place.
            if (data == null)
            {
                return;
            }
            // Each caption is looked up by a pair of keys, and several captions share the same
            // first key.
            this.typeColumn.HeaderText = data.GetStatement(CryptoHelper.DecryptPayloadText(29662), CryptoHelper.DecryptPayloadText(29684));
            this.sourceColumn.HeaderText = data.GetStatement(CryptoHelper.DecryptPayloadText(602), CryptoHelper.DecryptPayloadText(6292));
            this.detailsColumn.HeaderText = data.GetStatement(CryptoHelper.DecryptPayloadText(602), CryptoHelper.DecryptPayloadText(29696));
            this.dateColumn.HeaderText = data.GetStatement(CryptoHelper.DecryptPayloadText(602), CryptoHelper.DecryptPayloadText(29708));
            this.startDateLabel.Text = data.GetStatement(CryptoHelper.DecryptPayloadText(56898), CryptoHelper.DecryptPayloadText(56922));
            this.endDateLabel.Text = data.GetStatement(CryptoHelper.DecryptPayloadText(56898), CryptoHelper.DecryptPayloadText(56934));
            this.filterLabel.Text = data.GetStatement(CryptoHelper.DecryptPayloadText(56898), CryptoHelper.DecryptPayloadText(56942));
            this.searchButton.Text = data.GetStatement(CryptoHelper.DecryptPayloadText(56898), CryptoHelper.DecryptPayloadText(56958));
            this.firstTypeCheckBox.Text = data.GetStatement(CryptoHelper.DecryptPayloadText(602), CryptoHelper.DecryptPayloadText(57152));
            this.secondTypeCheckBox.Text = data.GetStatement(CryptoHelper.DecryptPayloadText(602), CryptoHelper.DecryptPayloadText(57178));
            this.thirdTypeCheckBox.Text = data.GetStatement(CryptoHelper.DecryptPayloadText(602), CryptoHelper.DecryptPayloadText(13652));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ClearReports()
        {
            // The grid is unbound before the list is cleared, so it does not read a list that is
            // being emptied.
            this.reportsGrid.DataSource = null;
            if (this.reports != null)
            {
                this.reports.Clear();
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void LoadReports()
        {
            // The start is truncated to midnight, and the end becomes the last second of the
            // chosen end day. For example, start D 14:30 becomes D 00:00:00, and end E 09:00
            // becomes E+1 00:00:00 minus one second, which is E 23:59:59. Both whole days are
            // therefore included.
            DateTime value = this.startDatePicker.Value;
            DateTime dateTime = value.Date;
            value = this.endDatePicker.Value;
            value = value.Date;
            value = value.AddDays(1d);
            DateTime dateTime2 = value.Subtract(TimeSpan.FromSeconds(1d));
            string text = this.filterTextBox.Text.Trim();
            if (!string.IsNullOrEmpty(text))
            {
                text = this.filterTextBox.Text;
            }
            // The checkbox states are passed in the order first, second, third. All three start
            // checked, so a first search covers every type. The returned list replaces the
            // previous one and is bound directly.
            this.reports = this.reportRepository.GetReportsBetween(dateTime, dateTime2, this.firstTypeCheckBox.Checked, this.secondTypeCheckBox.Checked, this.thirdTypeCheckBox.Checked, text);
            this.reportsGrid.DataSource = this.reports;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ExportData GetLogsForExport()
        {
            // The headers copy the current grid captions, so they follow ApplyLanguage. The widths
            // are fixed values in the same order as the headers.
            ExportData result = new ExportData
            {
                Headers = new string[4]
                {
                    this.typeColumn.HeaderText,
                    this.sourceColumn.HeaderText,
                    this.detailsColumn.HeaderText,
                    this.dateColumn.HeaderText
                },
                ColumnWidths = new int[4]
                {
                    13,
                    17,
                    50,
                    20
                },
                Rows = new List<string[]>()
            };
            // Before any search, the export has headers but no rows.
            if (this.reports != null)
            {
                for (int i = 0; i < this.reports.Count; i++)
                {
                    EventReport eventReport = this.reports[i];
                    // The type is exported as its text form rather than the image shown in the
                    // grid. The date joins the short date and the long time with a separator
                    // string.
                    string[] item = new string[6]
                    {
                        eventReport.ReportType.ToString(),
                        eventReport.Source,
                        eventReport.Details,
                        eventReport.ReportDate.ToShortDateString() + CryptoHelper.DecryptPayloadText(1032) + eventReport.ReportDate.ToLongTimeString(),
                        null,
                        default(string)
                    };
                    result.Rows.Add(item);
                }
            }
            return result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SearchButton_Click(object sender, EventArgs e)
        {
            // Runs a new search with the current values of the pickers, checkboxes and filter
            // text.
            this.LoadReports();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReportsGrid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Only the column bound to the type property is replaced with an image; every other
            // column keeps the default formatting.
            string dataPropertyName = this.reportsGrid.Columns[e.ColumnIndex].DataPropertyName;
            if (dataPropertyName == CryptoHelper.DecryptPayloadText(29846))
            {
                // The raw type value is converted to an int and used as an index, so a value of 1
                // selects the second image. Setting FormattingApplied stops the grid from
                // converting the value again.
                e.Value = this.reportTypeImages[Convert.ToInt32(e.Value)];
                e.FormattingApplied = true;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void FilterTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the filter box runs the same search as the button. The handler ignores its
            // arguments, so nulls are passed.
            if (e.KeyCode == Keys.Return)
            {
                this.SearchButton_Click(null, null);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReportsGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A negative row index means the header row was double-clicked, and there is no report
            // for it.
            if (e.RowIndex >= 0)
            {
                // The dialog is modal. A form shown with ShowDialog is not disposed when it
                // closes, so it is disposed here once ShowDialog returns.
                EventReport eventReport = this.reportsGrid.Rows[e.RowIndex].DataBoundItem as EventReport;
                FrmReportDetails frmReportDetails = new FrmReportDetails(eventReport);
                frmReportDetails.ShowDialog();
                frmReportDetails.Dispose();
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // components holds only designer-created non-control components; the base class
            // disposes the child controls.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the filter group is docked at the top with the pickers, checkboxes,
        /// text box and button, and the read-only grid fills the rest with single full-row
        /// selection. The search, Enter-key, cell-formatting and double-click handlers are wired
        /// here, and all three type checkboxes start checked.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(EventReportControl));
            this.filterGroupBox = new Elnenor.Forms.Controls.MtsGroupBox();
            this.filterLabel = new Elnenor.Forms.Controls.MtsLabel();
            this.filterTextBox = new Elnenor.Forms.Controls.ObmenoTextBox();
            this.searchButton = new Elnenor.Forms.Controls.MtsButton();
            this.thirdTypeCheckBox = new Elnenor.Forms.Controls.ObmenoCheckBox();
            this.secondTypeCheckBox = new Elnenor.Forms.Controls.ObmenoCheckBox();
            this.firstTypeCheckBox = new Elnenor.Forms.Controls.ObmenoCheckBox();
            this.endDatePicker = new System.Windows.Forms.DateTimePicker();
            this.endDateLabel = new Elnenor.Forms.Controls.MtsLabel();
            this.startDateLabel = new Elnenor.Forms.Controls.MtsLabel();
            this.startDatePicker = new System.Windows.Forms.DateTimePicker();
            this.reportsGrid = new Elnenor.Forms.Controls.ObmenoDataGridView();
            this.typeColumn = new DataGridViewImageColumn();
            this.sourceColumn = new Elnenor.Forms.Controls.ObmenoDataGridViewTextBoxColumn();
            this.detailsColumn = new Elnenor.Forms.Controls.ObmenoDataGridViewTextBoxColumn();
            this.dateColumn = new Elnenor.Forms.Controls.ObmenoDataGridViewTextBoxColumn();
            this.spareSourceColumn = new Elnenor.Forms.Controls.ObmenoDataGridViewTextBoxColumn();
            this.spareDetailsColumn = new Elnenor.Forms.Controls.ObmenoDataGridViewTextBoxColumn();
            this.spareDateColumn = new Elnenor.Forms.Controls.ObmenoDataGridViewTextBoxColumn();
            this.filterGroupBox.SuspendLayout();
            ((ISupportInitialize)this.reportsGrid).BeginInit();
            base.SuspendLayout();
            this.filterGroupBox.Controls.Add(this.filterLabel);
            this.filterGroupBox.Controls.Add(this.filterTextBox);
            this.filterGroupBox.Controls.Add(this.searchButton);
            this.filterGroupBox.Controls.Add(this.thirdTypeCheckBox);
            this.filterGroupBox.Controls.Add(this.secondTypeCheckBox);
            this.filterGroupBox.Controls.Add(this.firstTypeCheckBox);
            this.filterGroupBox.Controls.Add(this.endDatePicker);
            this.filterGroupBox.Controls.Add(this.endDateLabel);
            this.filterGroupBox.Controls.Add(this.startDateLabel);
            this.filterGroupBox.Controls.Add(this.startDatePicker);
            this.filterGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.filterGroupBox.Location = new System.Drawing.Point(0, 0);
            this.filterGroupBox.Name = CryptoHelper.DecryptPayloadText(56352);
            this.filterGroupBox.Size = new System.Drawing.Size(651, 74);
            this.filterGroupBox.TabIndex = 0;
            this.filterGroupBox.TabStop = false;
            this.filterLabel.AutoSize = true;
            this.filterLabel.Location = new System.Drawing.Point(318, 22);
            this.filterLabel.Name = CryptoHelper.DecryptPayloadText(57104);
            this.filterLabel.Size = new System.Drawing.Size(33, 14);
            this.filterLabel.TabIndex = 9;
            this.filterLabel.Text = CryptoHelper.DecryptPayloadText(56942);
            this.filterTextBox.Location = new System.Drawing.Point(376, 18);
            this.filterTextBox.Name = CryptoHelper.DecryptPayloadText(56972);
            this.filterTextBox.Size = new System.Drawing.Size(191, 22);
            this.filterTextBox.TabIndex = 8;
            this.filterTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FilterTextBox_KeyDown);
            this.searchButton.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            this.searchButton.Location = new System.Drawing.Point(570, 16);
            this.searchButton.Name = CryptoHelper.DecryptPayloadText(56998);
            this.searchButton.Size = new System.Drawing.Size(75, 26);
            this.searchButton.TabIndex = 7;
            this.searchButton.Text = CryptoHelper.DecryptPayloadText(28872);
            this.searchButton.UseVisualStyleBackColor = true;
            this.searchButton.Click += new System.EventHandler(this.SearchButton_Click);
            this.thirdTypeCheckBox.AutoSize = true;
            this.thirdTypeCheckBox.Checked = true;
            this.thirdTypeCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.thirdTypeCheckBox.Location = new System.Drawing.Point(529, 48);
            this.thirdTypeCheckBox.Name = CryptoHelper.DecryptPayloadText(57196);
            this.thirdTypeCheckBox.Size = new System.Drawing.Size(52, 18);
            this.thirdTypeCheckBox.TabIndex = 6;
            this.thirdTypeCheckBox.Text = CryptoHelper.DecryptPayloadText(13652);
            this.thirdTypeCheckBox.UseVisualStyleBackColor = true;
            this.secondTypeCheckBox.AutoSize = true;
            this.secondTypeCheckBox.Checked = true;
            this.secondTypeCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.secondTypeCheckBox.Location = new System.Drawing.Point(391, 48);
            this.secondTypeCheckBox.Name = CryptoHelper.DecryptPayloadText(57220);
            this.secondTypeCheckBox.Size = new System.Drawing.Size(71, 18);
            this.secondTypeCheckBox.TabIndex = 5;
            this.secondTypeCheckBox.Text = CryptoHelper.DecryptPayloadText(57178);
            this.secondTypeCheckBox.UseVisualStyleBackColor = true;
            this.firstTypeCheckBox.AutoSize = true;
            this.firstTypeCheckBox.Checked = true;
            this.firstTypeCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.firstTypeCheckBox.Location = new System.Drawing.Point(253, 48);
            this.firstTypeCheckBox.Name = CryptoHelper.DecryptPayloadText(57248);
            this.firstTypeCheckBox.Size = new System.Drawing.Size(89, 18);
            this.firstTypeCheckBox.TabIndex = 4;
            this.firstTypeCheckBox.Text = CryptoHelper.DecryptPayloadText(57152);
            this.firstTypeCheckBox.UseVisualStyleBackColor = true;
            this.endDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.endDatePicker.Location = new System.Drawing.Point(212, 18);
            this.endDatePicker.Name = CryptoHelper.DecryptPayloadText(57020);
            this.endDatePicker.Size = new System.Drawing.Size(102, 22);
            this.endDatePicker.TabIndex = 3;
            this.endDateLabel.AutoSize = true;
            this.endDateLabel.Location = new System.Drawing.Point(169, 22);
            this.endDateLabel.Name = CryptoHelper.DecryptPayloadText(57086);
            this.endDateLabel.Size = new System.Drawing.Size(22, 14);
            this.endDateLabel.TabIndex = 2;
            this.endDateLabel.Text = CryptoHelper.DecryptPayloadText(56934);
            this.startDateLabel.AutoSize = true;
            this.startDateLabel.Location = new System.Drawing.Point(6, 22);
            this.startDateLabel.Name = CryptoHelper.DecryptPayloadText(57064);
            this.startDateLabel.Size = new System.Drawing.Size(34, 14);
            this.startDateLabel.TabIndex = 1;
            this.startDateLabel.Text = CryptoHelper.DecryptPayloadText(56922);
            this.startDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.startDatePicker.Location = new System.Drawing.Point(62, 18);
            this.startDatePicker.Name = CryptoHelper.DecryptPayloadText(57040);
            this.startDatePicker.Size = new System.Drawing.Size(102, 22);
            this.startDatePicker.TabIndex = 0;
            this.reportsGrid.AllowUserToAddRows = false;
            this.reportsGrid.AllowUserToOrderColumns = true;
            this.reportsGrid.AllowUserToResizeRows = false;
            this.reportsGrid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.reportsGrid.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.reportsGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.reportsGrid.Columns.AddRange(this.typeColumn, this.sourceColumn, this.detailsColumn, this.dateColumn);
            this.reportsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.reportsGrid.EnableHeadersVisualStyles = false;
            this.reportsGrid.Location = new System.Drawing.Point(0, 74);
            this.reportsGrid.MultiSelect = false;
            this.reportsGrid.Name = CryptoHelper.DecryptPayloadText(29820);
            this.reportsGrid.ReadOnly = true;
            this.reportsGrid.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.reportsGrid.RowHeadersVisible = false;
            this.reportsGrid.RowTemplate.DefaultCellStyle.Font = new Font(CryptoHelper.DecryptPayloadText(2194), 9f, FontStyle.Regular, GraphicsUnit.Point, 162);
            this.reportsGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.reportsGrid.ShowEditingIcon = false;
            this.reportsGrid.Size = new System.Drawing.Size(651, 307);
            this.reportsGrid.TabIndex = 1;
            this.reportsGrid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.ReportsGrid_CellDoubleClick);
            this.reportsGrid.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.ReportsGrid_CellFormatting);
            this.typeColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.typeColumn.DataPropertyName = CryptoHelper.DecryptPayloadText(29846);
            this.typeColumn.Frozen = true;
            this.typeColumn.HeaderText = CryptoHelper.DecryptPayloadText(29870);
            this.typeColumn.Name = CryptoHelper.DecryptPayloadText(29846);
            this.typeColumn.ReadOnly = true;
            this.typeColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.typeColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.typeColumn.ToolTipText = CryptoHelper.DecryptPayloadText(29876);
            this.typeColumn.Width = 20;
            this.sourceColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.sourceColumn.DataPropertyName = CryptoHelper.DecryptPayloadText(29902);
            this.sourceColumn.HeaderText = CryptoHelper.DecryptPayloadText(6292);
            this.sourceColumn.Name = CryptoHelper.DecryptPayloadText(29902);
            this.sourceColumn.ReadOnly = true;
            this.sourceColumn.Width = 63;
            this.detailsColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.detailsColumn.DataPropertyName = CryptoHelper.DecryptPayloadText(29918);
            this.detailsColumn.HeaderText = CryptoHelper.DecryptPayloadText(12016);
            this.detailsColumn.Name = CryptoHelper.DecryptPayloadText(29918);
            this.detailsColumn.ReadOnly = true;
            this.dateColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.dateColumn.DataPropertyName = CryptoHelper.DecryptPayloadText(29936);
            this.dateColumn.HeaderText = CryptoHelper.DecryptPayloadText(29708);
            this.dateColumn.Name = CryptoHelper.DecryptPayloadText(29936);
            this.dateColumn.ReadOnly = true;
            this.dateColumn.Width = 58;
            this.spareSourceColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.spareSourceColumn.DataPropertyName = CryptoHelper.DecryptPayloadText(29902);
            this.spareSourceColumn.HeaderText = CryptoHelper.DecryptPayloadText(6292);
            this.spareSourceColumn.Name = CryptoHelper.DecryptPayloadText(57284);
            this.spareDetailsColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.spareDetailsColumn.DataPropertyName = CryptoHelper.DecryptPayloadText(29918);
            this.spareDetailsColumn.HeaderText = CryptoHelper.DecryptPayloadText(12016);
            this.spareDetailsColumn.Name = CryptoHelper.DecryptPayloadText(57340);
            this.spareDateColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.spareDateColumn.DataPropertyName = CryptoHelper.DecryptPayloadText(29936);
            this.spareDateColumn.HeaderText = CryptoHelper.DecryptPayloadText(29708);
            this.spareDateColumn.Name = CryptoHelper.DecryptPayloadText(57396);
            base.AutoScaleDimensions = new System.Drawing.SizeF(7f, 14f);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.Controls.Add(this.reportsGrid);
            base.Controls.Add(this.filterGroupBox);
            this.Font = new Font(CryptoHelper.DecryptPayloadText(2194), 9f, FontStyle.Regular, GraphicsUnit.Point, 162);
            base.Name = CryptoHelper.DecryptPayloadText(57452);
            base.Size = new System.Drawing.Size(651, 381);
            this.filterGroupBox.ResumeLayout(false);
            this.filterGroupBox.PerformLayout();
            ((ISupportInitialize)this.reportsGrid).EndInit();
            base.ResumeLayout(false);
        }
    }
}
