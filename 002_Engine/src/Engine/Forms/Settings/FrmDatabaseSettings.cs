/*
 * Edits database maintenance options. The constructor copies the caller's MtsDatabaseOptions into
 * a separate instance, m_OldSettings, and loads that instance into the controls. SaveSettings
 * writes the controls back into m_OldSettings only. The caller's object and the maintenance
 * service see the changes only when Save or ApplyChanges runs. The shrink-now and delete-now
 * buttons act at once, and the checkbox and radio handlers enable the controls that depend on
 * them.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Engine.Settings;
using Engine.Utility.Language;
using Ingest.Services.Maintanence;
using Ingest.Services.UI;
using MI2Database;
using Elnenor.Forms.Controls;

namespace Engine.Forms.Settings
{
    public class FrmDatabaseSettings : FrmMI2SettingsBase, IApplicationSettingsPage
    {
        public bool IsSettingsChanged
        {
            get { return m_IsSettingsChanged; }
        }

        public event EventHandler BeforeSaveSettings;

        /// <summary>
        /// Order matters here. InitializeComponent creates the controls, LocalizeControls fills the
        /// day combo, and only then can LoadSettings set m_DaysCombo.SelectedIndex. That means a
        /// non-null language provider is needed, because without it the combo stays empty.
        /// </summary>
        public FrmDatabaseSettings(MtsDatabaseOptions sett, IObmenoLanguageProvider lang,
        IUserInterfaceService uiServ, IMtsMaintanenceService maintanenceServ, IDatabase db)
        {
            m_Lang = lang;
            m_UI = uiServ;
            m_MSMAService = maintanenceServ;
            m_Database = db;
            InitializeComponent();
            LocalizeControls();

            m_Settings = sett;
            // m_Settings keeps the caller's object, while every edit goes to this fresh instance
            // filled through CopyTo.
            m_OldSettings = new MtsDatabaseOptions();
            m_Settings.CopyTo(m_OldSettings);
            // m_LoadingCompleted is false only while LoadSettings assigns control values.
            m_LoadingCompleted = false;
            LoadSettings();
            m_LoadingCompleted = true;
        }

        private void LocalizeControls()
        {
            IObmenoLanguageProvider lang = m_Lang;
            if (lang == null)
            {
                return;
            }
            // The days are listed Sunday to Saturday so that each combo index equals its DayOfWeek
            // value. For example, Wednesday sits at index 3, which is DayOfWeek.Wednesday, so the
            // casts in SaveSettings and LoadSettings line up.
            string[] days = new string[] {
                lang.GetStatement("Common","SUNDAY"),
                lang.GetStatement("Common","MONDAY"),
                lang.GetStatement("Common","TUESDAY"),
                lang.GetStatement("Common","WEDNESDAY"),
                lang.GetStatement("Common","THURSDAY"),
                lang.GetStatement("Common","FRIDAY"),
                lang.GetStatement("Common","SATURDAY"),
            };

            m_DaysCombo.Items.AddRange(days);
            // Sunday is a placeholder selection until LoadSettings applies the stored ShrinkDay.
            m_DaysCombo.SelectedIndex = 0;

            m_ShrinkGroup.Text = lang.GetStatement("FrmDatabaseSettings","SHRINK_DATABASE_GROUP");
            m_ShrinkNowBtn.Text = lang.GetStatement("FrmDatabaseSettings", "SHRINK_DATABASE_NOW");
            m_ShrinkCheck.Text = lang.GetStatement("FrmDatabaseSettings", "SHRINK_DB_SCHEDULED");
            m_rbtn_weekly.Text = lang.GetStatement("FrmDatabaseSettings", "SHRINK_WEEKLY");
            m_rbtn_monthly.Text = lang.GetStatement("FrmDatabaseSettings", "SHRINK_MONTHLY");
            m_lbl_day.Text = lang.GetStatement("FrmDatabaseSettings", "DAY_LABEL");
            m_label3.Text = lang.GetStatement("FrmDatabaseSettings", "DAY_LABEL");
            m_chk_auto_delete.Text = lang.GetStatement("FrmDatabaseSettings", "AUTO_DELETE_RECORDS");
            m_chk_del_reports.Text = lang.GetStatement("FrmApplicationSettings","REPORTS");
            m_chk_del_files.Text = lang.GetStatement("FrmDatabaseSettings", "DELETE_FILE_RECORDS");
            m_chk_del_sessions.Text = lang.GetStatement("FrmDatabaseSettings", "DELETE_FWP_FILES");
            m_chk_del_temp.Text = lang.GetStatement("FrmDatabaseSettings", "DELETE_TEMP_FILES");
            m_deleteOlderLabel.Text = lang.GetStatement("FrmDatabaseSettings", "DELETE_OLDER");
            m_maxDaysLabel.Text = lang.GetStatement("FrmDatabaseSettings", "MAX_DAY_LABEL");
            m_deleteNowBtn.Text = lang.GetStatement("FrmDatabaseSettings", "DELETE_NOW_BTN");
        }

        /// <summary>
        /// First the controls go into the working copy, then CopyTo pushes it into the caller's
        /// m_Settings, and the service receives that caller-owned object.
        /// </summary>
        public void Save()
        {
            SaveSettings();
            m_OldSettings.CopyTo(m_Settings);
            m_MSMAService.UpdateSettings(m_Settings);
        }

        /// <summary>
        /// Always reports success, because Save has no path that returns a failure.
        /// </summary>
        public bool ApplyChanges()
        {
            Save();
            return true;
        }

        /// <summary>
        /// Nothing is held to release. Cancelling leaves m_Settings untouched simply because edits
        /// live only in m_OldSettings.
        /// </summary>
        public void Release()
        {
        }

        /// <summary>
        /// Decimal control values are cast to int. The designer limits them to 0–23 for the hour
        /// and 1–1000 for the age in days.
        /// </summary>
        public void SaveSettings()
        {
            m_OldSettings.ShrinkOptions.ShrinkDatabase = m_ShrinkCheck.Checked;
            // Any state other than weekly is stored as Monthly.
            m_OldSettings.ShrinkOptions.Period = (m_rbtn_weekly.Checked ? MtsPeriodType.Weekly : MtsPeriodType.Monthly);
            // The combo index maps straight to the enum, so index 5 becomes DayOfWeek.Friday.
            m_OldSettings.ShrinkOptions.ShrinkDay = (DayOfWeek)m_DaysCombo.SelectedIndex;
            m_OldSettings.ShrinkOptions.ShrinkHour = (int)m_ShrinkHour.Value;
            m_OldSettings.AutoDeleteOptions.AutoDeleteRecords = m_chk_auto_delete.Checked;
            m_OldSettings.AutoDeleteOptions.DeleteReports = m_chk_del_reports.Checked;
            m_OldSettings.AutoDeleteOptions.DeleteFileRecords = m_chk_del_files.Checked;
            m_OldSettings.AutoDeleteOptions.DeleteFWProccessedFiles = m_chk_del_sessions.Checked;
            m_OldSettings.AutoDeleteOptions.DeleteSafeCopyTempFiles = m_chk_del_temp.Checked;
            m_OldSettings.AutoDeleteOptions.MaxLogAge = (int)m_nud_delete_oldset.Value;
        }

        /// <summary>
        /// Setting Checked raises the CheckedChanged handlers, which enable the day panel and
        /// delete group to match the loaded values. Both groups start disabled in the designer, so
        /// a loaded false needs no event.
        /// </summary>
        public void LoadSettings()
        {
            m_ShrinkCheck.Checked = m_OldSettings.ShrinkOptions.ShrinkDatabase;
            
            // Any period other than Weekly selects the monthly button.
            if (m_OldSettings.ShrinkOptions.Period == MtsPeriodType.Weekly)
            {
                m_rbtn_weekly.Checked = true;
            }
            else
            {
                m_rbtn_monthly.Checked = true;
            }

            // ShrinkDay must be a value from 0 to 6, because the combo holds exactly seven items.
            m_DaysCombo.SelectedIndex = (int)m_OldSettings.ShrinkOptions.ShrinkDay;
            // NumericUpDown.Value throws ArgumentOutOfRangeException outside its Minimum and
            // Maximum, so stored values must fit the designer ranges.
            m_ShrinkHour.Value = m_OldSettings.ShrinkOptions.ShrinkHour;

            m_chk_auto_delete.Checked = m_OldSettings.AutoDeleteOptions.AutoDeleteRecords;
            m_chk_del_reports.Checked = m_OldSettings.AutoDeleteOptions.DeleteReports;
            m_chk_del_files.Checked = m_OldSettings.AutoDeleteOptions.DeleteFileRecords;
            m_chk_del_sessions.Checked = m_OldSettings.AutoDeleteOptions.DeleteFWProccessedFiles;
            m_chk_del_temp.Checked = m_OldSettings.AutoDeleteOptions.DeleteSafeCopyTempFiles;
            m_nud_delete_oldset.Value = m_OldSettings.AutoDeleteOptions.MaxLogAge;
        }

        public void CancelChanges()
        {
            // Nothing reverts the controls or m_OldSettings here.
            Release();
        }

        private void m_ShrinkNowBtn_Click(object sender, EventArgs e)
        {
            // Runs directly on the UI thread, independent of unsaved settings, and the returned
            // flag picks the success or error message.
            bool success = m_Database.ShrinkDatabase();
            if (success)
            {
                m_UI.MessageBox.Show(m_Lang.GetStatement("FrmDatabaseSettings","SHRINK_DB_SUCCESS"));
            }
            else
            {
                m_UI.MessageBox.Show(m_Lang.GetStatement("FrmDatabaseSettings", "SHRINK_DB_FAILED"), System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        private void m_ShrinkCheck_CheckedChanged(object sender, EventArgs e)
        {
            m_DayPanel.Enabled = m_ShrinkCheck.Checked;
        }

        /// <summary>
        /// Both radio buttons share this handler, and a switch fires it for the one being unchecked
        /// too. Filtering on sender.Checked handles only the newly checked button. Picking Weekly
        /// disables the day combo, while Monthly enables it.
        /// </summary>
        private void m_rbtn_period_CheckedChanged(object sender, EventArgs e)
        {
            if (((RadioButton)sender).Checked)
                m_label3.Enabled = m_DaysCombo.Enabled = m_rbtn_monthly.Checked;
        }

        private void m_chk_auto_delete_CheckedChanged(object sender, EventArgs e)
        {
            m_DeleteGroup.Enabled = m_chk_auto_delete.Checked;
        }

        private void m_deleteNowBtn_Click(object sender, EventArgs e)
        {
            // The current day count is passed as the format argument to the localized warning.
            string message = string.Format(m_Lang.GetStatement("FrmDatabaseSettings", "DELETE_NOW_WARNING"), (int)m_nud_delete_oldset.Value);
            if (m_UI.MessageBox.Show(message, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Yes)
            {
                // Controls are written into the working copy first, so the deletion uses the
                // on-screen options. They stay in m_OldSettings but reach m_Settings only on a
                // later Save.
                SaveSettings();
                bool success = m_MSMAService.DeleteRecords(m_OldSettings.AutoDeleteOptions);
                if (success)
                {
                    m_UI.MessageBox.Show(m_Lang.GetStatement("FrmDatabaseSettings","DELETE_COMPLETED_SUCCESS"));
                }
                else
                {
                    m_UI.MessageBox.Show(m_Lang.GetStatement("FrmDatabaseSettings","DELETE_COMPLETED_ERROR"), System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
        }

        private IObmenoLanguageProvider m_Lang;
        private IUserInterfaceService m_UI;
        IMtsMaintanenceService m_MSMAService;
        IDatabase m_Database;

        /// <summary>
        /// m_Settings is the caller's object, which is overwritten only by Save.
        /// </summary>
        MtsDatabaseOptions m_Settings;
        /// <summary>
        /// m_OldSettings is the working copy that LoadSettings reads, SaveSettings writes and
        /// DeleteRecords receives.
        /// </summary>
        MtsDatabaseOptions m_OldSettings;

        private bool m_IsSettingsChanged = false;

        private IContainer components = null;

        /// <summary>
        /// Disposes the designer container, if any, before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_ShrinkGroup = new MtsGroupBox();
            this.m_chk_auto_delete = new ObmenoCheckBox();
            this.m_DeleteGroup = new MtsGroupBox();
            this.m_chk_del_temp = new ObmenoCheckBox();
            this.m_deleteNowBtn = new MtsButton();
            this.m_chk_del_sessions = new ObmenoCheckBox();
            this.m_chk_del_files = new ObmenoCheckBox();
            this.m_chk_del_reports = new ObmenoCheckBox();
            this.m_maxDaysLabel = new MtsLabel();
            this.m_nud_delete_oldset = new MtsNumericUpDown();
            this.m_deleteOlderLabel = new MtsLabel();
            this.m_ShrinkCheck = new ObmenoCheckBox();
            this.m_DayPanel = new MtsGroupBox();
            this.m_ShrinkHour = new MtsNumericUpDown();
            this.m_DaysCombo = new MtsComboBox();
            this.m_label3 = new MtsLabel();
            this.m_lbl_day = new MtsLabel();
            this.m_rbtn_monthly = new MtsRadioButton();
            this.m_rbtn_weekly = new MtsRadioButton();
            this.m_ShrinkNowBtn = new MtsButton();
            this.m_ShrinkGroup.SuspendLayout();
            this.m_DeleteGroup.SuspendLayout();
            ((ISupportInitialize)(this.m_nud_delete_oldset)).BeginInit();
            this.m_DayPanel.SuspendLayout();
            ((ISupportInitialize)(this.m_ShrinkHour)).BeginInit();
            this.SuspendLayout();
            // 
            // m_ShrinkGroup
            // 
            this.m_ShrinkGroup.Controls.Add(this.m_chk_auto_delete);
            this.m_ShrinkGroup.Controls.Add(this.m_DeleteGroup);
            this.m_ShrinkGroup.Controls.Add(this.m_ShrinkCheck);
            this.m_ShrinkGroup.Controls.Add(this.m_DayPanel);
            this.m_ShrinkGroup.Controls.Add(this.m_ShrinkNowBtn);
            this.m_ShrinkGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_ShrinkGroup.Location = new System.Drawing.Point(0, 0);
            this.m_ShrinkGroup.Name = "m_ShrinkGroup";
            this.m_ShrinkGroup.Size = new System.Drawing.Size(395, 435);
            this.m_ShrinkGroup.TabIndex = 0;
            this.m_ShrinkGroup.TabStop = false;
            this.m_ShrinkGroup.Text = "Shrink Database";
            // 
            // m_chk_auto_delete
            // 
            this.m_chk_auto_delete.AutoSize = true;
            this.m_chk_auto_delete.Location = new System.Drawing.Point(21, 214);
            this.m_chk_auto_delete.Name = "m_chk_auto_delete";
            this.m_chk_auto_delete.Size = new System.Drawing.Size(126, 18);
            this.m_chk_auto_delete.TabIndex = 3;
            this.m_chk_auto_delete.Text = "Auto delete records";
            this.m_chk_auto_delete.UseVisualStyleBackColor = true;
            this.m_chk_auto_delete.CheckedChanged += new System.EventHandler(this.m_chk_auto_delete_CheckedChanged);
            // 
            // m_DeleteGroup
            // 
            this.m_DeleteGroup.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.m_DeleteGroup.Controls.Add(this.m_chk_del_temp);
            this.m_DeleteGroup.Controls.Add(this.m_deleteNowBtn);
            this.m_DeleteGroup.Controls.Add(this.m_chk_del_sessions);
            this.m_DeleteGroup.Controls.Add(this.m_chk_del_files);
            this.m_DeleteGroup.Controls.Add(this.m_chk_del_reports);
            this.m_DeleteGroup.Controls.Add(this.m_maxDaysLabel);
            this.m_DeleteGroup.Controls.Add(this.m_nud_delete_oldset);
            this.m_DeleteGroup.Controls.Add(this.m_deleteOlderLabel);
            this.m_DeleteGroup.Enabled = false;
            this.m_DeleteGroup.Location = new System.Drawing.Point(10, 214);
            this.m_DeleteGroup.Name = "m_DeleteGroup";
            this.m_DeleteGroup.Size = new System.Drawing.Size(376, 199);
            this.m_DeleteGroup.TabIndex = 7;
            this.m_DeleteGroup.TabStop = false;
            // 
            // m_chk_del_temp
            // 
            this.m_chk_del_temp.AutoSize = true;
            this.m_chk_del_temp.Checked = true;
            this.m_chk_del_temp.CheckState = CheckState.Checked;
            this.m_chk_del_temp.Location = new System.Drawing.Point(11, 102);
            this.m_chk_del_temp.Name = "m_chk_del_temp";
            this.m_chk_del_temp.Size = new System.Drawing.Size(176, 18);
            this.m_chk_del_temp.TabIndex = 12;
            this.m_chk_del_temp.Text = "Delete safecopy temp files";
            this.m_chk_del_temp.UseVisualStyleBackColor = true;
            // 
            // m_deleteNowBtn
            // 
            this.m_deleteNowBtn.Location = new System.Drawing.Point(11, 170);
            this.m_deleteNowBtn.Name = "m_deleteNowBtn";
            this.m_deleteNowBtn.Size = new System.Drawing.Size(191, 23);
            this.m_deleteNowBtn.TabIndex = 11;
            this.m_deleteNowBtn.Text = "Delete now";
            this.m_deleteNowBtn.UseVisualStyleBackColor = true;
            this.m_deleteNowBtn.Click += new System.EventHandler(this.m_deleteNowBtn_Click);
            // 
            // m_chk_del_sessions
            // 
            this.m_chk_del_sessions.AutoSize = true;
            this.m_chk_del_sessions.Checked = true;
            this.m_chk_del_sessions.CheckState = CheckState.Checked;
            this.m_chk_del_sessions.Location = new System.Drawing.Point(11, 78);
            this.m_chk_del_sessions.Name = "m_chk_del_sessions";
            this.m_chk_del_sessions.Size = new System.Drawing.Size(171, 18);
            this.m_chk_del_sessions.TabIndex = 10;
            this.m_chk_del_sessions.Text = "Delete FileWatcher sessions";
            this.m_chk_del_sessions.UseVisualStyleBackColor = true;
            // 
            // m_chk_del_files
            // 
            this.m_chk_del_files.AutoSize = true;
            this.m_chk_del_files.Checked = true;
            this.m_chk_del_files.CheckState = CheckState.Checked;
            this.m_chk_del_files.Location = new System.Drawing.Point(11, 54);
            this.m_chk_del_files.Name = "m_chk_del_files";
            this.m_chk_del_files.Size = new System.Drawing.Size(132, 18);
            this.m_chk_del_files.TabIndex = 9;
            this.m_chk_del_files.Text = "Delete file records";
            this.m_chk_del_files.UseVisualStyleBackColor = true;
            // 
            // m_chk_del_reports
            // 
            this.m_chk_del_reports.AutoSize = true;
            this.m_chk_del_reports.Checked = true;
            this.m_chk_del_reports.CheckState = CheckState.Checked;
            this.m_chk_del_reports.Location = new System.Drawing.Point(11, 30);
            this.m_chk_del_reports.Name = "m_chk_del_reports";
            this.m_chk_del_reports.Size = new System.Drawing.Size(68, 18);
            this.m_chk_del_reports.TabIndex = 8;
            this.m_chk_del_reports.Text = "Reports";
            this.m_chk_del_reports.UseVisualStyleBackColor = true;
            // 
            // m_maxDaysLabel
            // 
            this.m_maxDaysLabel.AutoSize = true;
            this.m_maxDaysLabel.Location = new System.Drawing.Point(8, 140);
            this.m_maxDaysLabel.Name = "m_maxDaysLabel";
            this.m_maxDaysLabel.Size = new System.Drawing.Size(65, 14);
            this.m_maxDaysLabel.TabIndex = 7;
            this.m_maxDaysLabel.Text = "Days";
            // 
            // m_nud_delete_oldset
            // 
            this.m_nud_delete_oldset.Location = new System.Drawing.Point(98, 133);
            this.m_nud_delete_oldset.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.m_nud_delete_oldset.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_nud_delete_oldset.Name = "m_nud_delete_oldset";
            this.m_nud_delete_oldset.Size = new System.Drawing.Size(61, 22);
            this.m_nud_delete_oldset.TabIndex = 6;
            this.m_nud_delete_oldset.Value = new decimal(new int[] {
            7,
            0,
            0,
            0});
            // 
            // m_deleteOlderLabel
            // 
            this.m_deleteOlderLabel.AutoSize = true;
            this.m_deleteOlderLabel.Location = new System.Drawing.Point(165, 137);
            this.m_deleteOlderLabel.Name = "m_deleteOlderLabel";
            this.m_deleteOlderLabel.Size = new System.Drawing.Size(31, 14);
            this.m_deleteOlderLabel.TabIndex = 5;
            this.m_deleteOlderLabel.Text = "older";
            // 
            // m_ShrinkCheck
            // 
            this.m_ShrinkCheck.AutoSize = true;
            this.m_ShrinkCheck.Location = new System.Drawing.Point(21, 59);
            this.m_ShrinkCheck.Name = "m_ShrinkCheck";
            this.m_ShrinkCheck.Size = new System.Drawing.Size(172, 18);
            this.m_ShrinkCheck.TabIndex = 0;
            this.m_ShrinkCheck.Text = "Schedule shrink database for";
            this.m_ShrinkCheck.UseVisualStyleBackColor = true;
            this.m_ShrinkCheck.CheckedChanged += new System.EventHandler(this.m_ShrinkCheck_CheckedChanged);
            // 
            // m_DayPanel
            // 
            this.m_DayPanel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.m_DayPanel.Controls.Add(this.m_ShrinkHour);
            this.m_DayPanel.Controls.Add(this.m_DaysCombo);
            this.m_DayPanel.Controls.Add(this.m_label3);
            this.m_DayPanel.Controls.Add(this.m_lbl_day);
            this.m_DayPanel.Controls.Add(this.m_rbtn_monthly);
            this.m_DayPanel.Controls.Add(this.m_rbtn_weekly);
            this.m_DayPanel.Enabled = false;
            this.m_DayPanel.Location = new System.Drawing.Point(10, 60);
            this.m_DayPanel.Name = "m_DayPanel";
            this.m_DayPanel.Size = new System.Drawing.Size(376, 146);
            this.m_DayPanel.TabIndex = 2;
            this.m_DayPanel.TabStop = false;
            // 
            // m_ShrinkHour
            // 
            this.m_ShrinkHour.Location = new System.Drawing.Point(67, 113);
            this.m_ShrinkHour.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
            this.m_ShrinkHour.Name = "m_ShrinkHour";
            this.m_ShrinkHour.Size = new System.Drawing.Size(61, 22);
            this.m_ShrinkHour.TabIndex = 7;
            // 
            // m_DaysCombo
            // 
            this.m_DaysCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.m_DaysCombo.FormattingEnabled = true;
            this.m_DaysCombo.Location = new System.Drawing.Point(67, 85);
            this.m_DaysCombo.Name = "m_DaysCombo";
            this.m_DaysCombo.Size = new System.Drawing.Size(123, 22);
            this.m_DaysCombo.TabIndex = 5;
            // 
            // m_label3
            // 
            this.m_label3.AutoSize = true;
            this.m_label3.Location = new System.Drawing.Point(12, 90);
            this.m_label3.Name = "m_label3";
            this.m_label3.Size = new System.Drawing.Size(27, 14);
            this.m_label3.TabIndex = 4;
            this.m_label3.Text = "Day";
            // 
            // m_lbl_day
            // 
            this.m_lbl_day.AutoSize = true;
            this.m_lbl_day.Location = new System.Drawing.Point(11, 120);
            this.m_lbl_day.Name = "m_lbl_day";
            this.m_lbl_day.Size = new System.Drawing.Size(33, 14);
            this.m_lbl_day.TabIndex = 3;
            this.m_lbl_day.Text = "Hour";
            // 
            // m_rbtn_monthly
            // 
            this.m_rbtn_monthly.AutoSize = true;
            this.m_rbtn_monthly.Checked = true;
            this.m_rbtn_monthly.Location = new System.Drawing.Point(11, 52);
            this.m_rbtn_monthly.Name = "m_rbtn_monthly";
            this.m_rbtn_monthly.Size = new System.Drawing.Size(65, 18);
            this.m_rbtn_monthly.TabIndex = 1;
            this.m_rbtn_monthly.TabStop = true;
            this.m_rbtn_monthly.Text = "Monthly";
            this.m_rbtn_monthly.UseVisualStyleBackColor = true;
            this.m_rbtn_monthly.CheckedChanged += new System.EventHandler(this.m_rbtn_period_CheckedChanged);
            // 
            // m_rbtn_weekly
            // 
            this.m_rbtn_weekly.AutoSize = true;
            this.m_rbtn_weekly.Location = new System.Drawing.Point(11, 24);
            this.m_rbtn_weekly.Name = "m_rbtn_weekly";
            this.m_rbtn_weekly.Size = new System.Drawing.Size(49, 18);
            this.m_rbtn_weekly.TabIndex = 0;
            this.m_rbtn_weekly.Text = "Weekly";
            this.m_rbtn_weekly.UseVisualStyleBackColor = true;
            this.m_rbtn_weekly.CheckedChanged += new System.EventHandler(this.m_rbtn_period_CheckedChanged);
            // 
            // m_ShrinkNowBtn
            // 
            this.m_ShrinkNowBtn.Location = new System.Drawing.Point(9, 29);
            this.m_ShrinkNowBtn.Name = "m_ShrinkNowBtn";
            this.m_ShrinkNowBtn.Size = new System.Drawing.Size(191, 23);
            this.m_ShrinkNowBtn.TabIndex = 1;
            this.m_ShrinkNowBtn.Text = "Shrink now";
            this.m_ShrinkNowBtn.UseVisualStyleBackColor = true;
            this.m_ShrinkNowBtn.Click += new System.EventHandler(this.m_ShrinkNowBtn_Click);
            // 
            // FrmDatabaseSettings
            // 
            this.ClientSize = new System.Drawing.Size(395, 435);
            this.Controls.Add(this.m_ShrinkGroup);
            this.Name = "FrmDatabaseSettings";
            this.m_ShrinkGroup.ResumeLayout(false);
            this.m_ShrinkGroup.PerformLayout();
            this.m_DeleteGroup.ResumeLayout(false);
            this.m_DeleteGroup.PerformLayout();
            ((ISupportInitialize)(this.m_nud_delete_oldset)).EndInit();
            this.m_DayPanel.ResumeLayout(false);
            this.m_DayPanel.PerformLayout();
            ((ISupportInitialize)(this.m_ShrinkHour)).EndInit();
            this.ResumeLayout(false);

        }

        private MtsGroupBox m_ShrinkGroup;
        private MtsButton m_ShrinkNowBtn;
        private ObmenoCheckBox m_ShrinkCheck;
        private MtsGroupBox m_DayPanel;
        private MtsRadioButton m_rbtn_monthly;
        private MtsRadioButton m_rbtn_weekly;
        private MtsLabel m_lbl_day;
        private MtsLabel m_label3;
        private MtsComboBox m_DaysCombo;
        /// <summary>
        /// Hour of day for the scheduled shrink, limited by the designer to 0–23.
        /// </summary>
        private MtsNumericUpDown m_ShrinkHour;
        private ObmenoCheckBox m_chk_auto_delete;
        private MtsGroupBox m_DeleteGroup;
        private ObmenoCheckBox m_chk_del_sessions;
        private ObmenoCheckBox m_chk_del_files;
        private ObmenoCheckBox m_chk_del_reports;
        private MtsLabel m_maxDaysLabel;
        /// <summary>
        /// Age threshold in days for deletion, 1–1000 with a default of 7, stored as MaxLogAge.
        /// </summary>
        private MtsNumericUpDown m_nud_delete_oldset;
        private MtsLabel m_deleteOlderLabel;
        private MtsButton m_deleteNowBtn;
        private ObmenoCheckBox m_chk_del_temp;
        #endregion
    }
}
