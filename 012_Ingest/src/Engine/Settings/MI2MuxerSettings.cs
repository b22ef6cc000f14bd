/*
 * Keeps two integers and serializes them by hand through IXmlSerializable, so the XmlAttribute
 * markings do not shape the XML. Type goes out under the name XmlType, and OP is written only when
 * it is not 0.
 */
using System;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;

namespace Engine.Settings
{
    public class MI2MuxerSettings : IXmlSerializable
    {
        #region Variables

        [XmlAttribute]
        public Int32 Type;
        [XmlAttribute]
        public Int32 OP;


        #endregion

        #region Methods

        public void CopyTo(MI2MuxerSettings dest)
        {
            dest.Type = this.Type;
            dest.OP = this.OP;
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // A missing XmlType makes int.Parse throw. A missing or empty OP keeps the current
            // value, which is 0 on a new instance.
            string strVal = reader.GetAttribute("XmlType");
            this.Type = int.Parse(strVal);
            strVal = reader.GetAttribute("OP");
            if (!string.IsNullOrEmpty(strVal))
            {
                this.OP = int.Parse(strVal);
            }
            // Skip moves past this whole element, leaving the reader on the node the caller
            // expects next.
            reader.Skip();
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("XmlType", this.Type.ToString());
            if (OP != 0)
            {
                writer.WriteAttributeString("OP", this.OP.ToString());
            }
        }

        #endregion
    }
}
