/*
 * Edits one folder watcher's source file options: what happens to each source file, the list of
 * target folders, the extension and ready-file filters, the minimum size, the creation date and
 * the include and exclude name filters. Assigning Settings stores the options object and copies
 * every value into the controls. CheckSettings can then report the first invalid choice in a
 * message box, and ApplySettings writes the controls back into that same object. The checkbox and
 * radio handlers only switch dependent controls on or off. The language provider and message
 * service come from ServiceLocator when the control is constructed.
 */
using System;
using Ingest.Services;
using Ingest.Services.UI;
using Elnenor.Forms.Controls;
using ObmenoStringHelper = Engine.Utility.ObmenoStringHelper;
using IObmenoLanguageProvider = Engine.Utility.Language.IObmenoLanguageProvider;
using Engine.Controls;
using Engine.Utility.Language;

namespace Ingest.Services.FolderWatcher.UI
{
    public class CtrlSourceFileSettings : MtsUserControl
    {
        /// <summary>
        /// The options object being edited. It is null until Settings is assigned, and both
        /// ApplySettings and InitializeInterface read it without a check, so Settings must be set
        /// before either runs. ApplySettings writes straight into this object, so the caller's
        /// instance holds the result.
        /// </summary>
        private MtsFolderWatcherSettings.WatcherSourceFileOptions m__Settings;
        /// <summary>
        /// When this is null, UpdateLanguage returns early and the designer's English texts stay.
        /// CheckSettings, however, calls it without a check.
        /// </summary>
        private IObmenoLanguageProvider m__LanguageProvider;
        private IUserInterfaceService m__IUserInterfaceService;

        // Hidden-string ids of the language groups, the ones the transcode tab passes for its
        // labels, buttons and messages.
        private const int uiLangID_LabelCaption = 602;
        /// <summary>
        /// The group used for the captions of two radio buttons, the Add and Remove buttons and the
        /// size unit label.
        /// </summary>
        private const int uiLangID_ButtonCaption = 708;
        /// <summary>
        /// The group used for the warnings that CheckSettings shows.
        /// </summary>
        private const int uiLangID_ValidationCaption = 642;

        /// <summary>
        /// This property can only be written. Each assignment reloads every control from the new
        /// object, so any edits not yet applied are lost.
        /// </summary>
        public MtsFolderWatcherSettings.WatcherSourceFileOptions Settings
        {
            set {
                m__Settings = value;

                InitializeInterface();
            }
        }

        /// <summary>
        /// UpdateLanguage must come after InitializeComponent because it sets the texts of controls
        /// created there. The picker starts at today, and InitializeInterface replaces that date
        /// only when the stored date filter is on and its date parses.
        /// </summary>
        public CtrlSourceFileSettings()
        {
            m__LanguageProvider = ServiceLocator.GetService<IObmenoLanguageProvider>();
            m__IUserInterfaceService = ServiceLocator.GetService<IUserInterfaceService>();

            InitializeComponent();

            UpdateLanguage();

            dtpFilterFileCreatedDate.Value = DateTime.Today;
        }

        /// <summary>
        /// Replaces the designer texts with localized statements and fills both condition combos.
        /// Because AddRange appends, a second call would add the three items to each combo again.
        /// </summary>
        private void UpdateLanguage()
        {
            var langProvider = m__LanguageProvider;

            if (langProvider == null)
            {
                return;
            }

            gb3.Text = langProvider.GetStatement(uiLangID_LabelCaption, 908);

            optFileAction_CopyOnly.Text = langProvider.GetStatement(uiLangID_LabelCaption, 932);
            optFileAction_Move.Text = langProvider.GetStatement(uiLangID_ButtonCaption, 637);
            optFileAction_CopyDelete.Text = langProvider.GetStatement(uiLangID_ButtonCaption, 638);

            btnFileAction_Copy_Add.Text = langProvider.GetStatement(uiLangID_ButtonCaption, 639);
            btnFileAction_Copy_Remove.Text = langProvider.GetStatement(uiLangID_ButtonCaption, 649);


            chkDeleteAfterCopy.Text = langProvider.GetStatement(uiLangID_LabelCaption, 657);
            chkRenameAsResultFile.Text = langProvider.GetStatement(uiLangID_LabelCaption, 700);

            lblFileAction_CopyDescription.Text = langProvider.GetStatement(uiLangID_LabelCaption, 704);

            chkEnableExtensionFilter.Text = langProvider.GetStatement(uiLangID_LabelCaption, 694);

            lblExtensionDescription.Text = langProvider.GetStatement(uiLangID_LabelCaption, 903);
            chkReadyFile.Text = langProvider.GetStatement(uiLangID_LabelCaption, 1147);

            // Source file size
            chkCheckFileSizeAdv.Text = langProvider.GetStatement(uiLangID_LabelCaption, 3752);
            lbl6.Text = langProvider.GetStatement(uiLangID_ButtonCaption, 3777);

            // Filter by create date
            chkCreateDate_Enable.Text = langProvider.GetStatement(uiLangID_LabelCaption, 3775);

            // Filter by name
            chkEnableInclude.Text = langProvider.GetStatement(uiLangID_LabelCaption, 3925);
            // The include and exclude rows share one caption.
            lblInclude.Text = lblExclude.Text = langProvider.GetStatement(uiLangID_LabelCaption, 3955);

            chkEnableExclude.Text = langProvider.GetStatement(uiLangID_LabelCaption, 3995);

            // ApplySettings and InitializeInterface cast the selected index straight to
            // MtsTextSearchType, so these three items must stay in the order of that enum's
            // values.
            var itms = new object[]
            {
                langProvider.GetStatement(uiLangID_LabelCaption, 411), langProvider.GetStatement(uiLangID_LabelCaption, 401),
                langProvider.GetStatement(uiLangID_LabelCaption, 423)
            };

            cboInclude.Items.AddRange(itms);
            cboExclude.Items.AddRange(itms);


        }

