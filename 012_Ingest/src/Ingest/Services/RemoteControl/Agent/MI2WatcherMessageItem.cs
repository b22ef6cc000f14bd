using Engine.Utility;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Ingest.Services.RemoteControl.Agent
{
    [XmlRoot("Msg")]
    public class MI2WatcherMessageItem : IXmlSerializable
    {

        private string m_ID = null;

        [XmlAttribute]
        public string ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }

        private string m_RelatedID = null;

        [XmlAttribute("RID")]
        public string RelatedID
        {
            get { return m_RelatedID; }
            set { m_RelatedID = value; }
        }

        private MI2WatcherMessageType m_MessageType = MI2WatcherMessageType.Event;

        [XmlAttribute("MT")]
        public MI2WatcherMessageType MessageType
        {
            get { return m_MessageType; }
            set { m_MessageType = value; }
        }

        private string m_CommandType = "NONE";

        [XmlAttribute("CT")]
        public string CommandType
        {
            get { return m_CommandType; }
            set { m_CommandType = value; }
        }

        private string m_EventType = "NONE";

        [XmlAttribute("ET")]
        public string EventType
        {
            get { return m_EventType; }
            set { m_EventType = value; }
        }

        private string m_EncoderID = null;

        [XmlAttribute("EID")]
        public string EncoderID
        {
            get { return m_EncoderID; }
            set { m_EncoderID = value; }
        }

        private string m_ProfileID = null;

        [XmlAttribute("PID")]
        public string ProfileID
        {
            get { return m_ProfileID; }
            set { m_ProfileID = value; }
        }

        private string m_ContentType = typeof(string).ToString();
        [XmlAttribute("CTT")]
        public string ContentType
        {
            get { return m_ContentType; }
            set { m_ContentType = value; }
        }

        private int m_OriginalSenderID = 0;
        [XmlAttribute("SID")]
        public int OriginalSenderID
        {
            get { return m_OriginalSenderID; }
            set { m_OriginalSenderID = value; }
        }
        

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
            get
            {
                // A content type of "NONE" suppresses the CS element even when content is set.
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
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    m_Content = value;
                }
                else
                {
                    // The CTT attribute must already be read, because it picks the type the CS
                    // text is deserialized into.
                    Type ttt = GetObjectType(ContentType);
                    if (ttt == null)
                    {
                        // Unknown or "NONE" content types leave Content unchanged rather than
                        // failing.
                        return;
                    }

                    m_Content = ObmenoSerializationHelper.DeserializeXML(value, ttt, true);
                }
            }
        }

        public MI2WatcherMessageItem()
        {
        }

        /// <summary>
        /// Maps a CTT string to the only types a received message may deserialize into. The keys
        /// are Type.ToString() forms, so renaming or moving one of these types breaks decoding
        /// until its case is updated; anything not listed yields null.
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
                case "System.Collections.Generic.Dictionary`2[System.String,System.String]":
                    return typeof(Dictionary<string, string>);
                case "Ingest.Services.RemoteControl.Agent.ControlledAppInfo":
                    return typeof(ControlledAppInfo);
                case "System.Collections.Generic.List`1[Ingest.Services.RemoteControl.Agent.CompressionStatisticsInfo]":
                    return typeof(List<CompressionStatisticsInfo>);
                case "Ingest.Services.RemoteControl.MultiContentList":
                    return typeof(MultiContentList);
                case "Ingest.Services.RemoteControl.CommandParameterList":
                    return typeof(CommandParameterList);
                case "Ingest.Services.RemoteControl.ScheduleItem":
                    return typeof(ScheduleItem);
                case "System.Collections.Generic.List`1[Ingest.Services.RemoteControl.ScheduleItem]":
                    return typeof(List<ScheduleItem>);
                case "System.Int32":
                    return typeof(int);
                case "System.Collections.Generic.List`1[System.String]":
                    return typeof(List<string>);
                case "System.Boolean":
                    return typeof(bool);
                case "Ingest.Services.RemoteControl.CommandExecutionResult":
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
                default:
                    return null;
            }
        }

        /// <summary>
        /// Events are always sent as MessageType Event with the default CommandType "NONE";
        /// ContentType stays "System.String" whatever Data holds.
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
        /// input or when it does not start with "&lt;Msg " and end with "&lt;/Msg&gt;".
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

            if (!strMessage.EndsWith("</Msg>"))
            {
                return null;
            }

            // Splitting removes the "<Msg " prefix from each part, leaving a fragment that the
            // serializer is given with false as its flag, unlike the content path.
            string[] msgs = strMessage.Split(new string[]{ "<Msg " }, StringSplitOptions.RemoveEmptyEntries);
            if (msgs.Length == 0)
            {
                return null;
            }

            // A part that fails to deserialize leaves a null slot, so callers must check each
            // element.
            MI2WatcherMessageItem[] res = new MI2WatcherMessageItem[msgs.Length];
            for(int i = 0; i < msgs.Length; i++)
            {
                string currMsg = msgs[i].Trim();
                // Cuts the trailing "</Msg>" plus one more character; 7 is one longer than the
                // closing tag.
                currMsg = currMsg.Remove(currMsg.Length - 7, 7);
                object oo = ObmenoSerializationHelper.DeserializeXML(currMsg, typeof(MI2WatcherMessageItem), false);
                if(oo != null)
                {
                    res[i] = (MI2WatcherMessageItem)oo;
                }
            }
            return res;
        }


        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// MT must be present and name an MI2WatcherMessageType, or Enum.Parse throws. CT, ET and
        /// CTT are copied even when missing, so they can become null here.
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
            m_MessageType = (MI2WatcherMessageType)Enum.Parse(typeof(MI2WatcherMessageType), sID);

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

            m_ContentType = reader.GetAttribute("CTT");

            string sOSID = reader.GetAttribute("SID");
            if (!String.IsNullOrEmpty(sOSID))
            {
                // A non-numeric SID makes Int32.Parse throw; a missing or empty one keeps the
                // previous value.
                m_OriginalSenderID = Int32.Parse(sOSID);
            }

            // Returns from the attributes to the Msg element so Read steps into its child, and the
            // inner XML of that child is then handed to ContentString.
            reader.MoveToElement();
            if (reader.Read())
            {
                ContentString = reader.ReadInnerXml();
            }
        }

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

            // MT, CT, ET, CTT and SID are always written. CT, ET and CTT throw here if they are
            // null, for example after reading a message that lacked them.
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

            writer.WriteAttributeString("CTT", m_ContentType.ToString());
            writer.WriteAttributeString("SID", m_OriginalSenderID.ToString());

            // The CS element is left out when the content is null or the content type is "NONE".
            string strContent = ContentString;
            if (strContent != null)
            {
                writer.WriteElementString("CS",strContent);
            }
        }
    }
}
