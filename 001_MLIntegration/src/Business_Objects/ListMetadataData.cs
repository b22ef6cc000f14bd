/*
 * XML form of a table value: each column keeps its name and the full .NET type name, and each row
 * is a string array whose cells follow column order, encoded one by one.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace MLIntegration.Business_Objects
{
    public class ListMetadataData
    {
        [XmlArray("Columns")]
        [XmlArrayItem("Column")]
        public ListMetadatColumn[] Columns { get; set; }

        [XmlArray("Rows")]
        [XmlArrayItem("Row")]
        public List<string[]> Rows { get; set; }
    }

    public class ListMetadatColumn
    {
        [XmlAttribute]
        public string Id { get; set; }

        [XmlAttribute]
        public string DataType { get; set; }
    }

}
