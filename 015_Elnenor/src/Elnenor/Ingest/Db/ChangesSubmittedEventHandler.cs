/*
 * Declares a parameterless callback raised when changes have been submitted.
 */
namespace Elnenor.Ingest.Db
{
    public delegate void ChangesSubmittedEventHandler();
}
