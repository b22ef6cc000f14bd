/*
 * Holds an output folder and file name plus a flag for whether to use them, each serialized as an
 * XML attribute; CopyTo overwrites another instance's three values with these.
 */
using System.Xml.Serialization;
using Ingest.Services;

namespace Ingest.Scheduler
{
    public class OutputParameters
    {
        private bool m_UseCustomOutput;
        private string m_Folder;
        private string m_FileName;

        [XmlAttribute]
        public bool UseCustomOutput
        {
            get { return m_UseCustomOutput; }
            set { m_UseCustomOutput = value; }
        }

        [XmlAttribute]
        public string Folder
        {
            get { return m_Folder; }
            set { m_Folder = value; }
        }

        [XmlAttribute]
        public string FileName
        {
            get { return m_FileName; }
            set { m_FileName = value; }
        }

        /// <summary>
        /// Assigns each value onto an existing target instead of returning a new instance, so
        /// target must not be null.
        /// </summary>
        public void CopyTo(OutputParameters target)
        {
            target.UseCustomOutput = UseCustomOutput;
            target.Folder = Folder;
            target.FileName = FileName;
        }
    }
}
