/*
 * A WinForms user control that lets the user pick a date range and optional filter text, asks a
 * file repository for the matching records and binds the returned list to a six-column grid.
 * SearchButton_Click stores that list in the files field, and the grid, GetLogsForExport and every
 * context-menu handler work from it. The handlers read records through each selected row's
 * DataBoundItem. Cell formatting turns the raw type, duration and size values into an icon, a
 * shortened time string and a scaled size string. The constructor must run InitializeComponent
 * before the localized text, image list and context menu steps, because those steps use the
 * controls it creates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Engine.Resource;
using Engine.Utility.Language;
using Ingest.Services.UI;
using Elnenor.Forms.Controls;
using Elnenor.Ingest.Db;
using Engine.Utility;
using Resources2;

namespace Ingest.Browser
{
    /// <summary>
    /// Displays a list of files found within a given period of time.
    /// </summary>
    internal class FileListControl : MtsUserControl, Logging.Export.ILogExporter
    {
        /// <summary>
        /// List of file records fetched.
        /// </summary>
        private List<Elnenor.Ingest.Db.FileRecord> files = null;

        #region Constructors

        /// <summary>
        /// Instantiates a new <see cref="FileListControl"/>
        /// object.
        /// </summary>
        /// <param name="languageProvider">
        /// The <see cref="IObmenoLanguageProvider"/> that will be
        /// responsible for the multi-lingual support.
        /// </param>
        /// <param name="fileRepository">
        /// Database communications object used to fetch
        /// details of files previously encoded.
        /// </param>
        /// <param name="userInterface">Ingest user interface.</param>
        public FileListControl(IObmenoLanguageProvider languageProvider, MI2Database.IFileRepository fileRepository, IUserInterfaceService userInterface) : base()
        {
            // Save the parameters
            this.languageProvider = languageProvider;
            // The services are stored before any other step because UpdateLocalizedText and
            // BuildContextMenu, called further down, read languageProvider.
            this.fileRepository = fileRepository;
            this.userInterface = userInterface;

            // Initialize the components
            this.InitializeComponent();

            // Set the localized text
            this.UpdateLocalizedText();

            // Update the icon image collection.
            this.fileTypeImages.Images.Add(CryptoHelper.DecryptPayloadText(35570), MI2ResourceManager.FromResourcePath(CryptoHelper.DecryptPayloadText(35582)));
            // Each Add call registers an image under a text key. FilesGridView_CellFormatting
            // later looks up the same keys through Images[imageKey], so any key added here must
            // match one that method can produce, or the lookup finds no image.
            this.fileTypeImages.Images.Add(CryptoHelper.DecryptPayloadText(35610), MI2ResourceManager.FromResourcePath(CryptoHelper.DecryptPayloadText(35620)));
            this.fileTypeImages.Images.Add(CryptoHelper.DecryptPayloadText(35646), MI2ResourceManager.FromResourcePath(CryptoHelper.DecryptPayloadText(35658)));
            this.fileTypeImages.Images.Add(CryptoHelper.DecryptPayloadText(35686), MI2ResourceManager.FromResourcePath(CryptoHelper.DecryptPayloadText(35696)));
            this.fileTypeImages.Images.Add(CryptoHelper.DecryptPayloadText(35722), MI2ResourceManager.FromResourcePath(CryptoHelper.DecryptPayloadText(35730)));
            this.fileTypeImages.Images.Add(CryptoHelper.DecryptPayloadText(35754), MI2ResourceManager.FromResourcePath(CryptoHelper.DecryptPayloadText(35764)));
            this.fileTypeImages.Images.Add(CryptoHelper.DecryptPayloadText(35790), MI2ResourceManager.FromResourcePath(CryptoHelper.DecryptPayloadText(35800)));
            this.fileTypeImages.Images.Add(CryptoHelper.DecryptPayloadText(35826), MI2ResourceManager.FromResourcePath(CryptoHelper.DecryptPayloadText(35836)));
            this.fileTypeImages.Images.Add(CryptoHelper.DecryptPayloadText(35862), MI2ResourceManager.FromResourcePath(CryptoHelper.DecryptPayloadText(35872)));
            this.fileTypeImages.Images.Add(CryptoHelper.DecryptPayloadText(35898), MI2ResourceManager.FromResourcePath(CryptoHelper.DecryptPayloadText(35908)));
            this.fileTypeImages.Images.Add(CryptoHelper.DecryptPayloadText(35934), MI2ResourceManager.FromResourcePath(CryptoHelper.DecryptPayloadText(35944)));
            this.fileTypeImages.Images.Add(CryptoHelper.DecryptPayloadText(35970), MI2ResourceManager.FromResourcePath(CryptoHelper.DecryptPayloadText(35980)));
            this.fileTypeImages.Images.Add(CryptoHelper.DecryptPayloadText(36006), MI2ResourceManager.FromResourcePath(CryptoHelper.DecryptPayloadText(36016)));
            // The key registered last is also the default imageKey in
            // FilesGridView_CellFormatting, so its image appears for any file type that matches no
            // branch there.
            this.fileTypeImages.Images.Add(CryptoHelper.DecryptPayloadText(36042), MI2ResourceManager.FromResourcePath(CryptoHelper.DecryptPayloadText(36062)));

            // With generation off, binding the FileRecord list fills only the six designer columns
            // through their DataPropertyName values, instead of adding a column for every public
            // property of the record.
            this.filesGridView.AutoGenerateColumns = false;

            // Update the context menu
            this.BuildContextMenu();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Updates the localized text of the controls.
        /// </summary>
        private void UpdateLocalizedText()
        {
            // The provider is copied to a local and checked once; with no provider the designer
            // header and label texts stay as they are.
            IObmenoLanguageProvider provider = this.languageProvider;
            if (provider == null)
            {
                return;
            }

            // DataGridView Columns
            this.fileTypeColumn.HeaderText = provider.GetStatement(CryptoHelper.DecryptPayloadText(30402), CryptoHelper.DecryptPayloadText(36098));
            // Each header is looked up with a pair of keys, the first key being shared by several
            // calls. The header texts set here are later copied into the export headers.
            this.encoderColumn.HeaderText = provider.GetStatement(CryptoHelper.DecryptPayloadText(30402), CryptoHelper.DecryptPayloadText(36118));
            this.fileNameColumn.HeaderText = provider.GetStatement(CryptoHelper.DecryptPayloadText(602), CryptoHelper.DecryptPayloadText(796));
            this.durationColumn.HeaderText = provider.GetStatement(CryptoHelper.DecryptPayloadText(602), CryptoHelper.DecryptPayloadText(25858));
            this.sizeColumn.HeaderText = provider.GetStatement(CryptoHelper.DecryptPayloadText(602), CryptoHelper.DecryptPayloadText(32896));
            this.infoColumn.HeaderText = provider.GetStatement(CryptoHelper.DecryptPayloadText(602), CryptoHelper.DecryptPayloadText(29708));

            // Controls
            this.fromLabel.Text = provider.GetStatement(CryptoHelper.DecryptPayloadText(56898), CryptoHelper.DecryptPayloadText(56922));
            // These labels and the button sit inside searchGroupBox, so only their text changes
            // here, not their layout.
            this.toLabel.Text = provider.GetStatement(CryptoHelper.DecryptPayloadText(56898), CryptoHelper.DecryptPayloadText(56934));
            this.filterLabel.Text = provider.GetStatement(CryptoHelper.DecryptPayloadText(56898), CryptoHelper.DecryptPayloadText(56942));
            this.searchButton.Text = provider.GetStatement(CryptoHelper.DecryptPayloadText(56898), CryptoHelper.DecryptPayloadText(56958));
        }

        /// <summary>
        /// Updates the user interface components.
        /// </summary>
        private void BuildContextMenu()
        {
            //
            // rowContextMenu
            //
            this.rowContextMenu = new ContextMenuStrip(this.components);
            // The strip is created with this.components so Dispose releases it with the control.
            // These calls use languageProvider directly, so a provider must have been passed to
            // the constructor before this method runs.
            this.playMenuItem = new ToolStripMenuItem(languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(30402), CryptoHelper.DecryptPayloadText(36136)));
            this.playMenuItem.Click += this.PlayMenuItem_Click;
            this.deleteMenuItem = new ToolStripMenuItem(languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(30402), CryptoHelper.DecryptPayloadText(36148)));
            this.deleteMenuItem.Click += this.DeleteMenuItem_Click;
            this.openFolderMenuItem = new ToolStripMenuItem(languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(30402), CryptoHelper.DecryptPayloadText(36158)));
            this.openFolderMenuItem.Click += this.OpenFolderMenuItem_Click;
            this.removeProtectionMenuItem = new ToolStripMenuItem(languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(30402), CryptoHelper.DecryptPayloadText(36182)));
            this.removeProtectionMenuItem.Click += this.RemoveProtectionMenuItem_Click;
            this.protectMenuItem = new ToolStripMenuItem(languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(30402), CryptoHelper.DecryptPayloadText(36212)));
            this.protectMenuItem.Click += this.ProtectMenuItem_Click;
            // The array order sets the order of the menu items. Whether the protect or the
            // remove-protection item shows is decided again on every right-click in
            // FilesGridView_RowContextMenuStripNeeded.
            this.rowContextMenu.Items.AddRange(
                new ToolStripItem[] {
					this.playMenuItem,
					this.deleteMenuItem,
					this.openFolderMenuItem,
					this.removeProtectionMenuItem,
					this.protectMenuItem});
            // FilesGridView_RowContextMenuStripNeeded leaves e.ContextMenuStrip untouched, so this
            // strip is the one shown for rows after that handler has adjusted the selection and
            // item availability.
            this.filesGridView.ContextMenuStrip = this.rowContextMenu;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Resets the data grid view to what it was when originally
        /// created.
        /// </summary>
        public void ClearFiles()
        {
            // The grid is unbound before the list is cleared, so the grid never displays a list
            // that is being emptied. After a clear, files is an empty list rather than null, and
            // an export returns headers with no rows.
            this.filesGridView.DataSource = null;
            if (this.files != null)
            {
                this.files.Clear();
            }
        }

        /// <summary>
        /// Gets the grid view details to pass through when
        /// writing the grid view contents to a file.
        /// </summary>
        /// <returns>
        /// A <see cref="Diagnostics.ExportData"/>
        /// object.
        /// </returns>
        public Diagnostics.ExportData GetLogsForExport()
        {
            // The export takes its headers from the columns' current HeaderText, so the headers
            // follow whatever UpdateLocalizedText set.
            var export = new Diagnostics.ExportData();

            // Headers
            export.Headers = new string[]{
				this.fileTypeColumn.HeaderText,
				this.encoderColumn.HeaderText,
				this.fileNameColumn.HeaderText,
				this.durationColumn.HeaderText,
				this.sizeColumn.HeaderText,
				this.infoColumn.HeaderText
			};

            // Widths
            export.ColumnWidths = new int[] { 6, 17, 44, 13, 10, 10 };

            // Data
            export.Rows = new List<string[]>();
            // Before the first search files is null, and the export then holds headers and widths
            // with an empty Rows list.
            if (this.files != null)
            {
                for (int index = 0; index < this.files.Count; index++)
                {
                    // Each list item is paired with the grid row at the same index, so this loop
                    // relies on the grid rows matching the list one-to-one and in the same order.
                    FileRecord record = files[index];
                    string[] values = new string[6];

                    // The first three values come straight from the record. The type cell holds an
                    // image after formatting, so its raw text is exported instead.
                    values[0] = record.FileType;
                    values[1] = record.EncoderName;
                    values[2] = record.FileName;

                    // The last three values are read from the grid rather than the record, so the
                    // export shows the same text the user sees.
                    DataGridViewRow row = this.filesGridView.Rows[index];
                    // Reading FormattedValue raises FilesGridView_CellFormatting, so the duration
                    // and size are exported in their shortened forms. Cells are looked up by the
                    // column Name values set in InitializeComponent, not by DataPropertyName.
                    values[3] = row.Cells[CryptoHelper.DecryptPayloadText(36834)].FormattedValue.ToString();
                    values[4] = row.Cells[CryptoHelper.DecryptPayloadText(36870)].FormattedValue.ToString();
                    values[5] = row.Cells[CryptoHelper.DecryptPayloadText(36920)].FormattedValue.ToString();

                    export.Rows.Add(values);
                }
            }

            return export;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Responds to a click on the search button.
        /// </summary>
        /// <param name="sender">
        /// The <see cref="object"/> raising the event.
        /// </param>
        /// <param name="e">
        /// Contains details of the click event.
        /// </param>
        private void SearchButton_Click(object sender, EventArgs e)
        {
            // The range runs from midnight of the start date to one second before midnight after
            // the end date. For example, an end date of 10 March gives 10 March 23:59:59. The
            // dates are passed on as picked, even if the start is later than the end.
            DateTime from = this.fromDatePicker.Value.Date;
            DateTime to = this.toDatePicker.Value.Date.AddDays(1).Subtract(TimeSpan.FromSeconds(1));
            // The trimmed text is only used to test for emptiness. Whitespace-only input is sent
            // as an empty string, while any other input is sent untrimmed, including surrounding
            // spaces.
            string filter = this.filterTextBox.Text.Trim();
            if (!string.IsNullOrEmpty(filter))
            {
                filter = "" + this.filterTextBox.Text;
            }

            // The new list replaces the previous one. The Enter key handler and the protect and
            // remove-protection handlers call this method with null arguments to refresh the grid,
            // which is safe because sender and e are not read.
            this.files = this.fileRepository.GetFilesBetween(from, to, filter);
            // Rebinding rebuilds every grid row, so any earlier selection is lost.
            this.filesGridView.DataSource = this.files;
        }

        /// <summary>
        /// Used to convert non-string values into something that 
        /// can be formatted and handled correctly in the data grid
        /// view control.
        /// </summary>
        /// <param name="sender">
        /// The <see cref="object"/> raising the event.
        /// </param>
        /// <param name="e">
        /// Contains details of the event.
        /// </param>
        private void FilesGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            string formatted;
            TimeSpan duration;
            long kilobytes;
            // Columns are told apart by DataPropertyName, whose values are set in
            // InitializeComponent. The type, duration and size columns are converted here. The
            // encoder, file name and info columns fall through unchanged.
            string propertyName = this.filesGridView.Columns[e.ColumnIndex].DataPropertyName;
            if (propertyName == CryptoHelper.DecryptPayloadText(36098))
            {
                // This default is the key registered last in the constructor, and it stays in
                // effect when no comparison below matches.
                string imageKey = CryptoHelper.DecryptPayloadText(36042);
                // The value is trimmed and lower-cased first, so the comparisons ignore case and
                // surrounding spaces.
                string fileType = e.Value.ToString().Trim().ToLowerInvariant();
                // Several branches accept a second text that maps to the same key. In the branch
                // comparing against 36366, the key assigned is one the comparison itself does not
                // use.
                if (fileType == CryptoHelper.DecryptPayloadText(35610) || fileType == CryptoHelper.DecryptPayloadText(36326))
                {
                    imageKey = CryptoHelper.DecryptPayloadText(35610);
                }
                else if (fileType == CryptoHelper.DecryptPayloadText(35570) || fileType == CryptoHelper.DecryptPayloadText(36336))
                {
                    imageKey = CryptoHelper.DecryptPayloadText(35570);
                }
                else if (fileType == CryptoHelper.DecryptPayloadText(35646))
                {
                    imageKey = CryptoHelper.DecryptPayloadText(35646);
                }
                else if (fileType == CryptoHelper.DecryptPayloadText(35686))
                {
                    imageKey = CryptoHelper.DecryptPayloadText(35686);
                }
                else if (fileType == CryptoHelper.DecryptPayloadText(35722) || fileType == CryptoHelper.DecryptPayloadText(36346))
                {
                    imageKey = CryptoHelper.DecryptPayloadText(35722);
                }
                else if (fileType == CryptoHelper.DecryptPayloadText(35754) || fileType == CryptoHelper.DecryptPayloadText(36356))
                {
                    imageKey = CryptoHelper.DecryptPayloadText(35754);
                }
                else if (fileType == CryptoHelper.DecryptPayloadText(35790))
                {
                    imageKey = CryptoHelper.DecryptPayloadText(35790);
                }
                else if (fileType == CryptoHelper.DecryptPayloadText(35826))
                {
                    imageKey = CryptoHelper.DecryptPayloadText(35826);
                }
                else if (fileType == CryptoHelper.DecryptPayloadText(36366))
                {
                    imageKey = CryptoHelper.DecryptPayloadText(35898);
                }
                else if (fileType == CryptoHelper.DecryptPayloadText(35862))
                {
                    imageKey = CryptoHelper.DecryptPayloadText(35862);
                }
                else if (fileType == CryptoHelper.DecryptPayloadText(35934))
                {
                    imageKey = CryptoHelper.DecryptPayloadText(35934);
                }
                else if (fileType == CryptoHelper.DecryptPayloadText(35970))
                {
                    imageKey = CryptoHelper.DecryptPayloadText(35970);
                }
                else if (fileType == CryptoHelper.DecryptPayloadText(36006))
                {
                    imageKey = CryptoHelper.DecryptPayloadText(36006);
                }

                // The image column expects an Image, so the text is replaced by the image found
                // under the chosen key. Setting FormattingApplied stops the grid from formatting
                // the value again.
                e.Value = fileTypeImages.Images[imageKey];
                e.FormattingApplied = true;
            }
            else if (propertyName == CryptoHelper.DecryptPayloadText(36276))
            {
                // The stored number times 100 is used as ticks, and one tick is 100 ns. A stored
                // 360,000,000 therefore becomes 36,000,000,000 ticks, which is 3,600 seconds and
                // prints as 01:00:00.
                duration = new TimeSpan(Convert.ToInt64(e.Value) * 100);
                // TimeSpan.ToString gives hh:mm:ss, with seven fraction digits added when there is
                // a fractional part.
                formatted = duration.ToString();
                // When this test holds, the last five characters are cut. On text that ends in
                // seven fraction digits this keeps two of them, so 00:01:30.5000000 becomes
                // 00:01:30.50. Otherwise a fixed suffix is appended to the full text.
                if (formatted.Contains(CryptoHelper.DecryptPayloadText(1038)))
                {
                    e.Value = formatted.Substring(0, formatted.Length - 5);
                }
                else
                {
                    e.Value = formatted + CryptoHelper.DecryptPayloadText(36376);
                }

                e.FormattingApplied = true;
            }
            else if (propertyName == CryptoHelper.DecryptPayloadText(36306))
            {
                // Bytes are divided by 1,024 with integer division, so any remainder is dropped
                // and sizes under 1,024 bytes show as 0.
                kilobytes = Convert.ToInt64(e.Value) / 1024L;
                // The scale is chosen from the kilobyte count. For example, 5,242,880 bytes is
                // 5,120 KB, which is over 1,024 but not over 1,048,576, so the middle branch
                // prints 5 followed by its suffix. Exactly 1,024 KB takes the last branch and
                // prints 1024. The decimal text follows the current culture.
                if (kilobytes > 1048576L)
                {
                    e.Value = Math.Round((decimal)kilobytes / 1048576, 2).ToString() + CryptoHelper.DecryptPayloadText(36386);
                }
                else if (kilobytes > 1024L)
                {
                    e.Value = Math.Round((decimal)kilobytes / 1024, 2).ToString() + CryptoHelper.DecryptPayloadText(36396);
                }
                else
                {
                    e.Value = kilobytes.ToString() + CryptoHelper.DecryptPayloadText(36406);
                }

                e.FormattingApplied = true;
            }
        }

        /// <summary>
        /// Handles a request to display the context menu for a row.
        /// </summary>
        /// <param name="sender">
        /// The <see cref="object"/> raising the event.
        /// </param>
        /// <param name="e">
        /// Contains details of the event.
        /// </param>
        private void FilesGridView_RowContextMenuStripNeeded(object sender, DataGridViewRowContextMenuStripNeededEventArgs e)
        {
            // A right-click on a row that is not selected clears the other selected rows, unless
            // Ctrl is held, and then selects that row. A right-click on a row that is already
            // selected keeps the whole selection, so the menu acts on all of it.
            DataGridViewRow clickedRow = this.filesGridView.Rows[e.RowIndex];
            if (clickedRow.Selected == false)
            {
                if ((Control.ModifierKeys & Keys.Control) == 0)
                {
                    foreach (DataGridViewRow row in this.filesGridView.Rows)
                    {
                        row.Selected = false;
                    }
                }

                clickedRow.Selected = true;
            }

            /*
             * Determine whether the context menu should display the
             * "Set Protected" or "Remove Protected" options.
            */
            bool anyProtected = false;
            // The scan stops as soon as both a protected and an unprotected record have been seen,
            // since further rows cannot change the result.
            bool anyUnprotected = false;
            foreach (DataGridViewRow selectedRow in this.filesGridView.SelectedRows)
            {
                Elnenor.Ingest.Db.FileRecord record = selectedRow.DataBoundItem as Elnenor.Ingest.Db.FileRecord;
                if (record.IsProtected)
                {
                    // This record is protected.
                    anyProtected = true;
                    if (anyUnprotected)
                    {
                        break;
                    }
                }
                else
                {
                    // This record is not protected.
                    anyUnprotected = true;
                    if (anyProtected)
                    {
                        break;
                    }
                }
            }

            // Protect shows when at least one selected record is unprotected. Remove protection
            // shows only when every selected record is protected, so a mixed selection offers only
            // Protect.
            this.protectMenuItem.Available = anyUnprotected;
            this.removeProtectionMenuItem.Available = !anyUnprotected;
        }

        /// <summary>
        /// Used to monitor for the enter key being pressed.
        /// </summary>
        /// <param name="sender">
        /// The <see cref="object"/> raising the event.
        /// </param>
        /// <param name="e">Contains details of the event.</param>
        private void FilterTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the filter box runs the same search as the button, using the current date
            // pickers and text.
            if (e.KeyCode == Keys.Return)
            {
                this.SearchButton_Click(null, null);
            }
        }

        /// <summary>
        /// Handles a request to protect the selected encodes.
        /// </summary>
        /// <param name="sender">
        /// The <see cref="object"/> raising the event.
        /// </param>
        /// <param name="e">
        /// Contains details of the event.
        /// </param>
        private void ProtectMenuItem_Click(object sender, EventArgs e)
        {
            // Each selected record is passed to CheckFileExists with false before it is protected.
            // Records that fail the check are skipped without changing them.
            foreach (DataGridViewRow row in this.filesGridView.SelectedRows)
            {
                Elnenor.Ingest.Db.FileRecord record = row.DataBoundItem as Elnenor.Ingest.Db.FileRecord;
                if (IngestCommands.CommandRouter.CheckFileExists(record, false))
                {
                    this.fileRepository.ProtectFile(record.RecordID);
                }
            }

            // The grid is queried again so the changed protection states show. The new query uses
            // whatever the pickers and filter box hold now, which may differ from the earlier
            // search.
            this.SearchButton_Click(null, null);
        }

        /// <summary>
        /// Handles a request to remove the protection from the
        /// selected encodes.
        /// </summary>
        /// <param name="sender">
        /// The <see cref="object"/> raising the event.
        /// </param>
        /// <param name="e">
        /// Contains details of the event.
        /// </param>
        private void RemoveProtectionMenuItem_Click(object sender, EventArgs e)
        {
            // askUser controls whether the user is asked about each record. Ignore clears it, so
            // this record and every later one lose protection without further questions.
            bool askUser = true;
            foreach (DataGridViewRow row in this.filesGridView.SelectedRows)
            {
                Elnenor.Ingest.Db.FileRecord record = row.DataBoundItem as Elnenor.Ingest.Db.FileRecord;
                if (IngestCommands.CommandRouter.CheckFileExists(record, false))
                {
                    if (askUser)
                    {
                        DialogResult answer = this.userInterface.MessageBox.Show(
                            string.Format(this.languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(642), CryptoHelper.DecryptPayloadText(36416)), record.FileName),
                            this.languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(36448), CryptoHelper.DecryptPayloadText(36480)),
                            MessageBoxIcon.Asterisk, MessageBoxButtons.YesNo,
                            true);
                        // The answer sets the flow. Abort, or any result not handled below, stops
                        // the loop, and records already processed keep their change. No skips only
                        // this record. Yes removes protection from this record only.
                        if (answer == DialogResult.Abort)
                        {
                            break;
                        }
                        else if (answer == DialogResult.No)
                        {
                            continue;
                        }
                        else if (answer == DialogResult.Ignore)
                        {
                            askUser = false;
                        }
                        else if (answer != DialogResult.Yes)
                        {
                            break;
                        }
                    }

                    // Remove the protection state.
                    this.fileRepository.RemoveProtection(record.RecordID);
                }
            }

            // The refresh runs even when the loop was stopped early, so the grid shows the records
            // that were changed before the stop.
            this.SearchButton_Click(null, null);
        }

        /// <summary>
        /// Handles a request to open the target folders in Explorer.
        /// </summary>
        /// <param name="sender">
        /// The <see cref="object"/> raising the event.
        /// </param>
        /// <param name="e">Contains details of the event.</param>
        private void OpenFolderMenuItem_Click(object sender, EventArgs e)
        {
            // The selected files are grouped by directory name. The SortedList keeps directories
            // distinct and in key order, so three files spread over two folders start two
            // processes.
            SortedList<string, List<string>> folders = new SortedList<string, List<string>>();
            foreach (DataGridViewRow row in this.filesGridView.SelectedRows)
            {
                Elnenor.Ingest.Db.FileRecord record = row.DataBoundItem as Elnenor.Ingest.Db.FileRecord;
                FileInfo file = new FileInfo(record.FileName);
                // A new directory gets an empty list before its first path is added, so the
                // indexer on the next line always finds an entry.
                if (folders.Keys.Contains(file.DirectoryName) == false)
                {
                    folders.Add(file.DirectoryName, new List<string>());
                }

                folders[file.DirectoryName].Add(file.FullName);
            }

            foreach (string folder in folders.Keys)
            {
                Process explorer = new Process();
                // Environment variables written as %NAME% in the program path are expanded. The
                // arguments wrap only the first file path collected for each directory.
                explorer.StartInfo.FileName = Environment.ExpandEnvironmentVariables(CryptoHelper.DecryptPayloadText(36568));
                explorer.StartInfo.Arguments = CryptoHelper.DecryptPayloadText(36614) + folders[folder][0] + CryptoHelper.DecryptPayloadText(16816);
                explorer.StartInfo.CreateNoWindow = true;
                explorer.Start();
            }
        }

        /// <summary>
        /// Handles a request to mark the selected files for
        /// deletion.
        /// </summary>
        /// <param name="sender">
        /// The <see cref="object"/> raising the event.
        /// </param>
        /// <param name="e">
        /// Contains details of the event.
        /// </param>
        private void DeleteMenuItem_Click(object sender, EventArgs e)
        {
            // The confirmation shows the number of selected rows. Any answer other than Yes
            // returns before any record is touched.
            if (DialogResult.Yes != this.userInterface.MessageBox.Show(
                string.Format(this.languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(642), CryptoHelper.DecryptPayloadText(36488)),
                              this.filesGridView.SelectedRows.Count),
                              this.languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(642), CryptoHelper.DecryptPayloadText(36512)),
                              MessageBoxIcon.Question, MessageBoxButtons.YesNo))
            {
                return;
            }

            // As in RemoveProtectionMenuItem_Click, askUser decides whether the user is asked
            // again for each protected record.
            bool askUser = true;
            foreach (DataGridViewRow row in this.filesGridView.SelectedRows)
            {
                Elnenor.Ingest.Db.FileRecord record = row.DataBoundItem as Elnenor.Ingest.Db.FileRecord;
                if (IngestCommands.CommandRouter.CheckFileExists(record, false))
                {
                    if (record.IsProtected)
                    {
                        // This file is ALREADY protected.
                        if (askUser)
                        {
                            // Display warning.
                            DialogResult answer = this.userInterface.MessageBox.Show(
                                string.Format(this.languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(642), CryptoHelper.DecryptPayloadText(36534)), record.FileName),
                                this.languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(36448), CryptoHelper.DecryptPayloadText(36480)),
                                MessageBoxIcon.Asterisk, MessageBoxButtons.YesNo,
                                true);
                            // Abort, or any result not handled below, returns at once, and records
                            // already marked for deletion stay marked. No leaves this protected
                            // record alone. Ignore or Yes remove its protection and let the loop
                            // go on.
                            if (answer == DialogResult.Abort)
                            {
                                return;
                            }
                            else if (answer == DialogResult.No)
                            {
                                continue;
                            }
                            else if (answer == DialogResult.Ignore)
                            {
                                askUser = false;
                            }
                            else if (answer != DialogResult.Yes)
                            {
                                return;
                            }
                        }

                        // Remove the protection state.
                        this.fileRepository.RemoveProtection(record.RecordID);
                    }

                    // An unprotected record, or one whose protection was just removed, is only
                    // marked for deletion through the repository. The grid is not queried again
                    // here, so its rows stay until the next search.
                    this.fileRepository.MarkForDeletion(record.RecordID);
                }
            }
        }

        /// <summary>
        /// Handles a request to play the selected encode.
        /// </summary>
        /// <param name="sender">
        /// The <see cref="object"/> raising the event.
        /// </param>
        /// <param name="e">
        /// Contains details of the event.
        /// </param>
        private void PlayMenuItem_Click(object sender, EventArgs e)
        {
            // Play acts on the row at index 0 of SelectedRows only, even when several rows are
            // selected.
            if (this.filesGridView.SelectedRows.Count == 0)
            {
                return;
            }

            FileRecord record = this.filesGridView.SelectedRows[0].DataBoundItem as FileRecord;
            // This check passes true, unlike the false used by the protect, unprotect and delete
            // handlers. The file is played only when the check succeeds.
            if (IngestCommands.CommandRouter.CheckFileExists(record, true))
            {
                IngestCommands.CommandRouter.PlayFile(record.FileName);
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Releases all resources aqcquired by the object.
        /// </summary>
        /// <param name="disposing">
        /// True to release all managed resources,
        /// otherwise false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // The components container owns fileTypeImages and the row context menu, because both
            // were created with it, so disposing it releases them before the base class disposes
            // the control.
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Form Designer
        // NOTES: The following procedures are required by the Windows form Designer.
        // It can be modified using the Windows form Designer.
        // Do not modify it using the code editor.
        private void InitializeComponent()
        {
            components = new Container();
            DataGridViewCellStyle gridViewStyle = new DataGridViewCellStyle();
            searchGroupBox = new MtsGroupBox();
            filterTextBox = new ObmenoTextBox();
            searchButton = new MtsButton();
            toDatePicker = new DateTimePicker();
            fromDatePicker = new DateTimePicker();
            fromLabel = new MtsLabel();
            toLabel = new MtsLabel();
            filterLabel = new MtsLabel();
            filesGridView = new ObmenoDataGridView();
            fileTypeImages = new ImageList(components);
            fileTypeColumn = new DataGridViewImageColumn();
            encoderColumn = new ObmenoDataGridViewTextBoxColumn();
            fileNameColumn = new ObmenoDataGridViewTextBoxColumn();
            durationColumn = new ObmenoDataGridViewTextBoxColumn();
            sizeColumn = new ObmenoDataGridViewTextBoxColumn();
            infoColumn = new ObmenoDataGridViewTextBoxColumn();
            searchGroupBox.SuspendLayout();
            ((ISupportInitialize)(filesGridView)).BeginInit();
            SuspendLayout();
            //
            // searchGroupBox
            //
            searchGroupBox.Controls.Add(filterTextBox);
            searchGroupBox.Controls.Add(searchButton);
            searchGroupBox.Controls.Add(toDatePicker);
            searchGroupBox.Controls.Add(fromDatePicker);
            searchGroupBox.Controls.Add(fromLabel);
            searchGroupBox.Controls.Add(toLabel);
            searchGroupBox.Controls.Add(filterLabel);
            searchGroupBox.Dock = DockStyle.Top;
            searchGroupBox.Location = new System.Drawing.Point(0, 0);
            searchGroupBox.Name = CryptoHelper.DecryptPayloadText(56352);
            searchGroupBox.Size = new System.Drawing.Size(651, 54);
            searchGroupBox.TabIndex = 0;
            searchGroupBox.TabStop = false;
            //
            // filterTextBox
            //
            filterTextBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                                                 | AnchorStyles.Right)));
            filterTextBox.Location = new System.Drawing.Point(376, 18);
            filterTextBox.Name = CryptoHelper.DecryptPayloadText(56972);
            filterTextBox.Size = new System.Drawing.Size(188, 22);
            filterTextBox.TabIndex = 10;
            filterTextBox.KeyDown += this.FilterTextBox_KeyDown;
            //
            // searchButton
            //
            searchButton.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            searchButton.Location = new System.Drawing.Point(567, 16);
            searchButton.Name = CryptoHelper.DecryptPayloadText(56998);
            searchButton.Size = new System.Drawing.Size(79, 26);
            searchButton.TabIndex = 2;
            searchButton.Text = CryptoHelper.DecryptPayloadText(28872);
            searchButton.UseVisualStyleBackColor = true;
            searchButton.Click += this.SearchButton_Click;
            //
            // toDatePicker
            //
            toDatePicker.Format = DateTimePickerFormat.Short;
            toDatePicker.Location = new System.Drawing.Point(212, 18);
            toDatePicker.Name = CryptoHelper.DecryptPayloadText(57020);
            toDatePicker.Size = new System.Drawing.Size(102, 22);
            toDatePicker.TabIndex = 1;
            //
            // fromDatePicker
            //
            fromDatePicker.Format = DateTimePickerFormat.Short;
            fromDatePicker.Location = new System.Drawing.Point(62, 18);
            fromDatePicker.Name = CryptoHelper.DecryptPayloadText(57040);
            fromDatePicker.Size = new System.Drawing.Size(102, 22);
            fromDatePicker.TabIndex = 0;
            //
            // fromLabel
            //
            fromLabel.AutoSize = true;
            fromLabel.Location = new System.Drawing.Point(6, 22);
            fromLabel.Name = CryptoHelper.DecryptPayloadText(57064);
            fromLabel.Size = new System.Drawing.Size(34, 14);
            fromLabel.TabIndex = 1;
            fromLabel.Text = CryptoHelper.DecryptPayloadText(56922);
            //
            // toLabel
            //
            toLabel.AutoSize = true;
            toLabel.Location = new System.Drawing.Point(169, 22);
            toLabel.Name = CryptoHelper.DecryptPayloadText(57086);
            toLabel.Size = new System.Drawing.Size(22, 14);
            toLabel.TabIndex = 2;
            toLabel.Text = CryptoHelper.DecryptPayloadText(56934);
            //
            // filterLabel
            //
            filterLabel.AutoSize = true;
            filterLabel.Location = new System.Drawing.Point(318, 22);
            filterLabel.Name = CryptoHelper.DecryptPayloadText(57104);
            filterLabel.Size = new System.Drawing.Size(33, 14);
            filterLabel.TabIndex = 11;
            filterLabel.Text = CryptoHelper.DecryptPayloadText(56942);
            //
            // filesGridView
            //
            filesGridView.AllowUserToAddRows = false;
            filesGridView.AllowUserToDeleteRows = false;
            filesGridView.AllowUserToResizeRows = false;
            filesGridView.BorderStyle = BorderStyle.FixedSingle;
            filesGridView.CellBorderStyle = DataGridViewCellBorderStyle.None;
            filesGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            filesGridView.Columns.AddRange(new DataGridViewColumn[] {
                                                                  fileTypeColumn,
																  encoderColumn,
																  fileNameColumn,
																  durationColumn,
																  sizeColumn,
																  infoColumn
															  });
            gridViewStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            gridViewStyle.Font = new System.Drawing.Font(CryptoHelper.DecryptPayloadText(2194), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            gridViewStyle.WrapMode = DataGridViewTriState.False;
            filesGridView.DefaultCellStyle = gridViewStyle;
            filesGridView.Dock = DockStyle.Fill;
            filesGridView.EnableHeadersVisualStyles = false;
            filesGridView.Location = new System.Drawing.Point(0, 54);
            filesGridView.Name = CryptoHelper.DecryptPayloadText(36638);
            filesGridView.RowHeadersVisible = false;
            filesGridView.RowHeadersWidth = 22;
            filesGridView.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            filesGridView.RowTemplate.DefaultCellStyle.Font = new System.Drawing.Font(CryptoHelper.DecryptPayloadText(2194), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            filesGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            filesGridView.Size = new System.Drawing.Size(651, 327);
            filesGridView.TabIndex = 1;
            filesGridView.CellFormatting += this.FilesGridView_CellFormatting;
            filesGridView.RowContextMenuStripNeeded += this.FilesGridView_RowContextMenuStripNeeded;
            //
            // fileTypeColumn
            //
            fileTypeColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            fileTypeColumn.DataPropertyName = CryptoHelper.DecryptPayloadText(36098);
            fileTypeColumn.Frozen = true;
            fileTypeColumn.HeaderText = CryptoHelper.DecryptPayloadText(36662);
            fileTypeColumn.Name = CryptoHelper.DecryptPayloadText(36668);
            fileTypeColumn.Resizable = DataGridViewTriState.False;
            fileTypeColumn.SortMode = DataGridViewColumnSortMode.Automatic;
            fileTypeColumn.ToolTipText = CryptoHelper.DecryptPayloadText(36694);
            fileTypeColumn.Width = 20;
            //
            // encoderColumn
            //
            encoderColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            encoderColumn.DataPropertyName = CryptoHelper.DecryptPayloadText(36722);
            encoderColumn.HeaderText = CryptoHelper.DecryptPayloadText(36748);
            encoderColumn.Name = CryptoHelper.DecryptPayloadText(36776);
            encoderColumn.ReadOnly = true;
            encoderColumn.Width = 111;
            //
            // fileNameColumn
            //
            fileNameColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            fileNameColumn.DataPropertyName = CryptoHelper.DecryptPayloadText(796);
            fileNameColumn.HeaderText = CryptoHelper.DecryptPayloadText(1478);
            fileNameColumn.Name = CryptoHelper.DecryptPayloadText(36808);
            fileNameColumn.ReadOnly = true;
            //
            // durationColumn
            //
            durationColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            durationColumn.DataPropertyName = CryptoHelper.DecryptPayloadText(36276);
            durationColumn.HeaderText = CryptoHelper.DecryptPayloadText(25858);
            durationColumn.Name = CryptoHelper.DecryptPayloadText(36834);
            durationColumn.ReadOnly = true;
            durationColumn.Width = 78;
            //
            // sizeColumn
            //
            sizeColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            sizeColumn.DataPropertyName = CryptoHelper.DecryptPayloadText(36306);
            sizeColumn.HeaderText = CryptoHelper.DecryptPayloadText(32896);
            sizeColumn.Name = CryptoHelper.DecryptPayloadText(36870);
            sizeColumn.ReadOnly = true;
            sizeColumn.Width = 85;
            //
            // infoColumn
            //
            infoColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            infoColumn.DataPropertyName = CryptoHelper.DecryptPayloadText(36896);
            infoColumn.HeaderText = CryptoHelper.DecryptPayloadText(29708);
            infoColumn.Name = CryptoHelper.DecryptPayloadText(36920);
            infoColumn.ReadOnly = true;
            infoColumn.Width = 58;
            //
            // fileTypeImages
            //
            fileTypeImages.ColorDepth = ColorDepth.Depth32Bit;
            fileTypeImages.ImageSize = new System.Drawing.Size(16, 16);
            fileTypeImages.TransparentColor = System.Drawing.Color.Transparent;
            //
            // FileListControl
            //
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(filesGridView);
            Controls.Add(searchGroupBox);
            Font = new System.Drawing.Font(CryptoHelper.DecryptPayloadText(2194), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            Name = CryptoHelper.DecryptPayloadText(57130);
            Size = new System.Drawing.Size(651, 381);
            searchGroupBox.ResumeLayout(false);
            searchGroupBox.PerformLayout();
            ((ISupportInitialize)(filesGridView)).EndInit();
            ResumeLayout(false);
        }
        #endregion

        #region Elevated members

        /// <summary>
        /// Context menu displayed for the rows of the grid view.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip rowContextMenu;

        /// <summary>
        /// Used to play the selected encode(s).
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem playMenuItem;

        /// <summary>
        /// Used to mark the selected encode(s) for deletion.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem deleteMenuItem;

        /// <summary>
        /// Used to open the folder(s) that the selected
        /// encode(s) are stored within.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem openFolderMenuItem;

        /// <summary>
        /// Used to remove the protection status from the selected encode(s).
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem removeProtectionMenuItem;

        /// <summary>
        /// Used to set the protection status of the selected encode(s).
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem protectMenuItem;

        /// <summary>
        /// Provides multi-language support.
        /// </summary>
        private IObmenoLanguageProvider languageProvider;

        /// <summary>
        /// Communiates with the database.
        /// </summary>
        private MI2Database.IFileRepository fileRepository;

        /// <summary>
        /// Ingest user interface.
        /// </summary>
        private IUserInterfaceService userInterface;
        #endregion

        #region FormDesigner members

        /// <summary>
        /// InitializeComponent creates this container, and BuildContextMenu adds the row context
        /// menu to it. Dispose then releases everything it holds.
        /// </summary>
        private IContainer components;
        private MtsGroupBox searchGroupBox;
        private MtsButton searchButton;
        private DateTimePicker toDatePicker;
        private MtsLabel toLabel;
        private MtsLabel fromLabel;
        private DateTimePicker fromDatePicker;
        private ObmenoDataGridView filesGridView;
        /// <summary>
        /// The keys in this list are set by the constructor and read by
        /// FilesGridView_CellFormatting. The two places must use the same key values.
        /// </summary>
        private ImageList fileTypeImages;
        private MtsLabel filterLabel;
        private ObmenoTextBox filterTextBox;
        /// <summary>
        /// This column's DataPropertyName is the value that FilesGridView_CellFormatting tests
        /// first, so the column shows an image instead of the type text.
        /// </summary>
        private DataGridViewImageColumn fileTypeColumn;
        private ObmenoDataGridViewTextBoxColumn encoderColumn;
        private ObmenoDataGridViewTextBoxColumn fileNameColumn;
        /// <summary>
        /// Unlike the type column, the duration, size and info columns are named in
        /// GetLogsForExport by their Name, so renaming them in the designer changes what the export
        /// reads.
        /// </summary>
        private ObmenoDataGridViewTextBoxColumn durationColumn;
        private ObmenoDataGridViewTextBoxColumn sizeColumn;
        private ObmenoDataGridViewTextBoxColumn infoColumn;

        #endregion
    }
}
