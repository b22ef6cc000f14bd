/*
 * Holds the state of one safe-copy conversion: the ingest profile, the temporary and related file
 * records, the completion time and the result. The parameterless constructor makes a job already
 * marked as ended, while the three-argument one starts it unended and takes the temp-file
 * preservation flag from the profile's output settings.
 */
using System;
using Engine.Encoding;
using MI2Database;
using Elnenor.Ingest.Db;

namespace Ingest.Services.SafeCopy
{
    /// <summary>
    /// Responsible of safe-copy conversions.
    /// </summary>
    internal class ObmenoSafeCopyJob
    {
        public IIngestProfile Profile;
        public FileRecord RelatedFileRecord;
        public TempFileRecord TempFileItem;
        public DateTime CompletedTime;
        MtsSafeCopyResult m_Result;

        public MtsSafeCopyResult Result
        {
            get { return m_Result; }
            set { m_Result = value; }
        }
        public bool FileEnded;
        public bool PreserveSafeCopyTempFile;

        /// <summary>
        /// Readonly, so only the three-argument constructor sets it; jobs from the parameterless
        /// constructor keep it null.
        /// </summary>
        public readonly string AddedGuid;
        public bool IsSecondCopy;

        public ObmenoSafeCopyJob()
        {
            CompletedTime = DateTime.MinValue;
            FileEnded = true;
        }

        public ObmenoSafeCopyJob(IIngestProfile prof, TempFileRecord tmpRec, string addedGuid)
        {
            CompletedTime = DateTime.MinValue;
            Profile = prof;
            TempFileItem = tmpRec;
            AddedGuid = addedGuid;
            FileEnded = false;
            // With a null profile the preservation flag stays false.
            if (prof != null)
                PreserveSafeCopyTempFile = prof.Output.Settings.PreserveSafeCopyTempFile;
        }
    }
}
