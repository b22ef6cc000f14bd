/*
 * Lists encoding profiles, each identified only by a file name carried in the FN attribute.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Ingest.Services.RemoteControl.Agent
{
    [System.Xml.Serialization.XmlRoot("EncPrf")]
    public class EncodingProfileInfo
    {
        public EncodingProfileInfo()
        {
        }
        public EncodingProfileInfo(string fileName)
        {
            this.FileName = fileName;
        }
        private string strFileName;
        [XmlAttribute("FN")]
        public string FileName
        {
            get { return strFileName; }
            set { strFileName = value; }
        }
    }

    /// <summary>
    /// XmlElement makes each profile a repeated P element directly under PrfLs, with no wrapping
    /// list element.
    /// </summary>
    [System.Xml.Serialization.XmlRoot("PrfLs")]
    public class EncodingProfileList
    {
        public EncodingProfileList()
        { 
            this.Profiles = new List<EncodingProfileInfo>();
        }
        /// <summary>
        /// Presizes the list for a known profile count.
        /// </summary>
        public EncodingProfileList(int capacity)
        {
            this.Profiles = new List<EncodingProfileInfo>(capacity);
        }
        [XmlElement("P")]
        public List<EncodingProfileInfo> Profiles;
    }
}
