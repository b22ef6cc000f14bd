/*
 * Keeps a list of schedule items and an enable flag, and saves or loads them either as XML through
 * ObmenoSerializationHelper or as a semicolon-separated text file. Save picks the format from its
 * isSimple flag, while LoadFromFile picks it from the file extension, so a text file must not end
 * in .xml to load back. In the text format each row holds start date, start time, stop date, stop
 * time and name, then folder and file name only for items with custom output. Lines beginning with
 * # are skipped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Engine.Settings
{
    public class MI2SchedulerSettings
    {
        #region Constants

        private const string XmlFileExtension = ".xml";
        private const string CommentPrefix = "#";
        private const string SimpleFileHeader = "#StartDate;StartTime;StopDate;StopTime;Name;Folder;FileName";
        private const string DateFormat = "yyyy-MM-dd";
        private const string TimeFormat = "HH:mm:ss";
        private const string Separator = ";";

        #endregion

        #region Variables

        [XmlAttribute]
        public bool Enable;
        public List<Ingest.Scheduler.ScheduleItem> Items;

        #endregion

        #region Methods

        public MI2SchedulerSettings()
        {
            this.Items = new List<Ingest.Scheduler.ScheduleItem>();
        }

        /// <summary>
        /// Shares the master's Items list instead of copying it, so changes made through either
        /// object show in both; Enable keeps its default of false.
        /// </summary>
        public MI2SchedulerSettings(MI2SchedulerSettings _master)
        {
            this.Items = _master.Items;
        }

        /// <summary>
        /// In the text format, false means the write failed; in the XML format, the result is
        /// whatever the helper returns.
        /// </summary>
        public bool Save(string filePath, bool isSimple)
        {
            if (isSimple)
            {
                return saveSimpleFile(filePath);
            }
            return Engine.Utility.ObmenoSerializationHelper.SerializeToXML_File(filePath, this, false);
        }

        private bool saveSimpleFile(string filePath)
        {
            StreamWriter writer = null;
            try
            {
                writer = new StreamWriter(filePath);
                // The header begins with #, so the loader skips it as a comment.
                writer.WriteLine(SimpleFileHeader);
                for (int i = 0; i < Items.Count; i++)
                {
                    Ingest.Scheduler.ScheduleItem item = Items[i];
                    // Start and stop each take two fields, date then time, matching the pairs the
                    // loader joins back together before parsing.
                    writer.Write(item.Start.ToString(DateFormat) + Separator);
                    writer.Write(item.Start.ToString(TimeFormat) + Separator);
                    writer.Write(item.Stop.ToString(DateFormat) + Separator);
                    writer.Write(item.Stop.ToString(TimeFormat) + Separator);
                    // Semicolons in the name become underscores so the name cannot split into
                    // extra fields; folder and file name are written unchanged.
                    writer.Write(item.Name.Replace(';', '_'));
                    // Items without custom output end after the name, giving five fields.
                    if (item.Output != null && item.Output.UseCustomOutput)
                    {
                        writer.Write(Separator + item.Output.Folder + Separator + item.Output.FileName);
                    }
                    writer.WriteLine();
                }
                writer.Flush();
                writer.Close();
            }
            catch (Exception)
            {
                // Any write or format error is reported here and turns into false, and the finally
                // block still disposes the writer.
                Ingest.Services.ServiceLocator.GetService<MI2Database.IReportRepository>().Error("", "");
                return false;
            }
            finally
            {
                if (writer != null)
                {
                    writer.Dispose();
                }
            }
            return true;
        }

        public static MI2SchedulerSettings LoadFromFile(string filePath)
        {
            // Only a .xml extension, in any letter case, selects the XML reader; any other
            // extension, or none, goes to the text reader.
            bool isXml = Path.GetExtension(filePath).ToLowerInvariant() == XmlFileExtension;
            if (isXml)
            {
                return (MI2SchedulerSettings)Engine.Utility.ObmenoSerializationHelper.DeserializeXML_File(filePath, typeof(MI2SchedulerSettings), false);
            }
            return loadFromSimpleFile(filePath);
        }

        private static MI2SchedulerSettings loadFromSimpleFile(string filePath)
        {
            MI2SchedulerSettings sett = new MI2SchedulerSettings();
            StreamReader reader = null;
            try
            {
                reader = new StreamReader(filePath);
                string line = null;
                // Reading stops at end of file or at the first empty line, so rows after a blank
                // line are not loaded.
                while (!string.IsNullOrEmpty(line = reader.ReadLine()))
                {
                    if (line.StartsWith(CommentPrefix))
                    {
                        continue;
                    }
                    string[] parts = line.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    // Lines with fewer than five fields are skipped without error.
                    if (parts.Length >= 5)
                    {
                        // A malformed date or time throws here and stops the whole read, not just
                        // this line.
                        DateTime start = DateTime.ParseExact(parts[0] + " " + parts[1], DateFormat + " " + TimeFormat, null);
                        DateTime stop = DateTime.ParseExact(parts[2] + " " + parts[3], DateFormat + " " + TimeFormat, null);
                        string name = parts[4];
                        Ingest.Scheduler.ScheduleItem item = new Ingest.Scheduler.ScheduleItem(name, start, stop);
                        // Every loaded item gets an OutputParameters object, even when the line
                        // has no folder or file name.
                        item.Output = new Ingest.Scheduler.OutputParameters();
                        if (parts.Length > 5)
                        {
                            item.Output.Folder = parts[5];
                        }
                        if (parts.Length > 6)
                        {
                            item.Output.FileName = parts[6];
                        }
                        // Custom output is turned on only when both folder and file name are
                        // non-blank, matching the save side, which writes them only for items with
                        // custom output.
                        if (!string.IsNullOrWhiteSpace(item.Output.Folder) && !string.IsNullOrWhiteSpace(item.Output.FileName))
                        {
                            item.Output.UseCustomOutput = true;
                        }
                        sett.Items.Add(item);
                    }
                }
            }
            catch
            {
                // Keep the items read so far
            }
            finally
            {
                if (reader != null)
                {
                    reader.Dispose();
                }
            }
            return sett;
        }

        #endregion
    }
}
