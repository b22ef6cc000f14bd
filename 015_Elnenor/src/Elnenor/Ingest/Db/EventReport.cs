/*
 * Wraps another IEventReport and exposes its values read-only, each getter reading the wrapped
 * instance on every call. Inheriting UpdateEventSource gives each report its own handler list for
 * the static EventReport.Updated event.
 */
using System;

namespace Elnenor.Ingest.Db
{
    public class EventReport : UpdateEventSource<EventReport>, IEventReport
    {
        private IEventReport m_Rep;

        public EventReport(IEventReport _rep)
        {
            m_Rep = _rep;
        }

        //Interface Implementations
        public long ReportID
        {
            get { return m_Rep.ReportID; }
        }

        public long IngesterID
        {
            get { return m_Rep.IngesterID; }
        }

        public EventType ReportType
        {
            get { return m_Rep.ReportType; }
        }

        public string Source
        {
            get { return m_Rep.Source; }
        }

        public string Details
        {
            get { return m_Rep.Details; }
        }

        public DateTime ReportDate
        {
            get { return  m_Rep.ReportDate; }
        }
        /// <summary>
        /// Only the ID appears, e.g. "Report: 42" for ReportID 42.
        /// </summary>
        public override string ToString()
        {
            return "Report: " + m_Rep.ReportID.ToString();
        }
    }
}
