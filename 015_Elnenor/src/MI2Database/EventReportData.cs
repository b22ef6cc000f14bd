/*
 * Holds one event report as a value type behind IEventReport, with every field set once in a
 * constructor and exposed only through a read-only property. One constructor takes all six values,
 * including both ids. The other copies date, details, type and source from a NewEventReport and
 * fixes the two ids itself.
 */
namespace MI2Database
{
    using System;
    using Elnenor.Ingest.Db;

    internal struct EventReportData :
        IEventReport
    {
        private string m_Details;

        private long m_IngesterID;

        private DateTime m_ReportDate;

        private long m_ReportID;

        private EventType m_ReportType;

        private string m_Source;

        public EventReportData(long id, long ingId, DateTime dt, string det, EventType evType, string src)
        {
            m_ReportID = id;
            m_IngesterID = ingId;
            m_ReportDate = dt;
            m_Details = det;
            m_ReportType = evType;
            m_Source = src;
        }

        /// <summary>
        /// ReportID is set to 0 and IngesterID to 2 whatever rep holds, so only the other four
        /// values come from the new report.
        /// </summary>
        public EventReportData(NewEventReport rep)
        {
            m_ReportID = 0;
            m_IngesterID = 2;
            m_ReportDate = rep.ReportDate;
            m_Details = rep.Details;
            m_ReportType = rep.ReportType;
            m_Source = rep.Source;
        }

        #region IEventReport Members

        public string Details
        {
            get { return m_Details; }
        }

        public long IngesterID
        {
            get { return m_IngesterID; }
        }

        public DateTime ReportDate
        {
            get { return m_ReportDate; }
        }

        public long ReportID
        {
            get { return m_ReportID; }
        }

        public EventType ReportType
        {
            get { return m_ReportType; }
        }

        public string Source
        {
            get { return m_Source; }
        }

        #endregion
    }
}
