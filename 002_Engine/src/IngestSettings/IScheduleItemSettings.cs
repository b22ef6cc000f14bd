/*
 * Contract to load settings from a ScheduleItem, check them and apply them back, the last two
 * returning a bool.
 */
using Ingest.Scheduler;

namespace IngestSettings
{
	internal interface IScheduleItemSettings
	{
		void LoadSettings(ScheduleItem scheduleItem);

		bool CheckSettings();

		bool ApplyChanges(ScheduleItem scheduleItem);
	}
}
