/*
 * Writes mark points as a four-column comma-separated file with a header line. Export forces the
 * .csv extension, creates the file and writes the header, and then writeMarkers streams the rows
 * to the same writer. Because of this order, an exception in a row leaves a file holding the
 * header and earlier rows while Export returns null. Every row is written, In and Out markers
 * included, and commas in descriptions become spaces so each line keeps four columns.
 */
using System;
using System.IO;
using System.Data;
using System.Linq;
using System.Text;

using Engine.Utility;

namespace MLIntegration.Exporters
{
    class CSVMetadataExporter : IMetadataExporter
    {
        /// <summary>
        /// Set by Export and read by writeMarkers.
        /// </summary>
        private MLMetadata m_Metadata = null;
        private double m_frameRate;

        //
        // Implementation
        //
        public string GUID
        {
            get { return "14E8707E-4523-4C8F-8AEC-971FE75439F5"; }
        }

        public string Name
        {
            get { return "CSV (Markers only)"; }
        }
        public string DefaultExtension
        {
            get { return ".csv"; }
        }

        public string Export(MLMetadata metadata, double frameRate, string filePath)
        {
            m_Metadata = metadata;
            m_frameRate = frameRate;

            StreamWriter writer = null;
            try
            {
                if (Path.GetExtension(filePath).ToLower() != DefaultExtension)
                {
                    filePath = Path.ChangeExtension(filePath, DefaultExtension);
                }

                // Uses Encoding.Default and overwrites any existing file.
                writer = new StreamWriter(filePath, false, Encoding.Default);
                writer.WriteLine("Type,TC,Description,Extra Description");

                writeMarkers(writer);

                writer.Close();
                writer = null;
            }
            catch
            {
                return null;
            }
            finally
            {
                if (writer != null)
                {
                    writer.Dispose();
                }
            }

            return filePath;
        }

        private void writeMarkers(StreamWriter writer)
        {
            MLMetadataItem markPointsItem = m_Metadata.Items.FirstOrDefault(x => x.FieldGUID == "Elnenor.Media.MarkPoints");
            // Without a MarkPoints item, the file holds only the header line.
            if (markPointsItem == null)
            {
                return;
            }

            DataTable dtMarkPoints = markPointsItem.Value as DataTable;
            // No table means no markers, so only the header is written.
            if (dtMarkPoints == null)
            {
                return;
            }
            try
            {
                MLField fld = markPointsItem.Field;
                int iCol = dtMarkPoints.Columns.IndexOf("Elnenor.Media.TimeCode");
                int idesCol = dtMarkPoints.Columns.IndexOf("Elnenor.Media.Description");
                int iDetailsCol = dtMarkPoints.Columns.IndexOf("Elnenor.Media.ExtraDescription");
                int itypeCol = dtMarkPoints.Columns.IndexOf("Elnenor.Media.MarkPointType");

                for (int i = 0; i < dtMarkPoints.Rows.Count; i++)
                {
                    DataRow dr = dtMarkPoints.Rows[i];
                    // A missing column gives index -1, and a DBNull type or timecode cell fails
                    // its cast; either way the row throws out of the loop.
                    string type = (string)dr[itypeCol];
                    TimeCode tc = (TimeCode)dr[iCol];
                    object desObj = dr[idesCol];
                    string desc = desObj != null && desObj != System.DBNull.Value ? (string)desObj : "";
                    desc = desc.Replace(',', ' ');
                    object desObjEx = dr[iDetailsCol];
                    string descEx = desObjEx != null && desObjEx != System.DBNull.Value ? (string)desObjEx : "";
                    descEx = descEx.Replace(',', ' ');

                    writer.Write(type + ",");
                    // The timecode is written with TimeCode's own ToString format.
                    writer.Write(tc.ToString() + ",");
                    writer.Write(desc + ",");
                    writer.Write(descEx);
                    // Line breaks go only between rows, so no newline follows the last marker.
                    if (i < dtMarkPoints.Rows.Count - 1)
                    {
                        writer.WriteLine();
                    }
                }
            }
            catch
            { throw; }
        }
    }
}   
