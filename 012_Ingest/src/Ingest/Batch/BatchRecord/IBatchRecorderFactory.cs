/*
 * Creates a batch recorder bound to the given ingest encoder.
 */
using Engine.Encoding;

namespace Ingest.Batch.BatchRecord
{
	public interface IBatchRecorderFactory
	{
		IBatchRecorder Create(IIngestEncoder enc);
	}
}
