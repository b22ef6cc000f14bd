/*
 * Callback for batch capture requests; handlers may set Cancel on the event args.
 */
using System.ComponentModel;

namespace Ingest.Batch.BatchCapture
{
   public delegate void BatchCaptureEventHandler(IBatchCapturer sender, CaptureItem currentItem, CancelEventArgs e);
}
