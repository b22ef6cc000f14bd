/*
 * Edits the timing of a ScheduleItem in a WinForms panel: the repetition interval (one of three
 * presets, or days plus a time of day), the recording time (a duration or a daily time range), the
 * start moment, the end condition (an occurrence count or an end moment) and the weekdays.
 * LoadSettings copies an item into the controls, CheckSettings validates them, and ApplyChanges
 * runs CheckSettings and then writes the values back between BeginEdit and EndEdit. The
 * CheckedChanged and SelectedIndexChanged handlers keep the enable states consistent: hourly
 * repetition allows only a duration, and the daily and weekly presets allow only a time range.
 * UpdateTimePickerRanges syncs the start and end pickers with the chosen options before values are
 * read.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Engine;
using Elnenor.Forms.Controls;
using Ingest.Services;
using Ingest.Services.UI;
using Engine.Utility;
using Engine.Utility.Language;
using Ingest.Scheduler;
using IngestSettings;
using Resources2;


namespace ScheduleEditor
{
    /// <summary>
    /// View for settings schedule
    /// </summary>
    internal class ScheduleEditorControl : MtsUserControl, IScheduleItemSettings
    {

        /// <summary>
        /// Helper service for translation
        /// </summary>
        private IObmenoLanguageProvider languageProvider;

        /// <summary>
        /// User Interface Service
        /// </summary>
        private IUserInterfaceService userInterfaceService;

        /// <summary>
        /// Container passed to Dispose. InitializeComponent never fills it, so it stays null and
        /// Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private MtsGroupBox grpRepetition;
        private MtsRadioButton rbExactInterval;
        private MtsRadioButton rbPredefinedInterval;
        private MtsComboBox cmbPredefinedInterval;
        private System.Windows.Forms.DateTimePicker dtpIntervalTime;
        private MtsLabel lblIntervalDays;
        /// <summary>
        /// Whole days of a custom interval, limited to 0..30 by the Maximum set in
        /// InitializeComponent.
        /// </summary>
        private MtsNumericUpDown nudIntervalDays;
        private MtsGroupBox grpRecordTime;
        private MtsRadioButton rbTimeRange;
        private MtsRadioButton rbDuration;
        private System.Windows.Forms.DateTimePicker dtpDuration;
        private MtsLabel lblTimeRangeTo;
        private System.Windows.Forms.DateTimePicker dtpTimeRangeBegin;
        private System.Windows.Forms.DateTimePicker dtpTimeRangeEnd;
        private MtsGroupBox grpStart;
        private System.Windows.Forms.DateTimePicker dtpStartDate;
        private MtsGroupBox grpEnd;
        private MtsLabel lblOccurrences;
        private MtsNumericUpDown nudCount;
        private MtsRadioButton rbEndByDate;
        private MtsRadioButton rbEndByCount;
        private System.Windows.Forms.DateTimePicker dtpEndDate;
        private System.Windows.Forms.DateTimePicker dtpStartTime;
        private System.Windows.Forms.DateTimePicker dtpEndTime;
        /// <summary>
        /// Weekday checkboxes. They take effect only while this group is enabled, which is only for
        /// the second preset (one day); otherwise GetTaskDays returns TaskDays.All.
        /// </summary>
        private MtsGroupBox grpDays;
        private ObmenoCheckBox chkMonday;
        private ObmenoCheckBox chkTuesday;
        private ObmenoCheckBox chkWednesday;
        private ObmenoCheckBox chkThursday;
        private ObmenoCheckBox chkFriday;
        private ObmenoCheckBox chkSaturday;
        private ObmenoCheckBox chkSunday;


        /// <summary>
        /// Constructor
        /// </summary>
        public ScheduleEditorControl()
        {
            // Services are fetched before InitializeComponent so that UpdateTexts, which runs
            // right after it, can use the language provider.
            languageProvider = ServiceLocator.GetService<IObmenoLanguageProvider>();
            userInterfaceService = ServiceLocator.GetService<IUserInterfaceService>();

            InitializeComponent();

            // Must run after InitializeComponent, because it writes into the controls created
            // there and fills the interval combo.
            UpdateTexts();

            // Selects the first preset (one hour). This works only if UpdateTexts has added the
            // combo items.
            this.cmbPredefinedInterval.SelectedIndex = 0;
        }

        //--------------------------------------------------------------------

        /// <summary>
        /// Update texts on this view
        /// </summary>
        private void UpdateTexts()
        {
            // Without a provider the designer texts stay and the interval combo gets no items.
            if (languageProvider == null) return;
            
            this.grpRepetition.Text = languageProvider.GetStatement("dzc08zcrlY", "WWEXGEDoP");
            this.grpRecordTime.Text = languageProvider.GetStatement("dzc08zcrlY", "icbaxJPi1");
            this.grpStart.Text = languageProvider.GetStatement("dzc08zcrlY", "Wdws4yvdN");
            this.grpEnd.Text = languageProvider.GetStatement("dzc08zcrlY", "yFUzUuKcC");

            this.rbPredefinedInterval.Text = languageProvider.GetStatement("dzc08zcrlY", "aRohuJ3TX");
            this.rbExactInterval.Text = languageProvider.GetStatement("dzc08zcrlY", "VS8OiiQdx");
            this.rbDuration.Text = languageProvider.GetStatement("CGQ5sAW4i", "qzNN2Ozzg");
            this.rbTimeRange.Text = languageProvider.GetStatement("dzc08zcrlY", "crhARpfS4");
            this.rbEndByCount.Text = languageProvider.GetStatement("dzc08zcrlY", "xbsxzUoDF");
            this.rbEndByDate.Text = languageProvider.GetStatement("CGQ5sAW4i", "M3Ut8hvDO");
            this.lblIntervalDays.Text = languageProvider.GetStatement("dzc08zcrlY", "YJHH3qSS8");
            this.lblTimeRangeTo.Text = languageProvider.GetStatement("dzc08zcrlY", "EdwHtbgVN");
            this.lblOccurrences.Text = languageProvider.GetStatement("dzc08zcrlY", "fIWnF5YRs");

            // Item order is significant: GetIntervalOfRepetition maps index 0 to one hour, 1 to
            // one day and 2 to seven days. Items are appended, so this method must run only once.
            this.cmbPredefinedInterval.Items.Add(languageProvider.GetStatement("dzc08zcrlY", "S3CROghVU"));
            this.cmbPredefinedInterval.Items.Add(languageProvider.GetStatement("dzc08zcrlY", "FbGQEHvbM"));
            this.cmbPredefinedInterval.Items.Add(languageProvider.GetStatement("dzc08zcrlY", "CClo7TUhk"));

            this.grpDays.Text = languageProvider.GetStatement("dzc08zcrlY", "cvNw9Qafq");

            this.chkMonday.Text = languageProvider.GetStatement("BLtfHDMIR", "Z51DgqeF4");
            this.chkTuesday.Text = languageProvider.GetStatement("BLtfHDMIR", "AMooykBah");
            this.chkWednesday.Text = languageProvider.GetStatement("BLtfHDMIR", "oyGxQqjWJ");
            this.chkThursday.Text = languageProvider.GetStatement("BLtfHDMIR", "veLUwK2rC");
            this.chkFriday.Text = languageProvider.GetStatement("BLtfHDMIR", "iceS7q9KF");
            this.chkSaturday.Text = languageProvider.GetStatement("BLtfHDMIR", "R3L8hIcIv");
            this.chkSunday.Text = languageProvider.GetStatement("BLtfHDMIR", "Oq0EuvdBc");
        }

        //--------------------------------------------------------------------

        /// <summary>
        /// Loads the settings to view
        /// </summary>
        /// <param name="item"></param>
        // METHOD: LoadSettings()
        public void LoadSettings(ScheduleItem item)
        {
            // A null item leaves the controls unchanged and also skips the handler refresh at the
            // end.
            if (item == null) return;
            
            // The item is read and, for RecordTimeOption, also modified under its own lock.
            // ApplyChanges locks the same object when writing.
            lock (item)
            {
                // Count
                if (item.RecordEndOption == RecordEndOptionTypes.Count)
                    this.nudCount.Value = item.Count;

                // Offset
                OffSetTypes offsetType = ScheduleItem.GetSpecialType(item.Offset);
                // Minute offsets have no preset, so they are shown through the exact-interval
                // controls.
                if (offsetType == OffSetTypes.Minute) offsetType = OffSetTypes.Custom;

                if (offsetType == OffSetTypes.Custom)
                {
                    this.rbExactInterval.Checked = true;

                    this.nudIntervalDays.Value = item.Offset.Days;
                    // The offset is put on today's date so the picker shows its time part. Whole
                    // days go to nudIntervalDays instead.
                    this.dtpIntervalTime.Value = DateTime.Today.Add(item.Offset);
                }
                else
                {
                    this.rbPredefinedInterval.Checked = true;
                    // The combo index is the offset type's numeric value minus one, so the enum
                    // order of the preset types must match the three items added in UpdateTexts.
                    this.cmbPredefinedInterval.SelectedIndex = (int)offsetType - 1;
                }

                // Recording time
                if (offsetType == OffSetTypes.Hourly)
                {
                    // Hourly repetition supports only a duration, matching
                    // ForceRangeOfTimePickers, so the item itself is switched to Length.
                    item.RecordTimeOption = RecordTimeOptionTypes.Length;
                }
                else
                    if (offsetType == OffSetTypes.Custom && item.RecordTimeOption != RecordTimeOptionTypes.Length)
                {
                    // A custom offset with a time part must also use a duration. Example: 1 day 6
                    // h gives TotalDays 1.25 and tempDays 1; since 1 < 1.25, the item gets Length.
                    // A whole 2-day offset keeps its option.
                    int tempDays = (int)(item.Offset.TotalDays);

                    if (tempDays < item.Offset.TotalDays)
                        item.RecordTimeOption = RecordTimeOptionTypes.Length;
                }

                if (item.RecordTimeOption == RecordTimeOptionTypes.Length)
                {
                    this.rbDuration.Checked = true;
                    // GetDurationOfTask reads back only TimeOfDay, so a duration survives a
                    // load/apply round trip only when it is below one day.
                    this.dtpDuration.Value = DateTime.Today + item.Duration;
                }
                else
                {
                    this.rbTimeRange.Checked = true;
                    this.dtpTimeRangeBegin.Value = item.Start;
                    this.dtpTimeRangeEnd.Value = item.Start.Add(item.Duration);
                }

                // Recording time
                this.dtpStartDate.Value = item.Start;
                // The same moment feeds both pickers. Elsewhere the date is taken from
                // dtpStartDate and the time of day from dtpStartTime.
                this.dtpStartTime.Value = item.Start;

                if (item.RecordEndOption == RecordEndOptionTypes.Count)
                {
                    this.rbEndByCount.Checked = true;
                    this.nudCount.Value = item.Count;
                }
                else
                {
                    this.rbEndByDate.Checked = true;
                    this.dtpEndDate.Value = item.Stop;
                    this.dtpEndTime.Value = item.Stop;
                }

                // Repetition days
                this.chkMonday.Checked = (item.EnabledDays & TaskDays.Monday) == TaskDays.Monday;
                // Each checkbox reflects one flag of the EnabledDays bit mask.
                this.chkTuesday.Checked = (item.EnabledDays & TaskDays.Tuesday) == TaskDays.Tuesday;
                this.chkWednesday.Checked = (item.EnabledDays & TaskDays.Wednesday) == TaskDays.Wednesday;
                this.chkThursday.Checked = (item.EnabledDays & TaskDays.Thursday) == TaskDays.Thursday;
                this.chkFriday.Checked = (item.EnabledDays & TaskDays.Friday) == TaskDays.Friday;
                this.chkSaturday.Checked = (item.EnabledDays & TaskDays.Saturday) == TaskDays.Saturday;
                this.chkSunday.Checked = (item.EnabledDays & TaskDays.Sunday) == TaskDays.Sunday;
            }

            // Setting Checked to the value it already has raises no CheckedChanged, so the handler
            // is called directly to refresh the enable states. It ignores both arguments.
            rbInterval_CheckedChanged(null, null);
        }


        /// <summary>
        /// Check settings
        /// </summary>
        /// <returns>bool with test results</returns>
        // METHOD: CheckSettings()
        public bool CheckSettings()
        {
            // Runs first so the start and end pickers reflect the current options before they are
            // validated below.
            UpdateTimePickerRanges();

            // Interval
            TimeSpan offsetTime = GetIntervalOfRepetition();
            // Zero happens when no preset index is selected, or when the exact interval is 0 days
            // and 00:00:00.
            if (offsetTime.Ticks <= 0)
            {
                userInterfaceService.MessageBox.Show(languageProvider.GetStatement("BeeVjCNeC", "x5l07AqKb"));
                return false;
            }

            // Duration
            TimeSpan durationTime = GetDurationOfTask();
            // A time range with equal begin and end gives zero and is rejected here.
            if (durationTime.Ticks <= 0)
            {
                userInterfaceService.MessageBox.Show(languageProvider.GetStatement("BeeVjCNeC", "QwCuTEcqO"));
                return false;
            }

            // Compatibility between duration and offset
            if (offsetTime.Ticks < durationTime.Ticks)
            {
                // A recording may not be longer than its repetition interval. Example: hourly (1
                // h) with a 2 h duration fails, while daily (24 h) with 2 h passes.
                userInterfaceService.MessageBox.Show(languageProvider.GetStatement("BeeVjCNeC", "h7RRJTFk2"));
                return false;
            }

            if (this.rbEndByDate.Checked)
            {
                // Each moment is built from the date of one picker and the time of day of another.
                DateTime begin = this.dtpStartDate.Value.Date.Add(this.dtpStartTime.Value.TimeOfDay);
                DateTime end = this.dtpEndDate.Value.Date.Add(this.dtpEndTime.Value.TimeOfDay);

                if (begin >= end)
                {
                    userInterfaceService.MessageBox.Show(languageProvider.GetStatement("BeeVjCNeC", "icTkIo7r8"));
                    return false;
                }
            }
            else
                if (this.nudCount.Value < 1)
            {
                userInterfaceService.MessageBox.Show(languageProvider.GetStatement("BeeVjCNeC", "hhJ2wOhoZ"));
                return false;
            }

            // At least one day must be set if this group is enabled
            if (this.grpDays.Enabled)
            {
                // With the group enabled, GetTaskDays returns only the checked days, so unchecking
                // all seven gives None.
                TaskDays days = GetTaskDays();
                if (days == TaskDays.None)
                {
                    userInterfaceService.MessageBox.Show(languageProvider.GetStatement("BeeVjCNeC", "AvvQXQBfc"));
                    return false;
                }
            }

            return true;
        }


        /// <summary>
        /// Apply changes to the item
        /// </summary>
        /// <returns>bool with success</returns>
        // METHOD: ApplyChanges(ScheduleItem e)
        public bool ApplyChanges(ScheduleItem e)
        {
            if (!CheckSettings()) return false;

            // Decisions are computed before the lock so the item is held only while its fields are
            // assigned.
            RecordTimeOptionTypes recordTimeOption = this.rbDuration.Checked ? RecordTimeOptionTypes.Length : RecordTimeOptionTypes.Interval;
            RecordEndOptionTypes recordEndOption = this.rbEndByCount.Checked ? RecordEndOptionTypes.Count : RecordEndOptionTypes.Date;
            TaskDays taskDays = GetTaskDays();

            TimeSpan timeInterval = GetIntervalOfRepetition();
            TimeSpan timeDuration = GetDurationOfTask();

            DateTime startAt = this.dtpStartDate.Value.Date.Add(this.dtpStartTime.Value.TimeOfDay);
            long count = 0;
            DateTime endAt = startAt;

            if (recordEndOption == RecordEndOptionTypes.Count)
            {
                count = (int)this.nudCount.Value;
                // In count mode the end moment is derived from the start, interval, duration,
                // count, days and time option rather than read from the pickers.
                endAt = ScheduleItem.CalculateEndTime(startAt, timeInterval, timeDuration, count, taskDays, recordTimeOption);
            }
            else
            {
                endAt = this.dtpEndDate.Value.Date.Add(this.dtpEndTime.Value.TimeOfDay);
            }

            lock (e)
            {
                // All assignments sit between BeginEdit and EndEdit, so the item receives them as
                // one edit.
                e.BeginEdit();

                e.RecordTimeOption = recordTimeOption;
                e.RecordEndOption = recordEndOption;
                // This editor always produces periodic repetition.
                e.RepetitionType = TaskRepetitionType.Periodic;
                e.Count = (int)count;
                e.Start = startAt;
                e.Stop = endAt;
                e.Duration = timeDuration;
                e.Offset = timeInterval;
                e.EnabledDays = taskDays;

                if (recordEndOption == RecordEndOptionTypes.Date)
                {
                    // In date mode the occurrence count is derived from the end moment, replacing
                    // the zero assigned above.
                    e.Count = e.GetOccurancesCount(startAt, endAt, timeInterval, timeDuration, taskDays);
                }

                e.EndEdit();
            }

            return true;
        }


        //--------------------------------------------------------------------

        /// <summary>
        /// Gets repetition days constant
        /// </summary>
        /// <returns>TaskDays with repetition days</returns>
        // METHOD: GetTaskDays()
        private TaskDays GetTaskDays()
        {
            // Returning All when the group is disabled means the hourly, weekly and exact-interval
            // modes are not restricted by the checkboxes.
            if (!this.grpDays.Enabled) return TaskDays.All;

            TaskDays repetitionDays = TaskDays.None;

            if (this.chkMonday.Checked) repetitionDays |= TaskDays.Monday;
            if (this.chkTuesday.Checked) repetitionDays |= TaskDays.Tuesday;
            if (this.chkWednesday.Checked) repetitionDays |= TaskDays.Wednesday;
            if (this.chkThursday.Checked) repetitionDays |= TaskDays.Thursday;
            if (this.chkFriday.Checked) repetitionDays |= TaskDays.Friday;
            if (this.chkSaturday.Checked) repetitionDays |= TaskDays.Saturday;
            if (this.chkSunday.Checked) repetitionDays |= TaskDays.Sunday;

            return repetitionDays;
        }


        /// <summary>
        /// Updates ranges of time pickers (Only for user friendly)
        /// </summary>
        // METHOD: UpdateTimePickerRanges()
        private bool UpdateTimePickerRanges()
        {
            TaskDays days = GetTaskDays();
            TimeSpan interval = GetIntervalOfRepetition();

            // Returns false without touching any picker when the interval is zero.
            if (interval.Ticks <= 0) return false;

            RecordTimeOptionTypes recordTimeOption = this.rbDuration.Checked ? RecordTimeOptionTypes.Length : RecordTimeOptionTypes.Interval;

            // Force interval Duration
            if (recordTimeOption == RecordTimeOptionTypes.Interval)
            {
                // In time-range mode the start and end times come from the range pickers. The
                // start time picker is hidden in that mode (see rbRecordTime_CheckedChanged).
                this.dtpStartTime.Value = this.dtpTimeRangeBegin.Value;
                this.dtpEndTime.Value = this.dtpTimeRangeEnd.Value;
            }

            TimeSpan duration = GetDurationOfTask();

            DateTime startAt = this.dtpStartDate.Value.Date.Add(this.dtpStartTime.Value.TimeOfDay);
            long count = 0;
            DateTime endAt = startAt;

            if (this.rbEndByCount.Checked)
            {
                count = (int)this.nudCount.Value;
                endAt = ScheduleItem.CalculateEndTime(startAt, interval, duration, count, days, recordTimeOption);

                // In count mode the end pickers show the computed end moment, even though they are
                // disabled.
                this.dtpEndDate.Value = endAt.Date;
                this.dtpEndTime.Value = endAt;
            }

            return true;
        }


        /// <summary>
        /// Gets offset between Today and interval set
        /// </summary>
        /// <returns>TimeSpan with offset</returns>
        // METHOD: GetIntervalOfRepetition()
        private TimeSpan GetIntervalOfRepetition()
        {
            if (this.rbPredefinedInterval.Checked)
            {
                switch (this.cmbPredefinedInterval.SelectedIndex)
                {
                    case 0:
                        return new TimeSpan(1, 0, 0);

                    case 1:
                        return new TimeSpan(1, 0, 0, 0);

                    case 2:
                        return new TimeSpan(7, 0, 0, 0);
                }

                // Reached for any other index, such as -1 when nothing is selected. CheckSettings
                // rejects the resulting zero.
                return TimeSpan.FromSeconds(0);
            }

            // Seconds are the finest unit kept. Example: 2 days and a picker time of 03:30:00 give
            // 2.03:30:00.
            return new TimeSpan((int)this.nudIntervalDays.Value, this.dtpIntervalTime.Value.Hour, this.dtpIntervalTime.Value.Minute, this.dtpIntervalTime.Value.Second);
        }


        /// <summary>
        /// Gets duration of task in time of day base
        /// </summary>
        /// <returns>TimeSpan of duration</returns>
        // METHOD: GetDurationOfTask()
        private TimeSpan GetDurationOfTask()
        {
            // The picker's date part is ignored, so a duration is always less than one day.
            if (this.rbDuration.Checked) return this.dtpDuration.Value.TimeOfDay;

            TimeSpan timeBegin = this.dtpTimeRangeBegin.Value.TimeOfDay;
            TimeSpan timeEnd = this.dtpTimeRangeEnd.Value.TimeOfDay;

            // A range that crosses midnight wraps to the next day. Example: 22:00 to 02:00 becomes
            // 22:00 to 26:00, which is 4 h.
            if (timeEnd < timeBegin) timeEnd = timeEnd.Add(TimeSpan.FromDays(1));

            return timeEnd - timeBegin;
        }


        /// <summary>
        /// Forces usefull time range (Only for user friendly)
        /// </summary>
        // METHOD: ForceRangeOfTimePickers()
        private void ForceRangeOfTimePickers()
        {
            // Special case for exact interval and time of day
            if (this.rbExactInterval.Checked)
            {
                // An exact interval with a time part allows only a duration; a whole-day interval
                // allows a time range again.
                if (this.dtpIntervalTime.Value.TimeOfDay != TimeSpan.FromSeconds(0))
                {
                    this.rbDuration.Checked = true;
                    this.rbTimeRange.Enabled = false;
                }
                else
                    this.rbTimeRange.Enabled = true;


                return;
            }

            // If period is smaller than a day and modifier is not "each hour"
            // Special case for each hour - only to warn user (if CheckSettings procedure - will work)
            if (this.cmbPredefinedInterval.SelectedIndex == 0)
            {
                this.rbDuration.Checked = true;
                this.rbTimeRange.Enabled = false;
                return;
            }

            this.rbTimeRange.Enabled = true;
        }

        /// <summary>
        /// Updates state of visual things on view (Only for user friendly)
        /// </summary>
        // METHOD: UpdateControlsState()
        private void UpdateControlsState()
        {
        }


        /// <summary>
        /// Updates enable state for time interval (Only for user friendly)
        /// </summary>
        // METHOD: UpdateTimeIntervalState()
        private void UpdateTimeIntervalState()
        {
            // A duration is offered only for the hourly preset or an exact interval, so the daily
            // and weekly presets are forced to a time range.
            this.rbDuration.Enabled = (this.rbPredefinedInterval.Checked && this.cmbPredefinedInterval.SelectedIndex == 0) || this.rbExactInterval.Checked;
            if (!this.rbDuration.Enabled)
            {
                this.rbTimeRange.Checked = true;
            }
        }

        //--------------------------------------------------------------------

        /// <summary>
        /// Handles CheckedChanged event of rbPredefinedInterval and rbExactInterval objects
        /// </summary>
        // METHOD: rbInterval_CheckedChanged()
        private void rbInterval_CheckedChanged(object sender, EventArgs e)
        {
            // Both interval radios share this handler, so one switch raises it twice; the second
            // call sees the final state.
            this.cmbPredefinedInterval.Enabled = this.rbPredefinedInterval.Checked;
            this.nudIntervalDays.Enabled = this.dtpIntervalTime.Enabled = this.rbExactInterval.Checked;
            // Days can be picked only for the one-day preset. The combo must also be enabled, so
            // exact-interval mode keeps the days disabled.
            this.grpDays.Enabled = this.cmbPredefinedInterval.Enabled && this.cmbPredefinedInterval.SelectedIndex == 1;

            // ForceRangeOfTimePickers runs before UpdateTimeIntervalState, so the final duration
            // and time-range states come from the latter.
            ForceRangeOfTimePickers();
            UpdateControlsState();
            UpdateTimeIntervalState();
        }


        /// <summary>
        /// Handles CheckedChanged event of rbDuration and rbTimeRange objects
        /// </summary>
        // METHOD: rbRecordTime_CheckedChanged()
        private void rbRecordTime_CheckedChanged(object sender, EventArgs e)
        {
            // The start time picker is shown only in duration mode. In time-range mode
            // UpdateTimePickerRanges copies its value from dtpTimeRangeBegin.
            this.dtpDuration.Enabled = this.dtpStartTime.Visible = this.rbDuration.Checked;

            this.dtpTimeRangeBegin.Enabled = this.dtpTimeRangeEnd.Enabled = this.rbTimeRange.Checked;
            
            UpdateControlsState();
        }


        /// <summary>
        /// Handles CheckedChanged event of rbEndByCount and rbEndByDate objects
        /// </summary>
        // METHOD: rbEndOption_CheckedChanged()
        private void rbEndOption_CheckedChanged(object sender, EventArgs e)
        {
            // Only the controls of the selected end option are editable.
            this.nudCount.Enabled = this.rbEndByCount.Checked;
            this.dtpEndDate.Enabled = this.rbEndByDate.Checked;
            this.dtpEndTime.Enabled = this.rbEndByDate.Checked;
        }


        /// <summary>
        /// Handles SelectedIndexChanged event of cmbPredefinedInterval object
        /// </summary>
        // METHOD: cmbPredefinedInterval_SelectedIndexChanged()
        private void cmbPredefinedInterval_SelectedIndexChanged(object sender, EventArgs e)
        {
            ForceRangeOfTimePickers();
            UpdateControlsState();
            UpdateTimeIntervalState();

            // Re-evaluated after each preset change, because only the one-day preset uses the
            // weekday checkboxes.
            this.grpDays.Enabled = this.cmbPredefinedInterval.Enabled && this.cmbPredefinedInterval.SelectedIndex == 1;
        }

        /// <summary>
        /// Handles ValueChanged event of dtpIntervalTime object
        /// </summary>
        // METHOD: dtpIntervalTime_ValueChanged()
        private void dtpIntervalTime_ValueChanged(object sender, EventArgs e)
        {
            // Moving the interval time between zero and non-zero switches whether a time range is
            // allowed.
            ForceRangeOfTimePickers();
        }

        //--------------------------------------------------------------------

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on explicit disposal, then lets the base class
            // release the controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the five groups and their controls and wires the handlers. All
        /// seven weekday checkboxes start checked, and nudCount allows 0..100000000. Every Text
        /// assigned here is replaced by UpdateTexts when a language provider is present.
        /// </summary>
        private void InitializeComponent()
        {
            this.grpRepetition = new MtsGroupBox();
            this.dtpIntervalTime = new System.Windows.Forms.DateTimePicker();
            this.lblIntervalDays = new MtsLabel();
            this.nudIntervalDays = new MtsNumericUpDown();
            this.cmbPredefinedInterval = new MtsComboBox();
            this.rbExactInterval = new MtsRadioButton();
            this.rbPredefinedInterval = new MtsRadioButton();
            this.grpRecordTime = new MtsGroupBox();
            this.dtpTimeRangeEnd = new System.Windows.Forms.DateTimePicker();
            this.lblTimeRangeTo = new MtsLabel();
            this.dtpTimeRangeBegin = new System.Windows.Forms.DateTimePicker();
            this.dtpDuration = new System.Windows.Forms.DateTimePicker();
            this.rbTimeRange = new MtsRadioButton();
            this.rbDuration = new MtsRadioButton();
            this.grpDays = new MtsGroupBox();
            this.chkMonday = new ObmenoCheckBox();
            this.chkTuesday = new ObmenoCheckBox();
            this.chkWednesday = new ObmenoCheckBox();
            this.chkThursday = new ObmenoCheckBox();
            this.chkFriday = new ObmenoCheckBox();
            this.chkSaturday = new ObmenoCheckBox();
            this.chkSunday = new ObmenoCheckBox();
            this.grpStart = new MtsGroupBox();
            this.dtpStartTime = new System.Windows.Forms.DateTimePicker();
            this.dtpStartDate = new System.Windows.Forms.DateTimePicker();
            this.grpEnd = new MtsGroupBox();
            this.dtpEndTime = new System.Windows.Forms.DateTimePicker();
            this.lblOccurrences = new MtsLabel();
            this.nudCount = new MtsNumericUpDown();
            this.rbEndByDate = new MtsRadioButton();
            this.rbEndByCount = new MtsRadioButton();
            this.dtpEndDate = new System.Windows.Forms.DateTimePicker();
            this.grpRepetition.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudIntervalDays)).BeginInit();
            this.grpRecordTime.SuspendLayout();
            this.grpDays.SuspendLayout();
            this.grpStart.SuspendLayout();
            this.grpEnd.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudCount)).BeginInit();
            this.SuspendLayout();
            // 
            // grpRepetition
            // 
            this.grpRepetition.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.grpRepetition.Controls.Add(this.dtpIntervalTime);
            this.grpRepetition.Controls.Add(this.lblIntervalDays);
            this.grpRepetition.Controls.Add(this.nudIntervalDays);
            this.grpRepetition.Controls.Add(this.cmbPredefinedInterval);
            this.grpRepetition.Controls.Add(this.rbExactInterval);
            this.grpRepetition.Controls.Add(this.rbPredefinedInterval);
            this.grpRepetition.Font = new Font(CryptoHelper.DecryptPayloadText(2194), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(162)));
            this.grpRepetition.Location = new Point(3, 2);
            this.grpRepetition.Name = CryptoHelper.DecryptPayloadText(60088);
            this.grpRepetition.Size = new Size(444, 76);
            this.grpRepetition.TabIndex = 0;
            this.grpRepetition.TabStop = false;
            this.grpRepetition.Text = "WWEXGEDoP";
            // 
            // dtpIntervalTime
            // 
            this.dtpIntervalTime.CalendarFont = new Font(CryptoHelper.DecryptPayloadText(2194), 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(162)));
            this.dtpIntervalTime.CustomFormat = CryptoHelper.DecryptPayloadText(33852);
            this.dtpIntervalTime.Enabled = false;
            this.dtpIntervalTime.Font = new Font(CryptoHelper.DecryptPayloadText(2194), 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(162)));
            this.dtpIntervalTime.Format = DateTimePickerFormat.Custom;
            this.dtpIntervalTime.Location = new Point(316, 46);
            this.dtpIntervalTime.Name = CryptoHelper.DecryptPayloadText(60114);
            this.dtpIntervalTime.ShowUpDown = true;
            this.dtpIntervalTime.Size = new Size(92, 22);
            this.dtpIntervalTime.TabIndex = 5;
            this.dtpIntervalTime.Value = new DateTime(2004, 10, 25, 0, 0, 0, 0);
            this.dtpIntervalTime.ValueChanged += new EventHandler(this.dtpIntervalTime_ValueChanged);
            // 
            // lblIntervalDays
            // 
            this.lblIntervalDays.AutoSize = true;
            this.lblIntervalDays.Enabled = false;
            this.lblIntervalDays.Font = new Font(CryptoHelper.DecryptPayloadText(2194), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(162)));
            this.lblIntervalDays.Location = new Point(254, 49);
            this.lblIntervalDays.Name = CryptoHelper.DecryptPayloadText(60146);
            this.lblIntervalDays.Size = new Size(41, 14);
            this.lblIntervalDays.TabIndex = 95;
            this.lblIntervalDays.Text = CryptoHelper.DecryptPayloadText(60182);
            // 
            // nudIntervalDays
            // 
            this.nudIntervalDays.BackColor = Color.White;
            this.nudIntervalDays.Enabled = false;
            this.nudIntervalDays.Font = new Font(CryptoHelper.DecryptPayloadText(2194), 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(162)));
            this.nudIntervalDays.ForeColor = Color.Black;
            this.nudIntervalDays.Location = new Point(202, 46);
            this.nudIntervalDays.Maximum = new decimal(new int[] { 30, 0, 0, 0 });
            this.nudIntervalDays.Name = CryptoHelper.DecryptPayloadText(60198);
            this.nudIntervalDays.Size = new Size(44, 22);
            this.nudIntervalDays.TabIndex = 4;
            // 
            // cmbPredefinedInterval
            // 
            this.cmbPredefinedInterval.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbPredefinedInterval.Enabled = false;
            this.cmbPredefinedInterval.Location = new Point(203, 19);
            this.cmbPredefinedInterval.Name = CryptoHelper.DecryptPayloadText(60232);
            this.cmbPredefinedInterval.Size = new Size(124, 22);
            this.cmbPredefinedInterval.TabIndex = 2;
            this.cmbPredefinedInterval.SelectedIndexChanged += new EventHandler(this.cmbPredefinedInterval_SelectedIndexChanged);
            // 
            // rbExactInterval
            // 
            this.rbExactInterval.AutoSize = true;
            this.rbExactInterval.Location = new Point(15, 49);
            this.rbExactInterval.Name = CryptoHelper.DecryptPayloadText(60260);
            this.rbExactInterval.Size = new Size(104, 18);
            this.rbExactInterval.TabIndex = 3;
            this.rbExactInterval.Text = CryptoHelper.DecryptPayloadText(60296);
            this.rbExactInterval.UseVisualStyleBackColor = true;
            this.rbExactInterval.CheckedChanged += new EventHandler(this.rbInterval_CheckedChanged);
            // 
            // rbPredefinedInterval
            // 
            this.rbPredefinedInterval.AutoSize = true;
            this.rbPredefinedInterval.Location = new Point(15, 21);
            this.rbPredefinedInterval.Name = CryptoHelper.DecryptPayloadText(60326);
            this.rbPredefinedInterval.Size = new Size(122, 18);
            this.rbPredefinedInterval.TabIndex = 1;
            this.rbPredefinedInterval.Text = CryptoHelper.DecryptPayloadText(60370);
            this.rbPredefinedInterval.UseVisualStyleBackColor = true;
            this.rbPredefinedInterval.CheckedChanged += new EventHandler(this.rbInterval_CheckedChanged);
            // 
            // grpRecordTime
            // 
            this.grpRecordTime.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.grpRecordTime.Controls.Add(this.dtpTimeRangeEnd);
            this.grpRecordTime.Controls.Add(this.lblTimeRangeTo);
            this.grpRecordTime.Controls.Add(this.dtpTimeRangeBegin);
            this.grpRecordTime.Controls.Add(this.dtpDuration);
            this.grpRecordTime.Controls.Add(this.rbTimeRange);
            this.grpRecordTime.Controls.Add(this.rbDuration);
            this.grpRecordTime.Font = new Font(CryptoHelper.DecryptPayloadText(2194), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(162)));
            this.grpRecordTime.Location = new Point(3, 84);
            this.grpRecordTime.Name = CryptoHelper.DecryptPayloadText(60408);
            this.grpRecordTime.Size = new Size(444, 76);
            this.grpRecordTime.TabIndex = 1;
            this.grpRecordTime.TabStop = false;
            this.grpRecordTime.Text = "icbaxJPi1";
            // 
            // dtpTimeRangeEnd
            // 
            this.dtpTimeRangeEnd.CalendarFont = new Font(CryptoHelper.DecryptPayloadText(2194), 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(162)));
            this.dtpTimeRangeEnd.CustomFormat = CryptoHelper.DecryptPayloadText(33852);
            this.dtpTimeRangeEnd.Enabled = false;
            this.dtpTimeRangeEnd.Font = new Font(CryptoHelper.DecryptPayloadText(2194), 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(162)));
            this.dtpTimeRangeEnd.Format = DateTimePickerFormat.Custom;
            this.dtpTimeRangeEnd.Location = new Point(283, 44);
            this.dtpTimeRangeEnd.Name = CryptoHelper.DecryptPayloadText(60434);
            this.dtpTimeRangeEnd.ShowUpDown = true;
            this.dtpTimeRangeEnd.Size = new Size(92, 22);
            this.dtpTimeRangeEnd.TabIndex = 5;
            this.dtpTimeRangeEnd.Value = new DateTime(2004, 10, 25, 0, 0, 0, 0);
            // 
            // lblTimeRangeTo
            // 
            this.lblTimeRangeTo.AutoSize = true;
            this.lblTimeRangeTo.Font = new Font(CryptoHelper.DecryptPayloadText(2194), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(162)));
            this.lblTimeRangeTo.Location = new Point(244, 48);
            this.lblTimeRangeTo.Name = CryptoHelper.DecryptPayloadText(60464);
            this.lblTimeRangeTo.Size = new Size(27, 14);
            this.lblTimeRangeTo.TabIndex = 95;
            this.lblTimeRangeTo.Text = CryptoHelper.DecryptPayloadText(60492);
            this.lblTimeRangeTo.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // dtpTimeRangeBegin
            // 
            this.dtpTimeRangeBegin.CalendarFont = new Font(CryptoHelper.DecryptPayloadText(2194), 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(162)));
            this.dtpTimeRangeBegin.CustomFormat = CryptoHelper.DecryptPayloadText(33852);
            this.dtpTimeRangeBegin.Enabled = false;
            this.dtpTimeRangeBegin.Font = new Font(CryptoHelper.DecryptPayloadText(2194), 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(162)));
            this.dtpTimeRangeBegin.Format = DateTimePickerFormat.Custom;
            this.dtpTimeRangeBegin.Location = new Point(140, 44);
            this.dtpTimeRangeBegin.Name = CryptoHelper.DecryptPayloadText(60502);
            this.dtpTimeRangeBegin.ShowUpDown = true;
            this.dtpTimeRangeBegin.Size = new Size(92, 22);
            this.dtpTimeRangeBegin.TabIndex = 4;
            this.dtpTimeRangeBegin.Value = new DateTime(2004, 10, 25, 0, 0, 0, 0);
            // 
            // dtpDuration
            // 
            this.dtpDuration.CalendarFont = new Font(CryptoHelper.DecryptPayloadText(2194), 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(162)));
            this.dtpDuration.CustomFormat = CryptoHelper.DecryptPayloadText(33852);
            this.dtpDuration.Enabled = false;
            this.dtpDuration.Font = new Font(CryptoHelper.DecryptPayloadText(2194), 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(162)));
            this.dtpDuration.Format = DateTimePickerFormat.Custom;
            this.dtpDuration.Location = new Point(140, 18);
            this.dtpDuration.Name = CryptoHelper.DecryptPayloadText(60536);
            this.dtpDuration.ShowUpDown = true;
            this.dtpDuration.Size = new Size(92, 22);
            this.dtpDuration.TabIndex = 2;
            this.dtpDuration.Value = new DateTime(2004, 10, 25, 0, 0, 0, 0);
            // 
            // rbTimeRange
            // 
            this.rbTimeRange.AutoSize = true;
            this.rbTimeRange.Location = new Point(15, 48);
            this.rbTimeRange.Name = CryptoHelper.DecryptPayloadText(60572);
            this.rbTimeRange.Size = new Size(75, 18);
            this.rbTimeRange.TabIndex = 3;
            this.rbTimeRange.Text = "crhARpfS4";
            this.rbTimeRange.UseVisualStyleBackColor = true;
            this.rbTimeRange.CheckedChanged += new EventHandler(this.rbRecordTime_CheckedChanged);
            // 
            // rbDuration
            // 
            this.rbDuration.AutoSize = true;
            this.rbDuration.Location = new Point(15, 22);
            this.rbDuration.Name = CryptoHelper.DecryptPayloadText(60610);
            this.rbDuration.Size = new Size(71, 18);
            this.rbDuration.TabIndex = 1;
            this.rbDuration.Text = "qzNN2Ozzg";
            this.rbDuration.UseVisualStyleBackColor = true;
            this.rbDuration.CheckedChanged += new EventHandler(this.rbRecordTime_CheckedChanged);
            // 
            // grpDays
            // 
            this.grpDays.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.grpDays.Controls.Add(this.chkMonday);
            this.grpDays.Controls.Add(this.chkTuesday);
            this.grpDays.Controls.Add(this.chkWednesday);
            this.grpDays.Controls.Add(this.chkThursday);
            this.grpDays.Controls.Add(this.chkFriday);
            this.grpDays.Controls.Add(this.chkSaturday);
            this.grpDays.Controls.Add(this.chkSunday);
            this.grpDays.Font = new Font(CryptoHelper.DecryptPayloadText(2194), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(162)));
            this.grpDays.Location = new Point(2, 301);
            this.grpDays.Name = CryptoHelper.DecryptPayloadText(60646);
            this.grpDays.Size = new Size(444, 57);
            this.grpDays.TabIndex = 80;
            this.grpDays.Text = "YJHH3qSS8";
            // 
            // chkMonday
            // 
            this.chkMonday.AutoSize = true;
            this.chkMonday.Font = new Font(CryptoHelper.DecryptPayloadText(2194), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(162)));
            this.chkMonday.Location = new Point(15, 21);
            this.chkMonday.Name = CryptoHelper.DecryptPayloadText(60682);
            this.chkMonday.Size = new Size(49, 18);
            this.chkMonday.TabIndex = 81;
            this.chkMonday.Text = CryptoHelper.DecryptPayloadText(60714);
            this.chkMonday.Checked = true;
            this.chkMonday.UseVisualStyleBackColor = true;
            // 
            // chkTuesday
            // 
            this.chkTuesday.AutoSize = true;
            this.chkTuesday.Font = new Font(CryptoHelper.DecryptPayloadText(2194), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(162)));
            this.chkTuesday.Location = new Point(68, 21);
            this.chkTuesday.Name = CryptoHelper.DecryptPayloadText(60724);
            this.chkTuesday.Size = new Size(48, 18);
            this.chkTuesday.TabIndex = 82;
            this.chkTuesday.Text = CryptoHelper.DecryptPayloadText(60758);
            this.chkTuesday.Checked = true;
            this.chkTuesday.UseVisualStyleBackColor = true;
            // 
            // chkWednesday
            // 
            this.chkWednesday.AutoSize = true;
            this.chkWednesday.Font = new Font(CryptoHelper.DecryptPayloadText(2194), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(162)));
            this.chkWednesday.Location = new Point(121, 21);
            this.chkWednesday.Name = CryptoHelper.DecryptPayloadText(60768);
            this.chkWednesday.Size = new Size(52, 18);
            this.chkWednesday.TabIndex = 83;
            this.chkWednesday.Text = CryptoHelper.DecryptPayloadText(60806);
            this.chkWednesday.Checked = true;
            this.chkWednesday.UseVisualStyleBackColor = true;
            // 
            // chkThursday
            // 
            this.chkThursday.AutoSize = true;
            this.chkThursday.Font = new Font(CryptoHelper.DecryptPayloadText(2194), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(162)));
            this.chkThursday.Location = new Point(176, 21);
            this.chkThursday.Name = CryptoHelper.DecryptPayloadText(60816);
            this.chkThursday.Size = new Size(48, 18);
            this.chkThursday.TabIndex = 84;
            this.chkThursday.Text = CryptoHelper.DecryptPayloadText(60852);
            this.chkThursday.Checked = true;
            this.chkThursday.UseVisualStyleBackColor = true;
            // 
            // chkFriday
            // 
            this.chkFriday.AutoSize = true;
            this.chkFriday.Font = new Font(CryptoHelper.DecryptPayloadText(2194), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(162)));
            this.chkFriday.Location = new Point(229, 21);
            this.chkFriday.Name = CryptoHelper.DecryptPayloadText(60862);
            this.chkFriday.Size = new Size(38, 18);
            this.chkFriday.TabIndex = 85;
            this.chkFriday.Text = CryptoHelper.DecryptPayloadText(60894);
            this.chkFriday.Checked = true;
            this.chkFriday.UseVisualStyleBackColor = true;
            // 
            // chkSaturday
            // 
            this.chkSaturday.AutoSize = true;
            this.chkSaturday.Font = new Font(CryptoHelper.DecryptPayloadText(2194), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(162)));
            this.chkSaturday.Location = new Point(279, 21);
            this.chkSaturday.Name = CryptoHelper.DecryptPayloadText(60904);
            this.chkSaturday.Size = new Size(44, 18);
            this.chkSaturday.TabIndex = 86;
            this.chkSaturday.Text = CryptoHelper.DecryptPayloadText(60940);
            this.chkSaturday.Checked = true;
            this.chkSaturday.UseVisualStyleBackColor = true;
            // 
            // chkSunday
            // 
            this.chkSunday.AutoSize = true;
            this.chkSunday.Font = new Font(CryptoHelper.DecryptPayloadText(2194), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(162)));
            this.chkSunday.Location = new Point(331, 21);
            this.chkSunday.Name = CryptoHelper.DecryptPayloadText(60950);
            this.chkSunday.Size = new Size(47, 18);
            this.chkSunday.TabIndex = 87;
            this.chkSunday.Text = CryptoHelper.DecryptPayloadText(60982);
            this.chkSunday.Checked = true;
            this.chkSunday.UseVisualStyleBackColor = true;
            // 
            // grpStart
            // 
            this.grpStart.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.grpStart.Controls.Add(this.dtpStartTime);
            this.grpStart.Controls.Add(this.dtpStartDate);
            this.grpStart.Font = new Font(CryptoHelper.DecryptPayloadText(2194), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(162)));
            this.grpStart.Location = new Point(3, 165);
            this.grpStart.Name = CryptoHelper.DecryptPayloadText(60992);
            this.grpStart.Size = new Size(444, 52);
            this.grpStart.TabIndex = 2;
            this.grpStart.TabStop = false;
            this.grpStart.Text = CryptoHelper.DecryptPayloadText(61024);
            // 
            // dtpStartTime
            // 
            this.dtpStartTime.CalendarFont = new Font(CryptoHelper.DecryptPayloadText(2194), 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(162)));
            this.dtpStartTime.CustomFormat = CryptoHelper.DecryptPayloadText(33852);
            this.dtpStartTime.Font = new Font(CryptoHelper.DecryptPayloadText(2194), 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(162)));
            this.dtpStartTime.Format = DateTimePickerFormat.Custom;
            this.dtpStartTime.Location = new Point(129, 21);
            this.dtpStartTime.Name = CryptoHelper.DecryptPayloadText(61050);
            this.dtpStartTime.ShowUpDown = true;
            this.dtpStartTime.Size = new Size(92, 22);
            this.dtpStartTime.TabIndex = 2;
            this.dtpStartTime.Value = new DateTime(2004, 10, 25, 0, 0, 0, 0);
            // 
            // dtpStartDate
            // 
            this.dtpStartDate.CustomFormat = CryptoHelper.DecryptPayloadText(4928);
            this.dtpStartDate.Font = new Font(CryptoHelper.DecryptPayloadText(2194), 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(162)));
            this.dtpStartDate.Format = DateTimePickerFormat.Short;
            this.dtpStartDate.Location = new Point(11, 21);
            this.dtpStartDate.Name = CryptoHelper.DecryptPayloadText(61082);
            this.dtpStartDate.Size = new Size(113, 22);
            this.dtpStartDate.TabIndex = 1;
            // 
            // grpEnd
            // 
            this.grpEnd.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.grpEnd.Controls.Add(this.dtpEndTime);
            this.grpEnd.Controls.Add(this.lblOccurrences);
            this.grpEnd.Controls.Add(this.nudCount);
            this.grpEnd.Controls.Add(this.rbEndByDate);
            this.grpEnd.Controls.Add(this.rbEndByCount);
            this.grpEnd.Controls.Add(this.dtpEndDate);
            this.grpEnd.Font = new Font(CryptoHelper.DecryptPayloadText(2194), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(162)));
            this.grpEnd.Location = new Point(3, 222);
            this.grpEnd.Name = CryptoHelper.DecryptPayloadText(61118);
            this.grpEnd.Size = new Size(444, 74);
            this.grpEnd.TabIndex = 3;
            this.grpEnd.TabStop = false;
            this.grpEnd.Text = "yFUzUuKcC";
            // 
            // dtpEndTime
            // 
            this.dtpEndTime.CalendarFont = new Font(CryptoHelper.DecryptPayloadText(2194), 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(162)));
            this.dtpEndTime.CustomFormat = CryptoHelper.DecryptPayloadText(33852);
            this.dtpEndTime.Font = new Font(CryptoHelper.DecryptPayloadText(2194), 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(162)));
            this.dtpEndTime.Format = DateTimePickerFormat.Custom;
            this.dtpEndTime.Location = new Point(223, 45);
            this.dtpEndTime.Name = CryptoHelper.DecryptPayloadText(61138);
            this.dtpEndTime.ShowUpDown = true;
            this.dtpEndTime.Size = new Size(92, 22);
            this.dtpEndTime.TabIndex = 5;
            this.dtpEndTime.Value = new DateTime(2004, 10, 25, 0, 0, 0, 0);
            // 
            // lblOccurrences
            // 
            this.lblOccurrences.AutoSize = true;
            this.lblOccurrences.Location = new Point(156, 22);
            this.lblOccurrences.Name = CryptoHelper.DecryptPayloadText(61164);
            this.lblOccurrences.Size = new Size(68, 14);
            this.lblOccurrences.TabIndex = 98;
            this.lblOccurrences.Text = CryptoHelper.DecryptPayloadText(61198);
            // 
            // nudCount
            // 
            this.nudCount.Enabled = false;
            this.nudCount.Font = new Font(CryptoHelper.DecryptPayloadText(2194), 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(162)));
            this.nudCount.Location = new Point(104, 18);
            this.nudCount.Maximum = new decimal(new int[] { 100000000, 0, 0, 0 });
            this.nudCount.Name = CryptoHelper.DecryptPayloadText(61222);
            this.nudCount.Size = new Size(44, 22);
            this.nudCount.TabIndex = 2;
            // 
            // rbEndByDate
            // 
            this.rbEndByDate.Location = new Point(15, 49);
            this.rbEndByDate.Name = CryptoHelper.DecryptPayloadText(61256);
            this.rbEndByDate.Size = new Size(83, 18);
            this.rbEndByDate.TabIndex = 3;
            this.rbEndByDate.Text = "M3Ut8hvDO";
            this.rbEndByDate.UseVisualStyleBackColor = true;
            this.rbEndByDate.CheckedChanged += new EventHandler(this.rbEndOption_CheckedChanged);
            // 
            // rbEndByCount
            // 
            this.rbEndByCount.Location = new Point(15, 22);
            this.rbEndByCount.Name = CryptoHelper.DecryptPayloadText(61282);
            this.rbEndByCount.Size = new Size(83, 18);
            this.rbEndByCount.TabIndex = 1;
            this.rbEndByCount.Text = "xbsxzUoDF";
            this.rbEndByCount.UseVisualStyleBackColor = true;
            this.rbEndByCount.CheckedChanged += new EventHandler(this.rbEndOption_CheckedChanged);
            // 
            // dtpEndDate
            // 
            this.dtpEndDate.CustomFormat = CryptoHelper.DecryptPayloadText(4928);
            this.dtpEndDate.Enabled = false;
            this.dtpEndDate.Font = new Font(CryptoHelper.DecryptPayloadText(2194), 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(162)));
            this.dtpEndDate.Format = DateTimePickerFormat.Short;
            this.dtpEndDate.Location = new Point(104, 45);
            this.dtpEndDate.Name = CryptoHelper.DecryptPayloadText(61310);
            this.dtpEndDate.Size = new Size(113, 22);
            this.dtpEndDate.TabIndex = 4;
            // 
            // ScheduleEditorControl
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.grpEnd);
            this.Controls.Add(this.grpStart);
            this.Controls.Add(this.grpRecordTime);
            this.Controls.Add(this.grpRepetition);
            this.Controls.Add(this.grpDays);
            this.Font = new Font(CryptoHelper.DecryptPayloadText(2194), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Name = CryptoHelper.DecryptPayloadText(61340);
            this.Size = new Size(450, 363);
            this.grpRepetition.ResumeLayout(false);
            this.grpRepetition.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudIntervalDays)).EndInit();
            this.grpRecordTime.ResumeLayout(false);
            this.grpRecordTime.PerformLayout();
            this.grpDays.ResumeLayout(false);
            this.grpDays.PerformLayout();
            this.grpStart.ResumeLayout(false);
            this.grpEnd.ResumeLayout(false);
            this.grpEnd.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudCount)).EndInit();
            this.ResumeLayout(false);
        }

    }
}
