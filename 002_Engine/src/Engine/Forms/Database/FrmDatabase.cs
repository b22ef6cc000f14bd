/*
 * A dialog that shows either an event report view or a recordings file list in one content panel,
 * and exports whichever is shown to a CSV or PDF file. The two radio buttons' CheckedChanged
 * handlers dispose the previous view, build the new one and point currentExporter at it. Export
 * asks for a file name, takes ExportData from currentExporter, and picks the PDF or CSV writer by
 * the file extension. Any exception raised during export is shown in an error message box instead
 * of propagating.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Elnenor.Forms;
using Elnenor.Forms.Controls;
using Engine.Utility.Language;
using MI2Database;
using Ingest.Services.UI;
using Ingest.Browser;
using EventReports;
using Logging.Export;
using Diagnostics;
using System.Runtime.CompilerServices;

namespace Engine.Forms.Database
{
    public class FrmDatabase : ObmenoForm
    {
        /// <summary>
        /// Starts hidden (Visible is false in InitializeComponent), like cmbExport.
        /// </summary>
        private MtsLabel lblExport;
        private MtsComboBox cmbExport;
        private MtsButton btnExport;
        private Elnenor.Forms.Controls.MtsRadioButton rbReports;
        private Elnenor.Forms.Controls.MtsRadioButton rbRecordings;
        private Elnenor.Forms.Controls.MtsLabel lblSeparator;
        private Elnenor.Forms.Controls.MtsPanel pnlContent;
        private Elnenor.Forms.Controls.MtsButton btnClose;

        private FileListControl fileListControl;
        private EventReportControl eventReportControl;
        /// <summary>
        /// The view now in pnlContent. Only the two CheckedChanged handlers set it, and
        /// BtnExport_Click reads its data.
        /// </summary>
        private ILogExporter currentExporter;
        private IObmenoLanguageProvider languageProvider;
        private IReportRepository reportRepository;
        private IFileRepository fileRepository;

        private IContainer components;

        private IUserInterfaceService uiService;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FrmDatabase(IObmenoLanguageProvider lang, IReportRepository reportRep, IFileRepository fileRep, IUserInterfaceService uiServ)
        {
            // Kept so a fresh child view can be built on each switch.
            languageProvider = lang;
            reportRepository = reportRep;
            fileRepository = fileRep;
            uiService = uiServ;
            InitializeComponent();
            // FillComponents sets Text on controls, so it must follow InitializeComponent, which
            // creates them.
            FillComponents();
            BindEvents();
            // Setting Checked fires RbReports_CheckedChanged, which creates and loads
            // eventReportControl.
            rbReports.Checked = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FillComponents()
        {
            var lp = languageProvider;
            // With no provider, the English texts set in InitializeComponent stay.
            if (lp == null)
            {
                return;
            }

            Text = lp.GetStatement("TxtTitle", "Ingest Database");
            rbReports.Text = lp.GetStatement("TxtTitle", "Import");
            rbRecordings.Text = lp.GetStatement("CmdCaptions", "Recordings");
            btnClose.Text = lp.GetStatement("CmdCaptions", "Close");
            // The chained assignment gives the label and the button the same text.
            lblExport.Text = btnExport.Text = lp.GetStatement("CmdCaptions", "Export");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BindEvents()
        {
            cmbExport.Items.Add("Name");
            // SelectedIndex 0 needs at least one item, so it must come after the Add.
            cmbExport.SelectedIndex = 0;
        }

        #region General
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RbReports_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires on the button that loses the check as well, so this guard lets
            // only the newly checked one act.
            if (rbReports.Checked)
            {
                // Clear removes the old view from the panel without disposing it; disposal follows
                // below.
                pnlContent.Controls.Clear();

                if (fileListControl != null)
                {
                    fileListControl.ClearFiles();
                    fileListControl.Dispose();
                    fileListControl = null;
                }

                // A new view is built on every switch, so reports are loaded again each time.
                eventReportControl = new EventReportControl(languageProvider, reportRepository);
                eventReportControl.Dock = DockStyle.Fill;
                pnlContent.Controls.Add(eventReportControl);
                eventReportControl.LoadReports();

                currentExporter = eventReportControl;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RbRecordings_CheckedChanged(object sender, EventArgs e)
        {
            if (rbRecordings.Checked)
            {
                pnlContent.Controls.Clear();

                if (eventReportControl != null)
                {
                    eventReportControl.ClearReports();
                    eventReportControl.Dispose();
                    eventReportControl = null;
                }

                fileListControl = new FileListControl(languageProvider, fileRepository, uiService);
                fileListControl.Dock = DockStyle.Fill;
                pnlContent.Controls.Add(fileListControl);

                currentExporter = fileListControl;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BtnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BtnExport_Click(object sender, EventArgs e)
        {
            try
            {
                var filter = "CSV report (*.csv)|*.csv|PDF report (*.pdf)|*.pdf";
                // A null or empty name ends the export with nothing written.
                var filename = uiService.FileDialog.NewFile(filter, null, null);

                if (!string.IsNullOrEmpty(filename))
                {
                    var results = currentExporter.GetLogsForExport();
                    // The extension is lowercased, so "a.PDF" gives ".pdf" and PDF output; "a.txt"
                    // or no extension writes CSV.
                    var ext = Path.GetExtension(filename).ToLowerInvariant();
                    if (ext == ".pdf")
                    {
                        ExportPdf(results, filename);
                    }
                    else
                    {
                        ExportCsv(results, filename);
                    }
                }
            }
            catch (Exception ex)
            {
                uiService.MessageBox.Show(ex.Message, MessageBoxIcon.Error);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExportPdf(ExportData data, string fileName)
        {
            // A4 turned to landscape, with no left or right margin and 20 points top and bottom.
            var document = new Document(PageSize.A4.Rotate());
            document.SetMargins(0, 0, 20.0f, 20.0f);

            // One column per header; SetWidths takes relative widths and needs one entry per
            // column.
            var table = new PdfPTable(data.Headers.Length);
            table.SetWidths(data.ColumnWidths);
            int i;
            var rowIndex = 0;
            for (i = 0; i < data.Headers.Length; ++i)
            {
                table.AddCell(new PdfPCell(new Phrase(data.Headers[i])));
            }
            // Each row supplies Headers.Length cells, so rows need at least that many; further
            // cells are ignored.
            for (; rowIndex < data.Rows.Count; ++rowIndex)
            {
                var item = data.Rows[rowIndex];
                for (i = 0; i < data.Headers.Length; ++i)
                {
                    // The table places cells left to right and starts a new row after every
                    // Headers.Length cells.
                    table.AddCell(new PdfPCell(new Phrase(item[i])));
                }
            }

            // Existing files are overwritten. document.Close writes the file out; the stream is
            // closed here, since this iTextSharp leaves it open.
            using (FileStream newFile = File.Create(fileName))
            {
                // The writer must be attached before Open so that the content reaches newFile.
                PdfWriter.GetInstance(document, newFile);
                document.Open();
                document.Add(table);
                document.Close();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExportCsv(ExportData data, string fileName)
        {
            // No quoting is done; commas, CR and LF inside cells become spaces, so each record
            // keeps one line and a fixed field count. Example: "a,b\r\nc" becomes "a b  c".
            var separator = ',';
            var carriageReturn = '\r';
            var lineFeed = '\n';

            // Creates the file or overwrites an existing one.
            using (var writer = new StreamWriter(fileName))
            {
                int i;
                int j;
                var rowIndex = 0;
                for (i = 0; i < data.Headers.Length; ++i)
                {
                    // Headers are written as they are, without the replacement done for cells.
                    writer.Write(data.Headers[i]);
                    // Separators go between fields only, so headers A, B, C give "A,B,C".
                    if (i < data.Headers.Length - 1)
                    {
                        writer.Write(separator);
                    }
                }
                // WriteLine ends the line with Environment.NewLine.
                writer.WriteLine();

                for (; rowIndex < data.Rows.Count; ++rowIndex)
                {
                    var item = data.Rows[rowIndex];
                    for (j = 0; j < data.Headers.Length; ++j)
                    {
                        // Each cell must be non-null, since IndexOf is called on it.
                        var value = item[j];

                        if (value.IndexOf(separator) > -1)
                        {
                            value = value.Replace(separator, ' ');
                        }
                        if (value.IndexOf(carriageReturn) > -1)
                        {
                            value = value.Replace(carriageReturn, ' ');
                        }
                        if (value.IndexOf(lineFeed) > -1)
                        {
                            value = value.Replace(lineFeed, ' ');
                        }

                        writer.Write(value);
                        if (j < data.Headers.Length - 1)
                        {
                            writer.Write(separator);
                        }
                    }
                    writer.WriteLine();
                }
            }
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when it has been created.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the controls with English texts that FillComponents replaces when a language
        /// provider is present.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            rbReports = new Elnenor.Forms.Controls.MtsRadioButton();
            rbRecordings = new Elnenor.Forms.Controls.MtsRadioButton();
            lblSeparator = new Elnenor.Forms.Controls.MtsLabel();
            pnlContent = new Elnenor.Forms.Controls.MtsPanel();
            btnClose = new Elnenor.Forms.Controls.MtsButton();
            lblExport = new Elnenor.Forms.Controls.MtsLabel();
            cmbExport = new Elnenor.Forms.Controls.MtsComboBox();
            btnExport = new Elnenor.Forms.Controls.MtsButton();
            SuspendLayout();
            //
            // rbReports
            //
            rbReports.Appearance = Appearance.Button;
            rbReports.Location = new Point(9, 6);
            rbReports.Name = "rbReports";
            rbReports.Size = new Size(85, 24);
            rbReports.TabIndex = 1;
            rbReports.TabStop = true;
            rbReports.Text = "Import";
            rbReports.TextAlign = ContentAlignment.TopCenter;
            rbReports.UseVisualStyleBackColor = true;
            rbReports.CheckedChanged += RbReports_CheckedChanged;
            //
            // rbRecordings
            //
            rbRecordings.Appearance = Appearance.Button;
            rbRecordings.Location = new Point(100, 6);
            rbRecordings.Name = "rbRecordings";
            rbRecordings.Size = new Size(85, 24);
            rbRecordings.TabIndex = 2;
            rbRecordings.TabStop = true;
            rbRecordings.Text = "Recordings";
            rbRecordings.TextAlign = ContentAlignment.TopCenter;
            rbRecordings.UseVisualStyleBackColor = true;
            rbRecordings.CheckedChanged += RbRecordings_CheckedChanged;
            //
            // lblSeparator
            //
            lblSeparator.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lblSeparator.BackColor = System.Drawing.Color.FromArgb(100, 100, 100);
            lblSeparator.Location = new Point(9, 36);
            lblSeparator.Name = "elnenorLabel1";
            lblSeparator.Size = new Size(659, 2);
            lblSeparator.TabIndex = 2;
            lblSeparator.Text = "elnenorLabel1";
            //
            // pnlContent
            //
            pnlContent.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            pnlContent.Location = new Point(9, 45);
            pnlContent.Name = "pnlContent";
            pnlContent.Size = new Size(659, 325);
            pnlContent.TabIndex = 3;
            //
            // btnClose
            //
            btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnClose.Location = new Point(583, 377);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(85, 25);
            btnClose.TabIndex = 0;
            btnClose.Text = "Close";
            btnClose.UseVisualStyleBackColor = true;
            btnClose.Click += BtnClose_Click;
            //
            // lblExport
            //
            lblExport.AutoSize = true;
            lblExport.Location = new Point(432, 12);
            lblExport.Name = "lblExport";
            lblExport.Size = new Size(43, 14);
            lblExport.TabIndex = 4;
            lblExport.Text = "Export";
            lblExport.Visible = false;
            //
            // cmbExport
            //
            cmbExport.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbExport.FormattingEnabled = true;
            cmbExport.Location = new Point(496, 8);
            cmbExport.Name = "cmbExport";
            cmbExport.Size = new Size(79, 22);
            cmbExport.TabIndex = 5;
            cmbExport.Visible = false;
            //
            // btnExport
            //
            btnExport.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnExport.Location = new Point(581, 7);
            btnExport.Name = "btnExport";
            btnExport.Size = new Size(87, 25);
            btnExport.TabIndex = 6;
            btnExport.Text = "Export";
            btnExport.UseVisualStyleBackColor = true;
            btnExport.Click += BtnExport_Click;
            //
            // FrmDatabase
            //
            AutoScaleDimensions = new SizeF(7F, 14F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(677, 409);
            Controls.Add(btnExport);
            Controls.Add(cmbExport);
            Controls.Add(lblExport);
            Controls.Add(btnClose);
            Controls.Add(pnlContent);
            Controls.Add(lblSeparator);
            Controls.Add(rbRecordings);
            Controls.Add(rbReports);
            Font = new System.Drawing.Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 162);
            MinimumSize = new Size(685, 435);
            Name = "FrmDatabase";
            Text = "FrmDatabase";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
