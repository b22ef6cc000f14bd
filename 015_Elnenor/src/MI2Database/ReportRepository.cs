/*
 * Implements IReportRepository as a thin layer over an IIngestDatabase. The Information, Warning
 * and Error methods build a NewEventReport with the matching EventType and store it, while the
 * query and delete methods pass their arguments straight to the database and return its result.
 * The three debug methods do nothing, and StartupTime is only stored here.
 */
namespace MI2Database
{
    using Ingest.Services;
    using Elnenor.Ingest.Db;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    public class ReportRepository : IReportRepository
    {

        private IIngestDatabase m_Database;
        private System.DateTime m_StartupTime;
        

        public DateTime StartupTime
        {
            get => m_StartupTime;
            set
            {
                m_StartupTime = value;
            }
        }

        /// <summary>
        /// No local copy is kept: reads and writes go to the database object's own setting.
        /// </summary>
        public bool HideInfoReports
        {
            get { return m_Database.HideInfoReports; }
            set { m_Database.HideInfoReports = value; }
        }

        public ReportRepository(IIngestDatabase dabatase)
        {
            m_Database = dabatase;
        }



        public void DebugInformation(string source, string details)
        {
        }

        public void DebugWarning(string source, string details)
        {
        }

        public void DebugError(string source, string details)
        {
        }

        /// <summary>
        /// Stores an Information report; the EventReport returned by AddReport is discarded, unlike
        /// in AddNewRecord.
        /// </summary>
        public void Information(string source, string details)
        {
            m_Database.AddReport(new NewEventReport(EventType.Information, source, details));
        }

        /// <summary>
        /// Stores a caller-built report and hands back the EventReport that the database returns
        /// for it.
        /// </summary>
        public EventReport AddNewRecord(NewEventReport report)
        {
            return m_Database.AddReport(report);
        }

        public void Warning(string source, string details)
        {
            m_Database.AddReport(new NewEventReport(EventType.Warning, source, details));
        }

        public void Error(string source, string details)
        {
            m_Database.AddReport(new NewEventReport(EventType.Error, source, details));
        }

        public BindingList<EventReport> ReportsAfter(DateTime dateTime)
        {
            return m_Database.ReportsAfter(dateTime);
        }

        public BindingList<EventReport> ReportsAfterNoInfo(DateTime dateTime)
        {
            return m_Database.ReportsAfterNoInfo(dateTime);
        }

        public List<EventReport> GetReportsAfterWithFilter(DateTime dateTime, bool noInfo, string filter)
        {
            return m_Database.GetReportsAfterWithFilter(dateTime, noInfo, filter);
        }

        public List<EventReport> GetReportsBetween(DateTime firstDate, DateTime lastDate, bool info, bool warning, bool error, string filter)
        {
            return m_Database.GetReportsBetween(firstDate, lastDate, info, warning, error, filter);
        }

        /// <summary>
        /// Passes the database's boolean result back unchanged.
        /// </summary>
        public bool DeleteReportsOlderThan(DateTime date)
        {
            return m_Database.DeleteReportsOlderThan(date);
        }
    }
}
