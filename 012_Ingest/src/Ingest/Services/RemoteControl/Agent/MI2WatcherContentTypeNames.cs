using System;
using System.Text;

namespace Ingest.Services.RemoteControl.Agent
{
    /// <summary>
    /// Describes type of transmitted message.
    /// </summary>
    public enum MI2WatcherMessageType
    {
        /// <summary>
        /// Message indicates an event
        /// </summary>
        Event = 0,

        /// <summary>
        /// Message indicates a command.Normally this message type is sent by remote app.
        /// </summary>
        Command = 1,

        /// <summary>
        /// Message indicates a command result. This sent by agent as a result of command execution.
        /// </summary>
        CommandResult = 2,

        /// <summary>
        /// Message contains only a data
        /// </summary>
        Data = 3,
    }

    /// <summary>
    /// Content type names sent with a message body so the receiver knows how to read it.
    /// </summary>
    public static class MIWatcherMessageContentType
    {
        /// <summary>
        /// Content type Null. Mainly this type sent in command or data and contains no data in its body.
        /// </summary>
        public const string None = "None";
        /// <summary>
        /// Content type is encoder. Sent with schedule add command and when encoder info to remote is given.
        /// </summary>
        public const string Encoder = "Encoder";
        /// <summary>
        /// Content type is encoder list.
        /// </summary>
        public const string EncoderList = "EncoderList";
        /// <summary>
        /// Content type is profile.
        /// </summary>
        public const string Profile = "Profile";
        /// <summary>
        /// Content type is boolean
        /// </summary>
        public const string Bool = "Bool";
        /// <summary>
        /// Content type is string
        /// </summary>
        public const string String = "String";
        /// <summary>
        /// Content type is integer
        /// </summary>
        public const string Integer = "Integer";
        /// <summary>
        /// Content type is <see cref="AppInfo"/>
        /// </summary>
        public const string AppInfo = "AppInfo";
        /// <summary>
        /// Content type is <see cref="AppStatusInfo"/>
        /// </summary>
        public const string AppStatusInfo = "AppStatusInfo";
        /// <summary>
        /// Content type is system info
        /// </summary>
        public const string SystemInfo = "SystemInfo";
        /// <summary>
        /// Content type is key value dictionary
        /// </summary>
        public const string KeyValueDictionary = "KeyValueDictionary";
        /// <summary>
        /// Content type contains other content
        /// </summary>
        public const string MultiContent = "MultiContent";
        /// <summary>
        /// Content type is statistics
        /// </summary>
        public const string Statistics = "Statistics";
        /// <summary>
        /// Content type is <see cref="LogItem"/>
        /// </summary>
        public const string LogItem = "LogItem";
        /// <summary>
        /// Content type is image stream
        /// </summary>
        public const string ImageStream = "ImageStream";
        /// <summary>
        /// Content type is <see cref="CommandParameterList"/>
        /// </summary>
        public const string CommandParameterList = "CommandParameterList";
        /// <summary>
        /// Content type is <see cref="ScheduleItem"/>
        /// </summary>
        public const string ScheduleItem = "ScheduleItem";
        /// <summary>
        /// Content type is <see cref="ScheduleList"/>
        /// </summary>
        public const string ScheduleList = "ScheduleList";
        /// <summary>
        /// Content type is <see cref="ProjectInfoList"/>
        /// </summary>
        public const string ProjectList = "ProjectList";
        /// <summary>
        /// Content type is <see cref="CommandExecRes"/>
        /// </summary>
        public const string CmdExecRes = "CmdExecRes";

        /// <summary>
        /// Content type is <see cref="EncoderTCInfoList"/>
        /// </summary>
        public const string EncoderTCInfoList = "EncoderTCInfoList";

        /// <summary>
        /// Content type is <see cref="EncoderFrame"/>
        /// </summary>
        public const string EncoderFrame = "EncoderFrame";
        /// <summary>
        /// Content type is <see cref="Engine.Switcher.SwitcherPresetInfo"/>
        /// </summary>
        public const string SwitcherPresetInfo = "SwitcherPresetInfo";
        /// <summary>
        /// Content type is <see cref="Ingest.License.LicenseInfo"/>
        /// </summary>
        public const string LicenseInfo = "LicenseInfo";
        /// <summary>
        /// Content type is the root metadata object
        /// </summary>
        public const string Metadata = "Metadata";
        /// <summary>
        /// Content type is the metadata item object
        /// </summary>
        public const string MetadataItem = "MetadataItem";
        /// <summary>
        /// Content type is the metadata fields object
        /// </summary>
        public const string FieldList = "FieldList";
        /// <summary>
        /// Content type is the file record list
        /// </summary>
        public const string FileRecordList = "FileRecordList";
        /// <summary>
        /// Content type is the encoding profile list
        /// </summary>
        public const string EncodingProfileList = "EncodingProfileList";
    }

    /// <summary>
    /// Unknown is 0, so a default value reads as unknown rather than stopped.
    /// </summary>
    public enum RecordingItemState
    {
        Unknown = 0,
        Stopped = 1,
        Running = 2,
        Paused = 3,
    }

    /// <summary>
    /// Bit flags, so sources combine; for example Embedded | SystemClock is 5. No member is defined
    /// for 0.
    /// </summary>
    [Flags]
    public enum TimeSourcesType
    {
        Embedded = 1,
        External = 2,
        SystemClock = 4,
    }
}
