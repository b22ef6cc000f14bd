/*
 * Edits a single time range for a schedule item through two date-time pickers. The constructor
 * sets both pickers to show the current culture's date and time, and starts the start picker at
 * the current time. LoadSettings copies an item's start and stop into the pickers. ApplyChanges
 * first runs CheckSettings, then writes the range back as a one-time interval between BeginEdit
 * and EndEdit. Both methods hold a lock on the item while they work.
 */
using System;
using System.Windows.Forms;
using Ingest.Scheduler;
using Engine.Controls;
using Engine.Utility;
using Elnenor.Forms.Controls;

using Ingest.Services.UI;
using Ingest.Services;
using IngestSettings;

namespace ScheduleRangeUi
{
    internal partial class ScheduleTimeRangeControl : MtsUserControl, IScheduleItemSettings
	{				
		#region <<< Constructor >>>

		public ScheduleTimeRangeControl()
		{
			InitializeComponent();
			InitializeControls();

            string format;

            format =
                System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern +
                "   " +
                System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;

            // Replaces the designer's "G" format with the culture's short date pattern and long
            // time pattern, separated by three spaces.
            dtpStart.CustomFormat = dtpStop.CustomFormat = format;

            TimeSpan time = DateTime.Now.TimeOfDay;

            // Drops milliseconds, so a current time of 10:15:42.731 becomes 10:15:42 today.
            DateTime date = DateTime.Now.Date + new TimeSpan(time.Hours, time.Minutes, time.Seconds);

            dtpStart.Value = date;
		}		

		#endregion

		#region <<< InitializeControls >>>

		private void InitializeControls()
		{
            Engine.Utility.Language.IObmenoLanguageProvider provider = ServiceLocator.GetService<Engine.Utility.Language.IObmenoLanguageProvider>();

            // Without a language provider, the designer's English label texts stay.
            if (provider == null) return;

            lblStartTime.Text = provider.GetStatement("Field", "Start Time");

            lblStopTime.Text = provider.GetStatement("Field", "Stop Time");
        }
        #endregion
        #region <<< LoadSettings >>>
        public void LoadSettings(ScheduleItem item)
		{
			// A null item leaves the pickers unchanged.
			if (item == null) return;

			lock (item)
			{
                dtpStart.Value = item.Start;
                dtpStop.Value = item.Stop;
            }

            
        }

        #endregion
        #region <<< Validate Values >>>        

        public bool CheckSettings()
        {
            // Equal times also fail, so the range must have positive length.
            if (dtpStart.Value >= dtpStop.Value)
            {
                ServiceLocator.GetService<IUserInterfaceService>().MessageBox.Show(ServiceLocator.GetService<Engine.Utility.Language.IObmenoLanguageProvider>().GetStatement("Error", "The start time should be earlier than the end time."));
                return false;
            }

            return true;
        }
        #endregion
        #region <<< ApplyChanges >>>        
        public bool ApplyChanges(ScheduleItem item)
		{
		    // When the check fails, the message has already been shown and the item is not
		    // modified.
		    if (!CheckSettings()) return false;

		    lock (item)
		    {
                item.BeginEdit();


                item.RecordTimeOption = RecordTimeOptionTypes.Interval;
                item.RecordEndOption = RecordEndOptionTypes.Date;
                item.RepetitionType = TaskRepetitionType.Once;
                item.Count = 1;

                item.Start = dtpStart.Value;
                item.Stop= dtpStop.Value;
                // Duration and Offset both get stop minus start, so 09:00 to 10:30 gives 01:30:00.
                item.Duration = item.Offset = item.Stop - item.Start;
                item.EndEdit();
            }

        
            return true;
		}
		#endregion
		
	}
}
