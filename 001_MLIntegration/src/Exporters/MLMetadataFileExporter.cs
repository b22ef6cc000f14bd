/*
 * Serializes every metadata item to an indented XML document and saves it. getXML writes into a
 * memory stream: first a header with the export date and application name, then one Metadata
 * element per item under Asset. writeMetadataElement writes each field's attributes and value. For
 * list fields it hands the item's DataTable to writeListMetadata, which writes one ListItem per
 * row and one ListItemCell per column by calling writeMetadataElement again. The result is decoded
 * from the stream bytes, and Export removes its first character before saving it as UTF-8.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Collections.Generic;
using System.Data;

namespace MLIntegration.Exporters
{
    class MLMetadataFileExporter : IMetadataExporter
    {
        /// <summary>
        /// Set by Export and used by writeMetadataElement to expand tags in string values, so
        /// getXML must run after it is set.
        /// </summary>
        private MLMetadata m_Metadata = null;

        //
        // Implementation
        //
        public string GUID
        {
            get { return "977F810A-A42B-429c-88F8-208F7CC3E191"; }
        }

        public string Name
        {
            get { return "Elnenor MAM Metadata File"; }
        }
        public string DefaultExtension
        {
            get { return ".xml"; }
        }

        public string Export(MLMetadata metadata, double frameRate, string filePath)
        {
            m_Metadata = metadata;
            try
            {
                // Any other extension is replaced by .xml.
                if (Path.GetExtension(filePath).ToLower() != DefaultExtension)
                {
                    filePath = Path.ChangeExtension(filePath, DefaultExtension);
                }

                // A null or empty result means nothing is written and null is returned.
                string xml = getXML(metadata);
                if (string.IsNullOrEmpty(xml))
                {
                    return null;
                }

                StreamWriter writer = new StreamWriter(filePath, false, Encoding.UTF8);
                // The first character is the byte order mark that XmlTextWriter wrote into the
                // stream and GetString kept as U+FEFF; StreamWriter with Encoding.UTF8 writes its
                // own mark, so removing this one avoids a doubled mark.
                writer.Write(xml.Remove(0, 1));
                writer.Close();
            }
            catch
            {
                // Any exception from building or writing gives null.
                return null;
            }

            return filePath;
        }

        string getXML(MLMetadata metadata)
        {
            List<MLMetadataItem> items = metadata.Items;
            MemoryStream stream = new MemoryStream();
            // With Encoding.UTF8, the writer puts a byte order mark at the start of the stream,
            // which Export later strips.
            XmlTextWriter writer = new XmlTextWriter(stream, Encoding.UTF8);
            writer.Formatting = Formatting.Indented;
            // Passing true adds standalone="yes" to the XML declaration.
            writer.WriteStartDocument(true);

            writer.WriteComment("Elnenor INGEST exported metadata file (http://wwww.elnenor.example)");

            //start writing xml file and the first node.. root node...
            writer.WriteStartElement("ElnenorMetadata");

            writer.WriteStartElement("Header");
            // The date and time use the current culture's short date and long time formats.
            writer.WriteElementString("ExportDate", DateTime.Today.ToShortDateString() + " " + DateTime.Now.ToLongTimeString());
            writer.WriteElementString("Application", "Elnenor INGEST");
            writer.WriteEndElement();

            writer.WriteStartElement("Asset");
            for (int i = 0; i < items.Count; i++)
            {
                MLMetadataItem item = items[i];
                object val = item.Value;
                // writeMetadataElement dereferences item.Field, so an item without a field throws
                // and Export returns null.
                writeMetadataElement(writer, "Metadata", item.Field, item, val);
            }
            writer.WriteEndElement();

            writer.WriteEndElement();
            writer.WriteEndDocument();
            // Flushed before reading the stream so that all buffered output is in its bytes.
            writer.Flush();

            string resString = Encoding.UTF8.GetString(stream.ToArray());
            writer.Close();
            stream.Close();
            stream.Dispose();

            return resString;
        }

        private void writeListMetadata(XmlTextWriter writer, MLMetadataItem item)
        {
            DataTable dt = item.Value as DataTable;
            // A missing table or field yields an element with no list items.
            if (dt == null || item.Field == null)
            {
                writer.WriteValue("");
                return;
            }

            // Counts the elements this method has opened, so the catch can close them and keep the
            // caller's own WriteEndElement matched.
            int openElements = 0;
            try
            {
                MLField tableField = item.Field;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    writer.WriteStartElement("ListItem");
                    writer.WriteAttributeString("Index", i.ToString());
                    openElements++;
                    DataRow dr = dt.Rows[i];
                    for (int j = 0; j < dt.Columns.Count; j++)
                    {
                        DataColumn dc = dt.Columns[j];
                        object val = dr[j];
                        string colName = dc.ColumnName;
                        // Each column's field definition is looked up by column name in the list
                        // field; a column without a definition throws and ends the list.
                        MLField field = tableField.Columns[colName].Field;
                        if (field.FieldType != CasFieldType.String && field.FieldType != CasFieldType.Text
                            && field.FieldType != CasFieldType.RTF && field.FieldType != CasFieldType.List)
                        {
                            string encval = MLMetadataItem.ValueAsString(val);
                        }
                        openElements++;
                        // The cell gets no item, so a list column inside a list is written without
                        // content.
                        this.writeMetadataElement(writer, "ListItemCell", field, null, val);
                        openElements--;
                    }

                    writer.WriteEndElement();
                    openElements--;
                }
            }
            catch
            {
                // After a failure, the open ListItemCell and ListItem are closed and the remaining
                // rows are skipped.
                while (openElements > 0)
                {
                    writer.WriteEndElement();
                    openElements--;
                }
            }
        }

        private void writeMetadataElement(XmlTextWriter writer, string elName, MLField field, MLMetadataItem metItem, object val)
        {
            writer.WriteStartElement(elName);
            string encodedVal = "";
            // Non-empty String and Text values are trimmed and passed through ReplaceTags; a value
            // that trims to empty keeps its original form.
            if (field.FieldType == CasFieldType.String || field.FieldType == CasFieldType.Text)
            {
                if (val != null && !(val is DBNull))
                {
                    string value = ((string)val).Trim();
                    if (!string.IsNullOrEmpty(value))
                    {
                        val = m_Metadata.ReplaceTags(field, value);
                    }
                }
            }

            encodedVal = "";
            // EncodedValue is filled only for types other than String, Text, RTF and List; those
            // types get an empty attribute.
            if (field.FieldType != CasFieldType.String && field.FieldType != CasFieldType.Text && field.FieldType != CasFieldType.RTF && field.FieldType != CasFieldType.List)
            {
                encodedVal = MLMetadataItem.ValueAsString(val);
            }

            // Attributes must come before any content, so they are written before the value or the
            // list items.
            writer.WriteAttributeString("ID", field.ID.ToString());
            writer.WriteAttributeString("Name", field.Name);
            writer.WriteAttributeString("Type", field.FieldType.ToString());
            writer.WriteAttributeString("GUID", field.GUID);
            writer.WriteAttributeString("EncodedValue", encodedVal == null ? "" : encodedVal);
            // List content is written only when an item is passed, which is the top-level case
            // called from getXML.
            if (field.FieldType == CasFieldType.List)
            {
                if (metItem != null)
                {
                    this.writeListMetadata(writer, metItem);
                }
            }
            else
            {            
                // Non-list values are written as text from GetFormattedValue, and null is written
                // as empty.
                string txtValue = MLMetadataItem.GetFormattedValue(val);
                writer.WriteValue(txtValue == null ? "" : txtValue);
            }
            writer.WriteEndElement();
        }
    }
}   
