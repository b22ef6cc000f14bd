namespace Ingest.Services.EDIUSEditSupport
{
    /// <summary>
    /// The service that builds live (edit-while-record) indexes of the profiles' output files; it
    /// runs and stops with the program.
    /// </summary>
    public interface IEDIUSEditSupport : IRunnableService
    {
    }
}
