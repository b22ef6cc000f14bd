namespace Engine
{
	/// <summary>
	/// Group and key names of the manager's language statements (IObmenoLanguageProvider
	/// .GetStatement(group, key)).
	/// </summary>
	public static class TransID
	{
		public const string General = "General";
		public const string ExceptionsAndErrors = "ExceptionsAndErrors";
		public const string Title = "Title";
		public const string Added = "Added";
		public const string Removed = "Removed";
		public const string QueryRemoveEnc = "QueryRemoveEnc";
		public const string QueryRemoveAllEnc = "QueryRemoveAllEnc";
		public const string QuerySaveProject = "QuerySaveProject";
		public const string SyncStartNotAvailable = "SyncStartNotAvailable";
		public const string PauseNotAvaliable = "PauseNotAvaliable";
		public const string ResumeNotAvaliable = "ResumeNotAvaliable";
		public const string SplitNotAvailable = "SplitNotAvailable";
		public const string Problems_Enc_Creation = "Problems_Enc_Creation";
		public const string CantOpenProjectEx = "CantOpenProjectEx";
		public const string CantCreateEncoderEx = "CantCreateEncoderEx";
		public const string Cant_Save_ProjectEx = "Cant_Save_ProjectEx";
	}

	/// <summary>
	/// Texts the manager uses as they are: the names of the output (playout) cards, found in a
	/// source's friendly name, and a warning.
	/// </summary>
	public static class DefaultLanguageData
	{
		public const string Output_Name_BMDuo2 = "DeckLink Duo 2";
		public const string Output_Name_DuoHD = "DeckLink Duo";
		public const string Output_Name_UltraStudioHD = "UltraStudio HD";
		public const string Output_Name_UltraStudioShuttle = "UltraStudio Shuttle";
		public const string TC_Sync_Not_Available = "Timecode synchronisation is not available for this encoder; it was stopped at once.";
	}

	/// <summary>
	/// Statement groups of the core (output folders, device control).
	/// </summary>
	public static class CoreStatementId
	{
		public const string GeneralError = "GeneralError";
	}

	/// <summary>
	/// Full statement keys (IObmenoLanguageProvider.GetStatement(key)).
	/// </summary>
	public static class STATEMENTS
	{
		public const string WARNING = "General.WARNING";
		public const string WARNING_MSG_1 = "General.WARNING_MSG_1";
	}

	/// <summary>
	/// Tag names a profile sets for output names and actions (Storage.Tags), beside
	/// "Input.Description", "Input.Format" and "Input.Audio.Path".
	/// </summary>
	public static class CodecMode
	{
		public const string BaseDevice = "Input.BaseDevice";
		public const string VideoInputPath = "Input.Video.Path";
		public const string VideoInputFileName = "Input.Video.FileName";
		public const string AudioInputPath = "Input.Audio.Path";
		public const string AudioInputFileName = "Input.Audio.FileName";
		public const string InputPresetName = "Input.PresetName";
	}

	/// <summary>
	/// Tag names an encoder sets (Storage.Tags), e.g. for snapshot file names.
	/// </summary>
	public static class EngineTag
	{
		public const string Encoder = "Encoder";
	}
}
