using System.Collections.Generic;
using Ingest.Encoding.Formats;
using Elnenor.Ingest.Db;
using OutputFileType = Elnenor.Ingest.Db.OutputFileType;

namespace Ingest.Encoding.Formats
{
    /// <summary>
    /// Holds information about record output files.
    /// </summary>
    public class RecordOutputFilesInfo
    {
        /// <summary>
        /// Gets or sets the record reference file.
        /// Reference contains information like TC, dropped frames, scene changes, clipper/notes etc.
        /// </summary>
        public string ReferanceFile { get; set; }

        /// <summary>
        /// Gets or sets the main record file
        /// Main record file contains video and sound (if applicable).
        /// </summary>
        public string MainFile { get; set; }

        /// <summary>
        /// Gets or sets the record output files.
        /// </summary>
        public List<RecordOutputFile> OutputFiles { get; set; }

        /// <summary>
        /// Gets or sets the total size of the file.
        /// </summary>
        /// <value>
        /// The total size of the file.
        /// </value>
        public long TotalFileSize { get; set; }

        /// <summary>
        /// Gets the file paths.
        /// </summary>
        /// <value>
        /// The file paths.
        /// </value>
        public List<string> FilePaths
        {
            get
            {
                // An empty list is returned instead of null, so callers can always iterate over
                // the result.
                if (OutputFiles == null || OutputFiles.Count == 0)
                {
                    return new List<string>();
                }

                // The list is rebuilt on every read, so adding to the returned list does not
                // change OutputFiles.
                var fileList = new List<string>(OutputFiles.Count);
                for (int i = 0; i < OutputFiles.Count; i++)
                {
                    // Paths keep the order of OutputFiles and may include null or duplicate
                    // entries.
                    fileList.Add(OutputFiles[i].FilePath);
                }

                return fileList;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RecordOutputFilesInfo"/> class.
        /// </summary>
        public RecordOutputFilesInfo()
        {
            // A new instance always starts with an empty list, but the public setter can still
            // replace it with null.
            OutputFiles = new List<RecordOutputFile>();
        }
    }

    /// <summary>
    /// Specifies a certain record output file.
    /// </summary>
    public class RecordOutputFile
    {
        /// <summary>
        /// Gets or sets the file path.
        /// </summary>
        /// <value>
        /// The file path.
        /// </value>
        public string FilePath { get; set; }

        /// <summary>
        /// Gets the type of the file.
        /// </summary>
        /// <value>
        /// The type of the file.
        /// </value>
        public OutputFileType FileType { get; private set; }

        /// <summary>
        /// Gets the size of the file.
        /// </summary>
        /// <value>
        /// The size of the file.
        /// </value>
        public long FileSize { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="RecordOutputFile"/> class.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="fileType">Type of the file.</param>
        /// <param name="fileSize">Size of the file.</param>
        public RecordOutputFile(string filePath, OutputFileType fileType, long fileSize)
        {
            // The path stays settable after construction, while the type and size are fixed once
            // they are given.
            FilePath = filePath;
            FileType = fileType;
            FileSize = fileSize;
        }
    }
}
