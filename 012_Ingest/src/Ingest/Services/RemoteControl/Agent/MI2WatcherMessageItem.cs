/*
 * Models one agent message and its XML wire form: a Msg element whose attributes carry IDs, the
 * message kind, the command and event names, the encoder and profile IDs, a content type name and
 * a sender number, and whose CS child carries the payload. Custom ReadXml and WriteXml produce
 * that form. ContentString converts between the typed Content object and XML text using the CTT
 * name resolved by GetObjectType, so the content type must be known before the payload is read.
 * DecodeMessage splits a string holding several concatenated messages and deserializes each one,
 * and FromEvent builds an event message from an MI2WatcherEventItem.
 */
using Engine.Utility;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Ingest.Services.RemoteControl.Agent
{
    /// <summary>
    /// The root name "Msg" is the prefix DecodeMessage checks for. ReadXml and WriteXml hard-code
    /// the same attribute names as the attributes on the properties below, so a rename has to
    /// change both places.
    /// </summary>
    [XmlRoot("Msg")]
    public class MI2WatcherMessageItem : IXmlSerializable
    {
        #region Wire names
        // Frame of every message the agent writes to the pipe.
        public const string CMD_BEGIN = "<CMD>";
        public const string CMD_END = "</CMD>";

        // Content types (CTT): the type names GetObjectType reads back.
        public const string NODATA = "NONE";
        /// <summary>
        /// Equals typeof(string).ToString(), which is also the default of m_ContentType. Under this
        /// name a string Content is XML-serialized; under any other name a string Content is sent
        /// unchanged (see ContentString).
        /// </summary>
        public const string STRINGDATA = "System.String";
        public const string BOOLEANDATA = "System.Boolean";
        public const string ENCODER = "Ingest.Services.RemoteControl.Agent.EncoderItemInfo";
        public const string ENCODERLIST = "Ingest.Services.RemoteControl.Agent.EncoderListInfo";
        public const string PROFILE = "Ingest.Services.RemoteControl.Agent.ProfileItemInfo";
        public const string APPLICATIONINFO = "Ingest.Services.RemoteControl.Agent.ControlledAppInfo";
        /// <summary>
        /// Generic names use the Type.ToString() form, with a backtick, the arity and the type
        /// arguments in square brackets, because GetObjectType matches on exactly that text.
        /// </summary>
        public const string STATISTICS = "System.Collections.Generic.List`1[Ingest.Services.RemoteControl.Agent.CompressionStatisticsInfo]";
        public const string MULTICONTENT = "Ingest.Services.RemoteControl.Agent.MultiContentList";
        public const string COMMANDPARAMETERS = "Ingest.Services.RemoteControl.Agent.CommandParameterList";
        public const string SCHEDULEITEM = "Ingest.Services.RemoteControl.Agent.ScheduleItem";
        public const string SCHEDULELIST = "System.Collections.Generic.List`1[Ingest.Services.RemoteControl.Agent.ScheduleItem]";
        public const string PROJECTLIST = "System.Collections.Generic.List`1[System.String]";
        public const string COMMANDRESULT = "Ingest.Services.RemoteControl.Agent.CommandExecutionResult";
        public const string TC_LIST = "Ingest.Services.RemoteControl.Agent.EncoderTCList";
        public const string SWITCHERPRESENT = "Ingest.Services.RemoteControl.Agent.SwitcherPresetInfo";
        public const string LICENSEINFO = "Ingest.Services.RemoteControl.Agent.LicenseInfo";
        /// <summary>
        /// These three names resolve to types in the MLIntegration namespace rather than in this
        /// one.
        /// </summary>
        public const string METADATALIST = "MLIntegration.MLMetadata";
        public const string METADATAITEM = "MLIntegration.MLMetadataItem";
        public const string METADATAFIELDINFOLIST = "MLIntegration.MLFieldCollection";
        public const string RECORDLIST = "Ingest.Services.RemoteControl.Agent.FileRecordList";
        public const string AVAILABLEPROFILELIST = "Ingest.Services.RemoteControl.Agent.EncodingProfileList";

        // Keys of command parameters.
        public const string KEY_TIMESOURCE_FLAG = "TimeSourceFlag";
        public const string KEY_TIMESOURCE_VALUE = "TimeSourceValue";
        public const string RECORD_LIST_FETCH_HOURS = "RecordListFetchHours";
        public const string PREFEREDINPUTNAME = "PreferedInputName";
        public const string PREFEREDINPUTNAME_PRESENTERVIDEO = "PresenterVideo";

        // Commands (CT): the wire strings of MI2WatcherCommandType.
        public const string COMMAND_ENCODERLIST = MI2WatcherCommandType.SendAllEncoders;
        public const string COMMAND_ENCODER_INFO = MI2WatcherCommandType.SendEncoder;
        public const string COMMAND_PROFILE_INFO = MI2WatcherCommandType.SendProfile;
        public const string COMMAND_ENCODER_RESTART = MI2WatcherCommandType.RestartEncoder;
        public const string COMMAND_PROFILE_RESTART = MI2WatcherCommandType.RestartProfile;
        public const string COMMAND_ALL_ENCODERS_START = MI2WatcherCommandType.StartAllEncoders;
        public const string COMMAND_ALL_ENCODERS_STOP = MI2WatcherCommandType.StopAllEncoders;
        public const string COMMAND_ALL_ENCODERS_PAUSE = MI2WatcherCommandType.PauseAllEncoders;
        public const string COMMAND_ALL_ENCODERS_SPLIT = MI2WatcherCommandType.SplitAllEncoders;
        public const string COMMAND_ALL_ENCODERS_START_SYNC = MI2WatcherCommandType.StartAllEncodersSync;
        public const string COMMAND_ALL_ENCODERS_STOP_SYNC = MI2WatcherCommandType.StopAllEncodersSync;
        public const string COMMAND_ALL_ENCODERS_PAUSE_SYNC = MI2WatcherCommandType.PauseAllEncodersSync;
        public const string COMMAND_ALL_ENCODERS_SPLIT_SYNC = MI2WatcherCommandType.SplitAllEncodersSync;
        public const string COMMAND_PROJECT_LOAD = MI2WatcherCommandType.LoadProject;
        public const string COMMAND_PROJECT_LIST = MI2WatcherCommandType.SendProjectList;
        public const string COMMAND_ENCODER_REMOVE = MI2WatcherCommandType.RemoveEncoder;
        public const string COMMAND_ENCODER_START = MI2WatcherCommandType.StartEncoder;
        public const string COMMAND_ENCODER_STOP = MI2WatcherCommandType.StopEncoder;
        public const string COMMAND_ENCODER_PAUSE = MI2WatcherCommandType.PauseEncoder;
        public const string COMMAND_ENCODER_SPLIT = MI2WatcherCommandType.SplitEncoder;
        public const string COMMAND_ENCODER_START_AT = MI2WatcherCommandType.EncoderStartAt;
        public const string COMMAND_ENCODER_STOP_AT = MI2WatcherCommandType.EncoderStopAt;
        public const string COMMAND_ENCODER_PAUSE_AT = MI2WatcherCommandType.EncoderPauseAt;
        public const string COMMAND_ENCODER_SPLIT_AT = MI2WatcherCommandType.EncoderSplitAt;
        public const string COMMAND_PROFILE_ADD = MI2WatcherCommandType.AddProfile;
        public const string COMMAND_PROFILE_REMOVE = MI2WatcherCommandType.RemoveProfile;
        public const string COMMAND_PROFILE_START = MI2WatcherCommandType.StartProfile;
        public const string COMMAND_PROFILE_STOP = MI2WatcherCommandType.StopProfile;
        public const string COMMAND_PROFILE_PAUSE = MI2WatcherCommandType.PauseProfile;
        public const string COMMAND_PROFILE_SPLIT = MI2WatcherCommandType.SplitProfile;
        public const string COMMAND_APPLICATION_INFO = MI2WatcherCommandType.SendAppInfo;
        public const string COMMAND_STATISTICS = MI2WatcherCommandType.SendStatistics;
        public const string COMMAND_ENCODER_STATISTICS = MI2WatcherCommandType.SendEncoderStatistics;
        public const string COMMAND_TAKESNAPSHOT = MI2WatcherCommandType.TakeSnapshot;
        public const string COMMAND_SCHEDULE_GET = MI2WatcherCommandType.SendScheduleList;
        public const string COMMAND_SCHEDULE_ADD = MI2WatcherCommandType.AddScheduleItem;
        public const string COMMAND_SCHEDULE_REMOVE = MI2WatcherCommandType.RemoveScheduleItem;
        public const string COMMAND_SCHEDULE_MODIFY = MI2WatcherCommandType.EditScheduleItem;
        public const string COMMAND_SCHEDULE_MODE = MI2WatcherCommandType.SetEncoderState;
        public const string COMMAND_SCHEDULE_CHECK = MI2WatcherCommandType.CheckSchedulerTask;
        public const string COMMAND_SET_SCHEDULER_ENABLED = MI2WatcherCommandType.SetSchedulerEnability;
        public const string COMMAND_CHANGE_ENCODER_FOLDER = MI2WatcherCommandType.SetEncoderOutputFolder;
        public const string COMMAND_CHANGE_PROFILE_FOLDER = MI2WatcherCommandType.SetProfileOutputFolder;
        public const string COMMAND_CHANGE_ENCODER_FILE = MI2WatcherCommandType.SetEncoderOutputFile;
        public const string COMMAND_CHANGE_PROFILE_FILE = MI2WatcherCommandType.SetProfileOutputFile;
        public const string COMMAND_CHANGE_ENCODER_TAPE_NAME = MI2WatcherCommandType.SetEncoderTapeName;
        public const string COMMAND_CHANGE_PROFILE_TAPE_NAME = MI2WatcherCommandType.SetProfileTapeName;
        public const string COMMAND_PREVIEW_ENABLE = MI2WatcherCommandType.EnableEncoderPreview;
        public const string COMMAND_PREVIEW_DISABLE = MI2WatcherCommandType.DisableEncoderPreview;
        public const string COMMAND_TCSOURCE_LIST = MI2WatcherCommandType.SendTCTypesAndValues;
        public const string COMMAND_ENCODER_FRAME = MI2WatcherCommandType.GrabEncoderFrame;
        public const string COMMAND_UNIVERSAL_STREAM_SOURCE_SET = MI2WatcherCommandType.SetUniversalStreamSource;
        public const string COMMAND_UNIVERSAL_STREAM_SOURCE_DISCONNECT = MI2WatcherCommandType.DisconnectUniversalStreamSource;
        public const string COMMAND_GET_SWITCHER_INPUT_LIST = MI2WatcherCommandType.GetSwitcherInputs;
        public const string COMMAND_GET_SWITCHER_OUTPUT_LIST = MI2WatcherCommandType.GetSwitcherOutputs;
        public const string COMMAND_SWITCHER_TAKE = MI2WatcherCommandType.SwitcherTake;
        public const string COMMAND_LOADLICENSE = MI2WatcherCommandType.GetLicenseInfo;
        public const string COMMAND_SETSTREAMENABLED = MI2WatcherCommandType.SetStreamEnabled;
        public const string COMMAND_SETSTREAMURL = MI2WatcherCommandType.SetProfileStreamURL;
        public const string COMMAND_ENCODER_FILE_LIST = MI2WatcherCommandType.SendFileList;
        public const string COMMAND_METADATA_FIELD_GET_ALL = MI2WatcherCommandType.GetFields;
        public const string COMMAND_METADATA_GET_ALL = MI2WatcherCommandType.GetAllMetadata;
        public const string COMMAND_METADATA_ADD = MI2WatcherCommandType.AddMetadata;
        public const string COMMAND_METADATA_UPDATE = MI2WatcherCommandType.UpdateMetadata;
        public const string COMMAND_METADATA_REMOVE = MI2WatcherCommandType.RemoveMetadata;
        public const string COMMAND_METADATA_MARKER_ADD = MI2WatcherCommandType.AddMarker;
        public const string COMMAND_METADATA_CLEAR_ALL_MARKER = MI2WatcherCommandType.ClearMarkers;
        public const string COMMAND_AVAILABLE_PROFILES = MI2WatcherCommandType.SendAvailableProfiles;
        #endregion Wire names

        /// <summary>
        /// Written as the ID attribute only when not null. ReadXml keeps the current value when the
        /// attribute is absent.
        /// </summary>
        private string m_ID = null;

        [XmlAttribute]
        public string ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }

        private string m_RelatedID = null;

        /// <summary>
        /// Same rules as ID: it is left out of the output when null and is kept on read when the
        /// attribute is absent.
        /// </summary>
        [XmlAttribute("RID")]
        public string RelatedID
        {
            get { return m_RelatedID; }
            set { m_RelatedID = value; }
        }

        /// <summary>
        /// Defaults to Event, which FromEvent also sets. It is always written as MT and is required
        /// when reading.
        /// </summary>
        private MI2WatcherMessageType m_MessageType = MI2WatcherMessageType.Event;

        [XmlAttribute("MT")]
        public MI2WatcherMessageType MessageType
        {
            get { return m_MessageType; }
            set { m_MessageType = value; }
        }

        /// <summary>
        /// The default "NONE" equals NODATA. ReadXml overwrites it with the CT attribute, so a
        /// message read without CT ends up with null here.
        /// </summary>
        private string m_CommandType = "NONE";

        [XmlAttribute("CT")]
        public string CommandType
        {
            get { return m_CommandType; }
            set { m_CommandType = value; }
        }

        /// <summary>
        /// Same as CommandType: the default "NONE" is replaced by whatever ET holds on read,
        /// including null when ET is absent.
        /// </summary>
        private string m_EventType = "NONE";

        [XmlAttribute("ET")]
        public string EventType
        {
            get { return m_EventType; }
            set { m_EventType = value; }
        }

        /// <summary>
        /// Left out of the output when null. FromEvent fills it from the event, which gives null
        /// when the event has no source encoder.
        /// </summary>
        private string m_EncoderID = null;

        [XmlAttribute("EID")]
        public string EncoderID
        {
            get { return m_EncoderID; }
            set { m_EncoderID = value; }
        }

        /// <summary>
        /// Follows the same rules as EncoderID, with the PID attribute and the event's source
        /// profile.
        /// </summary>
        private string m_ProfileID = null;

        [XmlAttribute("PID")]
        public string ProfileID
        {
            get { return m_ProfileID; }
            set { m_ProfileID = value; }
        }

        /// <summary>
        /// Defaults to "System.String". It decides how ContentString turns Content into text and
        /// which type the CS text is deserialized into.
        /// </summary>
        private string m_ContentType = typeof(string).ToString();
        [XmlAttribute("CTT")]
        public string ContentType
        {
            get { return m_ContentType; }
            set { m_ContentType = value; }
        }

        /// <summary>
        /// Always written as SID, so the default 0 goes out as "0". On read it is parsed only when
        /// the attribute is present and non-empty.
        /// </summary>
        private int m_OriginalSenderID = 0;
        [XmlAttribute("SID")]
        public int OriginalSenderID
        {
            get { return m_OriginalSenderID; }
            set { m_OriginalSenderID = value; }
        }
        

        /// <summary>
        /// The typed payload. It is not serialized directly and reaches the wire only through
        /// ContentString.
        /// </summary>
        private object m_Content = null;

        [XmlIgnore]
        public object Content
        {
            get { return m_Content; }
            set { m_Content = value; }
        }

        [XmlElement("CS")]
        public string ContentString
        {
            // There are three cases. No payload, or a CTT of "NONE", gives null, and WriteXml then
            // writes no CS. A string payload under a non-string CTT is returned unchanged.
            // Anything else, including a string under "System.String", goes through
            // SerializeToXML.
            get
            {
                if (m_Content == null || m_ContentType == "NONE")
                {
                    return null;
                }
                else if (m_Content.GetType() == typeof(string) && ContentType!=typeof(string).ToString())
                {
                    return (string)m_Content;
                }
                else
                {
                    string s = ObmenoSerializationHelper.SerializeToXML(m_Content, true);
                    return s;
                }
            }
            // Needs ContentType to be set first, because the target type comes from
            // GetObjectType(ContentType). ReadXml assigns CTT before it assigns this property.
            set
            {
                // Null or empty text is stored as is, so Content becomes null or the empty string
                // without any type lookup.
                if (String.IsNullOrEmpty(value))
                {
                    m_Content = value;
                }
                else
                {
                    Type ttt = GetObjectType(ContentType);
                    // When the content type is "NONE", unknown or null, the text is dropped and
                    // Content keeps its previous value.
                    if (ttt == null)
                    {
                        return;
                    }

                    m_Content = ObmenoSerializationHelper.DeserializeXML(value, ttt, true);
                }
            }
        }

        /// <summary>
        /// XmlSerializer needs a parameterless constructor to create the object before calling
        /// ReadXml. FromEvent also starts from it, so every field begins at the defaults above.
        /// </summary>
        public MI2WatcherMessageItem()
        {
        }

        /// <summary>
        /// Maps a CTT string to the type used to deserialize CS. The keys are Type.ToString()
        /// forms; for example, typeof(List&lt;string&gt;).ToString() gives
        /// "System.Collections.Generic.List`1[System.String]", which matches PROJECTLIST. A null
        /// argument falls to default.
        /// </summary>
        public static Type GetObjectType(string contType)
        {
            switch (contType)
            {
                case "NONE":
                    return null;
                case "System.String":
                    return typeof(string);
                case "Ingest.Services.RemoteControl.Agent.EncoderItemInfo":
                    return typeof(EncoderItemInfo);
                case "Ingest.Services.RemoteControl.Agent.EncoderListInfo":
                    return typeof(EncoderListInfo);
                case "Ingest.Services.RemoteControl.Agent.ProfileItemInfo":
                    return typeof(ProfileItemInfo);
                // Dictionary<string, string>, System.Int32 and EncoderFrame are accepted here even
                // though no content-type constant above names them.
                case "System.Collections.Generic.Dictionary`2[System.String,System.String]":
                    return typeof(Dictionary<string, string>);
                case "Ingest.Services.RemoteControl.Agent.ControlledAppInfo":
                    return typeof(ControlledAppInfo);
                case "System.Collections.Generic.List`1[Ingest.Services.RemoteControl.Agent.CompressionStatisticsInfo]":
                    return typeof(List<CompressionStatisticsInfo>);
                case "Ingest.Services.RemoteControl.Agent.MultiContentList":
                    return typeof(MultiContentList);
                case "Ingest.Services.RemoteControl.Agent.CommandParameterList":
                    return typeof(CommandParameterList);
                case "Ingest.Services.RemoteControl.Agent.ScheduleItem":
                    return typeof(ScheduleItem);
                case "System.Collections.Generic.List`1[Ingest.Services.RemoteControl.Agent.ScheduleItem]":
                    return typeof(List<ScheduleItem>);
                case "System.Int32":
                    return typeof(int);
                case "System.Collections.Generic.List`1[System.String]":
                    return typeof(List<string>);
                case "System.Boolean":
                    return typeof(bool);
                case "Ingest.Services.RemoteControl.Agent.CommandExecutionResult":
                    return typeof(CommandExecutionResult);
                case "Ingest.Services.RemoteControl.Agent.EncoderFrame":
                    return typeof(EncoderFrame);
                case "Ingest.Services.RemoteControl.Agent.LicenseInfo":
                    return typeof(LicenseInfo);
                case "MLIntegration.MLMetadata":
                    return typeof(MLIntegration.MLMetadata);
                case "MLIntegration.MLMetadataItem":
                    return typeof(MLIntegration.MLMetadataItem);
                case "MLIntegration.MLFieldCollection":
                    return typeof(MLIntegration.MLFieldCollection);
                case "Ingest.Services.RemoteControl.Agent.FileRecordList":
                    return typeof(FileRecordList);
                case "Ingest.Services.RemoteControl.Agent.EncodingProfileList":
                    return typeof(EncodingProfileList);
                // A null result makes the ContentString setter ignore the incoming text.
                default:
                    return null;
            }
        }

        /// <summary>
        /// ev must not be null, because its members are read directly. CommandType stays "NONE" and
        /// ID, RelatedID and OriginalSenderID keep their defaults. ContentType is left at
        /// "System.String" whatever Data holds, unless the caller sets it afterwards.
        /// </summary>
        public static MI2WatcherMessageItem FromEvent(MI2WatcherEventItem ev)
        {
            MI2WatcherMessageItem msg = new MI2WatcherMessageItem();
            msg.EventType = ev.ItemType;
            msg.MessageType = MI2WatcherMessageType.Event;
            msg.EncoderID = ev.EncoderID;
            msg.ProfileID = ev.ProfileID;
            msg.Content = ev.Data;

            return msg;
        }

        /// <summary>
        /// Splits a string of one or more concatenated messages, for example "&lt;Msg
        /// ...&gt;..&lt;/Msg&gt;&lt;Msg ...&gt;..&lt;/Msg&gt;", into items. Returns null for empty
        /// input or when it does not start with "&lt;Msg " and end with "&lt;/Msg&gt;" (or "/&gt;", a
        /// message without content).
        /// </summary>
        public static MI2WatcherMessageItem[] DecodeMessage(string strMessage)
        {
            if (String.IsNullOrEmpty(strMessage))
            {
                return null;
            }

            if (!strMessage.StartsWith("<Msg "))
            {
                return null;
            }

            if (!strMessage.EndsWith("</Msg>") && !strMessage.EndsWith("/>"))
            {
                return null;
            }

            // Splitting removes the "<Msg " prefix from each part; it is put back before the
            // part is deserialized.
            string[] msgs = strMessage.Split(new string[]{ "<Msg " }, StringSplitOptions.RemoveEmptyEntries);
            if (msgs.Length == 0)
            {
                return null;
            }

            // Example: "<Msg ID="1"/>\n<Msg ID="2"/>" splits into "ID="1"/>\n" and "ID="2"/>".
            // Trim drops the newline, and each part becomes "<Msg ID=..."/>" again. A part for
            // which DeserializeXML returns null leaves a null slot, so the array has one slot per
            // part and callers must skip nulls.
            MI2WatcherMessageItem[] res = new MI2WatcherMessageItem[msgs.Length];
            for(int i = 0; i < msgs.Length; i++)
            {
                string currMsg = "<Msg " + msgs[i].Trim();
                object oo = ObmenoSerializationHelper.DeserializeXML(currMsg, typeof(MI2WatcherMessageItem), false);
                if(oo != null)
                {
                    res[i] = (MI2WatcherMessageItem)oo;
                }
            }
            return res;
        }


        /// <summary>
        /// Returning null is the usual IXmlSerializable answer; the wire layout is defined only by
        /// ReadXml and WriteXml.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// The reader is positioned on the Msg element. All attributes are read first, then the
        /// reader steps into the first child node, and that node's inner markup becomes
        /// ContentString.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            string sID = reader.GetAttribute("ID");
            if (sID != null)
            {
                m_ID = sID;
            }

            sID = reader.GetAttribute("RID");
            if (sID != null)
            {
                m_RelatedID = sID;
            }

            sID = reader.GetAttribute("MT");
            // MT is required: Enum.Parse throws when the attribute is missing or names no member
            // of MI2WatcherMessageType.
            m_MessageType = (MI2WatcherMessageType)Enum.Parse(typeof(MI2WatcherMessageType), sID);

            // These are copied even when the attribute is absent, which replaces the "NONE"
            // defaults with null.
            m_CommandType = reader.GetAttribute("CT");
            m_EventType = reader.GetAttribute("ET");

            sID = reader.GetAttribute("EID");
            if (sID != null)
            {
                m_EncoderID = sID;
            }

            sID = reader.GetAttribute("PID");
            if (sID != null)
            {
                m_ProfileID = sID;
            }

            // Must be assigned before ContentString below, because the setter resolves the payload
            // type from it. If CTT is absent, it becomes null, GetObjectType returns null, and the
            // payload is ignored.
            m_ContentType = reader.GetAttribute("CTT");

            string sOSID = reader.GetAttribute("SID");
            if (!String.IsNullOrEmpty(sOSID))
            {
                // Int32.Parse throws if SID is present but is not a valid 32-bit integer.
                m_OriginalSenderID = Int32.Parse(sOSID);
            }

            // GetAttribute calls do not move the reader; MoveToElement makes sure it sits on the
            // element itself, so that Read advances into the element's content.
            reader.MoveToElement();
            if (reader.Read())
            {
                // The first node after the start tag is expected to be CS. Its inner markup, not
                // its text value, is handed to the ContentString setter.
                ContentString = reader.ReadInnerXml();
            }
        }

        /// <summary>
        /// XmlSerializer has already written the Msg start tag. This method adds the attributes in
        /// a fixed order and then the optional CS element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            if (m_ID != null)
            {
                writer.WriteAttributeString("ID", m_ID);
            }

            if(m_RelatedID != null)
            {
                writer.WriteAttributeString("RID", m_RelatedID);
            }

            // MT, CT and ET are always written, while ID, RID, EID and PID appear only when they
            // are not null.
            writer.WriteAttributeString("MT", m_MessageType.ToString());
            writer.WriteAttributeString("CT", m_CommandType.ToString());
            writer.WriteAttributeString("ET", m_EventType.ToString());

            if (m_EncoderID != null)
            {
                writer.WriteAttributeString("EID", m_EncoderID);
            }

            if (m_ProfileID != null)
            {
                writer.WriteAttributeString("PID", m_ProfileID);
            }

            // CTT and SID are always written, so a reader always has a content type available when
            // it parses CS.
            writer.WriteAttributeString("CTT", m_ContentType.ToString());
            writer.WriteAttributeString("SID", m_OriginalSenderID.ToString());

            // ContentString is computed once here. When it is null, no CS element is written.
            // WriteElementString escapes the text, so XML payloads travel as escaped character
            // data inside CS.
            string strContent = ContentString;
            if (strContent != null)
            {
                writer.WriteElementString("CS",strContent);
            }
        }
    }
}
