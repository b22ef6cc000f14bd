/*
 * Edits sequential-fill settings on a separate working copy and writes them back only when saved.
 * The constructor copies the passed settings into that copy, builds the controls, applies
 * translated captions and then loads the copy into the controls. LoadSettings lists the saved
 * drives first, checked, and then adds other ready fixed or removable drives unchecked. The up and
 * down buttons reorder the rows. SaveSettings reads the controls back and numbers the checked
 * drives in list order, and Save copies the result onto the caller's settings and passes them to
 * the fill service.
 */
using Engine.Forms.Settings;
using Engine.Utility.Language;
using Ingest.Services.SequentialFill;
using Ingest.Services.UI;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Engine.Forms.Settings
{
    public class FrmDiskFillSettings : FrmMI2SettingsBase, IFrmMI2SettingsBase
    {
        #region Constructors

        public FrmDiskFillSettings(MISequentialFillSettings sett, IObmenoLanguageProvider lang, IUserInterfaceService uiServ, ISequentialFillService seqFill)
        {
            m_Language = lang;
            m_UiService = uiServ;
            m_SeqFillService = seqFill;
            M_Settings = sett;
            // All edits go to m_WorkingSettings; M_Settings is only overwritten in Save, so
            // closing without saving leaves the caller's object as CopyTo left it.
            M_Settings.CopyTo(m_WorkingSettings = new MISequentialFillSettings());

            // Initialize Basic Settings
            InitializeComponent();

            // Must run after InitializeComponent, because the controls it labels are created
            // there.
            InitializeLanguageCaptions();

            // Load Settings
            m_LoadingCompleted = false;
            LoadSettings();
            m_LoadingCompleted = true;
        }

        #endregion Constructors

        #region Private methods

        private void InitializeLanguageCaptions()
        {
            IObmenoLanguageProvider lang = m_Language;

            // Without a provider the designer's default texts stay in place.
            if (lang == null)
            {
                return;
            }

            // Controls
            chkEnable.Text = lang.GetStatement("FrmDiskFillSettings", "Enable");
            grpCheck.Text = lang.GetStatement("FrmDiskFillSettings", "Check");
            rdbPercent.Text = lang.GetStatement("FrmDiskFillSettings", "Percent");
            rdbFreeMB.Text = lang.GetStatement("General", "MB");

            // Drives group
            grpDrives.Text = lang.GetStatement("FrmDiskFillSettings", "Drives");

            // Listview columns
            colDriveLetter.Text = lang.GetStatement("General", "Drive Letter");
            colFreePercant.Text = lang.GetStatement("FrmDiskFillSettings", "FreePercentage");
            colFreeSize.Text = lang.GetStatement("FrmDiskFillSettings", "FreeSize");
            colCapacity.Text = lang.GetStatement("FrmDiskFillSettings", "Capacity");

            // Labels
            lblCheckPercentage.Text = lang.GetStatement("General", "Percent");
            lblCheckFreeMB.Text = lang.GetStatement("FrmDiskFillSettings", "FreeMB");
        }

        private void AddDriveRow(MISequentialFillSettings.DriveItem drive, bool isChecked)
        {
            // Refreshes the drive so the free-space and capacity columns show current figures
            // rather than the values held since load.
            drive.Refresh();

            ListViewItem item = lsvDrives.Items.Add(drive.DriveLetter);

            item.Tag = drive;
            item.SubItems.Add(drive.FreePercentage.ToString());
            // Converts MB to GB with three decimals; for example 51200 MB shows as "50.000".
            item.SubItems.Add((drive.FreeSizeMB / 1024D).ToString("0.000"));
            item.SubItems.Add((drive.CapacityMB / 1024D).ToString("0.000"));
            item.Checked = isChecked;
        }

        private void OnChkEnableCheckedChanged(Object sender, EventArgs e)
        {
            // Both groups start disabled in the designer and follow this box, so loading Enabled =
            // true is what unlocks them.
            grpCheck.Enabled = grpDrives.Enabled = chkEnable.Checked;
        }

        private void RdbPercentCheckedChanged(Object sender, EventArgs e)
        {
            // The two radios share a group, so checking one unchecks the other and both handlers
            // run, leaving exactly one numeric box editable.
            nudCheckPercentage.Enabled = rdbPercent.Checked;
        }

        private void RdbFreeMBCheckedChanged(Object sender, EventArgs e)
        {
            nudCheckFreeMB.Enabled = rdbFreeMB.Checked;
        }

        private void BtnUpClick(Object sender, EventArgs e)
        {
            // MultiSelect is off, so SelectedItems[0] is the only selected row.
            if (lsvDrives.SelectedItems.Count == 0 || lsvDrives.Items.Count < 2)
            {
                return;
            }

            ListViewItem item = lsvDrives.SelectedItems[0];

            if (item.Index == 0)
            {
                return;
            }

            Int32 index = item.Index;
            // Removing and reinserting at index - 1 swaps the row with the one above. Re-selecting
            // keeps the same row as the target of the next click.
            item.Remove();
            lsvDrives.Items.Insert(index - 1, item);
            item.Selected = true;
        }

        private void BtnDownClick(Object sender, EventArgs e)
        {
            if (lsvDrives.SelectedItems.Count == 0 || lsvDrives.Items.Count < 2)
            {
                return;
            }

            ListViewItem item = lsvDrives.SelectedItems[0];

            // The last row can't move down, which keeps the insert index within the item count.
            if (item.Index == lsvDrives.Items.Count - 1)
            {
                return;
            }

            Int32 index = item.Index;
            item.Remove();
            // For rows [a, b, c] with b selected, removing b leaves [a, c], and inserting at 2
            // gives [a, c, b].
            lsvDrives.Items.Insert(index + 1, item);
            item.Selected = true;
        }

        #endregion Private methods

        #region Events

        public event EventHandler BeforeSaveSettings;

        #endregion Events

        #region IFrmMI2SettingsBase members

        public void Save()
        {
            // Reads the controls into the working copy first. If no drive is checked, that step
            // has turned Enabled off and shown a message, and that disabled state is still copied
            // and handed to the service here.
            SaveSettings();

            // Update
            m_WorkingSettings.CopyTo(M_Settings);

            m_SeqFillService.Settings = M_Settings;
        }

        public void Release()
        {
        }

        public void SaveSettings()
        {
            // Write Basic Settings

            // Enable
            m_WorkingSettings.Enabled = chkEnable.Checked;

            // Check Percentage
            m_WorkingSettings.IsCheckPercentage = rdbPercent.Checked;

            // Min Free Space
            m_WorkingSettings.MinFreeSpace = (Int32)(m_WorkingSettings.IsCheckPercentage ? nudCheckPercentage.Value : nudCheckFreeMB.Value);

            // Drives
            m_WorkingSettings.Drives.Clear();

            // Drives were cleared just above, so a disabled setting is stored with an empty drive
            // list.
            if (m_WorkingSettings.Enabled)
            {
                if (lsvDrives.CheckedItems == null || lsvDrives.CheckedItems.Count == 0)
                {
                    m_WorkingSettings.Enabled = false;
                    m_UiService.MessageBox.Show(m_Language.GetStatement("General", "HasNotSelectedDrive"), m_Language.GetStatement("General", "MissingParameter"), MessageBoxButtons.OK);
                    return;
                }

                // Add Drives By Order
                for (Int32 i = 0; i < lsvDrives.CheckedItems.Count; i++)
                {
                    ListViewItem item = lsvDrives.CheckedItems[i];
                    // The Tag holds the DriveItem that AddDriveRow attached to the row.
                    MISequentialFillSettings.DriveItem drive = (MISequentialFillSettings.DriveItem)item.Tag;

                    // Order is the drive's position among checked rows in list order. For example,
                    // with checked D: and F: and an unchecked row between them, D: gets 0 and F:
                    // gets 1.
                    drive.Order = i;

                    m_WorkingSettings.Drives.Add(drive);
                }
            }
        }

        public void LoadSettings()
        {
            // Read Basic Settings

            // Enable
            chkEnable.Checked = m_WorkingSettings.Enabled;

            // Check by Percentage or Free MB
            if (m_WorkingSettings.IsCheckPercentage)
            {
                rdbPercent.Checked = true;
                // NumericUpDown throws ArgumentOutOfRangeException for a value outside its limits:
                // 1–90 for percentage, 100–10000 for MB.
                nudCheckPercentage.Value = m_WorkingSettings.MinFreeSpace;
            }
            else
            {
                rdbFreeMB.Checked = true;
                nudCheckFreeMB.Value = m_WorkingSettings.MinFreeSpace;
            }

            // Order drives
            m_WorkingSettings.Drives.Sort();

            // List saved drives
            for (Int32 i = 0; i < m_WorkingSettings.Drives.Count; i++)
            {
                // Saved drives come first, checked, in the order left by the preceding Sort, so
                // the stored sequence appears at the top of the list.
                AddDriveRow(m_WorkingSettings.Drives[i], true);
            }

            // Each time load current available drives
            foreach (DriveInfo driveInfo in DriveInfo.GetDrives())
            {
                // Exclude C: and Z: drives
                if (driveInfo.Name.StartsWith("C:", StringComparison.InvariantCultureIgnoreCase)
                    || driveInfo.Name.StartsWith("Z:", StringComparison.InvariantCultureIgnoreCase))
                {
                    continue;
                }

                // Drives that aren't ready can't report their sizes, so they aren't listed.
                if (!driveInfo.IsReady)
                {
                    continue;
                }

                if (driveInfo.DriveType == DriveType.Fixed || driveInfo.DriveType == DriveType.Removable)
                {
                    MISequentialFillSettings.DriveItem drive = new MISequentialFillSettings.DriveItem(driveInfo.Name);

                    // Contains uses DriveItem's equality to skip drives that were already listed
                    // from the saved settings.
                    if (m_WorkingSettings.Drives.Contains(drive))
                    {
                        continue;
                    }

                    AddDriveRow(drive, false);
                }
            }
        }

        public void CancelChanges()
        {
            // Release does nothing, so cancelling simply leaves the working-copy edits uncopied
            // and M_Settings untouched.
            Release();
        }

        #endregion IFrmMI2SettingsBase members

        #region Protected Methods

        protected override void Dispose(Boolean disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out three sections docked to the top: the enable panel, the check group and the
        /// drives group. Both groups start disabled, and the numeric boxes carry the ranges that
        /// LoadSettings must respect.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmDiskFillSettings));
            this.grpCheck = new Elnenor.Forms.Controls.MtsGroupBox();
            this.lblCheckPercentage = new Elnenor.Forms.Controls.MtsLabel();
            this.lblCheckFreeMB = new Elnenor.Forms.Controls.MtsLabel();
            this.nudCheckFreeMB = new Elnenor.Forms.Controls.MtsNumericUpDown();
            this.nudCheckPercentage = new Elnenor.Forms.Controls.MtsNumericUpDown();
            this.rdbFreeMB = new Elnenor.Forms.Controls.MtsRadioButton();
            this.rdbPercent = new Elnenor.Forms.Controls.MtsRadioButton();
            this.grpDrives = new Elnenor.Forms.Controls.MtsGroupBox();
            this.btnMoveDown = new Elnenor.Forms.Controls.MtsButton();
            this.btnMoveUp = new Elnenor.Forms.Controls.MtsButton();
            this.lsvDrives = new Elnenor.Forms.Controls.ObmenoListView();
            this.colDriveLetter = new System.Windows.Forms.ColumnHeader();
            this.colFreePercant = new System.Windows.Forms.ColumnHeader();
            this.colFreeSize = new System.Windows.Forms.ColumnHeader();
            this.colCapacity = new System.Windows.Forms.ColumnHeader();
            this.obmenoPanel1 = new Elnenor.Forms.Controls.MtsPanel();
            this.chkEnable = new Elnenor.Forms.Controls.ObmenoCheckBox();
            this.grpCheck.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudCheckFreeMB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudCheckPercentage)).BeginInit();
            this.grpDrives.SuspendLayout();
            this.obmenoPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpCheck
            // 
            this.grpCheck.Controls.Add(this.lblCheckPercentage);
            this.grpCheck.Controls.Add(this.lblCheckFreeMB);
            this.grpCheck.Controls.Add(this.nudCheckFreeMB);
            this.grpCheck.Controls.Add(this.nudCheckPercentage);
            this.grpCheck.Controls.Add(this.rdbFreeMB);
            this.grpCheck.Controls.Add(this.rdbPercent);
            this.grpCheck.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpCheck.Enabled = false;
            this.grpCheck.Location = new System.Drawing.Point(0, 30);
            this.grpCheck.Name = "grpCheck";
            this.grpCheck.Size = new System.Drawing.Size(430, 81);
            this.grpCheck.TabIndex = 0;
            this.grpCheck.TabStop = false;
            this.grpCheck.Text = "Check";
            // 
            // lblCheckPercentage
            // 
            this.lblCheckPercentage.AutoSize = true;
            this.lblCheckPercentage.Location = new System.Drawing.Point(228, 54);
            this.lblCheckPercentage.Name = "lblCheckPercentage";
            this.lblCheckPercentage.Size = new System.Drawing.Size(23, 14);
            this.lblCheckPercentage.TabIndex = 7;
            this.lblCheckPercentage.Text = "%";
            // 
            // lblCheckFreeMB
            // 
            this.lblCheckFreeMB.AutoSize = true;
            this.lblCheckFreeMB.Location = new System.Drawing.Point(228, 27);
            this.lblCheckFreeMB.Name = "lblCheckFreeMB";
            this.lblCheckFreeMB.Size = new System.Drawing.Size(19, 14);
            this.lblCheckFreeMB.TabIndex = 6;
            this.lblCheckFreeMB.Text = "MB";
            // 
            // nudCheckFreeMB
            // 
            this.nudCheckFreeMB.Enabled = false;
            this.nudCheckFreeMB.Location = new System.Drawing.Point(146, 51);
            this.nudCheckFreeMB.Maximum = new decimal(new Int32[] {
            10000,
            0,
            0,
            0});
            this.nudCheckFreeMB.Minimum = new decimal(new Int32[] {
            100,
            0,
            0,
            0});
            this.nudCheckFreeMB.Name = "nudCheckFreeMB";
            this.nudCheckFreeMB.Size = new System.Drawing.Size(75, 22);
            this.nudCheckFreeMB.TabIndex = 5;
            this.nudCheckFreeMB.TextAlign = HorizontalAlignment.Right;
            this.nudCheckFreeMB.Value = new decimal(new Int32[] {
            500,
            0,
            0,
            0});
            // 
            // nudCheckPercentage
            // 
            this.nudCheckPercentage.Enabled = false;
            this.nudCheckPercentage.Location = new System.Drawing.Point(146, 23);
            this.nudCheckPercentage.Maximum = new decimal(new Int32[] {
            90,
            0,
            0,
            0});
            this.nudCheckPercentage.Minimum = new decimal(new Int32[] {
            1,
            0,
            0,
            0});
            this.nudCheckPercentage.Name = "nudCheckPercentage";
            this.nudCheckPercentage.Size = new System.Drawing.Size(75, 22);
            this.nudCheckPercentage.TabIndex = 4;
            this.nudCheckPercentage.TextAlign = HorizontalAlignment.Right;
            this.nudCheckPercentage.Value = new decimal(new Int32[] {
            1,
            0,
            0,
            0});
            // 
            // rdbFreeMB
            // 
            this.rdbFreeMB.AutoSize = true;
            this.rdbFreeMB.Location = new System.Drawing.Point(15, 51);
            this.rdbFreeMB.Name = "rdbFreeMB";
            this.rdbFreeMB.Size = new System.Drawing.Size(46, 18);
            this.rdbFreeMB.TabIndex = 1;
            this.rdbFreeMB.TabStop = true;
            this.rdbFreeMB.Text = "MB";
            this.rdbFreeMB.UseVisualStyleBackColor = true;
            this.rdbFreeMB.CheckedChanged += new EventHandler(this.RdbFreeMBCheckedChanged);
            // 
            // rdbPercent
            // 
            this.rdbPercent.AutoSize = true;
            this.rdbPercent.Location = new System.Drawing.Point(15, 23);
            this.rdbPercent.Name = "rdbPercent";
            this.rdbPercent.Size = new System.Drawing.Size(88, 18);
            this.rdbPercent.TabIndex = 0;
            this.rdbPercent.TabStop = true;
            this.rdbPercent.Text = "Percent";
            this.rdbPercent.UseVisualStyleBackColor = true;
            this.rdbPercent.CheckedChanged += new EventHandler(this.RdbPercentCheckedChanged);
            // 
            // grpDrives
            // 
            this.grpDrives.Controls.Add(this.btnMoveDown);
            this.grpDrives.Controls.Add(this.btnMoveUp);
            this.grpDrives.Controls.Add(this.lsvDrives);
            this.grpDrives.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpDrives.Enabled = false;
            this.grpDrives.Location = new System.Drawing.Point(0, 111);
            this.grpDrives.Name = "grpDrives";
            this.grpDrives.Size = new System.Drawing.Size(430, 210);
            this.grpDrives.TabIndex = 1;
            this.grpDrives.TabStop = false;
            this.grpDrives.Text = "Drives";
            // 
            // btnMoveDown
            // 
            this.btnMoveDown.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnMoveDown.Location = new System.Drawing.Point(389, 181);
            this.btnMoveDown.Name = "btnMoveDown";
            this.btnMoveDown.Size = new System.Drawing.Size(29, 23);
            this.btnMoveDown.TabIndex = 7;
            this.btnMoveDown.Text = "";
            this.btnMoveDown.Image = ((Image)(resources.GetObject("btnMoveDown.Image")));
            this.btnMoveDown.UseVisualStyleBackColor = true;
            this.btnMoveDown.Click += new EventHandler(this.BtnDownClick);
            // 
            // btnMoveUp
            // 
            this.btnMoveUp.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnMoveUp.Location = new System.Drawing.Point(354, 181);
            this.btnMoveUp.Name = "btnMoveUp";
            this.btnMoveUp.Size = new System.Drawing.Size(29, 23);
            this.btnMoveUp.TabIndex = 6;
            this.btnMoveUp.Text = "";
            this.btnMoveUp.Image = ((Image)(resources.GetObject("btnMoveUp.Image")));
            this.btnMoveUp.TextAlign = ContentAlignment.TopCenter;
            this.btnMoveUp.UseVisualStyleBackColor = true;
            this.btnMoveUp.Click += new EventHandler(this.BtnUpClick);
            // 
            // lsvDrives
            // 
            this.lsvDrives.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lsvDrives.CheckBoxes = true;
            this.lsvDrives.Columns.AddRange(new ColumnHeader[] {
            this.colDriveLetter,
            this.colFreePercant,
            this.colFreeSize,
            this.colCapacity});
            this.lsvDrives.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(162)));
            this.lsvDrives.FullRowSelect = true;
            this.lsvDrives.HideSelection = false;
            this.lsvDrives.Location = new Point(6, 21);
            this.lsvDrives.MultiSelect = false;
            this.lsvDrives.Name = "lsvDrives";
            this.lsvDrives.Size = new Size(412, 154);
            this.lsvDrives.TabIndex = 2;
            this.lsvDrives.UseCompatibleStateImageBehavior = false;
            this.lsvDrives.View = View.Details;
            // 
            // colDriveLetter
            // 
            this.colDriveLetter.Text = "Drive Letter";
            this.colDriveLetter.Width = 175;
            // 
            // colFreePercant
            // 
            this.colFreePercant.Text = "Drive Free %";
            this.colFreePercant.Width = 80;
            // 
            // colFreeSize
            // 
            this.colFreeSize.Text = "Drive Free GB";
            this.colFreeSize.Width = 80;
            // 
            // colCapacity
            // 
            this.colCapacity.Text = "Drive GB";
            this.colCapacity.Width = 95;
            // 
            // obmenoPanel1
            // 
            this.obmenoPanel1.Controls.Add(this.chkEnable);
            this.obmenoPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.obmenoPanel1.Location = new System.Drawing.Point(0, 0);
            this.obmenoPanel1.Name = "obmenoPanel1";
            this.obmenoPanel1.Size = new System.Drawing.Size(430, 30);
            this.obmenoPanel1.TabIndex = 2;
            // 
            // chkEnable
            // 
            this.chkEnable.AutoSize = true;
            this.chkEnable.Location = new System.Drawing.Point(3, 6);
            this.chkEnable.Name = "chkEnable";
            this.chkEnable.Size = new System.Drawing.Size(135, 18);
            this.chkEnable.TabIndex = 0;
            this.chkEnable.Text = "Enable Sequential Fill";
            this.chkEnable.UseVisualStyleBackColor = true;
            this.chkEnable.CheckedChanged += new EventHandler(this.OnChkEnableCheckedChanged);
            // 
            // FrmDiskFillSettings
            // 
            this.AutoScroll = true;
            this.ClientSize = new Size(430, 447);
            this.Controls.Add(this.grpDrives);
            this.Controls.Add(this.grpCheck);
            this.Controls.Add(this.obmenoPanel1);
            this.Name = "FrmDiskFillSettings";
            this.grpCheck.ResumeLayout(false);
            this.grpCheck.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudCheckFreeMB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudCheckPercentage)).EndInit();
            this.grpDrives.ResumeLayout(false);
            this.obmenoPanel1.ResumeLayout(false);
            this.obmenoPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion Protected Methods

        #region Fields

        /// <summary>
        /// The caller's settings object, written only by Save and then assigned to the fill
        /// service.
        /// </summary>
        private MISequentialFillSettings M_Settings;
        /// <summary>
        /// Copy edited by LoadSettings and SaveSettings; its Drives list is rebuilt on every save.
        /// </summary>
        private MISequentialFillSettings m_WorkingSettings;
        private IObmenoLanguageProvider m_Language;
        private IUserInterfaceService m_UiService;
        private ISequentialFillService m_SeqFillService;

        private IContainer components;
        private Elnenor.Forms.Controls.MtsGroupBox grpCheck;
        private Elnenor.Forms.Controls.MtsRadioButton rdbFreeMB;
        private Elnenor.Forms.Controls.MtsRadioButton rdbPercent;
        private Elnenor.Forms.Controls.MtsNumericUpDown nudCheckFreeMB;
        private Elnenor.Forms.Controls.MtsNumericUpDown nudCheckPercentage;
        private Elnenor.Forms.Controls.MtsLabel lblCheckPercentage;
        private Elnenor.Forms.Controls.MtsLabel lblCheckFreeMB;
        private Elnenor.Forms.Controls.MtsGroupBox grpDrives;
        private Elnenor.Forms.Controls.MtsPanel obmenoPanel1;
        private Elnenor.Forms.Controls.ObmenoCheckBox chkEnable;
        private Elnenor.Forms.Controls.ObmenoListView lsvDrives;
        private ColumnHeader colDriveLetter;
        private ColumnHeader colFreePercant;
        private ColumnHeader colFreeSize;
        private ColumnHeader colCapacity;
        private Elnenor.Forms.Controls.MtsButton btnMoveDown;
        private Elnenor.Forms.Controls.MtsButton btnMoveUp;

        #endregion Fields
    }
}
