/*
 * Writes mark points as a tab-separated marker list, one line per marker. Export stores the
 * metadata and forces the .txt extension. It builds every line in memory through writeMarkers and
 * only then creates the file, so an exception while reading markers leaves no file behind and
 * returns null. Regular markers get a zero duration, and an In marker is written only when a later
 * Out marker ends after it. Timecodes are printed as HH:MM:SS:FF by getTCString.
 */
using System;
using System.IO;
using System.Data;
using System.Linq;
using System.Text;

using Engine.Utility;

namespace MLIntegration.Exporters
{
    class AvidTXTMarkerExporter : IMetadataExporter
    {
        /// <summary>
        /// Set per Export call and read by writeMarkers.
        /// </summary>
        private MLMetadata m_Metadata = null;
        private double m_frameRate;

        //
        // Implementation
        //
        public string GUID
        {
            get { return "F19C2D08-271B-4813-B8C3-67E31E5D264D"; }
        }

        public string Name
        {
            get { return "Avid CSV (Markers only)"; }
        }
        public string DefaultExtension
        {
            get { return ".txt"; }
        }

        public string Export(MLMetadata metadata, double frameRate, string filePath)
        {
            m_Metadata = metadata;
            m_frameRate = frameRate;
            StringBuilder strb = new StringBuilder(10240);

            StreamWriter writer = null;
            try
            {
                // Any other extension is replaced, so clip.mov becomes clip.txt.
                if (Path.GetExtension(filePath).ToLower() != DefaultExtension)
                {
                    filePath = Path.ChangeExtension(filePath, DefaultExtension);
                }

                writeMarkers(strb);

                // The file is opened only after all lines are built; it uses Encoding.Default and
                // overwrites any existing file.
                writer = new StreamWriter(filePath, false, Encoding.Default);

                writer.Write(strb.ToString());
                writer.Close();
                writer = null;
            }
            catch
            {
                // Covers writing errors as well as exceptions rethrown from writeMarkers.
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
        
        private void writeMarkers(StringBuilder builder)
        {
            // Without a MarkPoints item or a table value, the builder stays empty and Export
            // writes an empty file.
            MLMetadataItem markPointsItem = m_Metadata.Items.FirstOrDefault(x => x.FieldGUID == "Elnenor.Media.MarkPoints");
            if (markPointsItem != null)
            {
                DataTable dtMarkPoints = markPointsItem.Value as DataTable;
                if (dtMarkPoints != null && markPointsItem.Field != null)
                {
                    try
                    {
                        MLField fld = markPointsItem.Field;
                        int iCol = dtMarkPoints.Columns.IndexOf("Elnenor.Media.TimeCode");
                        int idesCol = dtMarkPoints.Columns.IndexOf("Elnenor.Media.Description");
                        int itypeCol = dtMarkPoints.Columns.IndexOf("Elnenor.Media.MarkPointType");
                        int iGuidCol = dtMarkPoints.Columns.IndexOf("Elnenor.Media.MarkGUID");
                        // An exception in any row fails the whole export, so Export returns null.
                        for (int i = 0; i < dtMarkPoints.Rows.Count; i++)
                        {
                            DataRow dr = dtMarkPoints.Rows[i];
                            // A DBNull type, or a column missing from the table so that IndexOf
                            // returned -1, throws here.
                            string type = (string)dr[itypeCol];
                            // Out rows only close a preceding In row and produce no line of their
                            // own.
                            if (type == "Marker Out")
                            {
                                continue;
                            }

                            TimeCode tc = (TimeCode)dr[iCol];
                            long tcFrames = tc.TotalFrames;
							object desObj = dr[idesCol];
							string desc = desObj != null && desObj != System.DBNull.Value ? (string)desObj : "";
							desc = Engine.Utility.MtsFileHelper.ReplaceInvalidChars(desc, ' ');
							string guid = dr[iGuidCol] as string;

                            // Each line has six tab-separated fields and ends in LF: a fixed name,
                            // the timecode, TC1, red, the description and the duration in frames.
                            // Rows of any type other than Regular, Marker In or Marker Out produce
                            // no line.
                            if (type == "Regular")
                            {
                                builder.Append("ElnenorIngest\t");
                                builder.Append(getTCString(ref tc));
                                builder.Append("\tTC1\tred\t");
                                builder.Append(desc);
                                builder.Append("\t");
                                builder.Append("0");
                                builder.Append("\n");
                            }
                            else if (type == "Marker In")
                            {
                                DataRow drEnd = null;
                                // Pairs the In row with the first later Out row, even past another
                                // In row; for In at 100 and Out at 250 frames, the line's duration
                                // is 150.
                                for (int j = i + 1; j < dtMarkPoints.Rows.Count; j++)
                                {
                                    if ((string)dtMarkPoints.Rows[j][itypeCol] == "Marker Out")
                                    {
                                        drEnd = dtMarkPoints.Rows[j];
                                        break;
                                    }
                                }

                                if (drEnd != null)
                                {
                                    TimeCode tcEnd = (TimeCode)drEnd[iCol];
                                    long tcEndFrames = tcEnd.TotalFrames;
                                    // Unlike a Regular row, an In row with no later Out row, or
                                    // with an end that is not after its start, writes no line at
                                    // all.
                                    if (tcEndFrames > tcFrames)
                                    {
                                        long tcDur = tcEndFrames - tcFrames;
                                        object desObjEnd = drEnd[idesCol];
                                        string descEnd = desObjEnd != null && desObjEnd != System.DBNull.Value ? (string)desObjEnd : "";
                                        descEnd = Engine.Utility.MtsFileHelper.ReplaceInvalidChars(descEnd, ' ');
                                        // The Out row's description is appended to the In
                                        // description after a space.
                                        desc += " " + descEnd;

                                        builder.Append("ElnenorIngest\t");
                                        builder.Append(getTCString(ref tc));
                                        builder.Append("\tTC1\tred\t");
                                        builder.Append(desc);
                                        builder.Append("\t");
                                        builder.Append(tcDur.ToString());
                                        builder.Append("\n");
                                    }
                                }
                            }
                        }
                    }
                    catch
                    { throw; }
                }
            }
        }

        private static string getTCString(ref TimeCode tc)
        {
            // Each part is padded to at least two digits, so hour 1, minute 2, second 3 and frame
            // 4 become 01:02:03:04.
            string res = tc.Hour.ToString("00") + ":" + tc.Minute.ToString("00") + ":" + tc.Second.ToString("00") + ":" + tc.Frame.ToString("00");

            return res;
        }
    }
}
