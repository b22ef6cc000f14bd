/*
 * Creates a capture scheduler bound to the given ingest encoder.
 */
using Engine.Encoding;

namespace Ingest.Scheduler
{
    public interface ICaptureSchedulerFactory
    {
        ICaptureScheduler Create(IIngestEncoder enc);
    }
}
