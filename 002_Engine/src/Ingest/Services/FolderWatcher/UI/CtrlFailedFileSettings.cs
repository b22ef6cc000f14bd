/*
 * A WinForms user control that edits the failed-file options of the folder watcher settings.
 * Assigning Settings pushes the stored values into the controls through UpdateControl.
 * CheckSettings validates the copy-to folder when copying is selected, and ApplySettings writes
 * the control state back into the same settings object. ApplySettings does no checks of its own,
 * so CheckSettings is the step that rejects a missing or unwritable folder. Captions come from the
 * language provider when one is registered; otherwise the designer texts stay.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Engine.Controls;
using Engine.Utility;
using Engine.Utility.Language;
using Ingest.Services.UI;
using Elnenor.Forms.Controls;

namespace Ingest.Services.FolderWatcher.UI
{
    public class CtrlFailedFileSettings : MtsUserControl
    {
        #region Fields

        /// <summary>
        /// Set only through Settings and later written by ApplySettings, so Settings must be
        /// assigned before ApplySettings is called.
        /// </summary>
        private MtsFolderWatcherSettings.WatcherFailedFileOptions _Settings;

        private readonly IObmenoLanguageProvider _LanguageProvider;

        private readonly IUserInterfaceService _UserInterfaceService;

        private IContainer components;

        private MtsGroupBox GrpFailed;

        private MtsRadioButton RadRemove;

        private MtsRadioButton RadCopy;

        private MtsButton BtnBrowse;

        private ObmenoTextBox TxtCopyToPath;

        private ObmenoCheckBox ChkDeleteAfterCopy;

        private ObmenoCheckBox ChkDontRetry;

        #endregion

        #region Properties

        /// <summary>
        /// Write-only; each assignment immediately refreshes every control from the new options.
        /// </summary>
        public MtsFolderWatcherSettings.WatcherFailedFileOptions Settings
        {
            set
            {
                _Settings = value;
                UpdateControl();
            }
        }

        #endregion

        #region Constructor

        public CtrlFailedFileSettings()
        {
            // If no language provider is registered, LoadLanguage returns early and the designer
            // captions remain.
            _LanguageProvider = Services.ServiceLocator.GetService<IObmenoLanguageProvider>();
            _UserInterfaceService = Services.ServiceLocator.GetService<IUserInterfaceService>();

            // Must precede LoadLanguage, which sets text on controls created here.
            InitializeComponent();
            LoadLanguage();
        }

        #endregion

        #region Methods

        private void LoadLanguage()
        {
            if (_LanguageProvider is null)
                return;

            GrpFailed.Text =
                _LanguageProvider.GetStatement("Xml/IngestMW", "IngestMW_FailedFileAction_GroupBox");
            RadRemove.Text =
                _LanguageProvider.GetStatement("Xml/IngestMW", "IngestMW_FailedFileAction_RemoveInList");
            RadCopy.Text =
                _LanguageProvider.GetStatement("Xml/IngestMW", "IngestMW_FailedFileAction_Copy_RadioButton");
            ChkDeleteAfterCopy.Text =
                _LanguageProvider.GetStatement("Xml/IngestMW", "IngestMW_FailedFileAction_Copy_DeleteAfterCopy");
            ChkDontRetry.Text =
                _LanguageProvider.GetStatement("Xml/IngestMW", "IngestMW_FailedFileAction_DontRetry_Checkbox");
        }

        public bool CheckSettings()
        {
            if (RadCopy.Checked)
            {
                //are contents of copy to folder path correct directory?
                TxtCopyToPath.Text = TxtCopyToPath.Text.Trim();
                // Trimming first means a whitespace-only path fails here as empty, and "
                // D:\Failed  " is tested as "D:\Failed".
                if ((string.IsNullOrEmpty(TxtCopyToPath.Text) || !Directory.Exists(TxtCopyToPath.Text)))
                {
                    _UserInterfaceService.MessageBox.Show(_LanguageProvider.GetStatement("Xml/IngestMW", "Services_FolderWatcher_Validation_NoFailedFileCopyToFolder"));
                    return false;
                }

                //test if we can write to folder
                try
                {
                    // Creating a uniquely named temp file proves write access. DeleteOnClose
                    // removes it when the stream closes, so a successful check leaves nothing
                    // behind. Any failure, such as denied access, is shown with the exception
                    // message formatted into the localized text.
                    var TempFile = Path.Combine(TxtCopyToPath.Text,
                        Guid.NewGuid().ToString() + ".tmp");
                    FileStream Stream = File.Create(TempFile, 1024, FileOptions.DeleteOnClose);
                    Stream.Close();
                }
                catch (Exception ex)
                {
                    _UserInterfaceService.MessageBox.Show(string.Format(_LanguageProvider.GetStatement("Xml/IngestMW", "Services_FolderWatcher_Validation_NoFailedFileCopyToFolderEx"),
                        ex.Message));
                    return false;
                }
            }
            // With "do nothing" selected, the folder path is not checked at all.
            return true;
        }

        public void ApplySettings()
        {
            //copy to folder
            if (RadCopy.Checked)
                _Settings.FailedFileAction = MI2SourceFileAction.Copy;
            else
                _Settings.FailedFileAction = MI2SourceFileAction.Nothing;

            // The path is stored even when copying is not selected, trimmed the same way
            // CheckSettings trims it.
            _Settings.CopyToFolderPath = TxtCopyToPath.Text.Trim();
            _Settings.DeleteAfterCopy = ChkDeleteAfterCopy.Checked;
            _Settings.DontRetry = ChkDontRetry.Checked;
        }

        private void UpdateControl()
        {
            // Only Nothing and Copy are mapped; any other value leaves the radio buttons as they
            // were.
            switch (_Settings.FailedFileAction)
            {
                case MI2SourceFileAction.Nothing:
                    RadRemove.Checked = true;
                    break;
                case MI2SourceFileAction.Copy:
                    RadCopy.Checked = true;
                    break;
            }

            TxtCopyToPath.Text = _Settings.CopyToFolderPath;
            ChkDeleteAfterCopy.Checked = _Settings.DeleteAfterCopy;
            ChkDontRetry.Checked = _Settings.DontRetry;
        }

        private void BtnBrowse_Click(object sender, EventArgs e)
        {
            // A null result, as from a cancelled dialog, keeps the current path.
            var FolderPath = DialogHelper.SelectFolderWithInput(null, null, FindForm());

            if (FolderPath is null)
                return;

            TxtCopyToPath.Text = FolderPath;
        }

        private void FailedFileRadio_CheckedChanged(object sender, EventArgs e)
        {
            // Wired only to RadCopy, but because both radios share a group its CheckedChanged also
            // fires when RadRemove is picked. ChkDontRetry sits outside the group and is never
            // disabled.
            BtnBrowse.Enabled = ChkDeleteAfterCopy.Enabled = TxtCopyToPath.Enabled = RadCopy.Checked;
        }

        #endregion
        #region IDisposable Support

        /// <summary>
        /// Releases the designer's components container before the base control disposes its child
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        //Der Designer benötigt diese Methode - Ändern Sie den Code nicht mit dem Code-Editor.
        private void InitializeComponent()
        {
            GrpFailed = new MtsGroupBox();
            ChkDeleteAfterCopy = new ObmenoCheckBox();
            BtnBrowse = new MtsButton();
            TxtCopyToPath = new ObmenoTextBox();
            RadRemove = new MtsRadioButton();
            RadCopy = new MtsRadioButton();
            ChkDontRetry = new ObmenoCheckBox();
            GrpFailed.SuspendLayout();
            SuspendLayout();
            // 
            // GrpFailed
            // 
            GrpFailed.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            GrpFailed.Controls.Add(ChkDeleteAfterCopy);
            GrpFailed.Controls.Add(BtnBrowse);
            GrpFailed.Controls.Add(TxtCopyToPath);
            GrpFailed.Controls.Add(RadRemove);
            GrpFailed.Controls.Add(RadCopy);
            GrpFailed.Location = new Point(5, 5);
            GrpFailed.Name = "GrpFailed";
            GrpFailed.Size = new Size(599, 141);
            GrpFailed.TabIndex = 5;
            GrpFailed.TabStop = false;
            GrpFailed.Text = "Failed File Settings";
            // 
            // ChkDeleteAfterCopy
            // 
            ChkDeleteAfterCopy.AutoSize = true;
            ChkDeleteAfterCopy.Enabled = false;
            ChkDeleteAfterCopy.Location = new Point(10, 104);
            ChkDeleteAfterCopy.Name = "ChkDeleteAfterCopy";
            ChkDeleteAfterCopy.Size = new Size(122, 18);
            ChkDeleteAfterCopy.TabIndex = 17;
            ChkDeleteAfterCopy.Text = "Delete after Copy";
            ChkDeleteAfterCopy.UseVisualStyleBackColor = true;
            // 
            // BtnBrowse
            // 
            BtnBrowse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            BtnBrowse.Enabled = false;
            BtnBrowse.Location = new Point(553, 74);
            BtnBrowse.Name = "BtnBrowse";
            BtnBrowse.Size = new Size(36, 23);
            BtnBrowse.TabIndex = 10;
            BtnBrowse.Text = "...";
            BtnBrowse.UseVisualStyleBackColor = true;
            BtnBrowse.Click += BtnBrowse_Click;
            // 
            // TxtCopyToPath
            // 
            TxtCopyToPath.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            TxtCopyToPath.AutoCompleteMode = AutoCompleteMode.Suggest;
            TxtCopyToPath.AutoCompleteSource = AutoCompleteSource.FileSystemDirectories;
            TxtCopyToPath.Enabled = false;
            TxtCopyToPath.Location = new Point(9, 75);
            TxtCopyToPath.Name = "TxtCopyToPath";
            TxtCopyToPath.Size = new Size(538, 22);
            TxtCopyToPath.TabIndex = 9;
            // 
            // RadRemove
            // 
            RadRemove.AutoSize = true;
            RadRemove.Checked = true;
            RadRemove.Location = new Point(8, 23);
            RadRemove.Name = "RadRemove";
            RadRemove.Size = new Size(86, 18);
            RadRemove.TabIndex = 2;
            RadRemove.TabStop = true;
            RadRemove.Text = "Do nothing";
            RadRemove.UseVisualStyleBackColor = true;
            // 
            // RadCopy
            // 
            RadCopy.AutoSize = true;
            RadCopy.Location = new Point(8, 47);
            RadCopy.Name = "RadCopy";
            RadCopy.Size = new Size(103, 18);
            RadCopy.TabIndex = 3;
            RadCopy.Text = "Copy to Folder";
            RadCopy.UseVisualStyleBackColor = true;
            RadCopy.CheckedChanged += FailedFileRadio_CheckedChanged;
            // 
            // ChkDontRetry
            // 
            ChkDontRetry.AutoSize = true;
            ChkDontRetry.Location = new Point(15, 154);
            ChkDontRetry.Name = "ChkDontRetry";
            ChkDontRetry.Size = new Size(111, 18);
            ChkDontRetry.TabIndex = 18;
            ChkDontRetry.Text = "Don\'t retry jobs";
            ChkDontRetry.UseVisualStyleBackColor = true;
            // 
            // CtrlFailedFileSettings
            // 
            AutoScaleDimensions = new SizeF(7F, 14F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(ChkDontRetry);
            Controls.Add(GrpFailed);
            Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(162)));
            Name = "CtrlFailedFileSettings";
            Size = new Size(608, 188);
            GrpFailed.ResumeLayout(false);
            GrpFailed.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
