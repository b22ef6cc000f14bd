using System;


namespace Elnenor.Ingest.Db
{
    /// <summary>
    /// Value type, so copies are independent; the shorter constructors default the type to Information and
    /// the date to local now.
    /// </summary>
    public struct NewEventReport
    {
        public EventType ReportType;
        public string Source;
        public string Details;
        public DateTime ReportDate;

        public NewEventReport(EventType reportType, string source, string details, DateTime reportDate)
        {
            ReportType = reportType;
            Source = source;
            Details = details;
            ReportDate = reportDate;
        }

        /// <summary>
        /// By default report type is info
        /// </summary>
        public NewEventReport(string source, string details)
            : this(EventType.Information, source, details, DateTime.Now) { }

        /// <summary>
        /// set report date to now
        /// </summary>
        public NewEventReport(EventType reportType, string source, string details)
            : this(reportType, source, details, DateTime.Now) { }
    }
}
