/*
 * Edits a working copy of a GCSettings object and copies it back to the caller's object only on
 * Save. The constructor clones the passed settings, then loads the global options and fills the
 * folder list; each list row matches the GCFolders entry at the same index. Selecting a row loads
 * that folder's limits into the shared threshold controls, and every later edit writes them
 * straight back into the selected entry. The m_LoadingCompleted flag is cleared while controls are
 * filled from code, so the change handlers ignore those updates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Ingest.Services.GarbageCollection;
using Ingest.Services.UI;
using Elnenor.Forms.Controls;

namespace Engine.Forms.Settings
{
    public partial class FrmMI2GarbageCollectionSettings : FrmMI2SettingsBase, IFrmMI2SettingsBase
    {
        /// <summary>
        /// The caller's settings object; it is written only by Save.
        /// </summary>
        GCSettings originalSettings;

        /// <summary>
        /// Working copy that all edits go to, so Cancel needs nothing undone.
        /// </summary>
        GCSettings editedSettings;

        Engine.Utility.Language.IObmenoLanguageProvider language;
        IUserInterfaceService uiService;
        IIngestManager ingestManager;

        public event EventHandler BeforeSaveSettings;

        public FrmMI2GarbageCollectionSettings(GCSettings _gcSettings, Engine.Utility.Language.IObmenoLanguageProvider lang, IIngestManager mng, IUserInterfaceService uiServ)
        {
            language = lang;
            uiService = uiServ;
            ingestManager = mng;

            InitializeComponent();
            ApplyLanguage();

            originalSettings = _gcSettings;
            // The clone is made before LoadSettings, which reads only from editedSettings.
            originalSettings.CopyTo(editedSettings = new GCSettings());

            // The flag is cleared so the CheckedChanged events raised by LoadSettings do not reach
            // StoreFolderItem while the controls hold partly loaded values.
            m_LoadingCompleted = false;
            LoadSettings();
            m_LoadingCompleted = true;

        }

        void ApplyLanguage()
        {
            // Without a provider the designer's English texts stay in place.
            if (language == null) { return; }

            gb_Actions.Text = language.GetStatement("Actions", "Actions");
            gb_Folders.Text = language.GetStatement("Actions", "Cleanup folders");
            gb_Thresholds.Text = language.GetStatement("MainForm", "Media_folders");
            cb_GCEnabled.Text = language.GetStatement("MainForm", "GCEnabled");
            cb_DeleteEmptyFolders.Text = language.GetStatement("MainForm", "DeleteEmptyFolders");
            cb_EnableAction.Text = language.GetStatement("MainForm", "Execute_action");

            btn_Add.Text = language.GetStatement("Actions", "Add");
            btn_Remove.Text = language.GetStatement("Actions", "Remove");

            colFolderName.Text = language.GetStatement("Actions", "Folder name");
            colFree.Text = language.GetStatement("Common", "Unused");
            colFreeGB.Text = language.GetStatement("Common", "free_GB");
            colTotalGB.Text = language.GetStatement("Common", "Total_GB");

            lb_sizeLimit1.Text = language.GetStatement("Actions", "Limit");
            lb_Days.Text = language.GetStatement("Actions", "Limite");
            lb_SizeLimitMB.Text = language.GetStatement("MainForm", "MB");
            lb_SizeLimit2.Text = language.GetStatement("MainForm", "percent");
            rb_SpaceMB.Text = language.GetStatement("MainForm", "MB_limit");
            rb_SpacePercent.Text = language.GetStatement("MainForm", "Space_percentage");
            rb_SpacePerc0.Text = language.GetStatement("MainForm", "Protection");
            chk_AgeProtection.Text = language.GetStatement("MainForm", "Age_protection");
            cb_MoveToFolder.Text = language.GetStatement("MainForm", "Move_to_folder");
            btn_Browse.Text = language.GetStatement("Actions", "Browse");
        }

        public void Save()
        {
            // SaveSettings writes only the four global options; the per-folder values are already
            // in editedSettings, because every control change stores them at once.
            SaveSettings();
            this.editedSettings.CopyTo(this.originalSettings);
        }

        public void Release()
        {
        }

        public void SaveSettings()
        {
            this.editedSettings.DeleteEmptyFolders = this.cb_DeleteEmptyFolders.Checked;
            this.editedSettings.RunAction = this.cb_EnableAction.Checked;
            // With nothing selected, the `as` cast leaves Action null.
            this.editedSettings.Action = this.cb_Action.SelectedItem as Engine.Settings.MI2Action;
            this.editedSettings.Enabled = this.cb_GCEnabled.Checked;
        }

        public void LoadSettings()
        {
            this.cb_GCEnabled.Checked = this.editedSettings.Enabled;
            this.cb_DeleteEmptyFolders.Checked = this.editedSettings.DeleteEmptyFolders;
            this.cb_EnableAction.Checked = this.editedSettings.RunAction;

            // Only actions of type Execute are offered; the stored action is appended so that the
            // SelectedItem assignment below can find it in the list.
            var candicates = this.ingestManager.ApplicationSettings.Actions.Actions.FindAll(e => e.ActionType == Engine.Settings.MI2Action.ActionTypes.Execute);
            if (this.editedSettings.Action != null)
            {
                candicates.Add(this.editedSettings.Action);
            }

            // DataSource must be set before SelectedItem, because selection is looked up in the
            // bound list.
            this.cb_Action.DataSource = candicates;
            this.cb_Action.SelectedItem = this.editedSettings.Action;
            foreach (var s in this.editedSettings.GCFolders)
            {
                this.AddFolderToList(s);
            }
        }

        public void CancelChanges()
        {
            Release();
        }

        void LoadFolderItem(GCFolderItemSettings e)
        {
            // Without clearing the flag, each assignment below would fire a handler and store a
            // half-loaded control set into the folder item.
            m_LoadingCompleted = false;


            chk_AgeProtection.Checked = e.ProtectByAge;
            nud_KeepDays.Value = e.LifeTimeInDays;

            cb_MoveToFolder.Checked = !string.IsNullOrEmpty(e.MoveFolder);
            tb_MoveToFolder.Text = e.MoveFolder;

            // The radio choice is decoded from two fields: percentage with Value 0 means the
            // Delete option, percentage with a nonzero Value means the percent limit, and anything
            // else means MB. For example, IsPercentage true with Value 15 checks rb_SpacePercent
            // and shows 15.
            rb_SpacePerc0.Checked = e.IsPercentage && e.Value == 0;
            rb_SpacePercent.Checked = e.IsPercentage && e.Value != 0;
            rb_SpaceMB.Checked = !e.IsPercentage;

            if (e.IsPercentage && e.Value > 0)
            {
                nud_SpacePercentLimit.Value = e.Value;
            }
            else if (!e.IsPercentage)
            {
                // The MB box allows 100 to 131072. A stored value outside that range is clamped
                // to the box range when it is shown.
                nud_SpaceMBLimit.Value = Math.Max(nud_SpaceMBLimit.Minimum, Math.Min(nud_SpaceMBLimit.Maximum, e.Value));
            }

            m_LoadingCompleted = true;

            // Runs after the flag is set again, so a forced age-protection change here is also
            // stored into the item.
            UpdateControlStates();
        }

        void UpdateControlStates()
        {
            this.SuspendLayout();


            this.tb_MoveToFolder.Enabled = this.cb_MoveToFolder.Checked;
            btn_Browse.Enabled = this.cb_MoveToFolder.Checked;


            // The Delete option forces age protection on and locks it. When loading is complete,
            // this change raises OnAgeProtectionChanged, which runs this method again and stores
            // the forced value.
            if (rb_SpacePerc0.Checked)
            {
                chk_AgeProtection.Checked = true;
                chk_AgeProtection.Enabled = false;
            }
            else
            {
                chk_AgeProtection.Enabled = true;
            }

            // Set after the forcing above, so the days box follows the final checkbox state.
            nud_KeepDays.Enabled = chk_AgeProtection.Checked;

            nud_SpaceMBLimit.Enabled = rb_SpaceMB.Checked;
            nud_SpacePercentLimit.Enabled = rb_SpacePercent.Checked;

            this.ResumeLayout();
        }

        private void OnAddFolderClick(object sender, EventArgs e)
        {
            string folder = Engine.Controls.DialogHelper.SelectFolderWithInput(null, null, this.FindForm());
            // A null result means the dialog was cancelled.
            if (folder == null) { return; }

            // Rejected paths get a message and are added to neither the settings nor the list.
            if (!editedSettings.CheckGCFolderCandicate(folder))
            {
                uiService.MessageBox.Show(language.GetStatement("MainForm", "invalid_folder"), MessageBoxIcon.Asterisk);
                return;
            }

            var item = new GCFolderItemSettings();
            item.Folder = folder;

            // The entry is appended to GCFolders and to the list together, so row index and
            // settings index stay aligned.
            editedSettings.GCFolders.Add(item);
            AddFolderToList(item);
        }

        void AddFolderToList(GCFolderItemSettings e)
        {
            // Column one is the path; the three subitems below fill Unused, free GB and Total GB
            // in order.
            var item = this.lv_GarbageFolders.Items.Add(e.Folder);

            try
            {
                var info = e.FolderInformation;
                item.SubItems.Add(info.FreeSpacePercentage.ToString());
                // Megabytes are divided by 1024 and shown with two decimals, for example 5120 MB
                // becomes "5.00". Capacity is converted the same way.
                item.SubItems.Add((info.FreeSpaceMB / 1024.0).ToString("0.00"));
                item.SubItems.Add((info.Capacity / 1024.0).ToString("0.00"));
            }
            catch
            {
                item.SubItems.Add("?");
                item.SubItems.Add("?");
                item.SubItems.Add("?");
            }

            // Only the first row added to an empty selection gets selected, which loads its limits
            // into the threshold controls.
            if (this.lv_GarbageFolders.SelectedItems.Count == 0) item.Selected = true;
        }

        void StoreFolderItem(GCFolderItemSettings e)
        {
            // Null means no row is selected, so there is nothing to store.
            if (e == null) { return; }

            e.ProtectByAge = this.chk_AgeProtection.Checked;
            e.LifeTimeInDays = (int)nud_KeepDays.Value;
            // An unchecked move option stores null, which LoadFolderItem reads back as unchecked
            // through IsNullOrEmpty.
            e.MoveFolder = this.cb_MoveToFolder.Checked ? this.tb_MoveToFolder.Text : null;

            // The Delete option is stored as a percentage limit with Value 0, the same encoding
            // that LoadFolderItem decodes.
            e.IsPercentage = this.rb_SpacePercent.Checked || this.rb_SpacePerc0.Checked;


            if (this.rb_SpacePerc0.Checked)
            {
                e.Value = 0;
            }
            else if (this.rb_SpacePercent.Checked)
            {
                e.Value = (uint)nud_SpacePercentLimit.Value;
            }
            else
            {
                e.Value = (uint)nud_SpaceMBLimit.Value;
            }

        }

        private void OnSettingChanged(object sender, EventArgs e)
        {
            if (!m_LoadingCompleted) return;

            // Control states are updated first, so a forced age-protection value is already in the
            // checkbox when StoreFolderItem reads it.
            UpdateControlStates();
            StoreFolderItem(GetSelectedFolderItem());
        }

        GCFolderItemSettings GetSelectedFolderItem()
        {
            if (this.lv_GarbageFolders.SelectedItems.Count == 0) { return null; }
            // Relies on list rows and GCFolders keeping the same order.
            return this.editedSettings.GCFolders[this.lv_GarbageFolders.SelectedItems[0].Index];
        }

        private void OnRemoveFolderClick(object sender, EventArgs e)
        {
            if (GetSelectedFolderItem() == null) { return; }

            // Both removals use the same selected index; the settings entry goes first, while the
            // selection still exists.
            editedSettings.GCFolders.RemoveAt(this.lv_GarbageFolders.SelectedItems[0].Index);
            lv_GarbageFolders.Items.RemoveAt(this.lv_GarbageFolders.SelectedItems[0].Index);

            if (lv_GarbageFolders.Items.Count == 0)
            {
                return;
            }

            // After a removal the first remaining row is selected, so the threshold controls
            // always show an existing folder.
            this.lv_GarbageFolders.Items[0].Selected = true;
        }

        private void OnFolderSelectionChanged(object sender, EventArgs e)
        {
            if (this.lv_GarbageFolders.SelectedItems.Count == 0)
            {
                // Without a selection, threshold edits would have no folder to store into, so the
                // group is disabled.
                gb_Thresholds.Enabled = false;
                return;
            }
            else
            {
                gb_Thresholds.Enabled = true;
            }

            LoadFolderItem(editedSettings.GCFolders[this.lv_GarbageFolders.SelectedItems[0].Index]);
        }

        private void OnBrowseClick(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            if (fbd.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // Setting Text from code does not raise TextUpdate, so the path is stored explicitly
            // here.
            this.tb_MoveToFolder.Text = fbd.SelectedPath;
            StoreFolderItem(GetSelectedFolderItem());
        }

        private void OnAgeProtectionChanged(object sender, EventArgs e)
        {
            // Same pattern as OnSettingChanged: ignored during loading, otherwise states are
            // refreshed and then stored.
            if (!m_LoadingCompleted) return;

            UpdateControlStates();
            StoreFolderItem(GetSelectedFolderItem());
        }

        private void OnMoveToFolderChanged(object sender, EventArgs e)
        {
            if (!m_LoadingCompleted) return;

            UpdateControlStates();
            StoreFolderItem(GetSelectedFolderItem());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
