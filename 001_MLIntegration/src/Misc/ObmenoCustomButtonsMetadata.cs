/*
 * Defines XML-serializable shapes for custom metadata buttons: each button keeps its name, type
 * name, description, width and color value as XML attributes, and the collection is a list of
 * buttons with its own root element name.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;
using Elnenor.Forms;

namespace MLIntegration.Misc
{
    [XmlRoot("CustomButton")]
    public class ObmenoMetadataCustomButton
    {
        [XmlAttribute] public String Name { get; set; }
        [XmlAttribute] public String TypeName { get; set; }
        [XmlAttribute] public String Description { get; set; }
        [XmlAttribute] public int Width { get; set; }
        [XmlAttribute] public int ColorValue { get; set; }
    }

    [XmlRoot("MetadataCustomButtonCollection")]
    public class ObmenoMetadataCustomButtonCollection : List<ObmenoMetadataCustomButton>
    {
    }
}   
