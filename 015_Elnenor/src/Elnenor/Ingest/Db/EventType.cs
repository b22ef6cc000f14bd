/*
 * Severity levels for event reports, each stored in one byte.
 */
namespace Elnenor.Ingest.Db
{
    public enum EventType : byte
    {
        Information = 0,
        Warning = 1,
        Error = 2
    }
}
