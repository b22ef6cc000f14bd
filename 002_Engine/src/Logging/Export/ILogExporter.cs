/*
 * Contract for a source that gathers logs into an ExportData object for export.
 */
using Diagnostics;

namespace Logging.Export
{
	internal interface ILogExporter
	{
		ExportData GetLogsForExport();
	}
}
