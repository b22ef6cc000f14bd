/*
 * Per-item status values for entries in a batch record list.
 */
namespace Ingest.Batch.BatchRecord
{
	public enum RecorderItemState
	{
		None, Positioning, Recording, Completed, Failed, Cancelled, Playing, Streaming,
		DroppedFrames, ContainsLostingFrases, CanNotStartRouting, Undefined,
	}
}
