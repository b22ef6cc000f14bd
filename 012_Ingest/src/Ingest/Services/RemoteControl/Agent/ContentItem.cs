/*
 * Wraps one object with a type key so it can travel as a single XML attribute. Reading
 * ContentString serializes the held object on every call. Writing it resolves a Type from
 * ContentType and deserializes into the object, so ContentType has to be assigned first.
 */
using System;
using Engine.Utility;
using System.Xml.Serialization;

namespace Ingest.Services.RemoteControl.Agent
{
    [System.Xml.Serialization.XmlRoot("CI")]
    public class ContentItem
    {
        public ContentItem()
        { }
        public ContentItem(string contType, object content)
        {
            this.ContentType = contType;
            this.Content = content;
        }
        [XmlAttribute("CT")]
        public string ContentType;
        private object m_Content = null;
        [XmlAttribute("CS")]
        public string ContentString
        {
            get
            {
                if (m_Content == null)
                    return null;

                string strDat = ObmenoSerializationHelper.SerializeToXML(m_Content, true);
                return strDat;
            }
            set
            {
                // Null or empty input is kept as it is rather than deserialized, so Content then
                // holds that string or null.
                if(string.IsNullOrEmpty(value))
                {
                    m_Content = value;
                    return;
                }

                Type type = MI2WatcherMessageItem.GetObjectType(this.ContentType);
                // When no type is found, the previous content is left untouched.
                if (type == null)
                    return;

                m_Content = ObmenoSerializationHelper.DeserializeXML(value, type, true);
            }
        }

        [XmlIgnore]
        public object Content
        {
            get { return m_Content; }
            set { m_Content = value; }
        }        
    }
}
