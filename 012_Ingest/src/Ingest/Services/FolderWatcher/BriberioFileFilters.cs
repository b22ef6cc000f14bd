/*
 * Decides, file by file, whether the folder watcher should accept a path. Each class implements
 * IMtsFileFilter, holds its settings in plain properties, and returns true from CheckFile to
 * accept a path or false to reject it. The tests cover extension lists, include and exclude name
 * patterns, a direct-copy name and extension match, and files still open for writing. They also
 * cover records already held by the file repository, minimum size and creation date, and whether
 * P2 and DNxHD file sets are complete. No class keeps any state between calls other than its
 * settings.
 */
namespace Ingest.Services.FolderWatcher
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Accepts a path only when its lowercased extension is in ValidExtensions. ValidExtensions
    /// must be set before CheckFile runs, because CheckFile reads the list without a null check.
    /// </summary>
    internal class ObmenoFileExtensionFilter : IMtsFileFilter
    {
        private List<string> m_ValidExtensions;

        /// <summary>
        /// The setter keeps the caller's list object and rewrites its entries in place, so the
        /// caller also sees the normalised values; for example "MXF" becomes ".mxf". The list must
        /// not be null, because the loop reads Count straight away.
        /// </summary>
        public List<string> ValidExtensions
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_ValidExtensions;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Store valid extensions
                m_ValidExtensions = value;

                // Add "." to incorrectly specified extensions
                for (int x = 0; x < m_ValidExtensions.Count; x++)
                {
                    // Normalises entries to a leading dot and lower case so they can match the
                    // lowercased Path.GetExtension output in CheckFile.
                    if (!m_ValidExtensions[x].StartsWith("."))
                        m_ValidExtensions[x] = "." + m_ValidExtensions[x];
                    m_ValidExtensions[x] = m_ValidExtensions[x].ToLower();
                }
            }
        }

        //Methods
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CheckFile(string filePath)
        {
            // Path.GetExtension keeps the dot, so "C:\in\Clip.MXF" gives ".mxf" and matches a
            // stored ".mxf".
            return m_ValidExtensions.Contains(Path.GetExtension(filePath).ToLower());
        }
    }


    /// <summary>
    /// Accepts or rejects a path by its file name without the extension. It has an optional include
    /// test and an optional exclude test, and both ignore case under the current culture.
    /// </summary>
    internal class ObmenoFileNameFileFilter : IMtsFileFilter
    {
        private bool m_IncludeByName; // Include by name
        private MtsTextSearchType m_IncludeByNameCondition;
        private string m_IncludeByNameText;
        private bool m_ExcludeByName; // Exclude by name
        private MtsTextSearchType m_ExcludeByNameCondition;
        private string m_ExcludeByNameText;

        //Properties
        public bool IncludeByName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_IncludeByName;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set => m_IncludeByName = value;
        }

        public MtsTextSearchType IncludeByNameCondition
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_IncludeByNameCondition;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set => m_IncludeByNameCondition = value;
        }

        public string IncludeByNameText
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_IncludeByNameText;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set => m_IncludeByNameText = value;
        }

        public bool ExcludeByName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_ExcludeByName;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set => m_ExcludeByName = value;
        }

        public MtsTextSearchType ExcludeByNameCondition
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_ExcludeByNameCondition;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set => m_ExcludeByNameCondition = value;
        }

        public string ExcludeByNameText
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_ExcludeByNameText;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set => m_ExcludeByNameText = value;
        }

        //Methods
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CheckFile(string filePath)
        {
            string fileName = Path.GetFileNameWithoutExtension(filePath);
            // When the include test is off, or its text is null or empty, every name starts out as
            // included.
            bool include = true;

            // Include files by name
            if ((m_IncludeByName) && (!string.IsNullOrEmpty(m_IncludeByNameText)))
            {
                // Once the include test is active, a name is rejected unless the chosen condition
                // matches. A condition other than Contains, StartsWith or EndsWith leaves the name
                // rejected.
                include = false;
                if (m_IncludeByNameCondition == MtsTextSearchType.Contains)
                {
                    if (fileName.IndexOf(m_IncludeByNameText, System.StringComparison.CurrentCultureIgnoreCase) > -1)
                        include = true;
                }
                else if (m_IncludeByNameCondition == MtsTextSearchType.StartsWith)
                {
                    include = fileName.StartsWith(m_IncludeByNameText, System.StringComparison.CurrentCultureIgnoreCase);
                }
                else if (m_IncludeByNameCondition == MtsTextSearchType.EndsWith)
                {
                    include = fileName.EndsWith(m_IncludeByNameText, System.StringComparison.CurrentCultureIgnoreCase);
                }
            }

            // Exclude files by name
            bool exclude = false;
            // An exclude test with empty text is ignored, just as an include test is.
            if ((m_ExcludeByName) && (!string.IsNullOrEmpty(m_ExcludeByNameText)))
            {
                if (m_ExcludeByNameCondition == MtsTextSearchType.Contains)
                {
                    if (fileName.IndexOf(m_ExcludeByNameText, System.StringComparison.CurrentCultureIgnoreCase) > -1)
                        exclude = true;
                }
                else if (m_ExcludeByNameCondition == MtsTextSearchType.StartsWith)
                {
                    exclude = fileName.StartsWith(m_ExcludeByNameText, System.StringComparison.CurrentCultureIgnoreCase);
                }
                else if (m_ExcludeByNameCondition == MtsTextSearchType.EndsWith)
                {
                    exclude = fileName.EndsWith(m_ExcludeByNameText, System.StringComparison.CurrentCultureIgnoreCase);
                }
            }

            // Exclusion wins over inclusion. For "clip_proxy.mxf" with include StartsWith "clip"
            // and exclude Contains "proxy", include is true but exclude is also true, so the file
            // is rejected.
            if (exclude)
                return false;

            return include;
        }
    }


    /// <summary>
    /// Accepts a path only when at least one of the name check and the extra-extension check is
    /// enabled and every enabled check matches. With both checks disabled it rejects every path.
    /// </summary>
    internal class ObmenoDirectCopyFilesFilter : IMtsFileFilter
    {
        private bool m_CheckName;
        private MtsTextSearchType m_NameSearchType;
        private string m_NameText;
        private bool m_CheckExtraExtension;
        private List<string> m_ExtraExtensions;

        //Properties
        public bool CheckName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_CheckName;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set => m_CheckName = value;
        }

        public MtsTextSearchType NameSearchType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_NameSearchType;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set => m_NameSearchType = value;
        }

        public string NameText
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_NameText;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set => m_NameText = value;
        }

        public bool CheckExtraExtension
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_CheckExtraExtension;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set => m_CheckExtraExtension = value;
        }

        public List<string> ExtraExtensions
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_ExtraExtensions;

            // The setter only adds a leading dot and does not change case, because CheckFile
            // compares extensions while ignoring case. Like the extension filter, it rewrites the
            // caller's list in place.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Store extensions
                m_ExtraExtensions = value;

                // Add "." to incorrectly specified extensions
                for (int x = 0; x < m_ExtraExtensions.Count; x++)
                {
                    if (!m_ExtraExtensions[x].StartsWith("."))
                        m_ExtraExtensions[x] = "." + m_ExtraExtensions[x];
                }
            }
        }

        //Methods
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CheckFile(string filePath)
        {
            if ((m_CheckName) || (m_CheckExtraExtension))
            {
                bool checkName = false;
                if (m_CheckName)
                {
                    // The name text is matched against the file name without its extension,
                    // ignoring case under the current culture. An unrecognised NameSearchType
                    // leaves checkName false.
                    string shortFileName = System.IO.Path.GetFileNameWithoutExtension(filePath);
                    if (m_NameSearchType == MtsTextSearchType.Contains)
                    {
                        if (shortFileName.IndexOf(m_NameText, System.StringComparison.CurrentCultureIgnoreCase) > -1)
                        {
                            checkName = true;
                        }
                    }
                    else if (m_NameSearchType == MtsTextSearchType.StartsWith)
                    {
                        checkName = shortFileName.StartsWith(m_NameText, System.StringComparison.CurrentCultureIgnoreCase);
                    }
                    else if (m_NameSearchType == MtsTextSearchType.EndsWith)
                    {
                        checkName = shortFileName.EndsWith(m_NameText, System.StringComparison.CurrentCultureIgnoreCase);
                    }
                }
                else
                {
                    checkName = true; // Since checkExtraExtension is true
                }


                bool checkExtension = false;
                if (m_CheckExtraExtension)
                {
                    // GetExtension returns only the last extension with its dot, so
                    // "Clip.proxy.mov" is compared as ".mov". If the check is enabled but no list
                    // was assigned, nothing matches and the file is rejected.
                    string fileExtension = System.IO.Path.GetExtension(filePath);
                    if (m_ExtraExtensions != null)
                    {
                        for (int x = 0; x < m_ExtraExtensions.Count; x++)
                        {
                            // string.Compare with ignoreCase set to true lets a stored ".xml"
                            // match "A.XML". The loop stops at the first match.
                            if (string.Compare(m_ExtraExtensions[x], fileExtension, true) == 0)
                            {
                                checkExtension = true;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    checkExtension = true;
                }

                // Example: with CheckName off and CheckExtraExtension on with [".xml"], "a.xml"
                // gives checkName true and checkExtension true and is accepted, while "a.txt" is
                // rejected.
                if ((checkName) && (checkExtension))
                {
                    return true;
                }
            }

            return false;
        }
    }


    /// <summary>
    /// Rejects a path while MtsFileHelper reports it as open in write mode, and accepts it
    /// otherwise.
    /// </summary>
    internal class ObmenoActiveFileFilter : IMtsFileFilter
    {
        // Methods
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CheckFile(string filePath)
        {
            // Check if file is open in write mode
            if (Engine.Utility.MtsFileHelper.FileIsOpenInWriteMode(filePath))
                return false;

            return true;
        }
    }


    /// <summary>
    /// Accepts a file unless the file repository already holds a record for it, looked up by path
    /// and size.
    /// </summary>
    internal class ObmenoProcessedFileFilter : IMtsFileFilter
    {
        private bool m_FilterFailedFiles;

        //Properties
        public bool FilterFailedFiles
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_FilterFailedFiles;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set => m_FilterFailedFiles = value;
        }

        //Methods
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CheckFile(string filePath)
        {
            // A P2 component is checked through the video file that GetVideoFilePath returns for
            // it. When no video file is returned, the path is rejected before any size lookup.
            if (Engine.Formats.P2.P2FileHelper.IsPartOfP2(filePath))
            {
                // If .LXF OR .A1 file, check .MXF file.
                filePath = Engine.Formats.P2.P2FileHelper.GetVideoFilePath(filePath);
                if (filePath == null)
                    return false;
            }

            // Get file size
            long fileSize = new FileInfo(filePath).Length;

            int status = 0;
            // FileInfo.Length throws for a missing file, so the path must still exist at this
            // point. The size read from disk is passed with the path, and the call also returns a
            // status through the out parameter.
            bool result = ServiceLocator.GetService<MI2Database.IFileRepository>().FW_IsFileExists(filePath, fileSize, out status);
            if (result)
            {
                // With FilterFailedFiles set, any file that has a repository record is rejected
                // whatever its status. Otherwise only a record with status 1 rejects the file, and
                // any other status lets it through.
                if (m_FilterFailedFiles)
                    return false;

                if (status == 1)
                    return false;
            }

            return true;
        }

    }


    /// <summary>
    /// Rejects files at or below MinSize bytes. A MinSize of 0 switches the filter off without
    /// touching the disk.
    /// </summary>
    internal class ObmenoMinSizeFileFilter : IMtsFileFilter
    {
        private long m_MinSize;

        //Properties
        public long MinSize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_MinSize;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set => m_MinSize = value;
        }

        //Methods
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CheckFile(string filePath)
        {
            if (m_MinSize == 0)
                return true;

            FileInfo fi = new FileInfo(filePath);
            // The comparison is strict: with MinSize 1024, a file of exactly 1024 bytes is
            // rejected and a file of 1025 bytes is accepted.
            return (fi.Length > m_MinSize);
        }
    }


    /// <summary>
    /// Holds back P2 material until its clip file and every file that clip requires are present and
    /// not open for writing. It also rejects non-P2 files whose extension is ".complete".
    /// </summary>
    internal class ObmenoIncompleteP2Filter : IMtsFileFilter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CheckFile(string filePath)
        {
            // Check if file is part of P2
            bool isP2 = Engine.Formats.P2.P2FileHelper.IsPartOfP2(filePath);
            if (isP2)
            {
                string videoFile = Engine.Formats.P2.P2FileHelper.GetVideoFilePath(filePath);
                string clipFile = Engine.Formats.P2.P2FileHelper.GetClipFilePath(filePath);
                // The clip file is the entry point. If it is absent, or the required-file list
                // comes back null, the set is not ready and the path is rejected.
                if (!File.Exists(clipFile))
                    return false;

                List<string> requriedFiles = Engine.Formats.P2.P2FileHelper.GetRequiredFilePaths(clipFile);
                if (requriedFiles == null)
                    return false;

                // Check if all required files exist and are not being written
                for (int x = 0; x < requriedFiles.Count; x++)
                {
                    string tempFileName = requriedFiles[x];
                    // If any required file is missing or still open for writing, the whole set is
                    // rejected, so every component of a clip waits until the last one is finished.
                    if (!File.Exists(tempFileName))
                        return false;

                    if (Engine.Utility.MtsFileHelper.FileIsOpenInWriteMode(tempFileName))
                        return false;
                }
            }


            if (!isP2)
            {
                // Example: "job.COMPLETE" lowercases to ".complete" and is rejected here, while a
                // P2 component never reaches this test.
                if (Path.GetExtension(filePath).ToLowerInvariant() == ".complete")
                    return false;
            }

            return true;
        }
    }


    /// <summary>
    /// Rejects .mov files whose names end in nine hex characters. It accepts a .complete file only
    /// when every file it requires is found, and accepts every other path.
    /// </summary>
    internal class ObmenoIncompleteDNxHDFilter : IMtsFileFilter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CheckFile(string filePath)
        {
            string extension = Path.GetExtension(filePath).ToLowerInvariant();

            // Check ".mov" file - frame count is not known
            if (extension == ".mov")
            {
                // Ignore files with too short names
                string shortFileName = Path.GetFileNameWithoutExtension(filePath);
                // Only names longer than ten characters are tested. Shorter .mov names skip the
                // suffix check and fall through to return true.
                if (shortFileName.Length > 10)
                {
                    // The last nine characters are parsed as hexadecimal. For "Take01ABCDEF123"
                    // the suffix "ABCDEF123" parses, so the file is rejected. "Interview_Final"
                    // gives "iew_Final", which does not parse, so that file is accepted.
                    string appendix = shortFileName.Substring(shortFileName.Length - 9, 9);
                    System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("en-US");

                    long number = 0;
                    bool isHex = Int64.TryParse(appendix, System.Globalization.NumberStyles.HexNumber, culture.NumberFormat, out number);
                    return (!isHex);
                }
            }

            // Check ".complete" file - all required files must exist
            else if (extension == ".complete")
            {
                List<string> reqFiles = Engine.Formats.DNxHDFileHelper.GetRequiredFilesList(filePath);
                List<string> foundFiles = Engine.Formats.DNxHDFileHelper.FindFiles(reqFiles);
                // The file is accepted only when FindFiles returns as many paths as
                // GetRequiredFilesList named. With three required files and two found, it is
                // rejected.
                if (foundFiles.Count == reqFiles.Count)
                    return true;

                return false;
            }

            return true;
        }
    }


    /// <summary>
    /// Rejects files created before MinCreatedDate. A value of DateTime.MinValue switches the
    /// filter off.
    /// </summary>
    internal class ObmenoMinFileCreatedDateFilter : IMtsFileFilter
    {
        private DateTime m_MinCreatedDate;

        //Properties
        public DateTime MinCreatedDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_MinCreatedDate;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set => m_MinCreatedDate = value;
        }

        //Methods
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CheckFile(string filePath)
        {
            if (m_MinCreatedDate == DateTime.MinValue)
                return true;

            FileInfo fi = new FileInfo(filePath);
            // FileInfo.CreationTime is local time, so MinCreatedDate is compared as local time. A
            // file created exactly at the minimum is accepted.
            return (fi.CreationTime >= m_MinCreatedDate);
        }
    }
}
