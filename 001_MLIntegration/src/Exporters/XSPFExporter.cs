/*
 * Writes media marker points as an XSPF playlist file that VLC can read. Export fixes the file
 * extension, asks getXML for the whole document as a string, and writes it out, returning the
 * final path or null on any failure. getXML builds a single-track playlist that points at the
 * source file and holds a VLC bookmarks option, which getMarkersAsBookmarks builds from the marker
 * table.
 */
using Engine;
using Engine.Utility;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;

namespace MLIntegration.Exporters
{
    internal class XSPFExporter : MLIntegration.Exporters.IMetadataExporter
    {
        private MLMetadata m_Metadata;

        public string GUID
        {
            get { return "87C19898-87C1-4E66-871C-C2DF1C197B47"; }
        }

        public string Name
        {
            get { return "XML Shareable Playlist Format"; }
        }

        public string DefaultExtension
        {
            get { return ".xspf"; }
        }

        public string Export(MLMetadata metadata, double frameRate, string filePath)
        {
            m_Metadata = metadata;

            System.IO.StreamWriter stream = null;
            try
            {
                // The comparison ignores case, so "list.XSPF" is kept, while "list.xml" or a path
                // with no extension becomes "list.xspf"; the changed path is the one returned.
                if (System.IO.Path.GetExtension(filePath).ToLower() != this.DefaultExtension)
                    filePath = System.IO.Path.ChangeExtension(filePath, this.DefaultExtension);

                string content = this.getXML(metadata);

                if (string.IsNullOrEmpty(content))
                    return null;

                stream = new System.IO.StreamWriter(filePath, false, System.Text.Encoding.UTF8);
                // The XmlTextWriter in getXML writes a UTF-8 preamble into its memory stream, and
                // GetString keeps it as the first character, so it is stripped before writing.
                stream.Write(content.Remove(0, 1)); // Remove char 65279 = byteorder mark

                stream.Close();
                stream = null;
            }
            catch
            {
                // Any exception, including one rethrown from getMarkersAsBookmarks, ends here, so
                // callers only see a null path.
                return null;
            }
            finally
            {
                if (stream != null)
                    stream.Dispose();
            }

            return filePath;
        }

        private string getXML(MLMetadata metadata)
        {
            System.IO.MemoryStream memStream = new System.IO.MemoryStream();
            System.Xml.XmlTextWriter writer = new System.Xml.XmlTextWriter(memStream, System.Text.Encoding.UTF8);
            writer.Formatting = System.Xml.Formatting.Indented;

            writer.Namespaces = true;
            // Passing true writes standalone="yes" in the XML declaration.
            writer.WriteStartDocument(true);

            writer.WriteStartElement("playlist", "http://xspf.org/ns/0/");
            // Declares the vlc prefix on the root, so the id and option elements written later in
            // that namespace use it.
            writer.WriteAttributeString("xmlns", "vlc", null, "http://www.videolan.org/vlc/playlist/ns/0/");
            writer.WriteAttributeString("version", "1");
            writer.WriteElementString("title", "Playlist");

            writer.WriteStartElement("trackList");
            writer.WriteStartElement("track");

            if (!string.IsNullOrEmpty(metadata.SourceFilePath))
            {
                string location = System.IO.Path.GetFileName(metadata.SourceFilePath);
                // Only the file name is kept, as a relative URI, so the playlist must sit in the
                // same folder as the media file.
                writer.WriteElementString("location", "file:///./" + location);
            }


            writer.WriteStartElement("extension");
            writer.WriteAttributeString("application", "http://www.videolan.org/vlc/playlist/0");
            writer.WriteElementString("id", "http://www.videolan.org/vlc/playlist/ns/0/", "0");
            // A null bookmark string concatenates as empty, giving just "bookmarks=".
            writer.WriteElementString("option", "http://www.videolan.org/vlc/playlist/ns/0/", "bookmarks=" + this.getMarkersAsBookmarks(metadata));
            writer.WriteEndElement();

            // Close tags
            writer.WriteEndElement();
            // The three end calls close track, trackList and playlist in that order.
            writer.WriteEndElement();
            writer.WriteEndElement();

            writer.WriteEndDocument();
            writer.Flush();

            // Read after Flush and before Close, so the stream holds every byte and is still open.
            string result = System.Text.Encoding.UTF8.GetString(memStream.ToArray());

            writer.Close();
            memStream.Close();
            memStream.Dispose();

            return result;
        }
/*
{
    name=Interview 1,bytes=-1,time=0
},
{
    name=Marker 1,bytes=-1,time=20
}
*/
        private string getMarkersAsBookmarks(MLMetadata metadata)
        {
            if (metadata.Items == null)
                return null;

            // Only the first item with the mark-point field is used.
            MLMetadataItem item = metadata.Items.FirstOrDefault(x => x.FieldGUID == "Elnenor.Media.MarkPoints");
            if (item == null)
                return null;

            System.Data.DataTable marksTable = item.Value as System.Data.DataTable;
            if (marksTable == null || item.Field == null)
                return null;

            try
            {
                // IndexOf returns -1 for a missing column, which makes the row indexer throw; the
                // catch then fails the whole export, so Export returns null.
                int timecodeIndex = marksTable.Columns.IndexOf("Elnenor.Media.TimeCode");
                int captionIndex = marksTable.Columns.IndexOf("Elnenor.Media.Description");

                string bookmarks = string.Empty;
                for (int i = 0; i < marksTable.Rows.Count; i ++)
                {
                    System.Data.DataRow dr = marksTable.Rows[i];
                    Engine.Utility.TimeCode timecode = (Engine.Utility.TimeCode)dr[timecodeIndex];
                    // The cast truncates, so a marker at 20.7 seconds gives time=20.
                    int seconds = (int)timecode.TotalSeconds;
                    object _caption = dr[captionIndex];
                    string caption = (_caption != null && _caption != System.DBNull.Value) ? (string)_caption : "";
                    // Null or DBNull captions become empty strings before the characters that
                    // ReplaceInvalidChars rejects are replaced with spaces.
                    caption = MtsFileHelper.ReplaceInvalidChars(caption, ' ');
                    if (i > 0)
                        bookmarks += ",";

                    // Two rows give "{name=Interview 1,bytes=-1,time=0},{name=Marker
                    // 1,bytes=-1,time=20}", and an empty table gives an empty string.
                    bookmarks+= "{name=" + caption + ",bytes=-1,time=" + seconds.ToString() + "}";
                }

                return bookmarks;
            }
            catch
            {
                throw;
            }
        }
    }
}
