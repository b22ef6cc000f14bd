using System;
using System.IO;
using System.Collections.Generic;

namespace Ingest.Services.FolderWatcher
{
    /// <summary>
    /// Represents a detected media file.
    /// </summary>
    public class ObmenoFileItem
    {
        #region Members

        private string m_FullPath;
        private long m_OriginalFileSize;
        private bool m_IsSucceeded;
        private string m_ResultFile;
        private DateTime m_CreationTime;
        private string m_RenamedSourcePath;
        private List<string> m_ExternalAudioFiles;
        private string m_Message;
        private int m_Progress;
        private string m_Operation;

        #endregion

        #region Events

        /// <summary>
        /// Occurs when media file's operation changed
        /// </summary>
        public event MtsFileItemEventHandler OperationChanged;
        /// <summary>
        /// Occurs when media file's state requires change.
        /// </summary>
        public event MtsFileItemEventHandler MessageChanged;
        /// <summary>
        /// Occurs when progress changes.
        /// </summary>
        public event MtsFileItemProgressEventHandler ProgressChanged;

        #endregion

        #region Constructors & Destructor

        /// <summary>
        /// Ininitiates a media file.
        /// </summary>
        /// <param name="fullPath">Specificies the full path to media file.</param>
        public ObmenoFileItem(string fullPath)
        {
            m_FullPath = fullPath;
            // Local time, not UTC, so comparisons against this value shift across daylight-saving
            // changes.
            m_CreationTime = DateTime.Now;
            // The size is read once, when the item is created, so later growth of a file still
            // being copied is not reflected here; a missing file makes FileInfo.Length throw, so
            // construction fails.
            m_OriginalFileSize = new FileInfo(fullPath).Length;
            m_ExternalAudioFiles = new List<string>(0);
        }

        #endregion

        #region Accessors

        public string SourceFolder { get; set; }
        /// <summary>
        /// Gets creation time
        /// </summary>
        public DateTime CreationTime
        {
            get { return m_CreationTime; }
        }
        /// <summary>
        /// Gets full dath of media file.
        /// </summary>
        public string FullPath
        {
            get { return m_FullPath; }
        }
        /// <summary>
        /// Gets list of external audio files.
        /// </summary>
        public List<string> ExternalAudioFiles
        {
            // The live list is returned, so callers add or remove audio files on it directly.
            get { return m_ExternalAudioFiles; }
        }
        /// <summary>
        /// Gets size of original file.
        /// </summary>
        public long OriginalFileSize
        {
            get { return m_OriginalFileSize; }
        }
        /// <summary>
        /// Gets or sets media file path after its renamed.
        /// </summary>
        public string RenamedSourcePath
        {
            get { return m_RenamedSourcePath; }
            set { m_RenamedSourcePath = value; }
        }
        /// <summary>
        /// Gets or sets media file's operation state.
        /// </summary>
        public bool IsSucceeded
        {
            get { return m_IsSucceeded; }
            set { m_IsSucceeded = value; }
        }
        /// <summary>
        /// Gets or sets MXF file
        /// </summary>
        public string ResultFile
        {
            get { return m_ResultFile; }
            set { m_ResultFile = value; }
        }
        /// <summary>
        /// Gets media file's state as text.
        /// </summary>
        public string Message
        {
            get { return m_Message; }
            internal set
            {
                // Setting the same text again is ignored; a real change raises MessageChanged.
                if (m_Message == value)
                    return;
                m_Message = value;

                MessageChanged?.Invoke(this);
            }
        }
        /// <summary>
        /// Gets operation's progress.
        /// </summary>
        public int Progress
        {
            get { return m_Progress; }
            set
            {
                // Only a real change raises ProgressChanged, so repeated reports of the same
                // percentage cause no extra handler calls.
                if (value == m_Progress)
                    return;
                m_Progress = value;

                ProgressChanged?.Invoke(this, value);
            }
        }
        /// <summary>
        /// Gets current operation.
        /// </summary>
        public string Operation
        {
            get { return m_Operation; }
            internal set
            {
                // The string comparison is ordinal and case-sensitive, so changing only letter
                // case still raises OperationChanged.
                if (m_Operation == value)
                    return;
                m_Operation = value;

                OperationChanged?.Invoke(this);
            }
        }

        #endregion

        #region Methods

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            // Paths compare case-insensitively, so an item equals another item or a plain path
            // string that differs only in letter case.
            if (obj is ObmenoFileItem)
                return string.Compare(FullPath, ((ObmenoFileItem)obj).FullPath, true) == 0;
            if (obj is string)
                return string.Compare(FullPath, (string)obj, true) == 0;
            return false;
        }
        public override int GetHashCode()
        {
            // The hash ignores case, matching Equals, so equal items land in the same hash bucket.
            if (!string.IsNullOrEmpty(FullPath))
                return StringComparer.CurrentCultureIgnoreCase.GetHashCode(FullPath);
            return base.GetHashCode();
        }
        public override string ToString()
        {
            return m_FullPath;
        }

        #endregion
    }
}
