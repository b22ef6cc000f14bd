/*
 * Lets a type expose a ChangesSubmitted event through the parameterless handler.
 */
namespace Elnenor.Ingest.Db
{
    public interface IChangesSubmittedSource
    {
        event ChangesSubmittedEventHandler ChangesSubmitted;
    }
}
