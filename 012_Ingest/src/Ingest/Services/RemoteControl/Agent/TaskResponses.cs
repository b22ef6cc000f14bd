/*
 * These are XML-serializable response types for remote control. They describe encoders, profiles,
 * compression statistics, application info, schedules, timecodes and matrix switcher presets.
 * EncoderItemInfo is filled from a live IIngestEncoder. When asked to, it builds a
 * ProfileListInfo, which adds one ProfileItemInfo per profile. Each ProfileItemInfo reuses
 * EncoderItemInfo.ConvertEncoderState to map the library's compression state. Most wire names are
 * short codes given in the Xml attributes rather than the field names, so renaming a field leaves
 * the XML unchanged, but changing an attribute string breaks receivers. The encoder's Statistics
 * field is XmlIgnore, so statistics travel only as a separate CompressionStatisticsInfo document.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using Engine;
using Engine.Encoding;
using Ingest.Scheduler;
using MLIntegration;
using System.IO;

namespace Ingest.Services.RemoteControl.Agent
{
    /// <summary>
    /// Encoder item info for sending remote request responses.
    /// </summary>
    [XmlRoot("ENC")]
    public class EncoderItemInfo
    {
        /// <summary>
        /// The live constructor fills this with the encoder ID's ToString form.
        /// </summary>
        [XmlAttribute("ID")]
        public string ID;
        [XmlAttribute("NM")]
        public string Name;
        /// <summary>
        /// Running state of the encoder.
        /// </summary>
        [XmlAttribute("ST")]
        public RecordingItemState Status;
        /// <summary>
        /// Recording mode.
        /// </summary>
        [XmlAttribute("RM")]
        public Engine.Settings.MI2EncoderRecordingMode RecordingMode;
        /// <summary>
        /// Indicates whether the info included profile info.
        /// </summary>
        [XmlAttribute("IP")]
        public int IncludesProfiles;
        /// <summary>
        /// Indicates whether the encoder has its schedules enabled.
        /// </summary>
        [XmlAttribute("SCHE")]
        public bool IsSchedulerEnabled;
        /// <summary>
        /// Indicates whether the encoder is streaming.
        /// </summary>
        [XmlAttribute("STRME")]
        public bool IsStreaming;
        /// <summary>
        /// Indicates what is the source for streaming.
        /// </summary>
        [XmlAttribute("STRMO")]
        public string StreamingOrigin;
        /// <summary>
        /// Indicates where streaming stream will be sent.
        /// </summary>
        [XmlAttribute("STRMD")]
        public string StreamingDestination;
        /// <summary>
        /// Port used for streaming.
        /// </summary>
        [XmlAttribute("STRMP")]
        public int StreamingPort;
        /// <summary>
        /// Protocol used.
        /// </summary>
        [XmlAttribute("STRMPR")]
        public string StreamingProtocol = StreamingProtocols.UDP;
        /// <summary>
        /// Width of video.
        /// </summary>
        [XmlAttribute("VW")]
        public int VideoWidth;
        /// <summary>
        /// Height of video.
        /// </summary>
        [XmlAttribute("VH")]
        public int VideoHeight;
        /// <summary>
        /// Indicates if a video signal exists.
        /// </summary>
        [XmlAttribute("VS")]
        public bool VideoSignalExists;
        /// <summary>
        /// Indicates if an audio signal exists.
        /// </summary>
        [XmlAttribute("AS")]
        public bool AudioSignalExists;
        /// <summary>
        /// Task Name.
        /// </summary>
        [XmlAttribute("TNM")]
        public string TaskName;
        /// <summary>
        /// Source Frame Rate.
        /// </summary>
        [XmlAttribute("SFR")]
        public double SourceFrameRate;
        /// <summary>
        /// Source Type.
        /// </summary>
        [XmlAttribute("STYPE")]
        public string SourceType;
        /// <summary>
        /// Encoder's current statisctics.
        /// </summary>
        [XmlIgnore]
        public CompressionStatisticsInfo Statistics;
        /// <summary>
        /// List of profiles.
        /// </summary>
        public ProfileListInfo Profiles;

        /// <summary>
        /// Constructor. Necessary for XML serialization.
        /// </summary>
        public EncoderItemInfo()
        {
            // Unknown stays the status of any instance built without an encoder, including ones
            // created during deserialization.
            Status = RecordingItemState.Unknown;
            // Profiles starts as an empty list, so callers can enumerate it without a null check.
            // The live constructor replaces it only when addProfiles is true.
            Profiles = new ProfileListInfo();
        }
        /// <summary>
        /// Constructor with all members set.
        /// </summary>
        /// <param name="enc">Encoder instance.</param>
        /// <param name="addProfiles">Indicates whether to add List of Profiles.</param>
        public EncoderItemInfo(IIngestEncoder enc, bool addProfiles)
            : this()
        {
            // The chained this() call has already set Status to Unknown and Profiles to an empty
            // list before these assignments run.
            this.ID = enc.ID.ToString();
            this.Name = enc.Name;
            this.Status = ConvertEncoderState(enc.EncoderState);
            this.RecordingMode = enc.Mode;
            // Sent as 1 or 0 so a receiver can tell an empty Profiles list that was not requested
            // from an encoder that really has no profiles.
            this.IncludesProfiles = addProfiles ? 1 : 0;
            // An encoder without a scheduler reports false instead of failing.
            this.IsSchedulerEnabled = enc.Scheduler != null ? enc.Scheduler.Enabled : false;
            // TaskName is null when no scheduled task is running, and XmlSerializer then omits the
            // TNM attribute.
            this.TaskName = enc.RunningScheduleTask?.Name;
            this.IsStreaming = enc.Streaming;
            // Streaming details are only read when the encoder reports streaming. IsStreaming is
            // cleared below when compressed settings cannot supply them, so the flag and the
            // details stay consistent.
            if (this.IsStreaming)
            {
                if (enc.StreamSettings.StreamingType == Engine.Settings.EncoderStreamingType.Compressed)
                {
                    var ml = enc.StreamSettings.Compressed;
                    if (ml != null)
                    {
                        // The as-cast yields null for any other settings type, and the encoder is
                        // then reported as not streaming.
                        var fs = ml.FormatSettings as Engine.Settings.MIConfigurableSettings;
                        if (fs == null)
                            this.IsStreaming = false;
                        else
                        {
                            // Each value is read by section and key and cast to string.
                            // StreamingProtocol loses its UDP default here even if the read
                            // returns null.
                            this.StreamingProtocol = (string)fs.GetValue("Action", "Type");
                            this.StreamingOrigin = (string)fs.GetValue("Stream", "Url");
                            this.StreamingDestination = (string)fs.GetValue("Stream", "UrlMonitor");
                            // TryParse sets StreamingPort to 0 when the port text is missing or
                            // not a number.
                            Int32.TryParse((string)fs.GetValue("Stream", "Port"), out this.StreamingPort);
                        }
                    }
                    else
                        this.IsStreaming = false;
                }
                else if (this.IsStreaming && enc.StreamSettings.StreamingType == Engine.Settings.EncoderStreamingType.WebRTC)
                {
                    // The WebRTC branch overrides the UDP default protocol. Origin and port stay
                    // at their defaults.
                    this.StreamingProtocol = MLIntegration.Enums.MIFormat.WebRTC;
                    // StreamingDestination starts as null, and string concatenation treats null as
                    // empty. Signalling server S, room R and name N therefore give "S,R,N".
                    this.StreamingDestination += enc.StreamSettings.WebRTC.SignallingServer + ",";
                    this.StreamingDestination += enc.StreamSettings.WebRTC.Room + ",";
                    this.StreamingDestination += enc.StreamSettings.WebRTC.Name;
                }
            }
            this.VideoWidth = enc.VideoDimension.Width;
            this.VideoHeight = enc.VideoDimension.Height;
            this.VideoSignalExists = enc.VideoSignalStatus == SignalStatus.Exists;
            this.AudioSignalExists = enc.AudioSignalStatus == SignalStatus.Exists;
            // The rate is scaled by 100 and truncated through the int cast before being stored as
            // a double. For example, 25 becomes 2500 and 12.345 becomes 1234, so receivers must
            // divide by 100.
            this.SourceFrameRate = (int)(enc.SourceFrameRate * 100d);
            this.SourceType = enc.NativeFriendlyName;

            // Profiles are built only on request because each one reads settings from every
            // profile of the encoder.
            if (addProfiles)
                this.Profiles = new ProfileListInfo(enc);
        }

        /// <summary>
        /// Converts encoder state information from Library to MIEncoder.
        /// </summary>
        /// <param name="encState">Encoder status to convert.</param>
        /// <returns>Converted state.</returns>
        internal static RecordingItemState ConvertEncoderState(IngestCoreLib._MIEncoderState encState)
        {
            // The library states fold into four response states. Splitting and Runned count as
            // Running, None and Preparing as Unknown, the pause states as Paused, and the listed
            // reset, stop, prepare and run states plus any unlisted value as Stopped.
            switch (encState)
            {
                case IngestCoreLib._MIEncoderState.ES_Splitting:
                case IngestCoreLib._MIEncoderState.ES_Runned:
                    return RecordingItemState.Running;
                case IngestCoreLib._MIEncoderState.ES_Reset:
                case IngestCoreLib._MIEncoderState.ES_Stopped:
                case IngestCoreLib._MIEncoderState.ES_Prepared:
                case IngestCoreLib._MIEncoderState.ES_Resetting:
                case IngestCoreLib._MIEncoderState.ES_Running:
                case IngestCoreLib._MIEncoderState.ES_Stopping:
                    return RecordingItemState.Stopped;
                case IngestCoreLib._MIEncoderState.ES_Pausing:
                case IngestCoreLib._MIEncoderState.ES_Paused:
                    return RecordingItemState.Paused;
                case IngestCoreLib._MIEncoderState.ES_None:
                case IngestCoreLib._MIEncoderState.ES_Preparing:
                    return RecordingItemState.Unknown;
                default:
                    return RecordingItemState.Stopped;
            }
        }
    }
    /// <summary>
    /// List of Encoders.
    /// </summary>
    [XmlRoot("ENCLS")]
    public class EncoderListInfo : List<EncoderItemInfo>
    {

    }

    /// <summary>
    /// Profile item info for sending remote request responses.
    /// </summary>
    [XmlRoot("PRF")]
    public class ProfileItemInfo
    {
        [XmlAttribute("ID")]
        public string ID;
        [XmlAttribute("OWID")]
        public string OwnerEncoderID;
        [XmlAttribute("NM")]
        public string Name;
        [XmlAttribute("ST")]
        public RecordingItemState Status;
        [XmlAttribute("CFP")]
        public string ActiveFilePath;

        [XmlAttribute("OFDN")]
        public string OutputFolderName;
        [XmlAttribute("OFN")]
        public string OutputFileName;
        [XmlAttribute("TN")]
        public string TapeName;
        [XmlAttribute("SU")]
        public string StreamURL;


        /// <summary>
        /// Constructor. Required for XML serialization.
        /// </summary>
        public ProfileItemInfo()
        {
            // A profile defaults to Stopped rather than Unknown. It keeps this status when no
            // plugin compression is present.
            this.Status = RecordingItemState.Stopped;
        }
        /// <summary>
        /// Constructor with member parameters.
        /// </summary>
        /// <param name="prof">Profile instance.</param>
        public ProfileItemInfo(IIngestProfile prof) :
            this()
        {
            this.ID = prof.ID;
            // The profile must have a non-null Encoder, because its ID is read without a check.
            this.OwnerEncoderID = prof.Encoder.ID.ToString();
            // Name stays null, and the NM attribute is omitted, when the profile has no
            // compression.
            if (prof.Compression != null)
                this.Name = prof.Compression.Name;
            if (prof.EncoderPluginCompression != null)
            {
                // The profile status comes from the plugin compression state through the same
                // mapping used for encoders.
                var state = EncoderItemInfo.ConvertEncoderState(prof.EncoderPluginCompression.CompressionState);
                if (state == RecordingItemState.Unknown) // Just fix, because part of system expects not to have unknown state
                    state = RecordingItemState.Stopped;

                this.Status = state;
            }
            this.ActiveFilePath = prof.CreatedFilename;
            // This chain reads Output, Settings and Folder with no null checks, so each must be
            // set on every profile passed in.
            this.OutputFolderName = prof.Output.Settings.Folder.Folder;
            this.OutputFileName = prof.Output.Settings.Filename;

            // The compression format is turned into its enum name so that it can be matched by
            // substring. It becomes an empty string when the profile has no compression.
            var MIformat = prof.Compression != null ? ((IngestCoreLib._MIFormat)prof.Compression.Format).ToString() : string.Empty;
            // The tape name is only looked up for timecode-wrap formats. A null result is turned
            // into an empty string so that the TN attribute is still written.
            if (MIformat.ToString().Contains(MLIntegration.Enums.MIFormat.TimecodeWrap))
            {
                this.TapeName = prof.GetStringCompressionParameterWithoutLoadConfig("Action", "TapeName");
                if (TapeName == null)
                    TapeName = "";
            }
            // This check is independent of the timecode-wrap check above. A format name that
            // matches both fills both TapeName and StreamURL.
            if (MIformat.ToString().Contains(MLIntegration.Enums.MIFormat.RTMP) ||
                MIformat.ToString().Contains(MLIntegration.Enums.MIFormat.SRT) ||
                MIformat.ToString().Contains(MLIntegration.Enums.MIFormat.WebRTC) ||
                MIformat.ToString().Contains(MLIntegration.Enums.MIFormat.NDI)
                )
            {
                // StreamURL reads the same Stream/Url key that the encoder constructor reads from
                // its streaming settings. A null result becomes an empty string.
                this.StreamURL = prof.GetStringCompressionParameterWithoutLoadConfig("Stream", "Url");
                if (StreamURL == null)
                    StreamURL = "";
            }

        }
    }
    /// <summary>
    /// List of Profiles.
    /// </summary>
    [XmlRoot("PRFLS")]
    public class ProfileListInfo : List<ProfileItemInfo>
    {
        /// <summary>
        /// Constructor. Required for XML serialization.
        /// </summary>
        public ProfileListInfo() { }
        /// <summary>
        /// Constructor with member parameters.
        /// </summary>
        /// <param name="enc">Encoder instance.</param>
        public ProfileListInfo(IIngestEncoder enc)
        {
            // A null or empty profile array leaves the list empty. Otherwise items keep the
            // encoder's profile order.
            var profiles = enc.Profiles;
            if (profiles == null || profiles.Length == 0)
                return;

            foreach (var profile in profiles)
            {
                var item = new ProfileItemInfo(profile);
                Add(item);
            }
        }
    }

    /// <summary>
    /// Statistics info for sending remote request responses.
    /// </summary>
    [XmlRoot("CStInf")]
    public class CompressionStatisticsInfo
    {
        /// <summary>
        /// Encoder ID for which this statistic is retrieved.
        /// </summary>
        private string m_encId;
        [XmlAttribute("EID")]
        public string EncoderID
        {
            get { return m_encId; }
            set { m_encId = value; }
        }
        /// <summary>
        /// Profile ID for which this statistic is retrieved.
        /// </summary>
        private string m_prfId;
        [XmlAttribute("PID")]
        public string ProfileID
        {
            get { return m_prfId; }
            set { m_prfId = value; }
        }
        /// <summary>
        /// Buffer and Dropped are unsigned counters copied as given by the constructor's caller.
        /// </summary>
        private uint m_buffer;
        [XmlAttribute("B")]
        public uint Buffer
        {
            get { return m_buffer; }
            set { m_buffer = value; }
        }
        private uint m_dropped;
        [XmlAttribute("DP")]
        public uint Dropped
        {
            get { return m_dropped; }
            set { m_dropped = value; }
        }
        private Int64 m_duration;
        [XmlAttribute("DR")]
        public Int64 Duration
        {
            get { return m_duration; }
            set { m_duration = value; }
        }
        /// <summary>
        /// PPM is not serialized directly. It travels as the semicolon-joined PPM attribute through
        /// PPMString.
        /// </summary>
        [XmlIgnore]
        public Int32[] PPM;
        [XmlAttribute("PPM")]
        public string PPMString
        {
            get
            {
                // Returning null makes XmlSerializer omit the PPM attribute when there are no
                // values.
                if (PPM == null || PPM.Length == 0)
                    return null;
                // The initial capacity assumes about three characters per value. The builder grows
                // if values are longer.
                StringBuilder sb = new StringBuilder(PPM.Length * 3);
                for (int i = 0; i < PPM.Length; i++)
                {
                    sb.Append(PPM[i].ToString());
                    sb.Append(';');
                }

                // This removes the trailing separator, so {5, -3, 12} becomes "5;-3;12".
                sb.Remove(sb.Length - 1, 1);

                return sb.ToString();
            }
            // The setter ignores the incoming text. On deserialization PPM therefore stays null,
            // and only serialization uses this property.
            set
            {
            }

        }


        /// <summary>
        /// Timecode items are written inline as repeated T elements with no wrapper element.
        /// </summary>
        [XmlElement("T")]
        public List<EncoderTCInfoItem> TcList;

        /// <summary>
        /// Constructor all members required for XML serialization.
        /// </summary>
        public CompressionStatisticsInfo() { }
        /// <summary>
        /// Constructor with parameters.
        /// </summary>
        /// <param name="enc">Encoder ID.</param>
        /// <param name="prf">Profile ID.</param>
        /// <param name="buff">Buffer amount.</param>
        /// <param name="drop">Dropped amount.</param>
        public CompressionStatisticsInfo(string enc, string prf, uint buff, uint drop, Int64 dur, Int32[] ppm, List<EncoderTCInfoItem> tcList)
        {
            // The ppm array and tcList are stored by reference, so later changes to them by the
            // caller show up in this object.
            this.EncoderID = enc;
            this.ProfileID = prf;
            this.Buffer = buff;
            this.Dropped = drop;
            this.Duration = dur;
            this.PPM = ppm;
            this.TcList = tcList;
        }
    }

    /// <summary>
    /// ControlledAppInfo carries the controlled application's name, version, process ID and
    /// executable name as short attributes.
    /// </summary>
    [XmlRoot("ApIn")]
    public class ControlledAppInfo
    {
        [XmlAttribute("N")]
        public string Name;
        [XmlAttribute("V")]
        public string Version;
        [XmlAttribute("PID")]
        public Int32 PID;
        [XmlAttribute("EXN")]
        public string ExecutableName;
    }

    /// <summary>
    /// Schedule Item.
    /// </summary>
    public class ScheduleItem
    {
        /// <summary>
        /// ScheduleItem has no XmlRoot and no attribute names, so every attribute takes its field
        /// or property name as written.
        /// </summary>
        [XmlAttribute]
        public string TaskGUID;
        [XmlAttribute]
        public RecordTimeOptionTypes RecordTimeOption;
        [XmlAttribute]
        public RecordEndOptionTypes RecordEndOption;
        private TaskRepetitionType m_repetitionType;
        [XmlAttribute]
        public TaskRepetitionType RepetitionType
        {
            get { return m_repetitionType; }
            set { m_repetitionType = value; }
        }
        /// <summary>
        /// Times and durations are carried as long tick counts rather than DateTime or TimeSpan
        /// values.
        /// </summary>
        [XmlAttribute]
        public long StartTicks;
        [XmlAttribute]
        public long StopTicks;
        [XmlAttribute]
        public long DurationTicks;
        [XmlAttribute]
        public int SuccessCount;
        [XmlAttribute]
        public int FailureCount;
        [XmlAttribute]
        public int Count;
        private TaskDays m_enabledDays;
        [XmlAttribute]
        public TaskDays EnabledDays
        {
            get { return m_enabledDays; }
            set { m_enabledDays = value; }
        }
        [XmlAttribute]
        public long OffsetTicks;
        [XmlAttribute]
        public long NextStartTicks;
        [XmlAttribute]
        public long NextStopTicks;
        [XmlAttribute]
        public string Name;
        [XmlAttribute]
        public int RemainingCount;
        [XmlAttribute]
        public bool IsLifeOver;
        [XmlAttribute]
        public bool IsActive;

        /// <summary>
        /// StartParameters and Output are written as child elements named after their fields.
        /// </summary>
        [XmlElement]
        public EncoderParameters StartParameters;
        [XmlElement]
        public OutputParameters Output;
        /// <summary>
        /// PreOperations is wrapped in a PreOperations element with one Operation element per item.
        /// </summary>
        [XmlArray("PreOperations")]
        [XmlArrayItem("Operation")]
        public List<Engine.Extensibility.MI2PluginOperation> PreOperations;
        /// <summary>
        /// PostOperations has no Xml attributes, so it uses the default wrapper and item names.
        /// </summary>
        public List<Engine.Extensibility.MI2PluginOperation> PostOperations;
    }

    /// <summary>
    /// EncoderTCList is the root list of per-encoder timecode info, written under the ETCL element.
    /// </summary>
    [XmlRoot("ETCL")]
    public class EncoderTCList : List<EncoderTCInfo>
    {

    }
    /// <summary>
    /// EncoderTCInfo pairs an encoder ID and state with its latest timecode readings.
    /// </summary>
    public class EncoderTCInfo
    {
        [XmlAttribute("ID")]
        public string ID;
        [XmlAttribute("S")]
        public RecordingItemState State;
        /// <summary>
        /// Each reading is an inline T element, which does not clash with the T attribute inside
        /// EncoderTCInfoItem.
        /// </summary>
        [XmlElement("T")]
        public List<EncoderTCInfoItem> TcList;
    }
    public class EncoderTCInfoItem
    {
        /// <summary>
        /// TCType names which time source produced the reading.
        /// </summary>
        [XmlAttribute("T")]
        public TimeSourcesType TCType;
        /// <summary>
        /// LastValue and ReadTime are kept as raw Int64 values, with no conversion here.
        /// </summary>
        [XmlAttribute("V")]
        public Int64 LastValue;
        [XmlAttribute("R")]
        public Int64 ReadTime;
    }

    //
    // Matrix Switcher
    //
    public class SwitcherPresetInfo
    {
        // Keys of the command parameters that name a switcher, its preset and a take's points.
        public const string SWITCHERNAME = "SwitcherName";
        /// <summary>
        /// PRESENTNAME holds the key "PresetName" despite the constant's spelling, so lookups must
        /// use the constant.
        /// </summary>
        public const string PRESENTNAME = "PresetName";
        public const string SOURCE = "Source";
        public const string DESTINATION = "Destination";

        /// <summary>
        /// These properties carry no Xml attributes, so they serialize as child elements named
        /// after the properties.
        /// </summary>
        private string m_switcherName;
        public string SwitcherName
        {
            get { return m_switcherName; }
            set { m_switcherName = value; }
        }
        private string m_presetName;
        public string PresetName
        {
            get { return m_presetName; }
            set { m_presetName = value; }
        }
        private string m_direction;
        public string Direction
        {
            get { return m_direction; }
            set { m_direction = value; }
        }
        private string m_rangeOption;
        public string RangeOption
        {
            get { return m_rangeOption; }
            set { m_rangeOption = value; }
        }
        private int m_count;
        public int Count
        {
            get { return m_count; }
            set { m_count = value; }
        }
        private int m_rangeStart;
        public int RangeStart
        {
            get { return m_rangeStart; }
            set { m_rangeStart = value; }
        }
        private int m_rangeEnd;
        public int RangeEnd
        {
            get { return m_rangeEnd; }
            set { m_rangeEnd = value; }
        }
        /// <summary>
        /// The list has no initializer and stays null until it is assigned.
        /// </summary>
        private List<MatrixIOPointInfo> m_selections;
        /// <summary>
        /// Each selected point is written as an Item element inside a Selection wrapper.
        /// </summary>
        [XmlArrayItem("Item")]
        public List<MatrixIOPointInfo> Selection
        {
            get { return m_selections; }
            set { m_selections = value; }
        }
    }
    public class MatrixIOPointInfo
    {
        /// <summary>
        /// A matrix point is identified by its number and name, both written as attributes.
        /// </summary>
        [XmlAttribute]
        public int Number;
        [XmlAttribute]
        public string Name;
    }
}
