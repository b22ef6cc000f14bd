/*
 * Values reported by IBatchCapturer.State: None, Positioning or Capturing.
 */
namespace Ingest.Batch.BatchCapture
{
   public enum BatchState
   {
      None, Positioning, Capturing
   }
}
