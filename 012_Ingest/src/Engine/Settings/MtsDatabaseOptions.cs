/*
 * Groups two maintenance option sets, record deletion and database shrink, each with its own
 * defaults and CopyTo. The outer CopyTo copies into dest's existing nested objects, so those must
 * exist, as the outer constructor ensures.
 */
using System;

namespace Engine.Settings
{
    /// <summary>
    /// Database maintenance kept in Settings.xml: the nightly deletion of old records and the
    /// periodic shrink.
    /// </summary>
    public class MtsDatabaseOptions
    {
        public class MtsAutoDeleteOptions
        {
            public bool AutoDeleteRecords;
            /// <summary>
            /// Age in days of the oldest records kept.
            /// </summary>
            public int MaxLogAge;
            public bool DeleteReports;
            public bool DeleteFileRecords;
            public bool DeleteFWProccessedFiles;
            public bool DeleteSafeCopyTempFiles;

            public MtsAutoDeleteOptions()
            {
                // New settings keep 30 days of records.
                MaxLogAge = 30;
            }

            /// <summary>
            /// Copies all six fields into an existing dest, which must not be null.
            /// </summary>
            public void CopyTo(MtsAutoDeleteOptions dest)
            {
                dest.AutoDeleteRecords = this.AutoDeleteRecords;
                dest.MaxLogAge = this.MaxLogAge;
                dest.DeleteReports = this.DeleteReports;
                dest.DeleteFileRecords = this.DeleteFileRecords;
                dest.DeleteFWProccessedFiles = this.DeleteFWProccessedFiles;
                dest.DeleteSafeCopyTempFiles = this.DeleteSafeCopyTempFiles;
            }
        }

        public class MtsShrinkOptions
        {
            public bool ShrinkDatabase;
            /// <summary>
            /// Hour of the day (0-23) the shrink runs.
            /// </summary>
            public int ShrinkHour;
            /// <summary>
            /// Weekly by default, and ShrinkDay only matters for a weekly period.
            /// </summary>
            public MtsPeriodType Period;
            /// <summary>
            /// Day of a weekly shrink.
            /// </summary>
            public DayOfWeek ShrinkDay;

            public MtsShrinkOptions()
            {
                // New settings shrink weekly on Sunday, and ShrinkHour stays 0, the first hour of
                // the day.
                Period = MtsPeriodType.Weekly;
                ShrinkDay = DayOfWeek.Sunday;
            }

            /// <summary>
            /// Copies all four fields, and dest must exist.
            /// </summary>
            public void CopyTo(MtsShrinkOptions dest)
            {
                dest.ShrinkDatabase = this.ShrinkDatabase;
                dest.ShrinkHour = this.ShrinkHour;
                dest.Period = this.Period;
                dest.ShrinkDay = this.ShrinkDay;
            }
        }

        public MtsAutoDeleteOptions AutoDeleteOptions;
        public MtsShrinkOptions ShrinkOptions;

        public MtsDatabaseOptions()
        {
            AutoDeleteOptions = new MtsAutoDeleteOptions();
            ShrinkOptions = new MtsShrinkOptions();
        }

        public void CopyTo(MtsDatabaseOptions dest)
        {
            // Calls the nested CopyTo methods rather than assigning the objects, so dest keeps its
            // own instances and later edits to this do not reach it.
            this.AutoDeleteOptions.CopyTo(dest.AutoDeleteOptions);
            this.ShrinkOptions.CopyTo(dest.ShrinkOptions);
        }
    }
}
