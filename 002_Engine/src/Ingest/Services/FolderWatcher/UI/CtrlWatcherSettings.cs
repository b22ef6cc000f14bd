/*
 * Edits one folder watcher's general settings. Assigning Settings loads the object's values into
 * the controls. The host then calls CheckSettings to validate the input and ApplySettings to write
 * the controls back into that same object, which is changed in place. The checkbox handlers enable
 * or disable the delay and scan-interval inputs that depend on them, and text is localized once at
 * construction.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Engine.Controls;
using Engine.Utility.Language;
using Ingest.Services.UI;
using Elnenor.Forms.Controls;

namespace Ingest.Services.FolderWatcher.UI
{
    public partial class CtrlWatcherSettings : MtsUserControl
    {
        #region Vars

        /// <summary>
        /// Assigned only through the Settings setter; ApplySettings and InitializeFormWithSettings
        /// dereference it, so Settings must be set before either runs.
        /// </summary>
        private MtsFolderWatcherSettings.WatcherGeneralSettings _Settings;
        private IObmenoLanguageProvider LanguageProvider;
        private IUserInterfaceService UserInterface;

        #endregion

        #region Constructors

        public CtrlWatcherSettings()
        {
            // Services are looked up before InitializeComponent, so UserInterface and
            // LanguageProvider may hold null here; CheckSettings calls both without a null check.
            LanguageProvider = ServiceLocator.GetService<IObmenoLanguageProvider>();
            UserInterface = ServiceLocator.GetService<IUserInterfaceService>();
            InitializeComponent();
            // Must follow InitializeComponent because it writes Text on controls created there.
            InitializeLanguage();
        }

        #endregion

        #region Settings

        /// <summary>
        /// Write-only: each assignment reloads every control from the new object, replacing any
        /// unsaved edits.
        /// </summary>
        public MtsFolderWatcherSettings.WatcherGeneralSettings Settings
        {
            set
            {
                _Settings = value;
                InitializeFormWithSettings();
            }
        }

        #endregion

        #region Language

        private void InitializeLanguage()
        {
            var provider = LanguageProvider;
            // Without a provider the designer's English captions stay in place.
            if (provider == null) return;
            lblName.Text = provider.GetStatement("9D188AC2CD7D7A6A29A6BBCC05F88F1A", "Name");
            btnAdd.Text = provider.GetStatement("9D188AC2CD7D7A6A29A6BBCC05F88F1A", "Add");
            btnRemove.Text = provider.GetStatement("9D188AC2CD7D7A6A29A6BBCC05F88F1A", "Remove");
            // One lookup serves both seconds labels.
            lblDelaySec.Text = lblScanSec.Text = provider.GetStatement("9D188AC2CD7D7A6A29A6BBCC05F88F1A", "E12CD92A62A0FC97C25FC7024DC5D6AA");
            chkIncludeSubDirectories.Text = provider.GetStatement("9D188AC2CD7D7A6A29A6BBCC05F88F1A", "3341FFE85ECFD303BA6C4B8D529B2C58");
            chkDelayTranscode.Text = provider.GetStatement("9D188AC2CD7D7A6A29A6BBCC05F88F1A", "A77A2383F205032BC3B835DADBAA0D6D");
            chkAutoStart.Text = provider.GetStatement("9D188AC2CD7D7A6A29A6BBCC05F88F1A", "6C684AA984D1370D010291CF53CC0B0D");
            chkDoNotTrackProcessedFiles.Text = provider.GetStatement("9D188AC2CD7D7A6A29A6BBCC05F88F1A", "45502550169DA19EDD25344EB7156081");
            grpWatchFolders.Text = provider.GetStatement("9D188AC2CD7D7A6A29A6BBCC05F88F1A", "BC92A0BFA5D858EF1106BF7E150423D3");
            chkPollingWatcher.Text = provider.GetStatement("9D188AC2CD7D7A6A29A6BBCC05F88F1A", "B74262CC4B17987D8104A890BFB896BF");
            lblScanInterval.Text = provider.GetStatement("9D188AC2CD7D7A6A29A6BBCC05F88F1A", "0DC4DDDCB29D55C532B01F7866CB993F");
        }

        #endregion

        #region Functions

        /// <summary>
        /// Trims the name and writes it back into the text box, so ApplySettings saves the trimmed
        /// value. Checks run in order: empty name, empty folder list, then each folder. The first
        /// failure shows a message and returns false, so later folders are not probed.
        /// </summary>
        public bool CheckSettings()
        {
            txtName.Text = txtName.Text.Trim();
            if (string.IsNullOrEmpty(txtName.Text))
            {
                UserInterface.MessageBox.Show(LanguageProvider.GetStatement("7715CBB8ADEB9C46F89F89F2703DAE03", "E44C53141E94F79FEA5686E1381EEEAF"));
                return false;
            }
            if (lstDirectories.Items.Count == 0)
            {
                UserInterface.MessageBox.Show(LanguageProvider.GetStatement("7715CBB8ADEB9C46F89F89F2703DAE03", "BA8B4886080306268763C157083C58CC"));
                return false;
            }

            // Check if watch folders are accessible
            for(int i=0; i<lstDirectories.Items.Count; ++i)
            {
                try
                {
                    // Probes write access by creating a uniquely named temporary file that
                    // DeleteOnClose removes on Close. Any exception, for example a missing folder
                    // or denied access, is shown with its message inserted into the localized
                    // format.
                    FileStream fs = File.Create(Path.Combine((string)lstDirectories.Items[i], Guid.NewGuid().ToString() + ".tmp"), 1024, FileOptions.DeleteOnClose);
                    fs.Close();
                }
                catch(Exception e)
                {
                    UserInterface.MessageBox.Show(
                        string.Format(LanguageProvider.GetStatement(
                            "7715CBB8ADEB9C46F89F89F2703DAE03", "DA3BD86885628AF28D1D5ECCF0EBCC67"), e.Message));
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Does not validate; the host is expected to call CheckSettings first. The delay and scan
        /// values are cast from decimal and stay within the designer ranges of 1–10000 and 10–1000.
        /// </summary>
        public void ApplySettings()
        {
            _Settings.Name = txtName.Text;
            _Settings.IcludeSubDirectories = chkIncludeSubDirectories.Checked;
            _Settings.DelayTranscode = chkDelayTranscode.Checked;
            _Settings.TranscodeDelayDuration = (int)nudDelay.Value;
            _Settings.AutoStart = chkAutoStart.Checked;
            _Settings.DoNotTrackProcessedFiles = chkDoNotTrackProcessedFiles.Checked;

            // Add Directories
            _Settings.Directories = null;
            // An empty list leaves Directories null rather than a zero-length array.
            if(lstDirectories.Items.Count > 0)
            {
                _Settings.Directories = new string[lstDirectories.Items.Count];
                for(int i=0; i<lstDirectories.Items.Count; ++i)
                {
                    _Settings.Directories[i] = (string)lstDirectories.Items[i];
                }
            }

            // A checked box stores 1 and an unchecked box stores 0, so the stored watcher type is
            // one of these two values.
            _Settings.DirWatcherType = chkPollingWatcher.Checked ? 1 : 0;
            _Settings.ManualScanInterval = (int)nudScanInterval.Value;
        }

        private void InitializeFormWithSettings()
        {
            txtName.Text = _Settings.Name;
            chkIncludeSubDirectories.Checked = _Settings.IcludeSubDirectories;
            chkDelayTranscode.Checked = _Settings.DelayTranscode;
            nudDelay.Value = _Settings.TranscodeDelayDuration;
            chkAutoStart.Checked = _Settings.AutoStart;
            chkDoNotTrackProcessedFiles.Checked = _Settings.DoNotTrackProcessedFiles;

            // Show directories
            lstDirectories.Items.Clear();
            // A null Directories leaves the list empty after the Clear above.
            if(_Settings.Directories != null)
            {
                for(int i=0; i<_Settings.Directories.Length; ++i)
                    lstDirectories.Items.Add(_Settings.Directories[i]);
            }

            // Watcher type
            chkPollingWatcher.Checked = _Settings.DirWatcherType == 1;
            // Setting Checked above fires chkPollingWatcher_CheckedChanged when the value changes,
            // which re-enables the scan controls.
            nudScanInterval.Value = _Settings.ManualScanInterval;
        }

        #endregion

        #region Events

        /// <summary>
        /// Also runs when InitializeFormWithSettings changes the checkbox, so the loaded state
        /// drives the enabled state.
        /// </summary>
        private void chkDelayTranscode_CheckedChanged(object sender, EventArgs e)
        {
            nudDelay.Enabled = lblDelaySec.Enabled = chkDelayTranscode.Checked;
        }

        /// <summary>
        /// Removes one trailing backslash so that, e.g., "D:\In\" and "D:\In" match, and compares
        /// case-insensitively; a duplicate is ignored silently. A null result means the dialog was
        /// cancelled.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            var folder = DialogHelper.SelectFolderWithInput(null, null, FindForm());
            if(folder != null)
            {
                // Remove last backslash if exist
                if(folder.EndsWith("\\")) folder = folder.Substring(0, folder.Length - 1);

                // Check if directory already exist
                foreach(string directory in lstDirectories.Items)
                {
                    if(string.Compare(directory, folder, true) == 0)
                        return; // Already exist
                }
                lstDirectories.Items.Add(folder);
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (lstDirectories.SelectedItems.Count > 0)
            {
                // Always removes the first selected entry, because removal shrinks SelectedItems;
                // the loop ends when nothing is selected.
                while(lstDirectories.SelectedItems.Count > 0)
                    lstDirectories.Items.Remove(lstDirectories.SelectedItems[0]);
            }
        }

        private void chkPollingWatcher_CheckedChanged(object sender, EventArgs e)
        {
            lblScanSec.Enabled = nudScanInterval.Enabled = lblScanInterval.Enabled = chkPollingWatcher.Checked;
        }

        private void lstDirectories_KeyDown(object sender, KeyEventArgs e)
        {
            // Reuses the Remove button handler; the null arguments are unused there.
            if (e.KeyData == Keys.Delete) btnRemove_Click(null, null);
        }

        #endregion
    }
}
