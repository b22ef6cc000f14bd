namespace Engine
{
	/// <summary>
	/// What IIngestManager.GetMainType() returns (as int): which kind of ingest application the
	/// licence profile runs. 0 when no profile is licensed; 1 is the full ingest application with
	/// scheduler, batch recorder and console.
	/// </summary>
	public enum MainType
	{
		None = 0,
		Ingest = 1,
		Transcode,
		List,
		Reporter,
		Deck,
		Recorder,
		Agent,
		SingleEncoderRecorder,
	}
}
