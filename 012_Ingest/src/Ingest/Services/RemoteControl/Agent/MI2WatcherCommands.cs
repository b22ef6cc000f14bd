/*
 * Two sets of string constants name the commands and the events of the remote-control agent.
 * MI2WatcherCommandType covers whole-app and all-encoder actions, per-encoder and per-profile
 * actions, timed At variants, and scheduler, metadata, switcher and streaming requests.
 * MI2WatcherEventType covers events, mostly named as completed changes. Neither class has state or
 * methods; only the string values matter. Because these are const fields, their values are copied
 * into each assembly compiled against them, so a changed value reaches those assemblies only after
 * they are rebuilt.
 */
namespace Ingest.Services.RemoteControl.Agent
{
    public static class MI2WatcherCommandType
    {
        /// <summary>
        /// None has the same text in both classes, so the string alone doesn't tell a command from
        /// an event.
        /// </summary>
        public const string None = "None";
        public const string SendAllEncoders = "SendAllEncoders";
        public const string SendAllProfiles = "SendAllProfiles";
        public const string SendEncoder = "SendEncoder";
        public const string SendProfile = "SendProfile";
        public const string RestartEncoder = "RestartEncoder";
        public const string RestartProfile = "RestartProfile";
        /// <summary>
        /// The four all-encoder actions also have Sync counterparts further down, with distinct
        /// strings, so neither set matches the other's text.
        /// </summary>
        public const string StartAllEncoders = "StartAllEncoders";
        public const string StopAllEncoders = "StopAllEncoders";
        public const string PauseAllEncoders = "PauseAllEncoders";
        public const string SplitAllEncoders = "SplitAllEncoders";
        public const string LoadProject = "LoadProject";
        public const string RemoveEncoder = "RemoveEncoder";
        public const string StartEncoder = "StartEncoder";
        public const string StopEncoder = "StopEncoder";
        public const string PauseEncoder = "PauseEncoder";
        public const string SplitEncoder = "SplitEncoder";
        /// <summary>
        /// The At variants are separate commands from StartEncoder, StopEncoder, PauseEncoder and
        /// SplitEncoder, with their own strings.
        /// </summary>
        public const string EncoderStartAt = "EncoderStartAt";
        public const string EncoderStopAt = "EncoderStopAt";
        public const string EncoderPauseAt = "EncoderPauseAt";
        public const string EncoderSplitAt = "EncoderSplitAt";
        public const string AddProfile = "AddProfile";
        public const string RemoveProfile = "RemoveProfile";
        public const string StartProfile = "StartProfile";
        public const string StopProfile = "StopProfile";
        public const string PauseProfile = "PauseProfile";
        public const string SplitProfile = "SplitProfile";
        public const string SendAppInfo = "SendAppInfo";
        public const string SendAppStatusInfo = "SendAppStatusInfo";
        public const string SendSystemInfo = "SendSystemInfo";
        public const string SendStatistics = "SendStatistics";
        public const string SendEncoderStatistics = "SendEncoderStatistics";
        public const string ChangeSettings = "ChangeSettings";
        public const string KillIngest = "KillIngest";
        public const string RunIngest = "RunIngest";
        public const string ConnectToIngest = "ConnectToIngest";
        public const string SendImage = "SendImage";
        public const string SendScheduleList = "SendScheduleList";
        /// <summary>
        /// The schedule commands from here use shortened strings that differ from their member
        /// names, such as AddSchItem for AddScheduleItem; any code that matches on the text must
        /// use these values, not the names.
        /// </summary>
        public const string AddScheduleItem = "AddSchItem";
        public const string RemoveScheduleItem = "RemSchItem";
        public const string EditScheduleItem = "EditSchItem";
        public const string SetEncoderState = "SetEncoderState";
        public const string SendProjectList = "SendProjectList";
        /// <summary>
        /// Also shortened: the value is SetIsSchEnable.
        /// </summary>
        public const string SetSchedulerEnability = "SetIsSchEnable";
        /// <summary>
        /// Output folder, output file and, below, tape name each come in an encoder form and a
        /// profile form with distinct strings.
        /// </summary>
        public const string SetEncoderOutputFolder = "SetEncoderOutputFolder";
        public const string SetProfileOutputFolder = "SetProfileOutputFolder";
        public const string SetEncoderOutputFile = "SetEncoderOutputFile";
        public const string SetProfileOutputFile = "SetProfileOutputFile";
        public const string TakeSnapshot = "TakeSnapshot";
        public const string SendAgentInfo = "SendAgentInfo";
        public const string EnableEncoderPreview = "EnableEncoderPreview";
        public const string DisableEncoderPreview = "DisableEncoderPreview";
        public const string SendTCTypesAndValues = "SendTCTypesAndValues";
        public const string StartAllEncodersSync = "StartAllEncodersSync";
        public const string StopAllEncodersSync = "StopAllEncodersSync";
        public const string PauseAllEncodersSync = "PauseAllEncodersSync";
        public const string SplitAllEncodersSync = "SplitAllEncodersSync";
        public const string GrabEncoderFrame = "GrabEncoderFrame";
        public const string CheckSchedulerTask = "CheckSchedulerTask";
        public const string SetEncoderTapeName = "SetEncoderTapeName";
        public const string SetProfileTapeName = "SetProfileTapeName";
        public const string SetUniversalStreamSource = "SetUniversalStreamSource";
        public const string DisconnectUniversalStreamSource = "DisconnectUniversalStreamSource";
        public const string GetSwitcherInputs = "GetSwitcherInputs";
        public const string GetSwitcherOutputs = "GetSwitcherOutputs";
        public const string SwitcherTake = "SwitcherTake";
        public const string GetLicenseInfo = "GetLicenseInfo";
        public const string SetStreamEnabled = "SetStreamEnabled";
        public const string SetProfileStreamURL = "SetProfileStreamURL";
        public const string SendFileList = "SendFileList";
        public const string GetFields = "GetFields";
        public const string GetAllMetadata = "GetAllMetadata";
        /// <summary>
        /// AddMetadata, UpdateMetadata and RemoveMetadata mirror the MetadataAdded, MetadataUpdated
        /// and MetadataRemoved event names; MetadataCleared has no ClearMetadata command in this
        /// class.
        /// </summary>
        public const string AddMetadata = "AddMetadata";
        public const string UpdateMetadata = "UpdateMetadata";
        public const string RemoveMetadata = "RemoveMetadata";
        public const string AddMarker = "AddMarker";
        public const string ClearMarkers = "ClearMarkers";
        public const string SendAvailableProfiles = "SendAvailableProfiles";
    }

