/*
 * Builds an XMP packet as text from a metadata set and a frame rate, then either embeds it in a
 * media file or saves it as a sidecar file. Export stores both inputs in instance fields that the
 * write helpers read, so these fields must be set before any helper runs. The helpers append to
 * one StringBuilder in a fixed order, because some of them open tags that later ones close. The
 * name left after the forced .xmp extension decides the target: a listed video or audio extension
 * means the packet is embedded in that media file, and anything else means a UTF-8 text file.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using Engine.Utility;
using System.Runtime.InteropServices;

namespace MLIntegration.Exporters
{
    class AdobeXMPExporter : IMetadataExporter
    {
        /// <summary>
        /// Compared against the lowercased extension found before .xmp; for example clip.MOV.xmp
        /// yields .mov, and the packet is embedded into clip.MOV.
        /// </summary>
        private static HashSet<string> EmbeddableExtensions = new HashSet<string> 
        { 
            ".mp4", 
            ".mov", 
            ".avi", 
            ".wmv", 
            ".wav"
        };

        /// <summary>
        /// Set by each Export call and read by the write helpers, so the helpers see the inputs of
        /// the latest call.
        /// </summary>
        private MLMetadata m_Metadata = null;
        private double m_frameRate;

        // The native XMPHelper.dll is replaced by its managed stand-in (stubs/XMPHelper).
        private static bool WriteXMPToFile(byte[] targetFilePath, byte[] strXMPData)
        {
            return XMPHelper.NativeMethods.WriteXMPToFile(targetFilePath, strXMPData);
        }

        //
        // Implementation
        //
        public string GUID
        {
            get { return "042A6CED-3517-471D-B892-8FEA9325A666"; }
        }

        public string Name
        {
            get { return "Adobe Extensible Metadata Platform"; }
        }

        /// <summary>
        /// Export also uses this value to force the output extension and to build the sidecar name
        /// for MPEG media.
        /// </summary>
        public string DefaultExtension
        {
            get { return ".xmp"; }
        }

        /// <summary>
        /// Forces the ".xmp" extension. Returns the written path, or the media path's sidecar name,
        /// or null on any exception or failed embed.
        /// </summary>
        public string Export(MLMetadata metadata, double frameRate, string filePath)
        {
            // The helpers read these fields instead of taking parameters.
            m_Metadata = metadata;
            m_frameRate = frameRate;
            StringBuilder strb = new StringBuilder(10240);

            StreamWriter writer = null;
            try
            {
                // Any other extension is replaced, so media.mp4 becomes media.xmp, while
                // media.mp4.xmp is kept as it is.
                if (Path.GetExtension(filePath).ToLower() != DefaultExtension)
                {
                    filePath = Path.ChangeExtension(filePath, DefaultExtension);
                }
                
                // Order matters: writeGeneralInfo leaves its rdf:Description open for
                // writeEndDocument to close, and writeStartTracks opens the track description that
                // writeMarkers fills and writeEndTracks closes. writeDescription and
                // writeVideoInfo append nothing.
                this.writeStartDocument(strb);
                writeGeneralInfo(strb);
                writeDescription(strb);
                writeVideoInfo(strb);

                writeStartTracks(strb);
                writeMarkers(strb);
                writeEndTracks(strb);

                writeEndDocument(strb);

                // Takes the extension of the name left after removing .xmp; for clip.mp4.xmp this
                // is .mp4, and for clip.xmp it is empty.
                string fileSecondExtension = Path.GetExtension(Path.GetFileNameWithoutExtension(filePath)).ToLowerInvariant();
                if (EmbeddableExtensions.Contains(fileSecondExtension))
                {
                    string embededMediaFilePath = Path.Combine(Path.GetDirectoryName(filePath), Path.GetFileNameWithoutExtension(filePath));
                    // The packet is sent as UTF-8 with a trailing NUL, like the NUL-terminated
                    // path.
                    var arrayXMPData = Encoding.UTF8.GetBytes(strb.ToString() + "\0");

                    // A failed embed returns null.
                    if (!WriteXMPToFile(Encoding.UTF8.GetBytes(embededMediaFilePath + "\0"), arrayXMPData))
                    {
                        return null;
                    }
                }
                else
                {
                    // MPEG media gets a plain sidecar instead: clip.mpg.xmp is rewritten to
                    // clip.xmp in the same folder.
                    if (fileSecondExtension == ".mpg" || fileSecondExtension == ".mpeg")
                    {
                        filePath = Path.Combine(Path.GetDirectoryName(filePath), Path.ChangeExtension(Path.GetFileNameWithoutExtension(filePath), DefaultExtension));
                    }
                    // Overwrites any existing file; Close followed by the null assignment means
                    // finally disposes the writer only when Close was not reached.
                    writer = new StreamWriter(filePath, false, Encoding.UTF8);

                    writer.Write(strb.ToString());
                    writer.Close();
                    writer = null;
                }
            }
            catch
            {
                // Failures while building or writing are reported as null; marker errors do not
                // reach this point because writeMarkers catches them itself.
                return null;
            }
            finally
            {
                if (writer != null)
                {
                    writer.Dispose();
                }
            }

            // After an embed, this is still the .xmp-named path, not the media file that received
            // the data.
            return filePath;
        }

        private void writeStartDocument(StringBuilder builder)
        {
            builder.AppendLine("<x:xmpmeta xmlns:x=\"adobe:ns:meta/\" x:xmptk=\"XMP Core 5.6.0\">");
            builder.AppendLine("<rdf:RDF xmlns:rdf=\"http://www.w3.org/1999/02/22-rdf-syntax-ns#\">");
        }
        private void writeEndDocument(StringBuilder builder)
        {
            builder.AppendLine("</rdf:Description>");
            builder.AppendLine("</rdf:RDF>");
            builder.Append("</x:xmpmeta>");
        }
        private void writeGeneralInfo(StringBuilder builder)
        {
            // Instance and document IDs are new on every export, and OriginalDocumentID repeats
            // DocumentID; both dates share one local timestamp that includes its UTC offset.
            string uuid = Guid.NewGuid().ToString();
            string docID = Guid.NewGuid().ToString();
            string curDate = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.ffK");

            // This start tag stays open until the > written after the field attributes, and its
            // closing tag comes from writeEndDocument.
            builder.AppendLine("<rdf:Description rdf:about=\"\"");
            builder.AppendLine("xmlns:dc=\"http://purl.org/dc/elements/1.1/\"");
            builder.AppendLine("xmlns:xmpMM=\"http://ns.adobe.com/xap/1.0/mm/\"");
            builder.AppendLine("xmlns:stEvt=\"http://ns.adobe.com/xap/1.0/sType/ResourceEvent#\"");
            builder.AppendLine("xmlns:xmp=\"http://ns.adobe.com/xap/1.0/\"");
            builder.AppendLine("xmlns:xmpDM=\"http://ns.adobe.com/xmp/1.0/DynamicMedia/\"");
            builder.AppendLine("xmlns:stDim=\"http://ns.adobe.com/xap/1.0/sType/Dimensions#\"");
            builder.AppendLine("dc:identifier=\"060A2B340101010501010D43130000006CEF2003958005A30CC47AFFFFD90000\"");
            builder.AppendLine("xmpMM:InstanceID=\"xmp.iid:" + uuid + "\"");
            builder.AppendLine("xmpMM:DocumentID=\"xmp.did:" + docID + "\"");
            builder.AppendLine("xmpMM:OriginalDocumentID=\"xmp.did:" + docID + "\"");
            builder.AppendLine("xmp:MetadataDate=\"" + curDate + "\"");
            builder.AppendLine("xmp:ModifyDate=\"" + curDate + "\"");

            // Non-list fields become xmpDM attributes named after the field. Values are
            // escaped for XML, and a null value is written as empty.
            for (int i = 0; i < m_Metadata.Items.Count; i++)
            {
                MLMetadataItem item = m_Metadata.Items[i];

                // The field name goes into the attribute name unescaped, so it has to be a valid
                // XML name.
                if (item.Field.FieldType != CasFieldType.List)
                {
                    builder.AppendLine("xmpDM:" + item.Field.Name + "=\"" + System.Security.SecurityElement.Escape(Convert.ToString(item.Value)) + "\"");
                }
            }
            // Closes the start tag; everything appended after this becomes child content of the
            // open description.
            builder.AppendLine(">");

            builder.AppendLine("<xmp:CreatorTool>Elnenor Ingest</xmp:CreatorTool>");
        }

        private void writeDescription(StringBuilder builder)
        {
        }

        private void writeVideoInfo(StringBuilder builder)
        {
        }

        private void writeStartTracks(StringBuilder builder)
        {
            builder.AppendLine("<xmpDM:Tracks>");
            builder.AppendLine("<rdf:Bag>");
            builder.AppendLine("<rdf:li>");
            builder.AppendLine("<rdf:Description");
            builder.AppendLine("xmpDM:trackName=\"Comment\"");
            builder.AppendLine("xmpDM:trackType=\"Comment\"");
            // The integer part is always written, and two fraction digits are added only when the
            // fraction exceeds 0.1; for example 25.0 gives f25, and 25.5 gives 2550 % 100 = 50, so
            // f25.50.
            string frame_rate = "";
            int fr_int = (int)m_frameRate;
            frame_rate = fr_int.ToString();
            if (m_frameRate - (int)m_frameRate > 0.1)
            {
                int fr_fractional = (int)(m_frameRate * 100) % 100;
                frame_rate += "." + fr_fractional.ToString();
            }

            // The > that closes this description's start tag is written here, so writeMarkers can
            // nest its list inside it.
            builder.AppendLine("xmpDM:frameRate=\"f" + frame_rate + "\">");
        }

        private void writeEndTracks(StringBuilder builder)
        {
            builder.AppendLine("</rdf:Description>");
            builder.AppendLine("</rdf:li>");
            builder.AppendLine("</rdf:Bag>");
            builder.AppendLine("</xmpDM:Tracks>");
        }

        private void writeMarkers(StringBuilder builder)
        {
            builder.AppendLine("<xmpDM:markers>");
            builder.AppendLine("<rdf:Seq>");

            // Only the first item with the MarkPoints field GUID is used; without such an item, an
            // empty marker list is still written.
            MLMetadataItem markPointsItem = m_Metadata.Items.FirstOrDefault(x => x.FieldGUID == "Elnenor.Media.MarkPoints");
            if (markPointsItem != null)
            {
                DataTable dtMarkPoints = markPointsItem.Value as DataTable;
                // rowStart marks where the current marker began, so a failure can cut the builder
                // back and drop only the half-written entry.
                int rowStart = builder.Length;
                if (dtMarkPoints != null && markPointsItem.Field != null)
                {
                    try
                    { 
                        MLField fld = markPointsItem.Field;
                        int iCol = dtMarkPoints.Columns.IndexOf("Elnenor.Media.TimeCode");
                        int idesCol = dtMarkPoints.Columns.IndexOf("Elnenor.Media.Description");
                        int itypeCol = dtMarkPoints.Columns.IndexOf("Elnenor.Media.MarkPointType");
                        int iGuidCol = dtMarkPoints.Columns.IndexOf("Elnenor.Media.MarkGUID");

                        for (int i = 0; i < dtMarkPoints.Rows.Count; i++)
                        {
                            rowStart = builder.Length;
                            DataRow dr = dtMarkPoints.Rows[i];
                            // A DBNull type, or a column missing from the table so that IndexOf
                            // returned -1, throws here and ends the loop through the catch below.
                            string type = (string)dr[itypeCol];
							// Out rows are never written on their own; they only supply the end of
							// a preceding In row.
							if (type == "Marker Out")
							{
								continue;
							}

                            TimeCode tc = (TimeCode)dr[iCol];
                            long tcFrames = tc.TotalFrames;
                            object desObj = dr[idesCol];
                            string desc = desObj != null && desObj != System.DBNull.Value ? (string)desObj : "";
                            desc = MtsFileHelper.ReplaceInvalidChars(desc, ' ');
                            string guid = (string)dr[iGuidCol];

                            builder.AppendLine("<rdf:li>");
                            builder.AppendLine("<rdf:Description");
                            // The start time is the timecode as a total frame count, not a
                            // formatted timecode.
                            builder.AppendLine("xmpDM:startTime=\"" + tcFrames.ToString() + "\"");

                            // An In row is paired with the first later Out row, even if another In
                            // row comes between them; for In at 100 frames and Out at 250, the
                            // duration is 150 and the Out description is appended after a space.
                            if (type == "Marker In")
                            {
                                DataRow drEnd = null;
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
                                    // When no Out row follows, or the Out row is not after the In
                                    // row, the marker is still written but without a duration.
                                    if (tcEndFrames > tcFrames)
                                    {
                                        long tcDur = tcEndFrames - tcFrames;
                                        builder.AppendLine("xmpDM:duration=\"" + tcDur.ToString() + "\"");

                                        object desObjEnd = drEnd[idesCol];
                                        string descEnd = desObjEnd != null && desObjEnd != System.DBNull.Value ? (string)desObjEnd : "";
                                        descEnd = MtsFileHelper.ReplaceInvalidChars(descEnd, ' ');
                                        desc += " " + descEnd;
                                    }
                                }
                            }

                            builder.AppendLine("xmpDM:name=\"" + System.Security.SecurityElement.Escape(desc) + "\"");
                            // The same GUID appears both as the marker attribute and as the
                            // marker_guid cue point parameter.
                            builder.AppendLine("xmpDM:guid=\"" + guid + "\">");
                            builder.AppendLine("<xmpDM:cuePointParams>");
                            builder.AppendLine("<rdf:Seq>");
                            builder.AppendLine("<rdf:li xmpDM:key=\"marker_guid\" xmpDM:value=\"" + guid + "\"/>");
                            builder.AppendLine("</rdf:Seq>");
                            builder.AppendLine("</xmpDM:cuePointParams>");
                            builder.AppendLine("</rdf:Description>");
                            builder.AppendLine("</rdf:li>");
                        }
                    }
                    catch
                    {
                        // Earlier markers stay, the remaining rows are skipped, and the list is
                        // still closed below.
                        builder.Length = rowStart;
                    }
                }
            }

            builder.AppendLine("</rdf:Seq>");
            builder.AppendLine("</xmpDM:markers>");
        }
    }
}
