/*
 * Timecode mode selected through IBatchRecorder.RecordTCMode: Insert or Assemble.
 */
namespace Ingest.Batch.BatchRecord
{
	public enum MI2TapeRecordTCMode
	{
		Insert, Assemble
	}
}
