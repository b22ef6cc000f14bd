/*
 * Describes a single encoder image by width, height and base64 text, which serialize as W, H and
 * an ID element.
 */
using System.Xml.Serialization;

namespace Ingest.Services.RemoteControl.Agent
{
    public class EncoderFrame
    {
        private int m_Width = 0;
        private int m_Height = 0;
        private string m_ImageBase64Data = null;
        private object m_ImageFrame = null;

        [XmlAttribute("W")]
        public int Width
        {
            get { return m_Width; }
            set { m_Width = value; }
        }
        [XmlAttribute("H")]
        public int Height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }
        [XmlElement("ID")]
        public string ImageBase64Data
        {
            get { return m_ImageBase64Data; }
            set { m_ImageBase64Data = value; }
        }
        /// <summary>
        /// Kept only in memory: the serializer skips it, and nothing here keeps it in step with
        /// ImageBase64Data.
        /// </summary>
        [XmlIgnore]
        public object ImageFrame
        {
            get { return m_ImageFrame; }
            set { m_ImageFrame = value; }
        }
    }
}
