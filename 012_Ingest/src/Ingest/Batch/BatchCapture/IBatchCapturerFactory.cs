/*
 * Creates a batch capturer bound to the given ingest encoder.
 */
using Engine.Encoding;

namespace Ingest.Batch.BatchCapture
{
   public interface IBatchCapturerFactory
   {
      IBatchCapturer Create(IIngestEncoder enc);
   }
}
