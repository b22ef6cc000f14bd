/*
 * Runs scheduled database housekeeping on a background thread: deletion of old records once a day
 * at midnight, and database shrinking at a configured hour, either daily or on one weekday. Run
 * starts the worker once, and Stop sets a flag that the worker checks every 100 ms. The worker
 * reads m_DbOptions on each pass, while UpdateSettings swaps in a new options object under the
 * lock. DeleteRecords can also be called directly with any auto-delete options.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Engine.Settings;
using Engine.Utility.Language;
using MI2Database;

namespace Ingest.Services.Maintanence
{
    public class ObmenoMaintanenceService : IMtsMaintanenceService, IRunnableService
    {
        /// <summary>
        /// Guards start, stop and the replacement of the options object.
        /// </summary>
        private object m_SyncObj;
        private bool m_IsRunning;
        /// <summary>
        /// Polled by the worker between its 100 ms sleeps and after the deletion task.
        /// </summary>
        private bool m_ExitThread;
        private MtsDatabaseOptions m_DbOptions;

        private IObmenoLanguageProvider m_Language;
        private IReportRepository m_Reports;
        private IFileRepository m_Files;
        private IDatabase m_Database;

        public ObmenoMaintanenceService(
            MtsDatabaseOptions sett,
            IObmenoLanguageProvider lang,
            IReportRepository reportRep,
            IFileRepository fileRep,
            IDatabase db)
        {
            m_Language = lang;

            m_Reports = reportRep;
            m_Files = fileRep;
            m_Database = db;

            if (sett == null) sett = new MtsDatabaseOptions();
            // Fills a separate options instance through CopyTo instead of keeping the caller's
            // object.
            m_DbOptions = new MtsDatabaseOptions();
            sett.CopyTo(m_DbOptions);

            m_SyncObj = new object();
        }

        public bool Run()
        {
            lock (m_SyncObj)
            {
                // Returns at once when already running, so repeated calls start no second worker.
                if (m_IsRunning) return true;

                m_ExitThread = false;
                Thread thr = new Thread(workerThread);
                thr.IsBackground = true;
                thr.Name = "MaintanenceService_workerThread";
                thr.Start();

                m_IsRunning = true;
            }

            return true;
        }

        public void Stop()
        {
            lock (m_SyncObj)
            {
                // Only signals the worker and returns without waiting; the worker stops at its
                // next check, within about 100 ms unless a task is running.
                m_ExitThread = true;
                m_IsRunning = false;
            }
        }

        public void UpdateSettings(MtsDatabaseOptions sett)
        {
            lock (m_SyncObj)
            {
                // The new options are built completely before m_DbOptions is replaced, so the
                // worker reads either the old object or the new one.
                MtsDatabaseOptions temp = new MtsDatabaseOptions();
                sett.CopyTo(temp);
                m_DbOptions = temp;
            }
        }

        private void workerThread()
        {
            // Last run time of each task; MinValue means the task has not run since the thread
            // started.
            DateTime shrinkDT = DateTime.MinValue;
            DateTime deleteRecordsDT = DateTime.MinValue;

            // The first pass starts after a 3 s delay.
            Thread.Sleep(3000);

            while (true)
            {
                if (m_ExitThread) break;

                // Five 100 ms sleeps make each pass about half a second long, with the exit flag
                // checked between them.
                Thread.Sleep(100);
                if (m_ExitThread) break;

                Thread.Sleep(100);
                if (m_ExitThread) break;

                Thread.Sleep(100);
                if (m_ExitThread) break;

                Thread.Sleep(100);
                if (m_ExitThread) break;

                Thread.Sleep(100);
                if (m_ExitThread) break;

                try
                {
                    // The time is read once per pass so both tasks use the same value; record
                    // deletion runs only during local hour 0 and only when AutoDeleteRecords is
                    // set.
                    DateTime dtNow = DateTime.Now;

                    //Delete records
                    if (m_DbOptions.AutoDeleteOptions.AutoDeleteRecords && dtNow.Hour == 0)
                    {
                        // Comparing the day of the month makes deletion run once per day: a run at
                        // 00:00:01 sets deleteRecordsDT, later passes in that hour see the same
                        // Day and skip, and the next midnight has a different Day.
                        if (deleteRecordsDT == DateTime.MinValue || deleteRecordsDT.Day != dtNow.Day)
                        {
                            DeleteRecords(m_DbOptions.AutoDeleteOptions);
                            deleteRecordsDT = dtNow;
                        }
                    }

                    if (m_ExitThread) break;

                    //Compact database
                    if (m_DbOptions.ShrinkOptions.ShrinkDatabase && (dtNow.Hour == m_DbOptions.ShrinkOptions.ShrinkHour))
                    {
                        // Runs once per day in the shrink hour; shrinkDT is set only when a shrink
                        // ran, so on a weekly schedule the other weekdays keep checking but do
                        // nothing.
                        if (shrinkDT == DateTime.MinValue || dtNow.Day != shrinkDT.Day || (dtNow.Hour != shrinkDT.Hour))
                        {
                            bool bShrink = false;
                            // Daily shrinks every day in that hour, Weekly also needs today to be
                            // ShrinkDay, and any other period never shrinks.
                            if (m_DbOptions.ShrinkOptions.Period == MtsPeriodType.Daily)
                            {
                                bShrink = true;
                            }
                            else if (m_DbOptions.ShrinkOptions.Period == MtsPeriodType.Weekly && dtNow.DayOfWeek == m_DbOptions.ShrinkOptions.ShrinkDay)
                            {
                                bShrink = true;
                            }

                            if (bShrink)
                            {
                                shrinkDatabase();
                                shrinkDT = dtNow;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // If an exit was requested when the exception is caught, the loop ends without
                    // a report; otherwise the error is reported and the next pass tries again.
                    if (m_ExitThread) break;

                    m_Reports.Error(
                        "Database maintanence",
                        string.Format(m_Language.GetStatement("Common", "ErrorMessageFormat"), ex.Message));
                }
            }
        }

        #region Auto Delete
        public bool DeleteRecords(MtsDatabaseOptions.MtsAutoDeleteOptions ops)
        {
            MtsDatabaseOptions.MtsAutoDeleteOptions autoDelete = ops;
            // The cutoff is today's midnight minus MaxLogAge days, so a MaxLogAge of 30 removes
            // entries older than midnight 30 days ago.
            DateTime dtDelBefore = DateTime.Today;
            dtDelBefore = dtDelBefore.AddDays(-autoDelete.MaxLogAge);

            // &= still runs each enabled deletion after an earlier one returned false; the result
            // is true only if all enabled deletions succeeded, and true when none are enabled.
            bool bResult = true;
            if (autoDelete.DeleteReports)
            {
                bResult &= m_Reports.DeleteReportsOlderThan(dtDelBefore);
            }
            if (autoDelete.DeleteFileRecords)
            {
                bResult &= m_Files.DeleteFileRecordsOlderThan(dtDelBefore);
            }
            if (autoDelete.DeleteFWProccessedFiles)
            {
                bResult &= m_Files.FW_DeleteFileRecordsOlderThan(dtDelBefore);
            }
            if (autoDelete.DeleteSafeCopyTempFiles)
            {
                bResult &= m_Files.TempFileDeleteRecordsOlderThan(dtDelBefore);
            }
            return bResult;
        }
        #endregion

        #region Database
        private bool shrinkDatabase()
        {
            // Returns the database's own result unchanged.
            return m_Database.ShrinkDatabase();
        }
        #endregion
    }
}