        /// <summary>
        /// Checks run in order and stop at the first failure, which shows one message and returns
        /// false. An extension field counts as empty when parsing yields null or no entries. For
        /// example, " , " parses to an empty array, not null. Both extension checks use the same
        /// message.
        /// </summary>
        public bool CheckSettings()
        {
            // This radio button is the one that ApplySettings maps to MI2SourceFileAction.Copy,
            // and it is the only action that uses the target list.
            if (optFileAction_Move.Checked && lstTargetDirectories.Items.Count == 0)
            {
                m__IUserInterfaceService.MessageBox.Show(m__LanguageProvider.GetStatement(uiLangID_ValidationCaption, 981));
                return false;
            }

            if (chkEnableExtensionFilter.Checked)
            {
                var values = ParseFormattedExtensions(txtAcceptedExtensions.Text);

                if ((values == null || values.Length == 0))
                {
                    m__IUserInterfaceService.MessageBox.Show(m__LanguageProvider.GetStatement(uiLangID_ValidationCaption, 939));
                    return false;
                }
            }

            if (chkReadyFile.Checked)
            {
                var values = ParseFormattedExtensions(txtReadyFileExtensions.Text);

                if ((values == null || values.Length == 0))
                {
                    m__IUserInterfaceService.MessageBox.Show(m__LanguageProvider.GetStatement(uiLangID_ValidationCaption, 939));
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Copies every control into m__Settings, including those that are disabled, so hidden
        /// choices are kept. It does not call CheckSettings itself. If no radio button is checked,
        /// SourceFileAction keeps its earlier value.
        /// </summary>
        public void ApplySettings()
        {
            if (optFileAction_CopyOnly.Checked)
            {
                // The mapping from radio button to action must match the switch in
                // InitializeInterface, or saved actions would come back on a different button.
                m__Settings.SourceFileAction = MI2SourceFileAction.Nothing;
            }
            else if (optFileAction_Move.Checked)
            {
                m__Settings.SourceFileAction = MI2SourceFileAction.Copy;
            }
            else if (optFileAction_CopyDelete.Checked)
            {
                m__Settings.SourceFileAction = MI2SourceFileAction.Delete;
            }




            #region " TargetDirectories "

            // Clearing the field first means an empty list is stored as null, not as an empty
            // array. InitializeInterface treats null as no folders.
            m__Settings.TargetDirectories = null;

            if (lstTargetDirectories.Items.Count > 0)
            {
                m__Settings.TargetDirectories = new string[lstTargetDirectories.Items.Count];

                for (int i = 0; i < lstTargetDirectories.Items.Count; i++)
                {
                    m__Settings.TargetDirectories[i] = (string) lstTargetDirectories.Items[i];
                }
            }

            #endregion

            m__Settings.DeleteAfterCopy = chkDeleteAfterCopy.Checked;

            m__Settings.RenameAsResultFile = chkRenameAsResultFile.Checked;

            #region " File filters "

            m__Settings.FilterByExtension = chkEnableExtensionFilter.Checked;
            // The text is parsed even when the filter is off, so the typed extensions survive a
            // save and reload.
            m__Settings.AcceptedExtensions = ParseFormattedExtensions(txtAcceptedExtensions.Text);

            m__Settings.CheckReadyFile = chkReadyFile.Checked;
            m__Settings.ReadyFileExtensions = ParseFormattedExtensions(txtReadyFileExtensions.Text);
            #endregion

            #region "Source filsize"

            // A stored 0 means the size check is off. InitializeInterface restores the checkbox
            // from MinFileSize > 0. The spinner's Minimum of 1 keeps an enabled value at 1 or
            // more, up to 100000.
            if (chkCheckFileSizeAdv.Checked)
            {
                m__Settings.MinFileSize = (int)nudSourceMinFileSize.Value;
            }
            else
            {
                m__Settings.MinFileSize = 0;
            }

            #endregion

            #region "File created date"

            m__Settings.FilterByFileCreatedDate = chkCreateDate_Enable.Checked;
            // The date is saved as text in the "yyyy-MM-dd" pattern even when the filter is off.
            // InitializeInterface parses it back with the same pattern.
            m__Settings.MinFileCreatedFile =
                dtpFilterFileCreatedDate.Value.ToString("yyyy-MM-dd");

            #endregion

            #region "Include by name"

            m__Settings.IncludeByName = chkEnableInclude.Checked;
            // The combo index is cast directly to the enum. If nothing is selected, SelectedIndex
            // is -1, and that value is stored as it is.
            m__Settings.IncludeByNameCondition =
                (MtsTextSearchType) cboInclude.SelectedIndex;

            // Surrounding spaces are trimmed off the saved name text.
            m__Settings.IncludeByNameText = txtIncludeByName.Text.Trim();

            m__Settings.ExcludeByName = chkEnableExclude.Checked;
            m__Settings.ExcludeByNameCondition =
                (MtsTextSearchType) cboExclude.SelectedIndex;
            
            m__Settings.ExcludeByNameText = txtExcludeByName.Text.Trim();

            #endregion
        }
        /// <summary>
        /// Works in the opposite direction to ApplySettings. Setting each Checked property fires
        /// the CheckedChanged handlers, which is how the dependent controls become enabled to match
        /// the loaded values. An action value outside the three cases leaves the radio buttons as
        /// they were.
        /// </summary>
        private void InitializeInterface()
        {
            switch (m__Settings.SourceFileAction)
            {
                case MI2SourceFileAction.Nothing:
                    optFileAction_CopyOnly.Checked = true;
                    break;


                case MI2SourceFileAction.Copy:
                    optFileAction_Move.Checked = true;
                    break;


                case MI2SourceFileAction.Delete:
                    optFileAction_CopyDelete.Checked = true;
                    break;

            }


            // The list is cleared first so that a second load replaces the folders instead of
            // adding to them.
            lstTargetDirectories.Items.Clear();
            if (m__Settings.TargetDirectories != null)
            {
                for (int i = 0; i < m__Settings.TargetDirectories.Length; i++)
                {
                    lstTargetDirectories.Items.Add(m__Settings.TargetDirectories[i]);
                }
            }

            chkDeleteAfterCopy.Checked = m__Settings.DeleteAfterCopy;
            chkRenameAsResultFile.Checked = m__Settings.RenameAsResultFile;
            
            chkEnableExtensionFilter.Checked = m__Settings.FilterByExtension;

            chkReadyFile.Checked = m__Settings.CheckReadyFile;

            // The extensions are joined with "," so that ParseFormattedExtensions, which splits on
            // commas, reads them back into the same entries.
            txtAcceptedExtensions.Text = ObmenoStringHelper.Merge(m__Settings.AcceptedExtensions, ",");
            chkReadyFile.Checked = m__Settings.CheckReadyFile;
            txtReadyFileExtensions.Text = ObmenoStringHelper.Merge(m__Settings.ReadyFileExtensions, ",");

            #region "SourceMinFileSize"

            // NumericUpDown throws when Value falls outside Minimum and Maximum. The else branch
            // therefore uses 1, not 0. A stored size above 100000 would make this assignment
            // throw.
            if (m__Settings.MinFileSize > 0)
            {
                chkCheckFileSizeAdv.Checked = true;
                nudSourceMinFileSize.Value = m__Settings.MinFileSize;
            }
            else
            {
                chkCheckFileSizeAdv.Checked = false;
                nudSourceMinFileSize.Value = 1;
            }
            #endregion

            #region "Filter by created date"

            chkCreateDate_Enable.Checked = m__Settings.FilterByFileCreatedDate;

            // A date string that is empty or fails to parse is ignored, and the picker keeps the
            // date it already had, which is today from the constructor.
            if (m__Settings.FilterByFileCreatedDate && !string.IsNullOrWhiteSpace(m__Settings.MinFileCreatedFile))
            {
                try
                {
                    dtpFilterFileCreatedDate.Value =
                        DateTime.ParseExact(m__Settings.MinFileCreatedFile, "yyyy-MM-dd", null);
                }
                catch
                {
                    // ignored
                }
            }

            #endregion

            #region "Include by name"

            chkEnableInclude.Checked = m__Settings.IncludeByName;
            // The combos hold exactly three items, so the stored condition must cast to 0, 1 or 2.
            // Any other value makes the SelectedIndex setter throw.
            cboInclude.SelectedIndex = (int) m__Settings.IncludeByNameCondition;
            txtIncludeByName.Text = m__Settings.IncludeByNameText;

            #endregion

            #region "Exclude by name"

            chkEnableExclude.Checked = m__Settings.ExcludeByName;
            cboExclude.SelectedIndex = (int) m__Settings.ExcludeByNameCondition;
            txtExcludeByName.Text = m__Settings.ExcludeByNameText;
            
            #endregion
        }



        /// <summary>
        /// Trims the text, removes every "*." and "*", then splits on commas and drops empty
        /// entries. For example, "*.mxf,*.mov" becomes "mxf,mov" and then ["mxf","mov"]. Entries
        /// are not trimmed one by one, so "mxf, mov" gives ["mxf"," mov"]. A leading dot typed
        /// without a star, as in ".mxf", is kept. Text that is blank after trimming returns null.
        /// </summary>
        private string[] ParseFormattedExtensions(string str)
        {
            string[] vRetval = null;

            str = str.Trim()
                .Replace(@"*.", "")
                .Replace(@"*", "");
            
            if (!string.IsNullOrEmpty(str))
            {
                vRetval = str.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            }
            else
            {
                return null;
            }

            return vRetval;
        }


        #region Events
        

        /// <summary>
        /// Opens a folder picker owned by the parent form. A null result adds nothing. A folder
        /// already in the list, compared without regard to case, is not added a second time.
        /// </summary>
        private void btnFileAction_Copy_Add_Click(object sender, EventArgs e)
        {
            var path = DialogHelper.SelectFolderWithInput(null, null, FindForm());

            if (path != null)
            {
                foreach (string itm in lstTargetDirectories.Items)
                {
                    if (string.Compare(itm, path, true) == 0)
                    {
                        return;
                    }
                }

                lstTargetDirectories.Items.Add(path);
            }
        }

        /// <summary>
        /// Removes the first selected item on each pass until none are selected. Removing an item
        /// shrinks SelectedItems, so index 0 always points at the next item still to remove, and
        /// this works for any number of selected items.
        /// </summary>
        private void btnFileAction_Copy_Remove_Click(object sender, EventArgs e)
        {
            if (lstTargetDirectories.SelectedItems.Count > 0)
            {
                while (lstTargetDirectories.SelectedItems.Count > 0)
                {
                    lstTargetDirectories.Items.Remove(lstTargetDirectories.SelectedItems[0]);
                }
            }
        }

        /// <summary>
        /// The checkbox is a child of the user control, not of the group it overlaps, so it stays
        /// clickable while the group is disabled.
        /// </summary>
        private void chkEnableExtensionFilter_CheckedChanged(object sender, EventArgs e)
        {
            grpExtensionFilter.Enabled = chkEnableExtensionFilter.Checked;
        }

        /// <summary>
        /// This handler is wired only to optFileAction_Move. Because the radio buttons share a
        /// group, any switch to or away from that button changes its Checked state and runs this
        /// handler, so the target list and its buttons are usable only while that option is
        /// selected.
        /// </summary>
        private void optFileAction_Copy_CheckedChanged(object sender, EventArgs e)
        {
            btnFileAction_Copy_Add.Enabled = lstTargetDirectories.Enabled = chkDeleteAfterCopy.Enabled = optFileAction_Move.Checked;
            btnFileAction_Copy_Remove.Enabled = optFileAction_Move.Checked;
        }

        /// <summary>
        /// Pressing Delete in the list does the same as the Remove button. Nulls are passed because
        /// the click handler uses neither argument.
        /// </summary>
        private void lstTargetDirectories_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyData == System.Windows.Forms.Keys.Delete)
            {
                this.btnFileAction_Copy_Remove_Click(null, null);
            }
        }

        /// <summary>
        /// The size spinner and its unit label turn on and off together with the checkbox.
        /// </summary>
        private void chkMinFileSize_CheckedChanged(object sender, EventArgs e)
        {
            nudSourceMinFileSize.Enabled = lbl6.Enabled = chkCheckFileSizeAdv.Checked;
        }

        private void chkMinCreateDate_CheckedChanged(object sender, EventArgs e)
        {
            dtpFilterFileCreatedDate.Enabled = chkCreateDate_Enable.Checked;
        }

        private void chkEnableInclude_CheckedChanged(object sender, EventArgs e)
        {
            lblInclude.Enabled = cboInclude.Enabled = txtIncludeByName.Enabled = chkEnableInclude.Checked;
        }

        private void chkEnableExclude_CheckedChanged(object sender, EventArgs e)
        {
            lblExclude.Enabled = cboExclude.Enabled = txtExcludeByName.Enabled = chkEnableExclude.Checked;
        }
        /// <summary>
        /// The ready-file box sits inside grpExtensionFilter, so it is usable only while both this
        /// checkbox and the extension filter are checked.
        /// </summary>
        private void chkReadyFile_CheckedChanged(object sender, EventArgs e)
        {
            txtReadyFileExtensions.Enabled = chkReadyFile.Checked;
        }

        #endregion

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Releases the designer's component container, if one was created, before the base control
        /// is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Designer layout. Each dependent control starts disabled because its controlling checkbox
        /// starts unchecked, and CheckedChanged does not fire for the default state. The first
        /// radio button starts checked, which matches that disabled target list.
        /// </summary>
        private void InitializeComponent()
        {
            this.chkEnableExtensionFilter = new ObmenoCheckBox();
            this.grpExtensionFilter = new MtsGroupBox();
            this.chkReadyFile = new ObmenoCheckBox();
            this.txtReadyFileExtensions = new ObmenoTextBox();
            this.txtAcceptedExtensions = new ObmenoTextBox();
            this.lblExtensionDescription = new MtsLabel();
            this.gb3 = new MtsGroupBox();
            this.btnFileAction_Copy_Remove = new MtsButton();
            this.btnFileAction_Copy_Add = new MtsButton();
            this.lblFileAction_CopyDescription = new MtsLabel();
            this.lstTargetDirectories = new ObmenoListBox();
            this.chkDeleteAfterCopy = new ObmenoCheckBox();
            this.chkRenameAsResultFile = new ObmenoCheckBox();
            this.optFileAction_Move = new MtsRadioButton();
            this.optFileAction_CopyDelete = new MtsRadioButton();
            this.optFileAction_CopyOnly = new MtsRadioButton();
            this.lbl6 = new MtsLabel();
            this.nudSourceMinFileSize = new MtsNumericUpDown();
            this.chkCheckFileSizeAdv = new ObmenoCheckBox();
            this.dtpFilterFileCreatedDate = new System.Windows.Forms.DateTimePicker();
            this.chkCreateDate_Enable = new ObmenoCheckBox();
            this.lblExclude = new MtsLabel();
            this.cboExclude = new MtsComboBox();
            this.txtExcludeByName = new ObmenoTextBox();
            this.chkEnableExclude = new ObmenoCheckBox();
            this.lblInclude = new MtsLabel();
            this.cboInclude = new MtsComboBox();
            this.txtIncludeByName = new ObmenoTextBox();
            this.chkEnableInclude = new ObmenoCheckBox();
            this.grpExtensionFilter.SuspendLayout();
            this.gb3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudSourceMinFileSize)).BeginInit();
            this.SuspendLayout();
            // 
            // chkEnableExtensionFilter
            // 
            this.chkEnableExtensionFilter.AutoSize = true;
            this.chkEnableExtensionFilter.Location = new System.Drawing.Point(15, 277);
            this.chkEnableExtensionFilter.Name = "chkEnableExtensionFilter";
            this.chkEnableExtensionFilter.Size = new System.Drawing.Size(76, 18);
            this.chkEnableExtensionFilter.TabIndex = 17;
            this.chkEnableExtensionFilter.Text = "Enable";
            this.chkEnableExtensionFilter.UseVisualStyleBackColor = true;
            this.chkEnableExtensionFilter.CheckedChanged += this.chkEnableExtensionFilter_CheckedChanged;
            // 
            // grpExtensionFilter
            // 
            this.grpExtensionFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpExtensionFilter.Controls.Add(this.txtReadyFileExtensions);
            this.grpExtensionFilter.Controls.Add(this.chkReadyFile);
            this.grpExtensionFilter.Controls.Add(this.txtAcceptedExtensions);
            this.grpExtensionFilter.Controls.Add(this.lblExtensionDescription);
            this.grpExtensionFilter.Enabled = false;
            this.grpExtensionFilter.Location = new System.Drawing.Point(7, 277);
            this.grpExtensionFilter.Name = "grpExtensionFilter";
            this.grpExtensionFilter.Size = new System.Drawing.Size(593, 136);
            this.grpExtensionFilter.TabIndex = 16;
            this.grpExtensionFilter.TabStop = false;
            // 
            // txtReadyFileExtensions
            // 
            this.txtReadyFileExtensions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtReadyFileExtensions.Enabled = false;
            this.txtReadyFileExtensions.Location = new System.Drawing.Point(9, 104);
            this.txtReadyFileExtensions.Name = "txtReadyFileExtensions";
            this.txtReadyFileExtensions.Size = new System.Drawing.Size(576, 22);
            this.txtReadyFileExtensions.TabIndex = 3;
            // 
            // chkReadyFile
            // 
            this.chkReadyFile.Location = new System.Drawing.Point(10, 80);
            this.chkReadyFile.Name = "chkReadyFile";
            this.chkReadyFile.Size = new System.Drawing.Size(575, 20);
            this.chkReadyFile.TabIndex = 2;
            this.chkReadyFile.Text = "Ready file (example: .mdat -> .done)";
            this.chkReadyFile.UseVisualStyleBackColor = true;
            this.chkReadyFile.CheckedChanged += this.chkReadyFile_CheckedChanged;
            // 
            // txtAcceptedExtensions
            // 
            this.txtAcceptedExtensions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAcceptedExtensions.Location = new System.Drawing.Point(9, 44);
            this.txtAcceptedExtensions.Name = "txtAcceptedExtensions";
            this.txtAcceptedExtensions.Size = new System.Drawing.Size(576, 22);
            this.txtAcceptedExtensions.TabIndex = 1;
            // 
            // lblExtensionDescription
            // 
            this.lblExtensionDescription.Location = new System.Drawing.Point(6, 24);
            this.lblExtensionDescription.Name = "lblExtensionDescription";
            this.lblExtensionDescription.Size = new System.Drawing.Size(579, 16);
            this.lblExtensionDescription.TabIndex = 0;
            this.lblExtensionDescription.Text = "Accepted extensions (separated with commas)";
            // 
            // gb3
            // 
            this.gb3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gb3.Controls.Add(this.btnFileAction_Copy_Remove);
            this.gb3.Controls.Add(this.btnFileAction_Copy_Add);
            this.gb3.Controls.Add(this.lblFileAction_CopyDescription);
            this.gb3.Controls.Add(this.lstTargetDirectories);
            this.gb3.Controls.Add(this.chkDeleteAfterCopy);
            this.gb3.Controls.Add(this.chkRenameAsResultFile);
            this.gb3.Controls.Add(this.optFileAction_Move);
            this.gb3.Controls.Add(this.optFileAction_CopyDelete);
            this.gb3.Controls.Add(this.optFileAction_CopyOnly);
            this.gb3.Location = new System.Drawing.Point(7, 8);
            this.gb3.Name = "gb3";
            this.gb3.Size = new System.Drawing.Size(593, 258);
            this.gb3.TabIndex = 15;
            this.gb3.TabStop = false;
            this.gb3.Text = "Source device file action";
            // 
            // btnFileAction_Copy_Remove
            // 
            this.btnFileAction_Copy_Remove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFileAction_Copy_Remove.Enabled = false;
            this.btnFileAction_Copy_Remove.Location = new System.Drawing.Point(507, 99);
            this.btnFileAction_Copy_Remove.Name = "btnFileAction_Copy_Remove";
            this.btnFileAction_Copy_Remove.Size = new System.Drawing.Size(80, 23);
            this.btnFileAction_Copy_Remove.TabIndex = 17;
            this.btnFileAction_Copy_Remove.Text = "Remove";
            this.btnFileAction_Copy_Remove.UseVisualStyleBackColor = true;
            this.btnFileAction_Copy_Remove.Click += this.btnFileAction_Copy_Remove_Click;
            // 
            // btnFileAction_Copy_Add
            // 
            this.btnFileAction_Copy_Add.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFileAction_Copy_Add.Enabled = false;
            this.btnFileAction_Copy_Add.Location = new System.Drawing.Point(421, 99);
            this.btnFileAction_Copy_Add.Name = "btnFileAction_Copy_Add";
            this.btnFileAction_Copy_Add.Size = new System.Drawing.Size(80, 23);
            this.btnFileAction_Copy_Add.TabIndex = 16;
            this.btnFileAction_Copy_Add.Text = "Add";
            this.btnFileAction_Copy_Add.UseVisualStyleBackColor = true;
            this.btnFileAction_Copy_Add.Click += this.btnFileAction_Copy_Add_Click;
            // 
            // lblFileAction_CopyDescription
            // 
            this.lblFileAction_CopyDescription.AutoSize = true;
            this.lblFileAction_CopyDescription.Location = new System.Drawing.Point(3, 106);
            this.lblFileAction_CopyDescription.Name = "lblFileAction_CopyDescription";
            this.lblFileAction_CopyDescription.Size = new System.Drawing.Size(104, 14);
            this.lblFileAction_CopyDescription.TabIndex = 15;
            this.lblFileAction_CopyDescription.Text = "Target directories:";
            // 
            // lstTargetDirectories
            // 
            this.lstTargetDirectories.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstTargetDirectories.Enabled = false;
            this.lstTargetDirectories.FormattingEnabled = true;
            this.lstTargetDirectories.ItemHeight = 14;
            this.lstTargetDirectories.Location = new System.Drawing.Point(6, 126);
            this.lstTargetDirectories.Name = "lstTargetDirectories";
            this.lstTargetDirectories.Size = new System.Drawing.Size(581, 74);
            this.lstTargetDirectories.TabIndex = 14;
            this.lstTargetDirectories.KeyDown += this.lstTargetDirectories_KeyDown;
            // 
            // chkDeleteAfterCopy
            // 
            this.chkDeleteAfterCopy.AutoSize = true;
            this.chkDeleteAfterCopy.Enabled = false;
            this.chkDeleteAfterCopy.Location = new System.Drawing.Point(6, 206);
            this.chkDeleteAfterCopy.Name = "chkDeleteAfterCopy";
            this.chkDeleteAfterCopy.Size = new System.Drawing.Size(122, 18);
            this.chkDeleteAfterCopy.TabIndex = 13;
            this.chkDeleteAfterCopy.Text = "Delete after copy";
            this.chkDeleteAfterCopy.UseVisualStyleBackColor = true;
            // 
            // chkRenameAsResultFile
            // 
            this.chkRenameAsResultFile.AutoSize = true;
            this.chkRenameAsResultFile.Location = new System.Drawing.Point(6, 232);
            this.chkRenameAsResultFile.Name = "chkRenameAsResultFile";
            this.chkRenameAsResultFile.Size = new System.Drawing.Size(138, 18);
            this.chkRenameAsResultFile.TabIndex = 3;
            this.chkRenameAsResultFile.Text = "Rename as result file";
            this.chkRenameAsResultFile.UseVisualStyleBackColor = true;
            // 
            // optFileAction_Move
            // 
            this.optFileAction_Move.AutoSize = true;
            this.optFileAction_Move.Location = new System.Drawing.Point(8, 71);
            this.optFileAction_Move.Name = "optFileAction_Move";
            this.optFileAction_Move.Size = new System.Drawing.Size(52, 18);
            this.optFileAction_Move.TabIndex = 2;
            this.optFileAction_Move.Text = "Move";
            this.optFileAction_Move.UseVisualStyleBackColor = true;
            this.optFileAction_Move.CheckedChanged += this.optFileAction_Copy_CheckedChanged;
            // 
            // optFileAction_CopyDelete
            // 
            this.optFileAction_CopyDelete.AutoSize = true;
            this.optFileAction_CopyDelete.Location = new System.Drawing.Point(8, 47);
            this.optFileAction_CopyDelete.Name = "optFileAction_CopyDelete";
            this.optFileAction_CopyDelete.Size = new System.Drawing.Size(61, 18);
            this.optFileAction_CopyDelete.TabIndex = 1;
            this.optFileAction_CopyDelete.Text = "Copy";
            this.optFileAction_CopyDelete.UseVisualStyleBackColor = true;
            // 
            // optFileAction_CopyOnly
            // 
            this.optFileAction_CopyOnly.AutoSize = true;
            this.optFileAction_CopyOnly.Checked = true;
            this.optFileAction_CopyOnly.Location = new System.Drawing.Point(8, 23);
            this.optFileAction_CopyOnly.Name = "optFileAction_CopyOnly";
            this.optFileAction_CopyOnly.Size = new System.Drawing.Size(86, 18);
            this.optFileAction_CopyOnly.TabIndex = 0;
            this.optFileAction_CopyOnly.TabStop = true;
            this.optFileAction_CopyOnly.Text = "None (only list)";
            this.optFileAction_CopyOnly.UseVisualStyleBackColor = true;
            // 
            // lbl6
            // 
            this.lbl6.AutoSize = true;
            this.lbl6.Enabled = false;
            this.lbl6.Location = new System.Drawing.Point(106, 570);
            this.lbl6.Name = "lbl6";
            this.lbl6.Size = new System.Drawing.Size(21, 14);
            this.lbl6.TabIndex = 19;
            this.lbl6.Text = "KB";
            // 
            // nudSourceMinFileSize
            // 
            this.nudSourceMinFileSize.Enabled = false;
            this.nudSourceMinFileSize.Location = new System.Drawing.Point(40, 565);
            this.nudSourceMinFileSize.Maximum = new decimal(new int[] {100000, 0, 0, 0});
            this.nudSourceMinFileSize.Minimum = new decimal(new int[] {1, 0, 0, 0});
            this.nudSourceMinFileSize.Name = "nudSourceMinFileSize";
            this.nudSourceMinFileSize.Size = new System.Drawing.Size(63, 22);
            this.nudSourceMinFileSize.TabIndex = 18;
            this.nudSourceMinFileSize.Value = new decimal(new int[] {1, 0, 0, 0});
            // 
            // chkCheckFileSizeAdv
            // 
            this.chkCheckFileSizeAdv.AutoSize = true;
            this.chkCheckFileSizeAdv.Location = new System.Drawing.Point(17, 543);
            this.chkCheckFileSizeAdv.Name = "chkCheckFileSizeAdv";
            this.chkCheckFileSizeAdv.Size = new System.Drawing.Size(86, 18);
            this.chkCheckFileSizeAdv.TabIndex = 20;
            this.chkCheckFileSizeAdv.Text = "Min. file size";
            this.chkCheckFileSizeAdv.UseVisualStyleBackColor = true;
            this.chkCheckFileSizeAdv.CheckedChanged += this.chkMinFileSize_CheckedChanged;
            // 
            // dtpFiltercreatedDate
            // 
            this.dtpFilterFileCreatedDate.CustomFormat = "yyyy-MM-dd";
            this.dtpFilterFileCreatedDate.Enabled = false;
            this.dtpFilterFileCreatedDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.dtpFilterFileCreatedDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpFilterFileCreatedDate.Location = new System.Drawing.Point(230, 565);
            this.dtpFilterFileCreatedDate.Name = "dtpFiltercreatedDate";
            this.dtpFilterFileCreatedDate.Size = new System.Drawing.Size(113, 22);
            this.dtpFilterFileCreatedDate.TabIndex = 21;
            // 
            // chkCreateDate_Enable
            // 
            this.chkCreateDate_Enable.AutoSize = true;
            this.chkCreateDate_Enable.Location = new System.Drawing.Point(203, 543);
            this.chkCreateDate_Enable.Name = "chkCreateDate_Enable";
            this.chkCreateDate_Enable.Size = new System.Drawing.Size(138, 18);
            this.chkCreateDate_Enable.TabIndex = 22;
            this.chkCreateDate_Enable.Text = "File created date >=";
            this.chkCreateDate_Enable.UseVisualStyleBackColor = true;
            this.chkCreateDate_Enable.CheckedChanged += this.chkMinCreateDate_CheckedChanged;
            // 
            // lblExclude
            // 
            this.lblExclude.AutoSize = true;
            this.lblExclude.Enabled = false;
            this.lblExclude.Location = new System.Drawing.Point(34, 507);
            this.lblExclude.Name = "lblExclude";
            this.lblExclude.Size = new System.Drawing.Size(58, 14);
            this.lblExclude.TabIndex = 32;
            this.lblExclude.Text = "Condition";
            // 
            // cboExclude
            // 
            this.cboExclude.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboExclude.Enabled = false;
            this.cboExclude.Location = new System.Drawing.Point(129, 501);
            this.cboExclude.Name = "cboExclude";
            this.cboExclude.Size = new System.Drawing.Size(137, 22);
            this.cboExclude.TabIndex = 31;
            // 
            // txtExclude
            // 
            this.txtExcludeByName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtExcludeByName.Enabled = false;
            this.txtExcludeByName.Location = new System.Drawing.Point(272, 501);
            this.txtExcludeByName.Name = "txtExclude";
            this.txtExcludeByName.Size = new System.Drawing.Size(318, 22);
            this.txtExcludeByName.TabIndex = 30;
            // 
            // chkEnableExclude
            // 
            this.chkEnableExclude.Location = new System.Drawing.Point(17, 477);
            this.chkEnableExclude.Name = "chkEnableExclude";
            this.chkEnableExclude.Size = new System.Drawing.Size(575, 20);
            this.chkEnableExclude.TabIndex = 29;
            this.chkEnableExclude.Text = "Filename exclude filter (case insensitive)";
            this.chkEnableExclude.UseVisualStyleBackColor = true;
            this.chkEnableExclude.CheckedChanged += this.chkEnableExclude_CheckedChanged;
            // 
            // lblInclude
            // 
            this.lblInclude.AutoSize = true;
            this.lblInclude.Enabled = false;
            this.lblInclude.Location = new System.Drawing.Point(34, 448);
            this.lblInclude.Name = "lblInclude";
            this.lblInclude.Size = new System.Drawing.Size(58, 14);
            this.lblInclude.TabIndex = 28;
            this.lblInclude.Text = "Condition";
            // 
            // cboInclude
            // 
            this.cboInclude.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboInclude.Enabled = false;
            this.cboInclude.Location = new System.Drawing.Point(129, 442);
            this.cboInclude.Name = "cboInclude";
            this.cboInclude.Size = new System.Drawing.Size(137, 22);
            this.cboInclude.TabIndex = 27;
            // 
            // txtInclude
            // 
            this.txtIncludeByName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtIncludeByName.Enabled = false;
            this.txtIncludeByName.Location = new System.Drawing.Point(272, 442);
            this.txtIncludeByName.Name = "txtInclude";
            this.txtIncludeByName.Size = new System.Drawing.Size(318, 22);
            this.txtIncludeByName.TabIndex = 26;
            // 
            // chkEnableInclude
            // 
            this.chkEnableInclude.Location = new System.Drawing.Point(17, 418);
            this.chkEnableInclude.Name = "chkEnableInclude";
            this.chkEnableInclude.Size = new System.Drawing.Size(575, 20);
            this.chkEnableInclude.TabIndex = 25;
            this.chkEnableInclude.Text = "Filename include filter (case insensitive)";
            this.chkEnableInclude.UseVisualStyleBackColor = true;
            this.chkEnableInclude.CheckedChanged += this.chkEnableInclude_CheckedChanged;
            // 
            // UcIngestSourceFileOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblExclude);
            this.Controls.Add(this.cboExclude);
            this.Controls.Add(this.txtExcludeByName);
            this.Controls.Add(this.chkEnableExclude);
            this.Controls.Add(this.lblInclude);
            this.Controls.Add(this.cboInclude);
            this.Controls.Add(this.txtIncludeByName);
            this.Controls.Add(this.chkEnableInclude);
            this.Controls.Add(this.chkCreateDate_Enable);
            this.Controls.Add(this.dtpFilterFileCreatedDate);
            this.Controls.Add(this.lbl6);
            this.Controls.Add(this.nudSourceMinFileSize);
            this.Controls.Add(this.chkCheckFileSizeAdv);
            this.Controls.Add(this.chkEnableExtensionFilter);
            this.Controls.Add(this.grpExtensionFilter);
            this.Controls.Add(this.gb3);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.Name = "UcIngestSourceFileOptions";
            this.Size = new System.Drawing.Size(608, 596);
            this.grpExtensionFilter.ResumeLayout(false);
            this.grpExtensionFilter.PerformLayout();
            this.gb3.ResumeLayout(false);
            this.gb3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudSourceMinFileSize)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }


        private ObmenoCheckBox chkEnableExtensionFilter;
        private MtsGroupBox grpExtensionFilter;
        private ObmenoTextBox txtAcceptedExtensions;
        private MtsLabel lblExtensionDescription;
        private ObmenoCheckBox chkReadyFile;
        private ObmenoTextBox txtReadyFileExtensions;
        private MtsGroupBox gb3;
        private ObmenoCheckBox chkRenameAsResultFile;
        private MtsRadioButton optFileAction_Move;
        private MtsRadioButton optFileAction_CopyDelete;
        private MtsRadioButton optFileAction_CopyOnly;
        private MtsButton btnFileAction_Copy_Remove;
        private MtsButton btnFileAction_Copy_Add;
        private MtsLabel lblFileAction_CopyDescription;
        private ObmenoListBox lstTargetDirectories;
        private ObmenoCheckBox chkDeleteAfterCopy;
        private MtsLabel lbl6;
        private MtsNumericUpDown nudSourceMinFileSize;
        private ObmenoCheckBox chkCheckFileSizeAdv;
        private System.Windows.Forms.DateTimePicker dtpFilterFileCreatedDate;
        private ObmenoCheckBox chkCreateDate_Enable;
        private MtsLabel lblExclude;
        private MtsComboBox cboExclude;
        private ObmenoTextBox txtExcludeByName;
        private ObmenoCheckBox chkEnableExclude;
        private MtsLabel lblInclude;
        private MtsComboBox cboInclude;
        private ObmenoTextBox txtIncludeByName;
        private ObmenoCheckBox chkEnableInclude;

        #endregion



    }
}
