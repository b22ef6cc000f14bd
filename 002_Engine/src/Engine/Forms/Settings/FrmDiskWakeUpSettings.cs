/*
 * Edits the disk wake-up settings on a working copy and writes them back only on save. The
 * constructor copies the passed settings object into a clone, then fills the controls from the
 * clone while the base class loading flag is off. SaveSettings reads the controls back into the
 * clone. Save then copies the clone onto the original, writes the original to an XML file and
 * hands the clone to the disk awaker service. The two checkbox handlers enable dependent controls
 * only while their parent option is checked.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using Elnenor.Forms;
using Engine.Utility.Language;
using Engine.Utility;
using Elnenor.Forms.Controls;
using Ingest.Services;
using Ingest.Services.UI;
using Ingest.Services.DiskAwaker;

namespace Engine.Forms.Settings
{
    public partial class FrmDiskWakeUpSettings : FrmMI2SettingsBase, IApplicationSettingsPage
    {
        /// <summary>
        /// m_settings is the caller's object and changes only in Save; m_settingsClone holds the
        /// edits until then.
        /// </summary>
        private DiskWakeUpSettings m_settings, m_settingsClone;
        IObmenoLanguageProvider _lp = null;
        bool _isSettingsChanged = false;
        public bool IsSettingsChanged { get { return _isSettingsChanged; } }

        public event EventHandler BeforeSaveSettings;

        public FrmDiskWakeUpSettings(DiskWakeUpSettings sett, IObmenoLanguageProvider lang)
        {
            InitializeComponent();
            _lp = lang;

            m_settings = sett;

            // Makes sure the caller's settings carry a list before they are copied into the clone.
            if (m_settings.WakeUpDisklist == null)
            {
                m_settings.WakeUpDisklist = new List<DiskItem>();
            }

            m_settingsClone = new DiskWakeUpSettings();
            m_settings.CopyTo(m_settingsClone);

            LoadLanguageStatments();
            m_LoadingCompleted = false;
            LoadSettings();
            m_LoadingCompleted = true;

        }

        private void LoadLanguageStatments()
        {
            // Without a provider the designer's English texts stay in place.
            if (_lp == null) return;

            this.groupbox_options.Text = _lp.GetStatement("mister.win.dialog.dlg_sett_disk_wake_up", "groupbox_options");
            this.chxb_enable_disk_wake_up.Text = _lp.GetStatement("mister.win.dialog.dlg_sett_disk_wake_up", "chxb_enable_disk_wake_up");
            this.chxb_wake_up_all_disks.Text = _lp.GetStatement("mister.win.dialog.dlg_sett_disk_wake_up", "chxb_wake_up_all_disks");
            this.chxb_wake_up_periodically.Text = _lp.GetStatement("mister.win.dialog.dlg_sett_disk_wake_up", "chxb_wake_up_periodically");
            this.label_time_in_minutes.Text = _lp.GetStatement("mister.win.dialog.dlg_sett_disk_wake_up", "label_time_in_minoutes"); 
            m_colHeaderDrive.Text = _lp.GetStatement("text", "Drive");
        }

        void chxb_enable_disk_wake_up_CheckedChanged(object sender, EventArgs e)
        {
            // The enable box gates the all-disks box, the drive list and the periodic box. The
            // minutes field also needs the periodic box checked, so unchecking enable disables it
            // even if periodic stays checked.
            chxb_wake_up_all_disks.Enabled = m_lvDrives.Enabled = chxb_wake_up_periodically.Enabled = chxb_enable_disk_wake_up.Checked;
            label_time_in_minutes.Enabled = numericUpDown_wake_up_periodically.Enabled = chxb_wake_up_periodically.Enabled && chxb_wake_up_periodically.Checked;
        }

        void chxb_wake_up_periodically_CheckedChanged(object sender, EventArgs e)
        {
            label_time_in_minutes.Enabled = numericUpDown_wake_up_periodically.Enabled = chxb_wake_up_periodically.Enabled && chxb_wake_up_periodically.Checked;
        }

        public void Save()
        {
            SaveSettings();
            // Order matters: the controls go into the clone first, then the clone is copied onto
            // the original, so the file written next holds the new values.
            m_settingsClone.CopyTo(m_settings);
            // The relative path is resolved against the process's current working directory.
            ObmenoSerializationHelper.SerializeToXML_File(Path.GetFullPath("_stg/_settings_DiskWakeUp.xml"), m_settings, false);
            // The service receives the clone object, not m_settings.
            ServiceLocator.GetService<IDiskAwakerService>().UpdateSettings(m_settingsClone);

        }

        public bool ApplyChanges()
        {
            Save();
            return true;
        }

        public void Release()
        {

        }

        public void SaveSettings()
        {
            m_settingsClone.Enabled = chxb_enable_disk_wake_up.Checked;
            m_settingsClone.WakeUpPeriodically = chxb_wake_up_periodically.Checked;
            m_settingsClone.WakeUpPeriodInMinutes = (int)numericUpDown_wake_up_periodically.Value;
            m_settingsClone.WakeUpAllDrives = chxb_wake_up_all_disks.Checked;
            // The list is rebuilt from scratch each time, so it stays empty when the option is
            // saved as disabled.
            m_settingsClone.WakeUpDisklist.Clear();
            if (m_settingsClone.Enabled)
            {
                for (int i = 0; i < m_lvDrives.CheckedItems.Count; i++)
                {
                    var item = m_lvDrives.CheckedItems[i];
                    var di = item.Tag as DriveInfo;
                    // Only the drive name, such as "C:\", is stored; LoadSettings matches drives
                    // on this name.
                    m_settingsClone.WakeUpDisklist.Add(new DiskItem { Name = di.Name });
                }

            }

        }

        public void LoadSettings()
        {
            chxb_enable_disk_wake_up.Checked = m_settingsClone.Enabled;
            chxb_wake_up_periodically.Checked = m_settingsClone.WakeUpPeriodically;
            // NumericUpDown throws for values outside 5..120. The catch then keeps the designer
            // default of 30, so a stored 0 shows as 30 and is saved as 30.
            try
            {
                numericUpDown_wake_up_periodically.Value = m_settingsClone.WakeUpPeriodInMinutes;
            }
            catch { }

            chxb_wake_up_all_disks.Checked = m_settingsClone.WakeUpAllDrives;
            // Only ready fixed drives whose names do not start with \\ or // are listed. A stored
            // drive that is absent now is not shown, and it drops out on the next save because the
            // list is rebuilt from checked items.
            var drives = DriveInfo.GetDrives();
            for (int i = 0; i < drives.Length; i++)
            {
                var di = drives[i];
                if (!di.Name.StartsWith(@"\\", StringComparison.InvariantCultureIgnoreCase) && !di.Name.StartsWith(@"//", StringComparison.InvariantCultureIgnoreCase))// exclude network drives
                {
                    if (di.IsReady && di.DriveType == DriveType.Fixed)
                    {
                        var item = m_lvDrives.Items.Add(di.Name);
                        item.Tag = di;
                        // An item is checked when the stored list has an entry with exactly the
                        // same name, compared case-sensitively.
                        item.Checked = m_settingsClone.WakeUpDisklist.Find(x => x.Name == di.Name) != null;

                    }
                }
            }
        }

        /// <summary>
        /// The original settings object is untouched until Save, so discarding edits needs no copy
        /// back.
        /// </summary>
        public void CancelChanges()
        {
            Release();
        }
    }

}

namespace Engine.Forms.Settings
{
    partial class FrmDiskWakeUpSettings
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupbox_options = new Elnenor.Forms.Controls.MtsGroupBox();
            this.chxb_enable_disk_wake_up = new Elnenor.Forms.Controls.ObmenoCheckBox();
            this.chxb_wake_up_periodically = new Elnenor.Forms.Controls.ObmenoCheckBox();
            this.label_time_in_minutes = new Elnenor.Forms.Controls.MtsLabel();
            this.numericUpDown_wake_up_periodically = new Elnenor.Forms.Controls.MtsNumericUpDown();
            this.chxb_wake_up_all_disks = new Elnenor.Forms.Controls.ObmenoCheckBox();
            this.m_lvDrives = new Elnenor.Forms.Controls.ObmenoListView();
            this.m_colHeaderDrive = new System.Windows.Forms.ColumnHeader();
            this.groupbox_options.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupbox_options
            // 
            this.groupbox_options.Controls.Add(this.chxb_wake_up_all_disks);
            this.groupbox_options.Controls.Add(this.chxb_enable_disk_wake_up);
            this.groupbox_options.Controls.Add(this.chxb_wake_up_periodically);
            this.groupbox_options.Controls.Add(this.label_time_in_minutes);
            this.groupbox_options.Controls.Add(this.numericUpDown_wake_up_periodically);
            this.groupbox_options.Controls.Add(this.m_lvDrives);
            this.groupbox_options.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupbox_options.Location = new System.Drawing.Point(0, 0);
            this.groupbox_options.Name = "groupbox_options";
            this.groupbox_options.Size = new System.Drawing.Size(376, 300);
            this.groupbox_options.TabIndex = 1;
            this.groupbox_options.TabStop = false;
            this.groupbox_options.Text = "Keeping Disks Awake";
            // 
            // chxb_enable_disk_wake_up
            // 
            this.chxb_enable_disk_wake_up.AutoSize = true;
            this.chxb_enable_disk_wake_up.Location = new System.Drawing.Point(10, 22);
            this.chxb_enable_disk_wake_up.Name = "chxb_enable_disk_wake_up";
            this.chxb_enable_disk_wake_up.Size = new System.Drawing.Size(184, 18);
            this.chxb_enable_disk_wake_up.TabIndex = 2;
            this.chxb_enable_disk_wake_up.Text = "Enable Disks Wake Up";
            this.chxb_enable_disk_wake_up.CheckedChanged += new System.EventHandler(this.chxb_enable_disk_wake_up_CheckedChanged);
            // 
            // chxb_wake_up_periodically
            // 
            this.chxb_wake_up_periodically.AutoSize = true;
            this.chxb_wake_up_periodically.Location = new System.Drawing.Point(10, 51);
            this.chxb_wake_up_periodically.Name = "chxb_wake_up_periodically";
            this.chxb_wake_up_periodically.Size = new System.Drawing.Size(256, 18);
            this.chxb_wake_up_periodically.TabIndex = 3;
            this.chxb_wake_up_periodically.Text = "Wake up periodically";
            this.chxb_wake_up_periodically.Enabled = false;
            this.chxb_wake_up_periodically.CheckedChanged += new System.EventHandler(this.chxb_wake_up_periodically_CheckedChanged);
            // 
            // label_time_in_minutes
            // 
            this.label_time_in_minutes.AutoSize = true;
            this.label_time_in_minutes.Location = new System.Drawing.Point(30, 84);
            this.label_time_in_minutes.Name = "label_time_in_minutes";
            this.label_time_in_minutes.Size = new System.Drawing.Size(170, 14);
            this.label_time_in_minutes.TabIndex = 4;
            this.label_time_in_minutes.Text = "Time in minutes:";
            this.label_time_in_minutes.Enabled = false;
            // 
            // numericUpDown_wake_up_periodically
            // 
            this.numericUpDown_wake_up_periodically.Location = new System.Drawing.Point(220, 80);
            this.numericUpDown_wake_up_periodically.Maximum = new decimal(new int[] {
            120,
            0,
            0,
            0});
            this.numericUpDown_wake_up_periodically.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numericUpDown_wake_up_periodically.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.numericUpDown_wake_up_periodically.Name = "numericUpDown_wake_up_periodically";
            this.numericUpDown_wake_up_periodically.Size = new System.Drawing.Size(120, 22);
            this.numericUpDown_wake_up_periodically.TabIndex = 5;
            this.numericUpDown_wake_up_periodically.Enabled = false;
            // 
            // chxb_wake_up_all_disks
            // 
            this.chxb_wake_up_all_disks.AutoSize = true;
            this.chxb_wake_up_all_disks.Location = new System.Drawing.Point(10, 117);
            this.chxb_wake_up_all_disks.Name = "chxb_wake_up_all_disks";
            this.chxb_wake_up_all_disks.Size = new System.Drawing.Size(256, 18);
            this.chxb_wake_up_all_disks.TabIndex = 6;
            this.chxb_wake_up_all_disks.Text = "Wake up all disks";
            this.chxb_wake_up_all_disks.Enabled = false;
            // 
            // m_lvDrives
            // 
            this.m_lvDrives.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lvDrives.CheckBoxes = true;
            this.m_lvDrives.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_colHeaderDrive});
            this.m_lvDrives.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.m_lvDrives.FullRowSelect = true;
            this.m_lvDrives.HideSelection = false;
            this.m_lvDrives.Location = new System.Drawing.Point(6, 150);
            this.m_lvDrives.MultiSelect = false;
            this.m_lvDrives.Name = "m_lvDrives";
            this.m_lvDrives.Size = new System.Drawing.Size(312, 104);
            this.m_lvDrives.TabIndex = 7;
            this.m_lvDrives.UseCompatibleStateImageBehavior = false;
            this.m_lvDrives.View = System.Windows.Forms.View.Details;
            this.m_lvDrives.Enabled = false;
            // 
            // m_colHeaderDrive
            // 
            this.m_colHeaderDrive.Text = "Drive";
            this.m_colHeaderDrive.Width = 175;
            // 
            // FrmDiskWakeUpSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Caption = "Disk Wake Up";
            this.ClientSize = new System.Drawing.Size(376, 300);
            this.Controls.Add(this.groupbox_options);
            this.Name = "Disk Wake Up";
            this.Text = "Disk Wake Up";
            this.groupbox_options.ResumeLayout(false);
            this.groupbox_options.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components = null;

        private Elnenor.Forms.Controls.MtsGroupBox groupbox_options;
        private Elnenor.Forms.Controls.ObmenoCheckBox chxb_enable_disk_wake_up;
        private Elnenor.Forms.Controls.ObmenoCheckBox chxb_wake_up_periodically;
        private Elnenor.Forms.Controls.MtsLabel label_time_in_minutes;
        private Elnenor.Forms.Controls.MtsNumericUpDown numericUpDown_wake_up_periodically;
        private Elnenor.Forms.Controls.ObmenoCheckBox chxb_wake_up_all_disks;
        /// <summary>
        /// Checked items become the wake-up list, and each item's Tag holds its DriveInfo.
        /// </summary>
        private Elnenor.Forms.Controls.ObmenoListView m_lvDrives;
        private System.Windows.Forms.ColumnHeader m_colHeaderDrive;
    }
}
