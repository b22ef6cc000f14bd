/*
 * Read-only view of one logged event report: its identifiers, date, severity, source and details
 * text.
 */
using System;

namespace Elnenor.Ingest.Db
{
    public interface IEventReport
    {
        string Details { get; }
        long IngesterID { get; }
        DateTime ReportDate { get; }
        long ReportID { get; }
        EventType ReportType { get; }
        string Source { get; }
    }
}
