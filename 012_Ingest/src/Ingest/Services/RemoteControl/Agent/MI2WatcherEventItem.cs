/*
 * Describes one event raised by an encoder or profile: an item type string, the source encoder and
 * profile, and a payload object. MI2WatcherMessageItem.FromEvent copies it into a wire message,
 * using ItemType as the event type, EncoderID and ProfileID as ID strings, and Data as content.
 */
using Engine.Encoding;
using System.Xml;
using System.Xml.Serialization;

namespace Ingest.Services.RemoteControl.Agent
{
    [XmlRoot("EventItem")]
    public class MI2WatcherEventItem
    {
        private string m_ItemType = null;

        public string ItemType
        {
            get { return m_ItemType; }
            set { m_ItemType = value; }
        }

        private IIngestEncoder m_SourceEncoder = null;
        [XmlIgnore]
        public IIngestEncoder SourceEncoder
        {
            get { return m_SourceEncoder; }
        }

        private IIngestProfile m_SourceProfile = null;

        [XmlIgnore]
        public IIngestProfile SourceProfile
        {
            get { return m_SourceProfile; }
        }

        private object m_Data = null;

        [XmlElement]
        public object Data
        {
            get { return m_Data; }
            set {  }
        }

        public string EncoderID
        {
            // Null when there is no source encoder; MI2WatcherMessageItem.WriteXml then leaves out
            // the EID attribute.
            get { return m_SourceEncoder != null ? m_SourceEncoder.ID.ToString() : null; }
        }

        public string ProfileID
        {
            get { return m_SourceProfile != null ? m_SourceProfile.ID.ToString() : null; }
        }

        public MI2WatcherEventItem()
        {
        }

        /// <summary>
        /// The only place that sets the source encoder and profile.
        /// </summary>
        public MI2WatcherEventItem(string itemType, IIngestEncoder enc, IIngestProfile prof, object data)
        {
            m_ItemType = itemType;
            m_SourceEncoder = enc;
            m_SourceProfile = prof;
            m_Data = data;
        }
    }
}
