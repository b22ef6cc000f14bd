/*
 * Runs a modal dialog that creates a new schedule item or edits an existing one: timing, profiles,
 * pre- and post-export plugin operations, and custom output. The constructor builds and localizes
 * the controls and picks a free default name. It adds one checkbox per encoder profile before
 * assigning NewScheduleItem, whose setter copies the item into the controls and checks a radio
 * button. That radio change swaps in the timing editor through IsTimed and ChangeMode. On OK the
 * input is validated, applied to a scratch item for the overlap check, and only then written into
 * the real item.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Engine.Encoding;
using Engine.Extensibility;
using Engine.Settings;
using Ingest.Scheduler;
using Ingest;
using Engine.Forms.Storage;
using Engine.Utility.Language;
using Ingest.Services;
using Ingest.Services.UI;
using Elnenor.Forms;
using Elnenor.Forms.Controls;
using IngestSettings;
using ScheduleEditor;
using ScheduleRangeUi;

namespace Engine.Forms.Scheduler
{
    /// <summary>
    /// Callers read NewScheduleItem after the dialog closes with DialogResult.OK; Cancel leaves the
    /// item's settings untouched apart from any Output filled in during loading.
    /// </summary>
    public class FrmMI2Scheduler : ObmenoForm
    {
        #region Fields

        /// <summary>
        /// Holds the loaded item's name in edit mode and null for a new item. It lets an edited
        /// item keep its own name and decides what is passed to CheckOverlap.
        /// </summary>
        private string oldName;
        /// <summary>
        /// Names already taken, supplied by the caller; used both to pick the default name and to
        /// reject duplicates on OK.
        /// </summary>
        private IList<string> usedScheduleItemNames;
        private bool isTimed;
        private bool isEditMode;
        /// <summary>
        /// The timing control currently hosted in pnlEdit. It is created by ChangeMode and is
        /// expected to be the panel's only child.
        /// </summary>
        private IScheduleItemSettings editPanel;
        /// <summary>
        /// The item being edited; apart from a missing Output filled in on load, its settings
        /// change only in btnOK_Click.
        /// </summary>
        private ScheduleItem _newScheduleItem;
        private IIngestEncoder ingestEncoder;
        /// <summary>
        /// Format pattern for default names, given the running number; the language provider can
        /// replace it before it is used.
        /// </summary>
        private string nameStandard;
        private string flNameStandard;
        private IObmenoLanguageProvider languageProvider;
        private IUserInterfaceService userInterfaceService;

        private MtsButton btnOK;
        private MtsButton btnCancel;
        private FlowLayoutPanel flPanel;
        private TabPage tpPhases;
        private TabPage tpProfiles;
        private TabPage tpOutput;
        private ColumnHeader chPostName;
        private ColumnHeader chPostDescription;
        private ColumnHeader chPreName;
        private ColumnHeader chPreDescription;
        private MtsRadioButton rbTimed;
        private MtsRadioButton rbPeriodic;
        private ObmenoTextBox tbName;
        private MtsLabel lblName;
        private MtsGroupBox gbProfiles;
        private ObmenoCheckBox cbAllProfiles;
        private MtsPanel pnlEdit;
        private MtsTabControl tcSettings;
        private MtsLabel lblPost;
        private MtsLabel lblPre;
        private ObmenoListView lvPost;
        private ObmenoListView lvPre;
        private MtsButton btnRemovePo;
        private MtsButton btnAddPo;
        private MtsButton btnRemovePre;
        private MtsButton btnAddPre;
        private MtsComboBox cdPost;
        private MtsComboBox cdPre;
        private ObmenoCheckBox cbCustomOutput;
        private MtsButton btnSetTags;
        private MtsComboBox cdDestinationFolder;
        private MtsComboBox cdDestination;
        private MtsLabel lblDestination;
        private MtsLabel lblDestinationFolder;
        private MtsButton btnScanFolder;

        #endregion

        #region Constructor and Init

        public FrmMI2Scheduler(IList<string> usedNames, ScheduleItem item, IIngestEncoder enc, IObmenoLanguageProvider lang, IUserInterfaceService uiServ)
            : base()
        {
            InitializeComponent();
            nameStandard = MI2SchedulerStrings.SCHEDULEITEM_DEFAULTNAME;
            flNameStandard = MI2SchedulerStrings.SCHEDULEITEM_LEADINGDEFAULTNAME;
            languageProvider = lang;
            userInterfaceService = uiServ;
         
            SetStringsByLanguage();

            ingestEncoder = enc;
            usedScheduleItemNames = usedNames;
            SetAvailableProfiles();

            // Tries 1, 2, 3, … until a formatted name is not in usedNames. For example, if the
            // names for 1 and 2 are taken, the loop tests 1, then 2, then stops at 3.
            int i = 1;
            while (i > 0)
            {
                string standardName = string.Format(nameStandard, i.ToString());
                i++;
                if (!usedNames.Contains(standardName))
                {
                    tbName.Text = standardName;
                    break;
                }
            }

            // Must run before NewScheduleItem is assigned, because the setter matches profile
            // checkboxes to profile indices by position in flPanel.
            FillProfileFlowControl();

            bool isEdit = (item != null);
            if (!isEdit)
            {
                // Start is today at the current hour and minute with seconds dropped, e.g.
                // 14:37:52 becomes 14:37:00, and the end is one hour later, 15:37:00.
                TimeSpan now = DateTime.Now.TimeOfDay;
                DateTime start = DateTime.Now.Date + new TimeSpan(now.Hours, now.Minutes, 0);
                item = new ScheduleItem(tbName.Text, start, start.AddHours(1), TimeSpan.FromMinutes(60), TimeSpan.FromMinutes(60), 1, new EncoderParameters());
            }
            NewScheduleItem = item;
            // The setter has just copied the new item's name into oldName, so it is reset here so
            // the new item is not treated as an edited one.
            if (!isEdit)
            {
                oldName = null;
            }
            isEditMode = isEdit;
        }

        private bool IsTimed
        {
            get { return isTimed; }
            // Setting the value rebuilds the timing editor: true loads the time-range control and
            // false the periodic schedule editor.
            set
            {
                isTimed = value;
                ChangeMode(!value);
            }
        }

        private void SetStringsByLanguage()
        {
            IObmenoLanguageProvider lp = languageProvider;
            // Without a provider, the texts set in InitializeComponent and the MI2SchedulerStrings
            // name defaults stay in place.
            if (lp == null)
            {
                return;
            }
            Text = lp.GetStatement("strEditScheduleItem", "Ingest");
            rbTimed.Text = lp.GetStatement("strEditScheduleItem", "strTimedTask");
            rbPeriodic.Text = lp.GetStatement("strEditScheduleItem", "strPeriodicTask");
            nameStandard = lp.GetStatement("strEditScheduleItem", "strDefaultItemName");
            flNameStandard = lp.GetStatement("strEditScheduleItem", "strLeadingDefaultItemName");
            lblName.Text = lp.GetStatement("strEditScheduleItem", "strScheduleName");
            cbAllProfiles.Text = lp.GetStatement("strEditScheduleItem", "strUseAllProfiles");
            tpPhases.Text = lp.GetStatement("strGeneral", "strPluginOperations");
            tpProfiles.Text = lp.GetStatement("strEditScheduleItem", "strAvailableProfiles");
            lblPre.Text = lp.GetStatement("strEditScheduleItem", "strPreExportDescription");
            lblPost.Text = lp.GetStatement("strEditScheduleItem", "strPostExportDescription");
            lvPre.Columns[0].Text = lvPost.Columns[0].Text = lp.GetStatement("strGeneral", "strName");
            lvPre.Columns[1].Text = lvPost.Columns[1].Text = lp.GetStatement("strGeneral", "strDescription");
            btnOK.Text = lp.GetStatement("strGeneral", "strOK");
            btnCancel.Text = lp.GetStatement("strGeneral", "strCancel");
            cbCustomOutput.Text = lp.GetStatement("strEditScheduleItem", "strUseCustomOutput");
            tpOutput.Text = lp.GetStatement("strGeneral", "strOutputSettings");
            lblDestination.Text = lp.GetStatement("strGeneral", "strSource");
            lblDestinationFolder.Text = lp.GetStatement("strGeneral", "strSourceFolder");
            btnSetTags.Text = lp.GetStatement("strEditScheduleItem", "strSetTags");
            btnScanFolder.Text = lp.GetStatement("strGeneral", "strScanDirectory");
        }

        public ScheduleItem NewScheduleItem
        {
            get { return _newScheduleItem; }
            private set
            {
                _newScheduleItem = value;
                // Fills every control from the item. Checking a radio button here raises
                // CheckedChanged, because neither starts checked, and that creates editPanel, so
                // OK depends on this assignment.
                lock (_newScheduleItem)
                {
                    tbName.Text = oldName = value.Name;
                    // When all profiles are used, the per-profile checkboxes keep the checked
                    // state they got in FillProfileFlowControl.
                    if (_newScheduleItem.StartParameters.AllProfiles)
                    {
                        cbAllProfiles.Checked = true;
                    }
                    else
                    {
                        cbAllProfiles.Checked = false;
                        for (int i = 0; i < flPanel.Controls.Count; i++)
                        {
                            var cb = (CheckBox)flPanel.Controls[i];
                            // Checkbox i stands for profile index i, so a stored index 2 checks
                            // the third checkbox.
                            cb.Checked = _newScheduleItem.StartParameters.ProfileIndices.Contains(i);
                        }
                    }
                    if (value.RepetitionType == TaskRepetitionType.Once)
                    {
                        rbTimed.Checked = true;
                    }
                    else
                    {
                        rbPeriodic.Checked = true;
                    }
                    FillPluginOperations();
                    // An item without Output receives the application-wide file name and, if a
                    // folder is configured, its path.
                    if (_newScheduleItem.Output == null)
                    {
                        _newScheduleItem.Output = new OutputParameters();
                        MI2OutputSettings output = ServiceLocator.GetService<IIngestManager>().ApplicationSettings.Output;
                        _newScheduleItem.Output.FileName = output.Filename;
                        if (output.Folder != null)
                        {
                            _newScheduleItem.Output.Folder = output.Folder.Folder;
                        }
                    }
                    cbCustomOutput.Checked = _newScheduleItem.Output.UseCustomOutput;
                    cdDestination.Text = _newScheduleItem.Output.FileName;
                    cdDestinationFolder.Text = _newScheduleItem.Output.Folder;
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Lists every plugin that supports IExternalOperationPlugin in both the pre- and
        /// post-export combo boxes.
        /// </summary>
        private void SetAvailableProfiles()
        {
            List<PluginInfo> tmpPluginList = ServiceLocator.GetService<IPluginHost>().GetSupportingPlugins(typeof(IExternalOperationPlugin));

            cdPre.DisplayMember = MI2SchedulerStrings.NAME;
            cdPre.ValueMember = MI2SchedulerStrings.GUID;
            // Both combo boxes are bound to the same list object, so under the form's binding
            // context they share one current position.
            cdPre.DataSource = tmpPluginList;

            cdPost.DisplayMember = MI2SchedulerStrings.NAME;
            cdPost.ValueMember = MI2SchedulerStrings.GUID;
            cdPost.DataSource = tmpPluginList;
        }

        /// <summary>
        /// Appends entries without clearing the lists, so it relies on being called once, on load.
        /// </summary>
        private void FillPluginOperations()
        {
            if (NewScheduleItem.PreOperations != null)
            {
                for (int i = 0; i < NewScheduleItem.PreOperations.Count; i++)
                {
                    CreatePluginListEntry(lvPre, NewScheduleItem.PreOperations[i]);
                }
            }

            if (NewScheduleItem.PostOperations != null)
            {
                for (int i = 0; i < NewScheduleItem.PostOperations.Count; i++)
                {
                    CreatePluginListEntry(lvPost, NewScheduleItem.PostOperations[i]);
                }
            }
        }

        /// <summary>
        /// Copies the dialog's state into item, including the profile and name settings, the
        /// plugin operations and the output settings.
        /// </summary>
        private void ApplySettings(ScheduleItem item)
        {
            // Called twice from OK, first on a scratch item for the overlap check and then on the
            // real item, so it must not depend on any state left over from the first call.
            item.Name = tbName.Text.Trim();

            EncoderParameters eps = item.StartParameters;

            if (cbAllProfiles.Checked)
            {
                // With all profiles selected, the existing ProfileIndices are left as they are.
                eps.AllProfiles = true;
            }
            else
            {
                eps.AllProfiles = false;
                eps.ProfileIndices.Clear();
                for (int i = 0; i < flPanel.Controls.Count; i++)
                {
                    CheckBox cb = (CheckBox)flPanel.Controls[i];
                    if (cb.Checked)
                    {
                        eps.ProfileIndices.Add(i);
                    }
                }
            }

            // Operations are cleared and refilled in list-view order from each row's Tag. A list
            // that was null stays null when its list view is empty.
            if (item.PreOperations != null)
            {
                item.PreOperations.Clear();
            }
            if (lvPre.Items.Count > 0)
            {
                if (item.PreOperations == null)
                {
                    item.PreOperations = new List<MI2PluginOperation>(lvPre.Items.Count);
                }
                for (int i = 0; i < lvPre.Items.Count; i++)
                {
                    item.PreOperations.Add((MI2PluginOperation)lvPre.Items[i].Tag);
                }
            }
            if (item.PostOperations != null)
            {
                item.PostOperations.Clear();
            }
            if (lvPost.Items.Count > 0)
            {
                if (item.PostOperations == null)
                {
                    item.PostOperations = new List<MI2PluginOperation>(lvPost.Items.Count);
                }
                for (int i = 0; i < lvPost.Items.Count; i++)
                {
                    item.PostOperations.Add((MI2PluginOperation)lvPost.Items[i].Tag);
                }
            }

            // The trimmed text is written back, so the controls show what was stored.
            cdDestination.Text = cdDestination.Text.Trim();
            cdDestinationFolder.Text = cdDestinationFolder.Text.Trim();

            if (item.Output == null)
            {
                item.Output = new OutputParameters();
            }
            item.Output.UseCustomOutput = cbCustomOutput.Checked;
            if (cbCustomOutput.Checked)
            {
                // Custom output with a blank file name or folder is switched off and the item's
                // previous FileName and Folder are kept.
                if (String.IsNullOrEmpty(cdDestination.Text) || String.IsNullOrEmpty(cdDestinationFolder.Text))
                {
                    item.Output.UseCustomOutput = false;
                }
                else
                {
                    item.Output.FileName = cdDestination.Text;
                    item.Output.Folder = cdDestinationFolder.Text;
                }
            }

            // Timing settings come from whichever editor is currently shown, so this call needs
            // editPanel to exist.
            editPanel.ApplyChanges(item);
        }

        private void FillProfileFlowControl()
        {
            foreach (IIngestProfile ip in ingestEncoder.Profiles)
            {
                CheckBox cb = new CheckBox();
                cb.Text = ip.Compression.Name;
                cb.AutoSize = true;
                // Every profile starts checked; the NewScheduleItem setter then corrects this for
                // items that list specific profiles.
                cb.Checked = true;
                flPanel.Controls.Add(cb);
            }
        }

        /// <summary>
        /// Returns true at the first checked profile; with no profiles at all it returns false.
        /// </summary>
        private bool CheckOneProfileSelected()
        {
            for (int i = 0; i < flPanel.Controls.Count; i++)
            {
                CheckBox cb = (CheckBox)flPanel.Controls[i];
                if (cb.Checked)
                {
                    return true;
                }
            }
            return false;
        }

        private void ChangeMode(bool periodic)
        {
            if (editPanel != null)
            {
                // Index 0 is the previous editor, since pnlEdit holds nothing else.
                pnlEdit.Controls.RemoveAt(0);
                editPanel = null;
            }

            if (periodic)
            {
                ScheduleEditorControl ep = new ScheduleEditorControl();
                ep.Dock = DockStyle.Top;
                editPanel = ep;
            }
            else
            {
                ScheduleTimeRangeControl ep = new ScheduleTimeRangeControl();
                ep.Dock = DockStyle.Top;
                editPanel = ep;
            }
            // Each switch builds a fresh editor loaded from NewScheduleItem. Timing edits made in
            // the previous editor are not carried over, since only ApplySettings writes them back.
            editPanel.LoadSettings(NewScheduleItem);
            pnlEdit.Controls.Add((Control)editPanel);
        }

        private void CreatePluginListEntry(ListView lv, MI2PluginOperation op)
        {
            ListViewItem item = new ListViewItem(new string[] { op.Name, op.Description });
            item.Tag = op;
            lv.Items.Add(item);
        }

        /// <summary>
        /// Asks the selected plugin to create a new operation and lists it with the operation kept
        /// in the row's Tag. A null result adds nothing, and the plugin instance is disposed either
        /// way.
        /// </summary>
        private void AddPlugin(ListView lv, ComboBox cb)
        {
            PluginInfo pi = (PluginInfo)cb.SelectedItem;
            IExternalOperationPlugin pl = (IExternalOperationPlugin)ServiceLocator.GetService<IPluginHost>().GetPluginInstance(pi);
            MI2PluginOperation op = pl.CreateNew();
            if (op != null)
            {
                CreatePluginListEntry(lv, op);
            }
            pl.Dispose();
        }

        private void EditPlugin(ListViewItem lvi)
        {
            MI2PluginOperation op = (MI2PluginOperation)lvi.Tag;
            IExternalOperationPlugin pl = (IExternalOperationPlugin)ServiceLocator.GetService<IPluginHost>().GetPluginInstance(op.PluginID);
            // Only a successful edit refreshes the row's name and description columns from the
            // edited operation.
            if (pl.Edit(op))
            {
                lvi.SubItems[0].Text = op.Name;
                lvi.SubItems[1].Text = op.Description;
            }
            pl.Dispose();
        }

        #endregion

        #region Event Handler

        private void rbTimed_CheckedChanged(object sender, EventArgs e)
        {
            // Selecting one radio button unchecks the other and fires its handler too; testing
            // Checked makes only the newly selected button act.
            if (rbTimed.Checked)
            {
                IsTimed = true;
            }
        }

        private void rbPeriodic_CheckedChanged(object sender, EventArgs e)
        {
            if (rbPeriodic.Checked)
            {
                IsTimed = false;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Checks run in order: empty name, duplicate name, at least one profile, then the
            // editor's own checks. Any failure keeps the dialog open.
            if (tbName.Text == null || tbName.Text == String.Empty)
            {
                userInterfaceService.MessageBox.Show(languageProvider.GetStatement("strGeneral", "strScheduleNameEmpty"));
                return;
            }

            // A used name is accepted only when it equals oldName, i.e. an edited item keeping its
            // name.
            if (usedScheduleItemNames.Contains(tbName.Text) && tbName.Text != oldName)
            {
                userInterfaceService.MessageBox.Show(languageProvider.GetStatement("strGeneral", "strItemNameAlreadyExists"));
                return;
            }

            if (!cbAllProfiles.Checked)
            {
                if (!CheckOneProfileSelected())
                {
                    userInterfaceService.MessageBox.Show(languageProvider.GetStatement("strGeneral", "strSelectOneProfile"));
                    return;
                }
            }

            if (editPanel.CheckSettings() == false)
            {
                return;
            }
            ScheduleItem sch = new ScheduleItem();
            ApplySettings(sch);

            // Passes the item being edited in edit mode and null for a new item. A non-null result
            // is a conflicting item, and the user decides whether to continue.
            ScheduleItem intersect = ingestEncoder.Scheduler.CheckOverlap(sch, (oldName == null) ? null : _newScheduleItem);
            if (intersect != null)
            {
                string message = string.Format(languageProvider.GetStatement("strGeneral", "strContinueOverlap"), intersect.Name);
                DialogResult answer = userInterfaceService.MessageBox.Show(message, MessageBoxButtons.YesNo);
                if (answer == DialogResult.No)
                {
                    return;
                }
            }
            ApplySettings(_newScheduleItem);
            // Stamped only after the real item has been updated.
            _newScheduleItem.LastEditTimeTicks = DateTime.Now.Ticks;

            DialogResult = DialogResult.OK;
            Close();
        }

        private void checkAll_CheckedChanged(object sender, EventArgs e)
        {
            // The profile checkboxes are disabled while all profiles is checked, matching the
            // initial state built in InitializeComponent.
            gbProfiles.Enabled = !cbAllProfiles.Checked;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void btnAddPre_Click(object sender, EventArgs e)
        {
            if (cdPre.SelectedItem != null)
            {
                AddPlugin(lvPre, cdPre);
            }
        }

        private void btnRemovePre_Click(object sender, EventArgs e)
        {
            // The remove buttons are enabled only while their list has a selection, and
            // MultiSelect is off, so index 0 is the single selected row.
            lvPre.Items.Remove(lvPre.SelectedItems[0]);
        }

        private void btnAddPo_Click(object sender, EventArgs e)
        {
            if (cdPost.SelectedItem != null)
            {
                AddPlugin(lvPost, cdPost);
            }
        }

        private void btnRemovPo_Click(object sender, EventArgs e)
        {
            lvPost.Items.Remove(lvPost.SelectedItems[0]);
        }

        private void lvPre_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnRemovePre.Enabled = lvPre.SelectedItems.Count > 0;
        }

        private void lvPost_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnRemovePo.Enabled = lvPost.SelectedItems.Count > 0;
        }

        private void lvPlugins_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ListView lv = (ListView)sender;
            // Shared by both lists. The item is found by converting the current cursor position
            // into the list's client coordinates; an empty area gives null and nothing is edited.
            System.Drawing.Point p = lv.PointToClient(System.Windows.Forms.Control.MousePosition);
            ListViewItem lvi = lv.GetItemAt(p.X, p.Y);
            if (lvi != null)
                EditPlugin(lvi);
        }

        private void btnSetTags_Click(object sender, EventArgs e)
        {
            // Opens the tag dialog with the current file name text and takes the edited text back
            // only on OK.
            FrmMI2Tags ft = new FrmMI2Tags(null);
            ft.SourceName = cdDestination.Text;
            if (ft.ShowDialog() == DialogResult.OK)
            {
                cdDestination.Text = ft.SourceName;
            }
            ft.Dispose();
        }

        private void btnScanFolder_Click(object sender, EventArgs e)
        {
            MI2FolderSettings folder = MI2FolderSettings.SelectFolder(null);
            if (folder != null)
            {
                // Only the Text is read by ApplySettings; the folder settings object kept in Tag
                // is not used elsewhere in this form.
                cdDestinationFolder.Tag = folder;
                cdDestinationFolder.Text = folder.Folder;
            }
        }

        private void cbCustomOutput_CheckedChanged(object sender, EventArgs e)
        {
            // The file name and folder fields and their buttons are usable only with custom
            // output; the labels follow the same state.
            cdDestination.Enabled = cdDestinationFolder.Enabled = btnScanFolder.Enabled = btnSetTags.Enabled = cbCustomOutput.Checked;
            lblDestination.Enabled = lblDestinationFolder.Enabled = cdDestination.Enabled;
        }

        #endregion

        #region Designer

        /// <summary>
        /// Creates, places and wires all controls; flPanel stays empty here and receives profile
        /// checkboxes at run time. The texts set here are placeholders that SetStringsByLanguage
        /// overwrites when a language provider exists.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMI2Scheduler));
            this.btnOK = new MtsButton();
            this.btnCancel = new MtsButton();
            this.rbTimed = new MtsRadioButton();
            this.rbPeriodic = new MtsRadioButton();
            this.tbName = new ObmenoTextBox();
            this.lblName = new MtsLabel();
            this.gbProfiles = new MtsGroupBox();
            this.flPanel = new FlowLayoutPanel();
            this.cbAllProfiles = new ObmenoCheckBox();
            this.pnlEdit = new MtsPanel();
            this.tcSettings = new MtsTabControl();
            this.tpPhases = new TabPage();
            this.tpProfiles = new TabPage();
            this.cdPost = new MtsComboBox();
            this.cdPre = new MtsComboBox();
            this.btnRemovePo = new MtsButton();
            this.btnAddPo = new MtsButton();
            this.btnRemovePre = new MtsButton();
            this.btnAddPre = new MtsButton();
            this.lvPost = new ObmenoListView();
            this.chPostName = new ColumnHeader();
            this.chPostDescription = new ColumnHeader();
            this.lvPre = new ObmenoListView();
            this.chPreName = new ColumnHeader();
            this.chPreDescription = new ColumnHeader();
            this.lblPost = new MtsLabel();
            this.lblPre = new MtsLabel();
            this.tpOutput = new TabPage();
            this.cbCustomOutput = new ObmenoCheckBox();
            this.btnSetTags = new MtsButton();
            this.cdDestinationFolder = new MtsComboBox();
            this.cdDestination = new MtsComboBox();
            this.lblDestination = new MtsLabel();
            this.lblDestinationFolder = new MtsLabel();
            this.btnScanFolder = new MtsButton();
            this.gbProfiles.SuspendLayout();
            this.tcSettings.SuspendLayout();
            this.tpPhases.SuspendLayout();
            this.tpProfiles.SuspendLayout();
            this.tpOutput.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.Cursor = Cursors.Default;
            this.btnOK.Image = SyvoRix.Properties.Resources.dialog_apply;
            this.btnOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnOK.Location = new System.Drawing.Point(311, 644);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(85, 25);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "strOK";
            this.btnOK.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.Cursor = Cursors.Default;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font(DefaultFont.FontFamily, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.btnCancel.Image = SyvoRix.Properties.Resources.dialog_cancel;
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new System.Drawing.Point(402, 644);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 25);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "strCancel";
            this.btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // rbTimed
            // 
            this.rbTimed.AutoSize = true;
            this.rbTimed.Font = new System.Drawing.Font(DefaultFont.FontFamily, 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.rbTimed.Location = new System.Drawing.Point(13, 9);
            this.rbTimed.Name = "rbTimed";
            this.rbTimed.Size = new System.Drawing.Size(55, 18);
            this.rbTimed.TabIndex = 2;
            this.rbTimed.Text = "strTimedTask";
            this.rbTimed.UseVisualStyleBackColor = true;
            this.rbTimed.CheckedChanged += new EventHandler(this.rbTimed_CheckedChanged);
            // 
            // rbPeriodic
            // 
            this.rbPeriodic.AutoSize = true;
            this.rbPeriodic.Font = new System.Drawing.Font(DefaultFont.FontFamily, 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.rbPeriodic.Location = new System.Drawing.Point(99, 9);
            this.rbPeriodic.Name = "rbPeriodic";
            this.rbPeriodic.Size = new System.Drawing.Size(73, 18);
            this.rbPeriodic.TabIndex = 3;
            this.rbPeriodic.Text = "strPeriodicTask";
            this.rbPeriodic.UseVisualStyleBackColor = true;
            this.rbPeriodic.CheckedChanged += new EventHandler(this.rbPeriodic_CheckedChanged);
            // 
            // tbName
            // 
            this.tbName.Location = new System.Drawing.Point(328, 6);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(157, 20);
            this.tbName.TabIndex = 4;
            // 
            // lblName
            // 
            this.lblName.Font = new System.Drawing.Font(DefaultFont.FontFamily, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lblName.Location = new System.Drawing.Point(207, 10);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(115, 16);
            this.lblName.TabIndex = 21;
            this.lblName.Text = "Schedule name:";
            // 
            // gbProfiles
            // 
            this.gbProfiles.Controls.Add(this.flPanel);
            this.gbProfiles.Enabled = false;
            this.gbProfiles.Location = new System.Drawing.Point(7, 34);
            this.gbProfiles.Name = "gbProfiles";
            this.gbProfiles.Size = new System.Drawing.Size(478, 195);
            this.gbProfiles.TabIndex = 5;
            this.gbProfiles.TabStop = false;
            // 
            // flPanel
            // 
            this.flPanel.Dock = DockStyle.Fill;
            this.flPanel.Location = new System.Drawing.Point(3, 16);
            this.flPanel.Name = "flPanel";
            this.flPanel.Size = new System.Drawing.Size(472, 176);
            this.flPanel.TabIndex = 2;
            // 
            // cbAllProfiles
            // 
            this.cbAllProfiles.AutoSize = true;
            this.cbAllProfiles.Checked = true;
            this.cbAllProfiles.CheckState = CheckState.Checked;
            this.cbAllProfiles.Font = new System.Drawing.Font(DefaultFont.FontFamily, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.cbAllProfiles.Location = new System.Drawing.Point(13, 33);
            this.cbAllProfiles.Name = "cbAllProfiles";
            this.cbAllProfiles.Size = new System.Drawing.Size(109, 18);
            this.cbAllProfiles.TabIndex = 1;
            this.cbAllProfiles.Text = "Use all profiles";
            this.cbAllProfiles.UseVisualStyleBackColor = true;
            this.cbAllProfiles.CheckedChanged += new EventHandler(this.checkAll_CheckedChanged);
            // 
            // pnlEdit
            // 
            this.pnlEdit.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pnlEdit.Location = new System.Drawing.Point(3, 3);
            this.pnlEdit.Name = "pnlEdit";
            this.pnlEdit.Size = new System.Drawing.Size(463, 404);
            this.pnlEdit.TabIndex = 6;
            // 
            // tcSettings
            // 
            this.tcSettings.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tcSettings.Controls.Add(this.tpPhases);
            this.tcSettings.Controls.Add(this.tpProfiles);
            this.tcSettings.Controls.Add(this.tpOutput);
            this.tcSettings.Location = new System.Drawing.Point(7, 238);
            this.tcSettings.Name = "tcSettings";
            this.tcSettings.SelectedIndex = 0;
            this.tcSettings.Size = new System.Drawing.Size(478, 398);
            this.tcSettings.TabIndex = 22;
            // 
            // tpPhases
            // 
            this.tpPhases.Controls.Add(this.pnlEdit);
            this.tpPhases.Location = new System.Drawing.Point(4, 22);
            this.tpPhases.Name = "tpPhases";
            this.tpPhases.Padding = new Padding(3);
            this.tpPhases.Size = new System.Drawing.Size(470, 382);
            this.tpPhases.TabIndex = 0;
            this.tpPhases.Text = "strPluginOperations";
            // 
            // tpProfiles
            // 
            this.tpProfiles.Controls.Add(this.cdPost);
            this.tpProfiles.Controls.Add(this.cdPre);
            this.tpProfiles.Controls.Add(this.btnRemovePo);
            this.tpProfiles.Controls.Add(this.btnAddPo);
            this.tpProfiles.Controls.Add(this.btnRemovePre);
            this.tpProfiles.Controls.Add(this.btnAddPre);
            this.tpProfiles.Controls.Add(this.lvPost);
            this.tpProfiles.Controls.Add(this.lvPre);
            this.tpProfiles.Controls.Add(this.lblPost);
            this.tpProfiles.Controls.Add(this.lblPre);
            this.tpProfiles.Location = new System.Drawing.Point(4, 22);
            this.tpProfiles.Name = "tpProfiles";
            this.tpProfiles.Padding = new Padding(3);
            this.tpProfiles.Size = new System.Drawing.Size(470, 342);
            this.tpProfiles.TabIndex = 1;
            this.tpProfiles.Text = "Plugin operations";
            // 
            // cdPost
            // 
            this.cdPost.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cdPost.Location = new System.Drawing.Point(222, 175);
            this.cdPost.Name = "cdPost";
            this.cdPost.Size = new System.Drawing.Size(150, 21);
            this.cdPost.TabIndex = 16;
            // 
            // cdPre
            // 
            this.cdPre.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cdPre.Location = new System.Drawing.Point(222, 15);
            this.cdPre.Name = "cdPre";
            this.cdPre.Size = new System.Drawing.Size(150, 21);
            this.cdPre.TabIndex = 15;
            // 
            // btnRemovePo
            // 
            this.btnRemovePo.Enabled = false;
            this.btnRemovePo.Image = SyvoRix.Properties.Resources.remove;
            this.btnRemovePo.Location = new System.Drawing.Point(424, 172);
            this.btnRemovePo.Name = "btnRemovePo";
            this.btnRemovePo.Size = new System.Drawing.Size(40, 25);
            this.btnRemovePo.TabIndex = 14;
            this.btnRemovePo.Click += new EventHandler(this.btnRemovPo_Click);
            // 
            // btnAddPo
            // 
            this.btnAddPo.Image = SyvoRix.Properties.Resources.add;
            this.btnAddPo.Location = new System.Drawing.Point(378, 172);
            this.btnAddPo.Name = "btnAddPo";
            this.btnAddPo.Size = new System.Drawing.Size(40, 25);
            this.btnAddPo.TabIndex = 13;
            this.btnAddPo.Click += new EventHandler(this.btnAddPo_Click);
            // 
            // btnRemovePre
            // 
            this.btnRemovePre.Enabled = false;
            this.btnRemovePre.Image = SyvoRix.Properties.Resources.remove;
            this.btnRemovePre.Location = new System.Drawing.Point(424, 11);
            this.btnRemovePre.Name = "btnRemovePre";
            this.btnRemovePre.Size = new System.Drawing.Size(40, 25);
            this.btnRemovePre.TabIndex = 12;
            this.btnRemovePre.Click += new EventHandler(this.btnRemovePre_Click);
            // 
            // btnAddPre
            // 
            this.btnAddPre.Image = SyvoRix.Properties.Resources.add;
            this.btnAddPre.Location = new System.Drawing.Point(378, 11);
            this.btnAddPre.Name = "btnAddPre";
            this.btnAddPre.Size = new System.Drawing.Size(40, 25);
            this.btnAddPre.TabIndex = 11;
            this.btnAddPre.Click += new EventHandler(this.btnAddPre_Click);
            // 
            // lvPost
            // 
            this.lvPost.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lvPost.Columns.AddRange(new ColumnHeader[] { this.chPostName, this.chPostDescription });
            this.lvPost.Font = new System.Drawing.Font(DefaultFont.FontFamily, 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lvPost.FullRowSelect = true;
            this.lvPost.HideSelection = false;
            this.lvPost.Location = new System.Drawing.Point(10, 202);
            this.lvPost.MultiSelect = false;
            this.lvPost.Name = "lvPost";
            this.lvPost.Size = new System.Drawing.Size(454, 124);
            this.lvPost.TabIndex = 10;
            this.lvPost.UseCompatibleStateImageBehavior = false;
            this.lvPost.View = View.Details;
            this.lvPost.SelectedIndexChanged += new EventHandler(this.lvPost_SelectedIndexChanged);
            this.lvPost.MouseDoubleClick += new MouseEventHandler(this.lvPlugins_MouseDoubleClick);
            // 
            // chPostName
            // 
            this.chPostName.Text = "strName";
            this.chPostName.Width = 200;
            // 
            // chPostDescription
            // 
            this.chPostDescription.Text = "Description";
            this.chPostDescription.Width = 200;
            // 
            // lvPre
            // 
            this.lvPre.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lvPre.Columns.AddRange(new ColumnHeader[] { this.chPreName, this.chPreDescription });
            this.lvPre.Font = new System.Drawing.Font(DefaultFont.FontFamily, 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lvPre.FullRowSelect = true;
            this.lvPre.HideSelection = false;
            this.lvPre.Location = new System.Drawing.Point(10, 42);
            this.lvPre.MultiSelect = false;
            this.lvPre.Name = "lvPre";
            this.lvPre.Size = new System.Drawing.Size(454, 124);
            this.lvPre.TabIndex = 9;
            this.lvPre.UseCompatibleStateImageBehavior = false;
            this.lvPre.View = View.Details;
            this.lvPre.SelectedIndexChanged += new EventHandler(this.lvPre_SelectedIndexChanged);
            this.lvPre.MouseDoubleClick += new MouseEventHandler(this.lvPlugins_MouseDoubleClick);
            // 
            // chPreName
            // 
            this.chPreName.Text = "strName";
            this.chPreName.Width = 200;
            // 
            // chPreDescription
            // 
            this.chPreDescription.Text = "Description";
            this.chPreDescription.Width = 200;
            // 
            // lblPost
            // 
            this.lblPost.AutoSize = true;
            this.lblPost.Location = new System.Drawing.Point(9, 178);
            this.lblPost.Name = "lblPost";
            this.lblPost.Size = new System.Drawing.Size(51, 13);
            this.lblPost.TabIndex = 1;
            this.lblPost.Text = "Post-export";
            // 
            // lblPre
            // 
            this.lblPre.AutoSize = true;
            this.lblPre.Location = new System.Drawing.Point(8, 17);
            this.lblPre.Name = "lblPre";
            this.lblPre.Size = new System.Drawing.Size(63, 13);
            this.lblPre.TabIndex = 0;
            this.lblPre.Text = "Pre-export";
            // 
            // tpOutput
            // 
            this.tpOutput.Controls.Add(this.cbCustomOutput);
            this.tpOutput.Controls.Add(this.btnSetTags);
            this.tpOutput.Controls.Add(this.cdDestinationFolder);
            this.tpOutput.Controls.Add(this.cdDestination);
            this.tpOutput.Controls.Add(this.lblDestination);
            this.tpOutput.Controls.Add(this.lblDestinationFolder);
            this.tpOutput.Controls.Add(this.btnScanFolder);
            this.tpOutput.Location = new System.Drawing.Point(4, 22);
            this.tpOutput.Name = "tpOutput";
            this.tpOutput.Size = new System.Drawing.Size(470, 320);
            this.tpOutput.TabIndex = 2;
            this.tpOutput.Text = "strOutputSettings";
            this.tpOutput.UseVisualStyleBackColor = true;
            // 
            // cbCustomOutput
            // 
            this.cbCustomOutput.AutoSize = true;
            this.cbCustomOutput.Font = new System.Drawing.Font(DefaultFont.FontFamily, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.cbCustomOutput.Location = new System.Drawing.Point(11, 9);
            this.cbCustomOutput.Name = "cbCustomOutput";
            this.cbCustomOutput.Size = new System.Drawing.Size(156, 18);
            this.cbCustomOutput.TabIndex = 10;
            this.cbCustomOutput.Text = "Use custom output";
            this.cbCustomOutput.UseVisualStyleBackColor = true;
            this.cbCustomOutput.CheckedChanged += new EventHandler(this.cbCustomOutput_CheckedChanged);
            // 
            // btnSetTags
            // 
            this.btnSetTags.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnSetTags.Cursor = Cursors.Hand;
            this.btnSetTags.Enabled = false;
            this.btnSetTags.Location = new System.Drawing.Point(384, 36);
            this.btnSetTags.Name = "btnSetTags";
            this.btnSetTags.Size = new System.Drawing.Size(77, 23);
            this.btnSetTags.TabIndex = 7;
            this.btnSetTags.Text = "strSetTags";
            this.btnSetTags.Click += new EventHandler(this.btnSetTags_Click);
            // 
            // cdDestinationFolder
            // 
            this.cdDestinationFolder.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cdDestinationFolder.AutoCompleteMode = AutoCompleteMode.Suggest;
            this.cdDestinationFolder.AutoCompleteSource = AutoCompleteSource.FileSystemDirectories;
            this.cdDestinationFolder.Enabled = false;
            this.cdDestinationFolder.Location = new System.Drawing.Point(93, 64);
            this.cdDestinationFolder.Name = "cdDestinationFolder";
            this.cdDestinationFolder.Size = new System.Drawing.Size(282, 21);
            this.cdDestinationFolder.TabIndex = 8;
            // 
            // cdDestination
            // 
            this.cdDestination.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cdDestination.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this.cdDestination.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.cdDestination.Enabled = false;
            this.cdDestination.Location = new System.Drawing.Point(93, 37);
            this.cdDestination.Name = "cdDestination";
            this.cdDestination.Size = new System.Drawing.Size(282, 21);
            this.cdDestination.TabIndex = 4;
            // 
            // lblDestination
            // 
            this.lblDestination.AutoSize = true;
            this.lblDestination.Enabled = false;
            this.lblDestination.Location = new System.Drawing.Point(8, 41);
            this.lblDestination.Name = "lblDestination";
            this.lblDestination.Size = new System.Drawing.Size(49, 13);
            this.lblDestination.TabIndex = 5;
            this.lblDestination.Text = "File name";
            // 
            // lblDestinationFolder
            // 
            this.lblDestinationFolder.AutoSize = true;
            this.lblDestinationFolder.Enabled = false;
            this.lblDestinationFolder.Location = new System.Drawing.Point(8, 70);
            this.lblDestinationFolder.Name = "lblDestinationFolder";
            this.lblDestinationFolder.Size = new System.Drawing.Size(36, 13);
            this.lblDestinationFolder.TabIndex = 6;
            this.lblDestinationFolder.Text = "strSourceFolder";
            // 
            // btnScanFolder
            // 
            this.btnScanFolder.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnScanFolder.Cursor = Cursors.Hand;
            this.btnScanFolder.Enabled = false;
            this.btnScanFolder.Location = new System.Drawing.Point(384, 63);
            this.btnScanFolder.Name = "btnScanFolder";
            this.btnScanFolder.Size = new System.Drawing.Size(77, 23);
            this.btnScanFolder.TabIndex = 9;
            this.btnScanFolder.Text = "strScanDirectory";
            this.btnScanFolder.Click += new EventHandler(this.btnScanFolder_Click);
            // 
            // FrmMI2Scheduler
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(495, 677);
            this.Controls.Add(this.tcSettings);
            this.Controls.Add(this.cbAllProfiles);
            this.Controls.Add(this.gbProfiles);
            this.Controls.Add(this.tbName);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.rbPeriodic);
            this.Controls.Add(this.rbTimed);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmMI2Scheduler";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Schedule item";
            this.gbProfiles.ResumeLayout(false);
            this.tcSettings.ResumeLayout(false);
            this.tpPhases.ResumeLayout(false);
            this.tpProfiles.ResumeLayout(false);
            this.tpProfiles.PerformLayout();
            this.tpOutput.ResumeLayout(false);
            this.tpOutput.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