    public static class MI2WatcherEventType
    {
        /// <summary>
        /// Unlike the shortened schedule commands, every value here equals its member name.
        /// </summary>
        public const string None = "None";
        public const string EncoderAdded = "EncoderAdded";
        public const string EncoderRemoved = "EncoderRemoved";
        public const string EncoderChanged = "EncoderChanged";
        public const string ProfileAdded = "ProfileAdded";
        public const string ProfileRemoved = "ProfileRemoved";
        public const string ProfileChanged = "ProfileChanged";
        /// <summary>
        /// Encoder and profile events have Started, Stopped and Paused forms, but there is no Split
        /// event, although Split commands exist.
        /// </summary>
        public const string EncoderStarted = "EncoderStarted";
        public const string EncoderStopped = "EncoderStopped";
        public const string EncoderPaused = "EncoderPaused";
        public const string EncoderModeChanged = "EncoderModeChanged";

        /// <summary>
        /// New event added for ability to change encoder name.
        /// </summary>
        public const string EncoderNameChanged = "EncoderNameChanged";
        public const string ProfileStarted = "ProfileStarted";
        public const string ProfileStopped = "ProfileStopped";
        public const string ProfilePaused = "ProfilePaused";
        public const string FileStarted = "FileStarted";
        public const string FileEnded = "FileEnded";
        public const string FilePaused = "FilePaused";
        public const string ProjectClosed = "ProjectClosed";
        public const string ProjectOpened = "ProjectOpened";
        public const string CommandExecuted = "CommandExecuted";
        public const string MainFileRecordAdded = "MainFileRecordAdded";
        public const string VideoSignalStatusChanged = "VideoSignalStatusChanged";
        public const string SchedulerTaskFailed = "SchedulerTaskFailed";
        /// <summary>
        /// Unlike most events here, this one names an error condition rather than a completed
        /// change.
        /// </summary>
        public const string SchedulerOverlapError = "SchedulerOverlapError";
        public const string MetadataAdded = "MetadataAdded";
        public const string MetadataRemoved = "MetadataRemoved";
        public const string MetadataUpdated = "MetadataUpdated";
        public const string MetadataCleared = "MetadataCleared";
    }
}
